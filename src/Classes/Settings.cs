/*
 * Holds the app's settings in memory and reads and writes them as an XML file named settings.xml
 * in the application's isolated storage. The constructor fills in defaults first and then lets
 * Load overwrite each value found in the file, so any element that is missing or fails to parse
 * keeps its default. Save writes the same Security and General layout that Load reads, and it
 * overwrites the whole file each time.
 */
using System;
using System.IO.IsolatedStorage;
using System.Xml.Linq;
using LockNote.Enums;
using System.IO;
using System.Xml;

namespace LockNote.Classes
{
    public class Settings
    {
        #region Singleton       

        static Settings instance;
        public static Settings Instance
        {
            get
            {
                return instance ?? (instance = new Settings());
            }
        }

        IsolatedStorageFile Storage { get; set; }

        private Settings()
        {
            Storage = IsolatedStorageFile.GetUserStoreForApplication();

            // Defaults must come before Load: Load returns early on a missing, empty or malformed
            // file and assigns only the values it finds.
            Initialize();
            Load();
        }

        #endregion

        #region Work

        public string Password { get; protected set; }
        public PasswordType PasswordType { get; protected set; }
        
        private void Initialize()
        {
            Password = string.Empty;
            PasswordType = PasswordType.SHA256;

            RecentNotesCount = 10;
        }

        private void Load()
        {
            if (Storage.FileExists("settings.xml") == false)
                return;

            using (var fs = new IsolatedStorageFileStream("settings.xml", System.IO.FileMode.Open, System.IO.FileAccess.Read, Storage))
            {
                string XmlString = string.Empty;

                using (StreamReader sr = new StreamReader(fs))
                {
                    XmlString = sr.ReadToEnd();
                }
                
                if (string.IsNullOrEmpty(XmlString) == true)
                    return;

                // A malformed file, e.g. a save cut short, keeps the defaults.
                XDocument Doc;
                try
                {
                    Doc = XDocument.Parse(XmlString);
                }
                catch (XmlException)
                {
                    return;
                }
                // Load never checks the root's name, only the Security and General children below
                // it.
                if (Doc.Root == null)
                    return;

                #region Security

                var SecurityElement = Doc.Root.Element("Security");
                if (SecurityElement != null)
                {
                    var HashElement = SecurityElement.Element("Password");
                    if (HashElement != null)
                    {
                        // The stored text is taken as is; it is the hash written by Save, which is
                        // compared against RunTime's hash of the typed password.
                        Password = HashElement.Value;    
                    }
                    
                    var PasswordTypeElement = SecurityElement.Element("PasswordType");
                    if (PasswordTypeElement != null)
                    {
                        // Case-insensitive parse; an unknown name is ignored and SHA256 stays.
                        var PasswordTypeValue = PasswordType.SHA256;
                        if (Enum.TryParse(PasswordTypeElement.Value, true, out PasswordTypeValue) == true)
                        {
                            PasswordType = PasswordTypeValue;
                        }
                    }
                }

                #endregion

                #region General

                var GeneralElement = Doc.Root.Element("General");
                if (GeneralElement != null)
                {
                    var RecentNotesCountElement = GeneralElement.Element("RecentNotesCount");
                    if (RecentNotesCountElement != null)
                    {
                        var RecentNotesCountNumber = 10;
                        // Any integer is accepted with no range check, so "5" sets 5 and "-3" sets
                        // -3; text such as "ten" fails to parse and 10 stays.
                        if (int.TryParse(RecentNotesCountElement.Value, out RecentNotesCountNumber) == true)
                        {
                            RecentNotesCount = RecentNotesCountNumber;
                        }
                    }
                }

                #endregion
            }
        }
        public void Save()
        {
            if (Storage == null)
                return;

            XDocument Doc = new XDocument();
            var SettingsElement = new XElement("Settings");

            #region Security

            var SecurityElement = new XElement("Security");
            SecurityElement.Add(new XElement("Password", Password));
            SecurityElement.Add(new XElement("PasswordType", PasswordType.ToString()));
            SettingsElement.Add(SecurityElement);

            #endregion

            #region General

            var GeneralElement = new XElement("General");
            GeneralElement.Add(new XElement("RecentNotesCount", RecentNotesCount.ToString()));
            SettingsElement.Add(GeneralElement);

            #endregion

            Doc.Add(SettingsElement);

            // CreateFile replaces any existing settings.xml, so every value is written on each
            // save, not only the changed ones.
            using (var fs = Storage.CreateFile("settings.xml"))
            {
                using (var xw = XmlWriter.Create(fs, new XmlWriterSettings() { Indent = true }))
                {
                    Doc.WriteTo(xw);
                    // The writer is flushed into the stream before the stream itself is flushed,
                    // so the buffered XML reaches the file.
                    xw.Flush();
                }
                fs.Flush();
            }
        }

        /// <summary>
        /// Expects a hash, not a plain password; RunTime.SetPassword passes GetHash's result.
        /// Nothing is written to disk here.
        /// </summary>
        public void SetPassword(string PasswordHash)
        {
            Password = PasswordHash;
        }   

        #endregion

        #region General        

        /// <summary>
        /// Number of notes the recent-notes list takes; it is 10 unless the file gives another
        /// value.
        /// </summary>
        public int RecentNotesCount { get; set; }

        #endregion
    }
}
