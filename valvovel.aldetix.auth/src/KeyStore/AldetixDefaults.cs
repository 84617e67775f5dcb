using System;
using System.IO;
using Common.Logging;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// The ALDETIX AUTH defaults.
    /// </summary>
    internal static class AldetixDefaults
    {
        internal static class Def
        {
            /// <summary>
            /// Runs once before first access to UserAppDataFolder, so the folder is fixed for the
            /// life of the process even if APPDATA changes later.
            /// </summary>
            static Def()
            {
                // When APPDATA is unset the variable is null and concatenation treats it as empty,
                // so the folder becomes a path relative to the working directory.
                var sAppData = Environment.GetEnvironmentVariable("APPDATA");
                var cDS = Path.DirectorySeparatorChar;
                _UserAppDataFolder = sAppData + cDS + "AUSkey";
            }

            private static readonly string _UserAppDataFolder;
            /// <summary>
            /// PUBLIC ACCESS to folder containing the AusKeystore.
            /// </summary>
            public static string UserAppDataFolder
            {
                get { return _UserAppDataFolder; }
            }
        }

        internal static class Cfg
        {
            private static readonly string _PreferencesFile = "Preferences.xml";
            /// <summary>
            /// PUBLIC ACCESS to preferences file.
            /// </summary>
            public static string PreferencesFile { get { return _PreferencesFile; } }

            private static readonly string _Id = "default";
            /// <summary>
            /// PUBLIC ACCESS to Id.
            /// </summary>
            public static string Id { get { return _Id; } }


            /// <summary>
            /// Expiry is the sum of months and days, so the default of 14 months with 0 days means
            /// a credential issued on the 1st of one month expires on the 1st, 14 months later.
            /// </summary>
            private static readonly int _ExpireTimeMonths = 14;
            /// <summary>
            /// PUBLIC ACCESS to expireTime.
            /// </summary>
            public static int ExpireTimeMonths
            {
                get { return _ExpireTimeMonths; }
            }

            private static readonly int _ExpireTimeDays = 0;
            /// <summary>
            /// PUBLIC ACCESS to expireTime.
            /// </summary>
            public static int ExpireTimeDays
            {
                get { return _ExpireTimeDays; }
            }
         
            /// <summary>
            /// Empty means no credential has been used yet.
            /// </summary>
            private static readonly string _LastUsedCredential = string.Empty;
            /// <summary>
            /// PUBLIC ACCESS to lastUsedCredential.
            /// </summary>
            public static string LastUsedCredential
            {
                get { return _LastUsedCredential; }
            }
            
            private static readonly string _Source_Name = "KeyStore.xml";
            /// <summary>
            /// PUBLIC ACCESS to source_name
            /// </summary>
            public static string Source_Name
            {
                get { return _Source_Name; }
            }
           
            private static readonly string _AldetixRequester_SendEndpoint = "https://keystore.example/services/renew.aspx?pid=71";
            /// <summary>
            /// PUBLIC ACCESS to aldetixRequester_SendEndpoint
            /// </summary>
            public static string AldetixRequester_SendEndpoint
            {
                get { return _AldetixRequester_SendEndpoint; }
            }
           
            /// <summary>
            /// Static fields initialise in declaration order, so this must stay below the send
            /// endpoint or it would read null.
            /// </summary>
            private static readonly string _AldetixRequester_ReceiveEndpoint = _AldetixRequester_SendEndpoint;
            /// <summary>
            /// PUBLIC ACCESS to aldetixRequester_ReceiveEndpoint
            /// </summary>
            public static string AldetixRequester_ReceiveEndpoint
            {
                get { return _AldetixRequester_ReceiveEndpoint; }
            }
           
            /// <summary>
            /// Timeout for renewal requests, in seconds.
            /// </summary>
            private static readonly int _AldetixRequester_TimeoutSeconds = 10;
            /// <summary>
            /// PUBLIC ACCESS to aldetixRequester_TimeoutSeconds.
            /// </summary>
            public static int AldetixRequester_TimeoutSeconds
            {
                get { return _AldetixRequester_TimeoutSeconds; }
            }

            private static readonly bool _UsePortableMediaDevices = false;
            /// <summary>
            /// PUBLIC ACCESS to usePortableMediaDevices.
            /// </summary>
            public static bool UsePortableMediaDevices
            {
                get { return _UsePortableMediaDevices; }
            }

            /// <summary>
            /// Uses forward slashes regardless of platform, unlike the local folder built with the
            /// directory separator.
            /// </summary>
            private static readonly string _MobileAppData = "/AUSkey/KeyStore.xml";
            /// <summary>
            /// PUBLIC ACCESS to mobileAppData.
            /// </summary>
            public static string MobileAppData { get { return _MobileAppData; } }
        }
    }
}
