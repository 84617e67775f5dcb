using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AccountingProject
{
    /// <summary>
    /// Symmetric encryption of short texts (saved logins, the anonymous ABN) with a key derived
    /// from a pass phrase and salt. Rijndael with a 128-bit block is AES, in CBC mode with the
    /// given 16-character initialisation vector; the result is Base64.
    /// </summary>
    public static class RijndaelSimple
    {
        static byte[] key(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, int keySize)
        {
#pragma warning disable SYSLIB0041, SYSLIB0045
            using (PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue), hashAlgorithm, passwordIterations))
                return password.GetBytes(keySize / 8);
#pragma warning restore SYSLIB0041, SYSLIB0045
        }

        public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm,
                                     int passwordIterations, string initVector, int keySize)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Key = key(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize);
                // The vector is taken as ASCII bytes and must come to exactly 16, the AES block
                // size, or setting IV throws.
                aes.IV = Encoding.ASCII.GetBytes(initVector);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    // Null text is encrypted as empty, and the default PKCS7 padding still
                    // produces one 16-byte block.
                    byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        /// <summary>
        /// Decrypt must get the same pass phrase, salt, hash, iterations, vector and key size as
        /// Encrypt. A mismatch normally fails the padding check and throws.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm,
                                     int passwordIterations, string initVector, int keySize)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Key = key(passPhrase, saltValue, hashAlgorithm, passwordIterations, keySize);
                aes.IV = Encoding.ASCII.GetBytes(initVector);
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(cipherText ?? "");
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
        }
    }
}
