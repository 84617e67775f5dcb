using System;
using System.Reflection;
using System.IO;
using System.Xml.Schema;

using Common.Logging;

using valvovel.aldetix.auth.Attribute;
using valvovel.aldetix.auth.KeyStore.Exceptions;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Class to provide access to version numbers used in AldetixKeyStore
    /// </summary>
    public class AldetixVersion
    {
        /// <summary>
        /// Provides string that seperates names and version numbers in the version string.
        /// Allows subclasses to override the seperator, which will enable integration with WWS.
        /// </summary>
        protected string Seperator { get { return "; "; } }

        /// <summary>
        /// Calculate version infomastion for an xsd embedded as a resource within an assembly
        /// </summary>
        /// <param name="assembly">Assembly containing the xsd</param>
        /// <param name="xsd">Name of xsd resource</param>
        /// <returns>Schema version number</returns>
        private string GetVersionInfo(Assembly assembly, string xsd)
        {
            // Resource names come from GetManifestResourceNames on the same assembly, so the
            // stream exists. The schema's version attribute is returned as-is and may be null if
            // the xsd has none.
            Stream s = assembly.GetManifestResourceStream(xsd);
            XmlSchema vs = XmlSchema.Read(s, null);
            return vs.Version;
        }

        /// <summary>
        /// Calculate version infomastion for any xsd resources
        /// </summary>
        /// <remarks>
        /// Checks each xsd embedded as a resource in assembly
        /// e.g. valvovel.aldetix.auth.KeyStore.KeyStoreConfig.xsd
        /// </remarks>
        private void GetVersionInfoForXSDs()
        {
            // Starts as "?" so the error message names the resource being read when it failed, or
            // "?" if the failure came before the loop.
            string resource = "?";
            try
            {
                // Resources are looked up in the assembly that defines AldetixPreferences, not
                // necessarily the one holding this class.
                Assembly assembly = Assembly.GetAssembly(typeof(valvovel.aldetix.auth.Cfg.AldetixPreferences));
                string[] resourceNames = assembly.GetManifestResourceNames();
                foreach (string r in resourceNames)
                {
                    resource = r;
                    // Matching is by substring. If several resources match, the last one listed
                    // wins.
                    if (r.Contains("KeyStoreConfig.xsd"))
                    {
                        _vconfig = GetVersionInfo(assembly, r);
                    }
                    else if (r.Contains("DRADATIXCredentialStore.xsd"))
                    {
                        _vkeystore = GetVersionInfo(assembly, r);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "AldetixVersion failed to load " + resource;
                _log.Error(message, ex);
                // Any failure, including a malformed xsd, is logged and rethrown, so the
                // constructor fails.
                throw new InternalCodeException(message, ex);
            }
        }
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// "?" marks a version not yet found. The constructor's checks compare against this same
        /// instance.
        /// </summary>
        private static readonly string _unknown = "?";

        private string _vcode = _unknown;
        private string _vkeystore = _unknown;
        private string _vconfig = _unknown;
        /// <summary>
        /// The specification version is fixed here and never read at runtime.
        /// </summary>
        private string _vspecification = "1.15";

        /// <summary>
        /// Internal constructer.  Gets sets version numbers that can be determined at runtime.  Will throw exceptions
        /// if version numbers can't be determined. 
        /// </summary>
        internal AldetixVersion()
        {
            _vcode = VersionOfKeyStoreAttributeAssembly.Value();
            GetVersionInfoForXSDs();

            //prevent torlano from being created
            string message = "AldetixVersion is unabled to determine version number for ";
            // Checked in order code, preferences, keystore. Only the first missing one is
            // reported.
            if (_vcode == _unknown)
            {
                throw new InternalCodeException(message + "code. ");
            }
            if (_vconfig == _unknown)
            {
                throw new InternalCodeException(message + "preferences. ");
            }
            if (_vkeystore == _unknown)
            {
                throw new InternalCodeException(message + "keystore. ");
            }
        }

        public string Code { get { return _vcode; } }
        public string KeyStore { get { return _vkeystore; } }
        public string Config { get { return _vconfig; } }
        public string Specification { get { return _vspecification; } }

        /// <summary>
        /// Override ToSring
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Every field, including the last, is followed by the separator, e.g. "Code=1.0;
            // KeyStore=2; Config=3; Specification=1.15; ".
            return "Code=" + Code + Seperator +
                   "KeyStore=" + KeyStore + Seperator +
                   "Config=" + Config + Seperator +
                   "Specification=" + Specification + Seperator;
        }
    }
}
