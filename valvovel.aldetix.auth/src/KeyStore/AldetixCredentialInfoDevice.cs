using System.Xml;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Internal class that implements credential information for the ALDETIX keystore.
    /// </summary>
    internal class AldetixCredentialInfoDevice : AldetixCredentialInfo, IAldetixCredentialInfoDevice
    {
        /// <summary>
        /// Fixed after construction. The copy constructor deep-clones the extensions node, and null
        /// stays null, so copies share no XML with the source. The strings are immutable and are
        /// shared as they are.
        /// </summary>
        private string _deviceName;

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="alias">Alias given to credential</param>
        /// <param name="abn">ABN of entity credential applies to</param>
        /// <param name="credentialExtensions">Collection of extensions allows applications to store arbitrary data with the credential</param>
        /// <param name="deviceName">The unique name to be used for the device</param>
        public AldetixCredentialInfoDevice(string alias, string abn, XmlNode credentialExtensions, string deviceName)
            :base(alias, abn, credentialExtensions)
        {
            _deviceName = deviceName;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="aldetixDeviceCredentialInfo">credential to be copied</param>
        public AldetixCredentialInfoDevice(AldetixCredentialInfoDevice aldetixDeviceCredentialInfo)
            : this(aldetixDeviceCredentialInfo.Alias, aldetixDeviceCredentialInfo.OrganisationAbn, aldetixDeviceCredentialInfo.CredentialExtensions == null ? null : aldetixDeviceCredentialInfo.CredentialExtensions.CloneNode(true), aldetixDeviceCredentialInfo.DeviceName)
        {
        }

        /// <summary>
        /// Gets the unique full device name of the device.
        /// </summary>
        /// <value>DN string representing the unique name of the device.</value>
        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
        }

        /// <summary>
        /// Implements a custom ToString format
        /// </summary>
        /// <returns>string in ToString format describing the object</returns>
        public override string ToString()
        {
            // E.g. "Alias=a;OrganisationAbn=123;DeviceName=d". The base string has no trailing
            // separator, so one is added here first.
            return base.ToString() + Seperator + "DeviceName=" + DeviceName;
        }
    }
}
