/*
 * These tests drive the keystore through its public calls: opening, integrity checking, key
 * retrieval, password checks and changes, copying, PKCS#12 export, deletion and locating the file
 * through preferences. Keystore files come from the statically imported TestKeyStore helpers: Make
 * builds one with a given expiry and returns its path, and Copy returns a path to a copy of it.
 * Those helpers also supply Alias, Password, Abn and LegalName. Each test works on its own file,
 * but the renewal test writes a preferences file into the user's application data folder, so that
 * file persists between runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Pkcs;
using valvovel.aldetix.auth.CryptoOps.Exceptions;
using valvovel.aldetix.auth.KeyStore;
using valvovel.aldetix.auth.KeyStore.Exceptions;
using Xunit;
using static valvovel.aldetix.auth.Tests.TestKeyStore;

namespace valvovel.aldetix.auth.Tests
{
    public class KeyStoreTests
    {
        /// <summary>
        /// This is evaluated once per test run, so every test that uses it builds keystores with
        /// the same expiry instant.
        /// </summary>
        private static readonly DateTime FarExpiry = DateTime.UtcNow.AddYears(5);

        /// <summary>
        /// This is used to find the protectedPrivateKey element in the saved XML without going
        /// through the store.
        /// </summary>
        private const string KeyStoreNamespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStore";
        /// <summary>
        /// This must match the XmlRoot namespace of AldetixPreferences, or the written preferences
        /// will not deserialize.
        /// </summary>
        private const string ConfigNamespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig";

        [Fact]
        public void OpensKeystoreFileAndListsItsCredentials()
        {
            string path = Copy(Make(FarExpiry));

            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(path));

            // The assertion checks that the store remembers the exact file it was opened from.
            Assert.Equal(path, store.Config.GetKeyStoreLocation().FullName);
            AldetixUserCredential credential = Assert.IsType<AldetixUserCredential>(Assert.Single(store.GetAllCredentials()));
            Assert.Equal(Alias, credential.Alias);
            Assert.Equal(Abn, credential.OrganisationAbn);
            Assert.Equal(LegalName, credential.OrganisationLegalName);
            Assert.Equal("Alice", credential.GivenNames);
            // Only the UTC date is compared, so differences in time-of-day precision in the stored
            // expiry do not fail the test.
            Assert.Equal(FarExpiry.Date, credential.NotAfter.ToUniversalTime().Date);
        }

        [Fact]
        public void ChangedCredentialFailsItsIntegrityCheck()
        {
            string path = Copy(Make(FarExpiry));
            // The ABN text is changed but its stored integrity value is not, so the load itself
            // must throw rather than any later call.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<abn>" + Abn + "</abn>", "<abn>99999999999</abn>"));

            Assert.Throws<InvalidIntegrityValueException>(() => AldetixKeyStore.GetInstance(new FileInfo(path)));
        }

        [Fact]
        public void GivesCertificateWithPrivateKeyForThePassword()
        {
            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(FarExpiry)));

            X509Certificate2 certificate = store.GetPrivateKey(Alias, Password);

            Assert.Contains("CN=Alice Smith", certificate.Subject);
            byte[] data = Encoding.UTF8.GetBytes("lodgement");
            // Signing with the private key and verifying with the certificate's public key proves
            // that the two belong together.
            byte[] signature = certificate.GetRSAPrivateKey().SignData(data, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            Assert.True(certificate.GetRSAPublicKey().VerifyData(data, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
        }

        [Fact]
        public void ProtectsTheStoredPrivateKeyWithManyIterations()
        {
            // Single() also requires exactly one protected key in the file.
            string stored = XDocument.Load(Make(FarExpiry)).Descendants(XName.Get("protectedPrivateKey", KeyStoreNamespace)).Single().Value;

            EncryptedPrivateKeyInfo key = CryptoOps.Util.ConvertFromP8(Convert.FromBase64String(stored));
            // The encryption parameters are read as PKCS#12 PBE parameters, and the iteration
            // count must be at least 100000.
            Assert.True(Pkcs12PbeParams.GetInstance(key.EncryptionAlgorithm.Parameters).Iterations.IntValue >= 100000);
        }

        [Fact]
        public void RefusesWrongPasswordAndSlowsDownRepeatedFailures()
        {
            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(FarExpiry)));

            Assert.Throws<IncorrectPasswordException>(() => store.GetPrivateKey(Alias, Secure("Wr0ngPassword")));
            // The failed GetPrivateKey call counts as one attempt, and the successful
            // IsCorrectPassword on the next lines resets the count to zero.
            Assert.Equal(1, store.GetIncorrectPasswordAttempts());
            Assert.True(store.IsCorrectPassword(Password));
            Assert.Equal(0, store.GetIncorrectPasswordAttempts());

            // past three failures in a row, each check waits first (3 s, then 9 s ...)
            for (int i = 0; i < 4; i++)
            {
                // These four consecutive failures push the count past the threshold before the
                // timed check.
                Assert.False(store.IsCorrectPassword(Secure("Wr0ngPassword")));
            }
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(store.IsCorrectPassword(Secure("Wr0ngPassword")));
            // Only a lower bound is asserted, so a longer delay still passes.
            Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(3));
        }

        [Fact]
        public void ChangesPasswordUnderThePolicyAndSavesIt()
        {
            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(FarExpiry)));

            // The rejected change leaves the old password in place, which is why the next call
            // still passes Password as the old one.
            Assert.Throws<PasswordPolicyException>(() => store.ChangePassword(Password, Secure("alllowercase1")));
            Assert.True(store.ChangePassword(Password, Secure("N3wPassword")));
            store.Save();

            // Reopening a copy of the saved file makes the checks read what Save wrote to disk,
            // not the in-memory store.
            AldetixKeyStore reopened = AldetixKeyStore.GetInstance(new FileInfo(Copy(store.Config.GetKeyStoreLocation().FullName)));
            Assert.False(reopened.IsCorrectPassword(Password));
            Assert.True(reopened.GetPrivateKey(Alias, Secure("N3wPassword")).HasPrivateKey);
        }

        [Fact]
        public void CopiesCredentialIntoNewKeystoreAndExportsItAsPkcs12()
        {
            AldetixKeyStore from = AldetixKeyStore.GetInstance(new FileInfo(Make(FarExpiry)));
            AldetixKeyStore to = AldetixKeyStore.Create(new FileInfo(NewPath()));

            Assert.True(from.CopyCredential(Alias, Password, to, Secure("0therPassword"), false));
            to.Save();
            // With the same false argument, copying an alias that the target already holds is
            // refused.
            Assert.Throws<CannotReplaceCredentialException>(() => from.CopyCredential(Alias, Password, to, Secure("0therPassword"), false));

            byte[] p12 = to.GetPrivateKeyAsP12ByteArray(Alias, Secure("0therPassword"));
            // BouncyCastle opens the export with the target's password, and the export must hold
            // exactly one key entry with a two-certificate chain.
            Pkcs12Store pkcs12 = new Pkcs12Store(new MemoryStream(p12), "0therPassword".ToCharArray());
            string keyAlias = pkcs12.Aliases.Cast<string>().Single(a => pkcs12.IsKeyEntry(a));
            Assert.Equal(2, pkcs12.GetCertificateChain(keyAlias).Length);
        }

        [Fact]
        public void DeletesCredentialsAllOrNothing()
        {
            AldetixKeyStore store = AldetixKeyStore.GetInstance(new FileInfo(Make(FarExpiry)));

            // One unknown alias makes the whole batch throw, and the next line confirms that
            // nothing was removed.
            Assert.Throws<NoSuchAliasException>(() => store.DeleteCredentials(new[] { Alias, "missing" }));
            Assert.Single(store.GetAllCredentials());

            store.DeleteCredential(Alias);
            store.Save();
            Assert.Empty(store.GetAllCredentials());
            // The assertion checks that Save leaves a .bak copy beside the keystore file.
            Assert.True(File.Exists(store.Config.GetKeyStoreLocation().FullName + ".bak"));
        }

        [Fact]
        public void FindsTheKeystoreThePreferencesName()
        {
            string path = Copy(Make(FarExpiry));
            string preferences = Path.Combine(Path.GetDirectoryName(path), "Preferences.xml");
            WritePreferences(preferences, "<KeystoreLocation source=\"keystore.xml\"/>");

            AldetixKeyStore store = AldetixKeyStore.GetInstance(new AldetixConfig(preferences, ""));

            Assert.Equal(path, store.Config.GetKeyStoreLocation().FullName);
            Assert.Single(store.GetAllCredentials());
            // creating over a keystore, opening none, and searching drives that hold none are refused
            Assert.Throws<KeyStoreFoundException>(() => AldetixKeyStore.GetInstance(new AldetixConfig(preferences, "") { IsCreatingKeyStore = true }));
            WritePreferences(preferences, "<KeystoreLocation source=\"none.xml\"/>");
            Assert.Throws<KeyStoreNotFoundException>(() => AldetixKeyStore.GetInstance(new AldetixConfig(preferences, "")));
            // An empty KeystoreLocation sends the search to removable drives, and none of them
            // holds the named file.
            WritePreferences(preferences, "<KeystoreLocation/><PortableMediaDevice usePortableMediaDevices=\"true\" mobileAppData=\"AUSkey/none.xml\"/>");
            Assert.Throws<KeyStoreNotFoundException>(() => AldetixKeyStore.GetInstance(new AldetixConfig(preferences, "")));
        }

        [Fact]
        public void OpensKeystoreFileWithTheUsersPreferencesAndKeepsThem()
        {
            // The expiry is only 30 days away, unlike FarExpiry, and the server must see exactly
            // one request when the key is taken.
            string path = Copy(Make(DateTime.UtcNow.AddDays(30)));
            string endpoint = FreeEndpoint();
            string preferences = Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), "AUSkey", "Preferences.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(preferences));
            WritePreferences(preferences, "<KeystoreLocation source=\"other.xml\"/><AldetixRequester sendEndpoint=\"" + endpoint + "\"/>");

            // The using block disposes the server before the saved preferences are read back.
            using (CredentialServer.RenewalServer server = new CredentialServer.RenewalServer(endpoint))
            {
                Assert.True(AldetixKeyStore.GetInstance(new FileInfo(path)).GetPrivateKey(Alias, Password).HasPrivateKey);
                Assert.Equal(1, server.Requests);
            }
            AldetixConfig saved = new AldetixConfig(preferences, "");
            Assert.Equal(endpoint, saved.Current.AldetixRequester.sendEndpoint);
            Assert.Equal("other.xml", saved.Current.KeystoreLocation.source);
        }

        [Fact]
        public void RefusesToOpenMissingKeystoreFileOrCreateOverAnExistingOne()
        {
            string path = NewPath();
            Assert.Throws<KeyStoreNotFoundException>(() => AldetixKeyStore.GetInstance(new FileInfo(path)));
            // Even an empty file counts as an existing keystore, so Create is refused.
            File.WriteAllText(path, "");
            Assert.Throws<KeyStoreFoundException>(() => AldetixKeyStore.Create(new FileInfo(path)));
        }

        private static void WritePreferences(string file, string profile)
        {
            // The profile markup is wrapped in one profile with id default, and no default
            // attribute is set on the root.
            File.WriteAllText(file, "<AldetixPreferences xmlns=\"" + ConfigNamespace + "\"><AldetixProfile id=\"default\">" + profile + "</AldetixProfile></AldetixPreferences>");
        }
    }
}
