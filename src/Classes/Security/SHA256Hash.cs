using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace LockNote.Classes.Security
{
    public class SHA256Hash
    {
        /// <summary>
        /// Hashes once at construction; Data and Hash stay paired because both setters are
        /// protected.
        /// </summary>
        public SHA256Hash(string Data)
        {
            this.Data = Data;
            using (SHA256Managed sha256Hash = new SHA256Managed())
            {
                this.Hash = GetHash(sha256Hash, Data);
            }
        }

        public string Data { get; protected set; }
        public string Hash { get; protected set; }

        #region Methods

        /// <summary>
        /// Produces 64 lowercase hex characters: 32 hash bytes, two characters each via x2.
        /// </summary>
        protected string GetHash(SHA256Managed shaHash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = shaHash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        // Verify a hash against a string.
        protected bool VerifyHash(SHA256Managed shaHash, string input, string hash)
        {
            // Hash the input.
            string hashOfInput = GetHash(shaHash, input);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            // Case-insensitive so uppercase hex hashes still match the lowercase output of
            // GetHash.
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
