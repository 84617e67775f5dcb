/*
 * Checks that AldetixConfig writes preferences that validate against the schema embedded in the
 * library, keeps the proxy password in memory, and leaves every proxy password out of the file.
 * Each test puts Preferences.xml in a fresh folder from TestKeyStore.NewPath, so no earlier file
 * is read back.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using valvovel.aldetix.auth.KeyStore;
using Xunit;

namespace valvovel.aldetix.auth.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void SavesAndLoadsPreferencesWithoutTheProxyPassword()
        {
            // The folder is new, so the file does not exist yet and the config starts from
            // defaults, such as expireTimeMonths 14.
            string file = Path.Combine(Path.GetDirectoryName(TestKeyStore.NewPath()), "Preferences.xml");
            AldetixConfig config = new AldetixConfig(file, "");
            Assert.Equal(14, config.Current.expireTimeMonths);
            config.Current.KeystoreLocation.source = "/keystores/keystore.xml";
            config.Current.AldetixRequester.sendEndpoint = "http://127.0.0.1:8790/";
            config.Current.AldetixRequester.proxyAuthenticationPassword = "secret";

            config.Save();

            // Saving leaves the in-memory password untouched.
            Assert.Equal("secret", config.Current.AldetixRequester.proxyAuthenticationPassword);
            XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            settings.Schemas.Add(XmlSchema.Read(typeof(AldetixConfig).Assembly.GetManifestResourceStream("valvovel.aldetix.auth.KeyStore.KeyStoreConfig.xsd"), null));
            // With schema validation on, reading to the end throws on any violation, so the empty
            // loop is the check.
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                while (reader.Read()) { }
            }
            AldetixConfig loaded = new AldetixConfig(file, "");
            Assert.Equal("/keystores/keystore.xml", loaded.Current.KeystoreLocation.source);
            Assert.Equal("http://127.0.0.1:8790/", loaded.Current.AldetixRequester.sendEndpoint);
            // The password reads back as an empty string, not as the saved value.
            Assert.Equal("", loaded.Current.AldetixRequester.proxyAuthenticationPassword);
        }

        [Fact]
        public void SavesNoProxyPasswordOfAnotherProfile()
        {
            string file = Path.Combine(Path.GetDirectoryName(TestKeyStore.NewPath()), "Preferences.xml");
            AldetixConfig config = new AldetixConfig(file, "");
            Cfg.AldetixProfile office = new Cfg.AldetixProfile { id = "office", AldetixRequester = new Cfg.AldetixRequester { proxyAuthenticationPassword = "secret" } };
            // A second profile with id office sits next to the current one.
            config.Preferences.AldetixProfile = new[] { config.Current, office };

            config.Save();

            // Searching the raw text covers every profile written to the file.
            Assert.DoesNotContain("secret", File.ReadAllText(file));
            Assert.Equal("secret", office.AldetixRequester.proxyAuthenticationPassword);
        }
    }
}
