/*
 * Keeps the app's session state: the hash of the password the user last logged in with or set,
 * checked against the hash held by Settings. LogIn, CheckPassword and SetPassword all hash through
 * GetHash, which picks the algorithm from Settings.PasswordType. LoggedIn compares the two hashes
 * on every read, so it changes as soon as either side does.
 */
using System.Security.Cryptography;
using LockNote.DataBase;
using LockNote.Enums;

namespace LockNote.Classes
{
    public class RunTime
    {
        #region Singleton

        static RunTime instance; 
        public static RunTime Instance
        {
            get
            {
                // Created lazily on the first read of Instance and reused afterwards.
                return instance ?? (instance = new RunTime());
            }
        }

        private RunTime() 
        {
            Password = string.Empty;
        }
        
        #endregion

        #region Work

        /// <summary>
        /// Password hash
        /// </summary>
        public string Password { get; protected set; }
        
        /// <summary>
        /// Checks Security Password in Settings
        /// </summary>
        public bool LoggedIn
        {
            get
            {
                return (Password == Settings.Instance.Password);
            }
        }

        /// <summary>
        /// Checks password and logged in
        /// </summary>
        public bool LogIn(string Password)
        {
            bool Result = false;

            // CheckPassword hashes the input once and the assignment below hashes it again; a
            // wrong password leaves the current session hash untouched.
            if (CheckPassword(Password) == true)
            {
                this.Password = GetHash(Password);
                Result = true;
            }

            return Result;
        }

        /// <summary>
        /// Check password if matching stored password
        /// </summary>
        public bool CheckPassword(string Password)
        {
            return GetHash(Password) == Settings.Instance.Password;
        }

        public void SetPassword(string Password)
        {
            this.Password = GetHash(Password);
            // Settings.SetPassword only changes the in-memory value; the file keeps the old hash
            // until Settings.Save runs.
            Settings.Instance.SetPassword(this.Password);
        }

        private string GetHash(string Password)
        {
            string Result = string.Empty;
            // Only SHA256 has a case; any other PasswordType leaves the result at string.Empty.
            switch (Settings.Instance.PasswordType)
            {
                case PasswordType.SHA256:
                    Result = new Security.SHA256Hash(Password).Hash;
                    break;
            }

            return Result;
        }

        public static PhoneThemeType Theme { get; set; }
        
        public static int NoteSizeLimit { get { return 1200; } }

        #endregion
    }
}
