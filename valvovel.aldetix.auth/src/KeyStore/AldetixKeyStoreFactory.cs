/*
 * Returns one cached keystore object per resolved keystore file path, first working out where that
 * file is and whether it may be used. Each public Load or Create overload builds or takes a config
 * and funnels into the main Load, which may resolve the location by search, checks existence
 * against the create or open mode, probes that the path is writable, and then stores a reloaded
 * keystore in a shared dictionary. The config's stored location is the state linking these steps:
 * it is set before the dictionary key is read from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using valvovel.aldetix.auth.CryptoOps;
using valvovel.aldetix.auth.KeyStore.Exceptions;
using eKeyStoreLocationSource = valvovel.aldetix.auth.Cfg.KeystoreLocationSourcetype;
using valvovel.aldetix.auth.Shared;

using Common.Logging;

namespace valvovel.aldetix.auth.KeyStore
{
    using System.IO;

    /// <summary>Called to get a new instance of an AldetixKeyStore.
    ///  Ensures that there is only 1 instance created for each keystore file.</summary>
    internal static class AldetixKeyStoreFactory
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by all callers, keyed by the full path of the resolved keystore location, so
        /// later loads of the same file return the same object.
        /// </summary>
        private static Dictionary<string, AldetixKeyStore> _stores = new Dictionary<string, AldetixKeyStore>();

        public static AldetixKeyStore Load(AldetixConfig config, String keyStorePath = null)
        {
            // A keystore file given by path is always checked; otherwise the location is resolved
            // only once per config, and after that the stored location is used.
            if (keyStorePath != null || config.Current.KeystoreLocation.sourcetype == eKeyStoreLocationSource.NotSet)
            {
                InitKeyStoreLocation(config, keyStorePath ?? SearchForKeyStore(config));
            }

            // Using the full name lets a relative and an absolute spelling of the same file map to
            // one entry.
            string key = config.GetKeyStoreLocation().FullName;
            if (!_stores.ContainsKey(key))
            {
                lock (_stores)
                {
                    // Checked again under the lock so that two callers racing past the first check
                    // still add only one store for a key.
                    if (!_stores.ContainsKey(key))
                    {
                        AldetixKeyStore keyStore = new AldetixKeyStore(config);
                        // The store is reloaded once, before it is cached.
                        keyStore.KeyStoreImpl.Reload(true);
                        _stores.Add(key, keyStore);
                    }
                }
            }
            return _stores[key];
        }

        /// <summary>
        /// Uses the default preferences file and saves it with CreateKeyStoreIfNotFound set, so a
        /// missing keystore puts the config into creation mode instead of throwing.
        /// </summary>
        public static AldetixKeyStore Load()
        {
            AldetixConfig config = new AldetixConfig(AldetixDefaults.Cfg.PreferencesFile, string.Empty);
            config.CreateKeyStoreIfNotFound = true;
            config.Save();
            return Load(config);
        }

        public static AldetixKeyStore Load(String keyStorePath)
        {
            return Load(new AldetixConfig(AldetixDefaults.Cfg.PreferencesFile, string.Empty), keyStorePath);
        }

        /// <summary>
        /// With IsCreatingKeyStore set, InitKeyStoreLocation throws KeyStoreFoundException if the
        /// file already exists.
        /// </summary>
        public static AldetixKeyStore Create(String keyStorePath)
        {
            return Load(new AldetixConfig(AldetixDefaults.Cfg.PreferencesFile, string.Empty) {IsCreatingKeyStore = true}, keyStorePath);
        }

        /// <summary>
        /// Records the path in the config, enforces the existence rule for the current mode, and
        /// then runs the writability probe.
        /// </summary>
        private static void InitKeyStoreLocation(AldetixConfig config, string path)
        {
            config.SetKeyStoreLocation(path);
            if (config.IsCreatingKeyStore)
            {
                if (File.Exists(path))
                {
                    _log.Error(m=>m("Keystore already exists found."));
                    throw new KeyStoreFoundException(config.GetKeyStoreLocation().FullName);
                }
            }
            else
            {
                if (!File.Exists(path))
                {
                    if (config.CreateKeyStoreIfNotFound)
                    {
                        // A missing file is turned into a creation request, so later code sees the
                        // same flag as an explicit Create.
                        config.IsCreatingKeyStore = true;
                    }
                    else
                    {
                        _log.Error(m=>m("Keystore not found."));
                        throw new KeyStoreNotFoundException(config.GetKeyStoreLocation().FullName);
                    }
                }
            }
            CheckIfWritable(config.GetKeyStoreLocation().FullName);
        }

        private static string SearchForKeyStore(AldetixConfig config)
        {
            using (TracerM.GetInstance())
            {
                _log.Debug(m=>m(config.ToString()));
                // When portable devices are enabled but the configured app data path is absolute,
                // no drive is searched, path stays empty and the exception below is thrown.
                string path = String.Empty;
                if (config.PortableMediaDevicesEnabled)
                {
                    if (!AldetixConfig.IsAbsolutePath(config.PortableMediaDevicesMobileAppData))
                    {
                        path = SearchForPortableMediaDevice(config.PortableMediaDevicesMobileAppData);
                    }
                    if (String.IsNullOrEmpty(path))
                    {
                        throw new KeyStoreNotFoundException("Searching PortableMediaDevices (removable drives) enabled. Keystore not found: "
                                                            + path + ".");
                    }
                }
                else
                {
                    if (AldetixConfig.IsAbsolutePath(config.Current.KeystoreLocation.source))
                    {
                        path = config.Current.KeystoreLocation.source;
                    }
                    else
                    {
                        // A relative source is resolved against the folder of the preferences
                        // file.
                        path = Path.Combine(config.PreferencesFile.DirectoryName, config.Current.KeystoreLocation.source);
                    }
                }
                // A path naming an existing directory is rejected as not found.
                if (Directory.Exists(path))
                {
                    throw new KeyStoreNotFoundException(path);
                }
                _log.Info("TorlaNoFactory.SearchForKeyStore: Keystore resolved to " + path);
                return path;
            }
        }

        private static string SearchForPortableMediaDevice(string path)
        {
            // Joining to a backslash makes the path rooted, so, for example, keys\ks.dat becomes
            // \keys\ks.dat and, on drive e:, e:\keys\ks.dat.
            path = Path.Combine("\\", path);
            _log.Debug(m=>m("Looking for {0}", path));
            string magicStr = "a:;b:;c:;d:;e:;f:;g:;h:;i:;j:;k:;l:;m:;n:;o:;p:;q:;r:;s:;t:;u:;v:;w:;x:;y:;z:";
            string[] magic = magicStr.Split(";".ToCharArray());
            foreach (string drive in magic)
            {
                DriveInfo driveInfo = new DriveInfo(drive);
                if (driveInfo.DriveType == DriveType.Removable)
                {
                    // Only removable drives are tried, in letter order, and the first one holding
                    // the file wins.
                    string keyStorePath = drive + path;
                    _log.Debug(m=>m("Trying {0}", keyStorePath));
                    if (File.Exists(keyStorePath))
                    {
                        return keyStorePath;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Probes by opening an existing file for writing, or by creating its folder and an empty
        /// file and then deleting it; any failure becomes KeyStoreNotWritableException with the
        /// cause attached.
        /// </summary>
        private static void CheckIfWritable(String path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    Directory.CreateDirectory(fileInfo.Directory.FullName);
                    using (FileStream fileStream = File.Create(path))
                    {
                        fileStream.Close();
                    }
                    File.Delete(path);
                }
                else
                {
                    using (FileStream fileStream = File.OpenWrite(path))
                    {
                        fileStream.Close();
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error(m=>m("Keystore not writeable."));
                throw new KeyStoreNotWritableException(path,e);
            }
        }
    }
}
