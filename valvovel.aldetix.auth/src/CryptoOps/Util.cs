using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;

namespace valvovel.aldetix.auth.CryptoOps
{
    /// <summary>
    /// Conversions and helpers shared by the keystore and the crypto operations.
    /// </summary>
    internal static class Util
    {
        private static readonly int SALT_LENGTH = 20;

        /// <summary>A fresh random salt.</summary>
        public static byte[] CreateSalt()
        {
            byte[] salt = new byte[SALT_LENGTH];
            RandomNumberGenerator.Fill(salt);
            return salt;
        }

        /// <summary>HMAC-SHA1 of the data, keyed with the given key (the credential salt).</summary>
        public static byte[] GenerateHMac(byte[] data, byte[] key)
        {
            using (HMACSHA1 hmac = new HMACSHA1(key))
            {
                return hmac.ComputeHash(data);
            }
        }

        /// <summary>True when both are null, or both hold the same bytes.</summary>
        public static bool EqualsByteArray(byte[] a, byte[] b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            return CryptographicOperations.FixedTimeEquals(a, b);
        }

        /// <summary>
        /// Writes the value with its length in front, so that a null (length -1), an empty value
        /// and neighbouring values stay distinct in what is hashed.
        /// </summary>
        public static void WriteStreamAsBytes(Stream stream, byte[] value)
        {
            stream.Write(BitConverter.GetBytes(value == null ? -1 : value.Length), 0, 4);
            if (value != null)
            {
                stream.Write(value, 0, value.Length);
            }
        }

        /// <summary>Writes the UTF-8 bytes of the text, as above.</summary>
        public static void WriteStreamAsBytes(Stream stream, string value)
        {
            WriteStreamAsBytes(stream, value == null ? null : Encoding.UTF8.GetBytes(value));
        }

        /// <summary>DER encoding of a protected private key.</summary>
        public static byte[] ConvertToP8(EncryptedPrivateKeyInfo protectedPrivateKey)
        {
            return protectedPrivateKey.GetDerEncoded();
        }

        /// <summary>Protected private key from its DER encoding.</summary>
        public static EncryptedPrivateKeyInfo ConvertFromP8(byte[] p8)
        {
            return EncryptedPrivateKeyInfo.GetInstance(Asn1Object.FromByteArray(p8));
        }

        /// <summary>
        /// The certificates of a PKCS#7 (P7C), the end-entity certificate (the one that issued none
        /// of the others) first, then the rest in their order.
        /// </summary>
        public static X509Certificate2Collection ConvertFromP7C(byte[] p7c)
        {
            List<X509Certificate2> certificates = new List<X509Certificate2>();
            foreach (Org.BouncyCastle.X509.X509Certificate certificate in new X509CertificateParser().ReadCertificates(p7c))
            {
                certificates.Add(X509CertificateLoader.LoadCertificate(certificate.GetEncoded()));
            }
            X509Certificate2 endEntity = certificates.Find(c => !certificates.Exists(o => o != c && o.Issuer == c.Subject));
            X509Certificate2Collection collection = new X509Certificate2Collection();
            if (endEntity != null)
            {
                collection.Add(endEntity);
            }
            foreach (X509Certificate2 certificate in certificates)
            {
                if (certificate != endEntity)
                {
                    collection.Add(certificate);
                }
            }
            return collection;
        }

        /// <summary>
        /// PKCS#12 holding the certificates of the P7C and the private key, which is opened with the
        /// password and protected again with it in the PKCS#12.
        /// </summary>
        public static byte[] MakePKCS12(byte[] p7c, EncryptedPrivateKeyInfo protectedPrivateKey, byte[] salt, SecureString password)
        {
            AsymmetricKeyParameter key = SecurePasswordOperations.DecryptPrivateKey(protectedPrivateKey, password);
            X509Certificate2Collection certificates = ConvertFromP7C(p7c);
            X509CertificateParser parser = new X509CertificateParser();
            X509CertificateEntry[] chain = new X509CertificateEntry[certificates.Count];
            for (int i = 0; i < chain.Length; i++)
            {
                chain[i] = new X509CertificateEntry(parser.ReadCertificate(certificates[i].RawData));
            }
            Pkcs12Store store = new Pkcs12StoreBuilder()
                .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .Build();
            store.SetKeyEntry(certificates[0].Subject, new AsymmetricKeyEntry(key), chain);

            char[] passwordChars = ToCharArray(password);
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    store.Save(ms, passwordChars, new SecureRandom());
                    return ms.ToArray();
                }
            }
            finally
            {
                Array.Clear(passwordChars, 0, passwordChars.Length);
            }
        }

        public static byte[] Base64Decode(byte[] base64)
        {
            return Base64.Decode(base64);
        }

        /// <summary>Validity dates and serial number of the certificate in a renewal response.</summary>
        public static void ExtractP7CDetails(CredentialRequestResponseData data)
        {
            X509Certificate2 certificate = data.P7CSignedData.CertificateCollection[0];
            data.NotBefore = certificate.NotBefore;
            data.NotAfter = certificate.NotAfter;
            data.SerialNumber = certificate.SerialNumber;
        }

        private static char[] ToCharArray(SecureString password)
        {
            IntPtr unmanaged = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                char[] chars = new char[password.Length];
                Marshal.Copy(unmanaged, chars, 0, chars.Length);
                return chars;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(unmanaged);
            }
        }
    }
}
