/*
 * Builds keystores for the auth tests, each in its own folder under a temporary root. A static RSA
 * test CA signs each user certificate; Make encrypts the user's private key with Password and a
 * fresh salt, packs it with the certificate chain into a user credential and saves it in a new
 * store. The static constructor wipes the root left by the previous run and points APPDATA at it
 * so the library's preferences land there too. FreeEndpoint gives a loopback URL on a port that
 * was free when it was called.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using valvovel.aldetix.auth.CryptoOps;
using valvovel.aldetix.auth.KeyStore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace valvovel.aldetix.auth.Tests
{
    /// <summary>
    /// Makes keystores for the tests, each in its own folder: one user credential with a
    /// certificate from a test CA and its private key protected with Password.
    /// </summary>
    internal static class TestKeyStore
    {
        public const string Alias = "alice";
        public const string Abn = "12345678901";
        public const string LegalName = "Test Traders Pty Ltd";

        private static readonly string Root = Path.Combine(Path.GetTempPath(), "valvovel.aldetix.auth.Tests");
        /// <summary>
        /// Static initialisers run in text order before the static constructor, so Random must
        /// precede CaKeys, and CaKeys must precede CaCertificate, whose Issue call signs with
        /// CaKeys.Private.
        /// </summary>
        private static readonly SecureRandom Random = new SecureRandom();
        private static readonly AsymmetricCipherKeyPair CaKeys = NewKeys();
        /// <summary>
        /// Issue always names "CN=Test CA, C=AU" as issuer and signs with CaKeys, so this
        /// certificate is self-signed.
        /// </summary>
        private static readonly X509Certificate CaCertificate = Issue("CN=Test CA, C=AU", CaKeys.Public, DateTime.UtcNow.AddYears(10));

        static TestKeyStore()
        {
            // the library keeps its preferences in %APPDATA%\AUSkey; the last run's files go
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            Directory.CreateDirectory(Root);
            // Changes APPDATA for this process only, so later lookups inside the tests resolve to
            // Root.
            Environment.SetEnvironmentVariable("APPDATA", Root);
        }

        /// <summary>
        /// Each access builds a new SecureString from the same text.
        /// </summary>
        public static SecureString Password { get { return Secure("Passw0rd!"); } }

        public static SecureString Secure(string text)
        {
            SecureString secure = new SecureString();
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
            return secure;
        }

        /// <summary>A keystore path in a new, empty folder.</summary>
        public static string NewPath()
        {
            string folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "keystore.xml");
        }

        /// <summary>A copy of the keystore in a new folder, which the library has not opened yet.</summary>
        public static string Copy(string path)
        {
            // NewPath creates a fresh folder, so the copy target does not yet exist; File.Copy
            // would throw if it did.
            string copy = NewPath();
            File.Copy(path, copy);
            return copy;
        }

        /// <summary>Creates a keystore with one credential valid until notAfter, saved; returns its path.</summary>
        public static string Make(DateTime notAfter)
        {
            AsymmetricCipherKeyPair keys = NewKeys();
            // The ABN is placed in O, which RenewalTests checks in the renewed subject.
            X509Certificate certificate = Issue("CN=Alice Smith, O=" + Abn + ", C=AU", keys.Public, notAfter);
            // A fresh salt per credential, kept in the parameters with the encrypted key so the
            // key can be opened again with Password.
            byte[] salt = Util.CreateSalt();
            P8 p8 = new P8(Util.ConvertToP8(SecurePasswordOperations.EncryptPrivateKey(keys.Private, Password, salt)));
            // Holds the chain built from the certificate and the CA, the encrypted key and salt,
            // the validity dates, the legal name, the serial number in hex and the SHA-1 digest of
            // the encoded certificate.
            CredentialRequestParameters parameters = new CredentialRequestParameters(
                new P7C(CredentialServer.RenewalServer.P7C(certificate, CaCertificate)), p8, salt,
                certificate.NotBefore, certificate.NotAfter, LegalName, certificate.SerialNumber.ToString(16),
                DigestUtilities.CalculateDigest("SHA1", certificate.GetEncoded()), null, DateTime.Now);
            AldetixCredentialImplUser credential = new AldetixCredentialImplUser(
                new AldetixCredentialInfoUser(Alias, Abn, null, "Alice", "Smith", "P100"), parameters);

            string path = NewPath();
            // Creates the store at the path; the credential is added and then saved to disk.
            AldetixKeyStore store = AldetixKeyStore.Create(new FileInfo(path));
            store.KeyStoreImpl.Add(credential, Password, false);
            store.Save();
            return path;
        }

        public static string FreeEndpoint()
        {
            // Port 0 lets the operating system pick a free port; stopping the listener releases it
            // again, so the port is only known to be free at that moment.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        private static AsymmetricCipherKeyPair NewKeys()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            // 2048-bit RSA keys, used both for the CA and for each user.
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        private static X509Certificate Issue(string subject, AsymmetricKeyParameter publicKey, DateTime notAfter)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // A random 64-bit probable prime as serial, which is always positive.
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, Random));
            generator.SetIssuerDN(new X509Name("CN=Test CA, C=AU"));
            generator.SetSubjectDN(new X509Name(subject));
            // Valid from a day earlier, so the certificate is already in force when used.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(notAfter);
            generator.SetPublicKey(publicKey);
            // Every certificate is signed with the CA's private key using SHA-256 with RSA.
            return generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", CaKeys.Private, Random));
        }
    }
}
