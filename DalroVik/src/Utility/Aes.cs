using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Utility {
    /// <summary>
    /// AES-256 (CBC, PKCS7) encryption of strings with a password. The key is derived from the
    /// password with PBKDF2 and a random salt; the result is Base64 of salt, IV and cipher text.
    /// An empty string stays empty both ways.
    /// </summary>
    public static class Aes {

        /// <summary>
        /// The salt is stored as the first 16 bytes of the output, and DecryptString reads it at
        /// this fixed size. Changing this value makes existing cipher texts unreadable.
        /// </summary>
        private const int SaltSize = 16;
        private const int Iterations = 1000;

        public static string EncryptString(string plainText, string password) {
            if (string.IsNullOrEmpty(plainText)) {
                return "";
            }
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
                rng.GetBytes(salt);
            }
            using (System.Security.Cryptography.Aes aes = CreateAes(password, salt))
            using (MemoryStream ms = new MemoryStream()) {
                // The output layout is a 16-byte salt, a 16-byte IV, then the cipher text. For
                // example, 5 bytes of UTF-8 text pad to one 16-byte block, giving 48 bytes, which
                // is 64 Base64 characters.
                aes.GenerateIV();
                ms.Write(salt, 0, salt.Length);
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write)) {
                    byte[] data = Encoding.UTF8.GetBytes(plainText);
                    cs.Write(data, 0, data.Length);
                }
                // The array is taken after the CryptoStream is disposed, because disposing it
                // writes the final padded block.
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DecryptString(string cipherText, string password) {
            if (string.IsNullOrEmpty(cipherText)) {
                return "";
            }
            // An input shorter than the salt and IV makes Array.Copy throw. Nothing is caught
            // here.
            byte[] all = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[SaltSize];
            Array.Copy(all, 0, salt, 0, SaltSize);
            using (System.Security.Cryptography.Aes aes = CreateAes(password, salt)) {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(all, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (ICryptoTransform decryptor = aes.CreateDecryptor()) {
                    byte[] plain = decryptor.TransformFinalBlock(all, offset, all.Length - offset);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static System.Security.Cryptography.Aes CreateAes(string password, byte[] salt) {
            System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            // A null password is treated as empty. 32 key bytes select AES-256.
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password ?? "", salt, Iterations)) {
                aes.Key = kdf.GetBytes(32);
            }
            return aes;
        }
    }
}
