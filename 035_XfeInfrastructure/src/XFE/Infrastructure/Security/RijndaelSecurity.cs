using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace XFE.Infrastructure.Security
{
    /// <summary>
    /// Keeps the passwords the settings store (network share, mail server) unreadable in the configuration file:
    /// Rijndael (AES) with a key derived from the program's passphrase; the text is Base64.
    /// </summary>
    public static class RijndaelSecurity
    {
        private const string Passphrase = "XFE.Infrastructure.Security.RijndaelSecurity";
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("XfeSettingsSalt");

        public static string Encrypt(string text)
        {
            using (var algorithm = Create())
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>The text Encrypt gave; throws when it is not such a text.</summary>
        public static string Decrypt(string text)
        {
            using (var algorithm = Create())
            using (var input = new MemoryStream(Convert.FromBase64String(text)))
            using (var crypto = new CryptoStream(input, algorithm.CreateDecryptor(), CryptoStreamMode.Read))
            using (var reader = new StreamReader(crypto, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static SymmetricAlgorithm Create()
        {
            var algorithm = new RijndaelManaged();
            using (var key = new Rfc2898DeriveBytes(Passphrase, Salt, 1000))
            {
                algorithm.Key = key.GetBytes(32);
                algorithm.IV = key.GetBytes(16);
            }
            return algorithm;
        }
    }
}
