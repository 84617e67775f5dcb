using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using Common.Logging;
using valvovel.aldetix.auth.Cfg;
using valvovel.aldetix.auth.KeyStore.Exceptions;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Configuration settings for the KeyStore class
    /// </summary>
    public class AldetixConfig
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        private AldetixPreferences _preferences = new AldetixPreferences();
        private FileInfo _preferencesPath;
        
        private String _absoluteKeyStorePath = String.Empty;
        
        private AldetixProfile _current;
        private Dictionary<string, AldetixProfile> _profiles = new Dictionary<string, AldetixProfile>();

        /// <summary>
        /// Resolve filename to application default etc
        /// </summary>
        public static FileInfo AldetixFileInfo(string path)
        {
            string tmp = path;

            if (IsAbsolutePath(path))
            {
                return new FileInfo(tmp);
            }
            
            tmp = Path.Combine( AldetixDefaults.Def.UserAppDataFolder, path );
            
            return new FileInfo(tmp);
        }

        /// <summary>
        /// Indexes every loaded profile by id for Profile(). Dictionary.Add throws on a duplicate
        /// id, so two profiles sharing an id make construction fail.
        /// </summary>
        private void SetData()
        {
            foreach (AldetixProfile config in _preferences.AldetixProfile)
            {
                _profiles.Add(config.id, config);
            }
        }

        /// <summary>
        /// Initialises from the given preferences file, or the default one in the user's application data folder
        /// </summary>
        public AldetixConfig(string preferencesFile, string profileId)
        {
            using (TracerM.GetInstance())
            {
                if (string.IsNullOrEmpty(preferencesFile))
                {
                    preferencesFile = AldetixDefaults.Cfg.PreferencesFile;
                }
                FileInfo preferencesPath = AldetixFileInfo(preferencesFile);
                if (preferencesPath.Exists)
                {
                    Read(preferencesPath, profileId);
                }
                else
                {
                    CreateDefaultPreferences(preferencesPath);
                }
                // SetData must run last, after Read or CreateDefaultPreferences has replaced
                // _preferences, or the index would point at the old profile array.
                SetData();
            }
        }

        /// <summary>
        /// Initialises with an uninitialised preferences file - will revert to default and return it on save if this is the case.
        /// </summary>
        /// <param name="profileId">The id of the Current AldetixProfile. If null, the Preferences.default value will be used. If still not set, the first AldetixProfile element will be used and Current will be initialised with this element.</param>
        public AldetixConfig(FileInfo preferencesFile, string profileId) : this(preferencesFile == null? string.Empty : preferencesFile.FullName, profileId)
        {
        }

        /// <summary>
        /// Initialises with an uninitialised preferences file - will revert to default and return it on save if this is the case.
        /// </summary>
        public AldetixConfig(FileInfo preferencesFile) : this (preferencesFile,string.Empty)
        {
        }

        /// <summary>
        /// Create an empty preferences AldetixConfig
        /// </summary>
        public AldetixConfig()
        {
            using (TracerM.GetInstance())
            {
                // This path is always combined with the application data folder and skips
                // AldetixFileInfo, so the default name is never checked for being absolute.
                CreateDefaultPreferences(new FileInfo(Path.Combine(AldetixDefaults.Def.UserAppDataFolder, AldetixDefaults.Cfg.PreferencesFile)));
                SetData();
            }
        }

        /// <summary>
        /// Save configuration to specified file
        /// </summary>
        public void Save(FileInfo preferencesFile)
        {
            // This replaces the remembered path, so later calls to Save() with no argument also
            // write to this file.
            using (TracerM.GetInstance())
            {
                _preferencesPath = preferencesFile;
                Save();
            }
        }

        /// <summary>
        /// Save configuration to file configured when this one is created
        /// </summary>
        public void Save()
        {
            using (TracerM.GetInstance())
            {
                // Creates the target folder first because FileStream does not create missing
                // directories. FileMode.Create truncates an existing file.
                Directory.CreateDirectory(_preferencesPath.Directory.FullName);
                using (FileStream fs = new FileStream(_preferencesPath.FullName, FileMode.Create, FileAccess.Write))
                {
                    Save(fs);
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Save configuration to internal store
        /// </summary>
        /// <param name="output"></param>
        internal void Save(out byte[] output)
        {
            using (TracerM.GetInstance())
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Save(ms);
                    output = ms.ToArray();
                    ms.Close();
                }
            }
        }

        /// <summary>
        /// Save configuration to a supplied stream
        /// </summary>
        /// <param name="output">Write destination</param>
        public void Save(Stream output)
        {
            // Blanks the proxy passwords of all profiles for the length of the write so they never
            // reach the output, and puts them back in finally even when serialization throws.
            using (TracerM.GetInstance())
            {
                // clear the proxy passwords so that they are not written out
                AldetixProfile[] profiles = _preferences.AldetixProfile ?? new AldetixProfile[0];
                String[] passwds = new String[profiles.Length];
                for (int i = 0; i < profiles.Length; i++)
                {
                    if (profiles[i] != null && profiles[i].AldetixRequester != null)
                    {
                        passwds[i] = profiles[i].AldetixRequester.proxyAuthenticationPassword;
                        profiles[i].AldetixRequester.proxyAuthenticationPassword = "";
                    }
                }

                try
                {
                    Write(output);
                }
                finally
                {
                    for (int i = 0; i < profiles.Length; i++)
                    {
                        if (profiles[i] != null && profiles[i].AldetixRequester != null)
                        {
                            profiles[i].AldetixRequester.proxyAuthenticationPassword = passwds[i];
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The current configuration
        /// </summary>
        public AldetixProfile Current
        {
            get
            {
                return _current;
            }
            set
            {
                _current = value;
            }
        }

        /// <summary>
        /// Preferences collection from the file
        /// </summary>
        public AldetixPreferences Preferences
        {
            get
            {
                return _preferences;
            }
        }
                
        /// <summary>
        /// The file where the config has been loaded from
        /// </summary>
        public FileInfo PreferencesFile
        {
            get
            {
                // Returns a new FileInfo so callers cannot alter the stored path object. Throws if
                // no path has been set.
                return new FileInfo(_preferencesPath.FullName);
            }
            internal set
            {
                _preferencesPath = value;
            }
        }

        /// <summary>
        /// True if the store is being created for the first time
        /// </summary>
        public bool IsCreatingKeyStore
        {
            get
            {
                return _createKeyStore;
            }
            set
            {
                _createKeyStore = value;
            }
        }

        internal bool CreateKeyStoreIfNotFound
        {
            get
            {
                return _createKeyStoreIfNotFound;
            }
            set
            {
                _createKeyStoreIfNotFound = value;
            }
        }

        /// <summary>
        /// An absolute path set through the internal SetKeyStoreLocation takes priority over the
        /// profile's source, which is resolved relative to the application data folder.
        /// </summary>
        public FileInfo GetKeyStoreLocation()
        {
            if (!string.IsNullOrEmpty(_absoluteKeyStorePath))
            {
                return new FileInfo(_absoluteKeyStorePath);
            }
            return AldetixFileInfo(Current.KeystoreLocation.source);
        }
        
        /// <summary>
        /// Returns null for an unknown id instead of throwing. A null profileId throws from
        /// TryGetValue.
        /// </summary>
        public AldetixProfile Profile(string profileId)
        {
            AldetixProfile p;
            _profiles.TryGetValue(profileId, out p);
            return p;
        }


        [Obsolete("AldetixConfig.SetKeyStoreLocation is deprecated. Please use Current.KeystoreLocation.source instead.", false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Always)]
        public void SetKeyStoreLocation(FileInfo keyStoreFile)
        {
            using (TracerM.GetInstance())
            {
                Current.KeystoreLocation.sourcetype = KeystoreLocationSourcetype.file;
                // Only the file name is kept and the directory is dropped, so the keystore is then
                // resolved inside the application data folder.
                Current.KeystoreLocation.source = keyStoreFile.Name;
            }
        }

        internal void SetKeyStoreLocation(string keystorePath)
        {
            _absoluteKeyStorePath = new FileInfo(keystorePath).FullName;
        }
        
        /// <summary>
        /// Fills in only the fields that are missing. A zero in the numeric fields counts as unset,
        /// so an explicit 0 timeout or expiry can never be kept. When receiveEndpoint is empty it
        /// copies sendEndpoint after that has been defaulted.
        /// </summary>
        private void InitDefaultConfig(AldetixProfile cfg)
        {
            if (String.IsNullOrEmpty(cfg.id)) cfg.id = AldetixDefaults.Cfg.Id;
            if (cfg.AldetixRequester == null) cfg.AldetixRequester =  new Cfg.AldetixRequester();
            if (String.IsNullOrEmpty(cfg.AldetixRequester.sendEndpoint)) cfg.AldetixRequester.sendEndpoint = AldetixDefaults.Cfg.AldetixRequester_SendEndpoint;
            // Depends on the line above: by now sendEndpoint is never empty, so receiveEndpoint
            // always gets a usable value.
            if (String.IsNullOrEmpty(cfg.AldetixRequester.receiveEndpoint)) cfg.AldetixRequester.receiveEndpoint = cfg.AldetixRequester.sendEndpoint;
            if (cfg.AldetixRequester.timeoutSeconds == 0) cfg.AldetixRequester.timeoutSeconds = AldetixDefaults.Cfg.AldetixRequester_TimeoutSeconds;
            if (cfg.expireTimeMonths == 0) cfg.expireTimeMonths = AldetixDefaults.Cfg.ExpireTimeMonths;
            if (cfg.expireTimeDays == 0) cfg.expireTimeDays = AldetixDefaults.Cfg.ExpireTimeDays;

            if (cfg.KeystoreLocation == null)
            {
                cfg.KeystoreLocation = new KeystoreLocation();
                cfg.KeystoreLocation.sourcetype = KeystoreLocationSourcetype.file;
            }

            if (String.IsNullOrEmpty(cfg.KeystoreLocation.source)) 
                cfg.KeystoreLocation.source = AldetixDefaults.Cfg.Source_Name;

            if (cfg.AldetixSerializer == null) cfg.AldetixSerializer = new AldetixSerializer();
            if (cfg.AldetixSerializer.Formatter == null) cfg.AldetixSerializer.Formatter = new Formatter();
            if (cfg.AldetixSerializer.Transporter == null) cfg.AldetixSerializer.Transporter = new Transporter();
        }

        /// <summary>
        /// Replaces any loaded preferences with a single default profile that becomes Current.
        /// </summary>
        private void CreateDefaultPreferences(FileInfo preferencesPath)
        {
            _preferencesPath = preferencesPath;
            if (_preferencesPath == null) _preferencesPath = new FileInfo(AldetixDefaults.Cfg.PreferencesFile);

            _preferences = new AldetixPreferences();
            CreateDefaultProfile();
        }

        private void CreateDefaultProfile()
        {
            _preferences.AldetixProfile = new AldetixProfile[1];
            _preferences.AldetixProfile[0] = new AldetixProfile();
            _current = _preferences.AldetixProfile[0];
            InitDefaultConfig(_current);
        }
        
        private void Read(FileInfo preferencesPath, string profileId)
        {
            _preferencesPath = preferencesPath;
            using (FileStream fs = new FileStream(preferencesPath.FullName, FileMode.Open, FileAccess.Read))
            {
                Read(fs, profileId);
                fs.Close();
            }

            // A file whose profile list is missing or empty is treated like a new file and gets
            // one default profile.
            if (_preferences.AldetixProfile == null || _preferences.AldetixProfile.Length == 0)
            {
                CreateDefaultProfile();
            }
        }

        /// <summary>
        /// Current is chosen by id in this order: the profileId argument, then the file's Default
        /// attribute, then the built-in default id. If none of these match, the first profile is
        /// used. When several profiles share the id, the last one wins.
        /// </summary>
        private void Read(Stream stream, string profileId)
        {
            _current = null;
            XmlSerializer x = new XmlSerializer(typeof(AldetixPreferences));

            _preferences = (AldetixPreferences)x.Deserialize(stream);

            if (_preferences.AldetixProfile != null)
            {
                string id = profileId;
                if (string.IsNullOrEmpty(id))
                {
                    id = _preferences.Default;
                }
                if (string.IsNullOrEmpty(id))
                {
                    id = AldetixDefaults.Cfg.Id;
                }
                foreach (AldetixProfile config in _preferences.AldetixProfile)
                {
                    // Defaults are applied to every profile, not only the selected one, so any
                    // profile can later be made Current safely.
                    InitDefaultConfig(config);
                    if (config.id == id)
                    {
                        _current = config;
                    }
                }
                if (_current == null && _preferences.AldetixProfile.Length > 0)
                {
                    _current = _preferences.AldetixProfile[0];
                }
            }
        }

        private void Write(Stream stream)
        {
            XmlSerializer x = new XmlSerializer(typeof(AldetixPreferences));

            x.Serialize(stream, _preferences);
        }

        bool _createKeyStore;
        bool _createKeyStoreIfNotFound;
    
        /// <summary>
        /// A profile with no PortableMediaDevice element falls back to the built-in defaults. These
        /// two getters throw if Current is null.
        /// </summary>
        internal bool PortableMediaDevicesEnabled 
        { 
            get
            {
                if( Current.PortableMediaDevice != null)
                {
                    return Current.PortableMediaDevice.usePortableMediaDevices;
                }
                return AldetixDefaults.Cfg.UsePortableMediaDevices;
            }
        }

        internal string PortableMediaDevicesMobileAppData 
        { 
            get
            {
                if (Current.PortableMediaDevice != null)
                {
                    return Current.PortableMediaDevice.mobileAppData;
                }
                return AldetixDefaults.Cfg.MobileAppData;
            }
        }

        ///<summary>
        ///Is it an absolute path or an relative path?
        ///</summary>
        internal static bool IsAbsolutePath(String path)
        {
            if (path.StartsWith("\\\\") || path.StartsWith("//"))
            {
                return true;
            }

            if (path.Length > 1 && path.Substring(1,1).Equals(":"))
            {
                return true;
            }

            return false;
        }
    }
}
