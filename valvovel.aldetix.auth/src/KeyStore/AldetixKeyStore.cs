using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Common.Logging;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// The keystore: opens (or creates) a keystore file and gives its credentials, their
    /// certificates and private keys. One instance is kept for each keystore file. Calls are
    /// made one at a time and their exceptions funnelled through AldetixKeyStoreCommonMethod: the
    /// library's own exceptions pass as they are, any other comes wrapped in an
    /// UnknownKeyStoreException. The logic is in AldetixKeyStoreImpl.
    /// </summary>
    public class AldetixKeyStore
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();
        private static readonly AldetixKeyStoreCommonMethod _factoryMethod = new AldetixKeyStoreCommonMethod(_log, false, true, false, null);

        private readonly object _syncRoot = new object();
        private readonly AldetixKeyStoreImpl _keyStoreImpl;
        private readonly AldetixKeyStoreCommonMethod _method;

        internal AldetixKeyStore(AldetixConfig config)
        {
            _keyStoreImpl = new AldetixKeyStoreImpl(config);
            _method = new AldetixKeyStoreCommonMethod(_log, false, true, true, _syncRoot);
        }

        internal AldetixKeyStoreImpl KeyStoreImpl
        {
            get { return _keyStoreImpl; }
        }

        /// <summary>Opens the keystore file, with the settings of the user's preferences file.</summary>
        public static AldetixKeyStore GetInstance(FileInfo keyStoreFile)
        {
            return _factoryMethod.CommonKeyStoreMethod(() => AldetixKeyStoreFactory.Load(keyStoreFile.FullName));
        }

        /// <summary>Opens the keystore the settings name, looking for it where they say.</summary>
        public static AldetixKeyStore GetInstance(AldetixConfig config)
        {
            return _factoryMethod.CommonKeyStoreMethod(() => AldetixKeyStoreFactory.Load(config));
        }

        /// <summary>Opens the keystore of the default preferences file, creating it if there is none.</summary>
        public static AldetixKeyStore GetInstance()
        {
            return _factoryMethod.CommonKeyStoreMethod(() => AldetixKeyStoreFactory.Load());
        }

        /// <summary>Creates a new, empty keystore; it is written on Save.</summary>
        public static AldetixKeyStore Create(FileInfo keyStoreFile)
        {
            return _factoryMethod.CommonKeyStoreMethod(() => AldetixKeyStoreFactory.Create(keyStoreFile.FullName));
        }

        /// <summary>The settings of this keystore.</summary>
        public AldetixConfig Config
        {
            get { return _keyStoreImpl.Config; }
        }

        /// <summary>Versions of the code and of the file formats.</summary>
        public AldetixVersion Version
        {
            get { return _keyStoreImpl.Version; }
        }

        /// <summary>The credentials of the keystore, without those marked deleted.</summary>
        public ReadOnlyCollection<AldetixCredential> GetAllCredentials()
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.GetCredentials(AldetixCredentialCriteria.All));
        }

        /// <summary>True when the password is that of the keystore.</summary>
        public bool IsCorrectPassword(SecureString password)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.IsCorrectPassword(password));
        }

        /// <summary>Wrong passwords given in a row; past three, each next check waits longer.</summary>
        public int GetIncorrectPasswordAttempts()
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.GetIncorrectPasswordAttempts());
        }

        /// <summary>
        /// The credential's certificate with its private key. A credential near its expiry is
        /// renewed first, and the keystore saved with the renewed one.
        /// </summary>
        public X509Certificate2 GetPrivateKey(String alias, SecureString password)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.GetPrivateKey(alias, password));
        }

        /// <summary>The credential's certificates and private key as PKCS#12, protected with the password.</summary>
        public byte[] GetPrivateKeyAsP12ByteArray(String alias, SecureString password)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.GetPrivateKeyAsP12ByteArray(alias, password));
        }

        /// <summary>Changes the password of every credential; the change is written on Save.</summary>
        public bool ChangePassword(SecureString oldPassword, SecureString newPassword)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.ChangePassword(oldPassword, newPassword));
        }

        /// <summary>Copies a credential into another keystore, protected with that keystore's password.</summary>
        public bool CopyCredential(String alias, SecureString password, AldetixKeyStore toKeyStore, SecureString toPassword, bool replaceIfFound)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.CopyCredential(alias, password, toKeyStore, toPassword, replaceIfFound));
        }

        /// <summary>Marks a credential deleted; it leaves the file on Save.</summary>
        public bool DeleteCredential(String alias)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.DeleteCredential(alias));
        }

        /// <summary>Marks the credentials deleted, all or (when one is missing) none.</summary>
        public bool DeleteCredentials(String[] aliases)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.DeleteCredentials(aliases));
        }

        /// <summary>Marks every credential deleted, and saves when asked.</summary>
        public bool DeleteStore(bool save)
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.DeleteStore(save));
        }

        /// <summary>Writes the keystore (and its backup) and reads it again.</summary>
        public bool Save()
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.Save());
        }

        /// <summary>Reads the keystore again, dropping unsaved changes.</summary>
        public bool Reload()
        {
            return _method.CommonKeyStoreMethod(() => _keyStoreImpl.Reload(false));
        }
    }
}
