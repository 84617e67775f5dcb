using System.Xml;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Internal class that implements credential information for the ALDETIX keystore.
    /// </summary>
    internal abstract class AldetixCredentialInfo : IAldetixCredentialInfo
    {
        /// <summary>
        /// These are set only by the constructor and have no setters, so they stay fixed for the
        /// object's life.
        /// </summary>
        private string _alias;
        private string _abn;
        private XmlNode _credentialExtensions;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="alias">Alias given to credential</param>
        /// <param name="abn">ABN of entity credential applies to</param>
        /// <param name="credentialExtensions">Collection of extensions allows applications to store arbitrary data with the credential</param>
        protected AldetixCredentialInfo(string alias, string abn, XmlNode credentialExtensions)
        {
            _alias = alias;
            _abn = abn;
            // The node is kept by reference, so changes made through the caller's node are visible
            // here. The base copy constructor shares it the same way.
            _credentialExtensions = credentialExtensions;
        }

        /// <summary>
        /// Internal copy constructor.
        /// </summary>
        /// <param name="aldetixCredentialInfo">Credential object to be copied</param>
        protected AldetixCredentialInfo(AldetixCredentialInfo aldetixCredentialInfo)
            : this(aldetixCredentialInfo.Alias, aldetixCredentialInfo.OrganisationAbn, aldetixCredentialInfo.CredentialExtensions)
        {
        }

        /// <summary>
        /// Defines valid credential types, internal use only
        /// </summary>
        public enum AldetixCredentialType
        {
            /// <summary>Unknown credential type</summary>
            None = 0,
            /// <summary>User type credential</summary>
            User = 1,
            /// <summary>Device type credential</summary>
            Device = 2
        }

        /// <summary>
        /// Gets credential type (user or device).
        /// </summary>
        /// <value>Indicates whether this is a user or device credential.</value>
        public CredentialType CredentialType
        {
            get
            {
                // The type comes from the runtime class. Anything other than
                // AldetixCredentialInfoUser reports DeviceCredential.
                if (this is AldetixCredentialInfoUser)
                {
                    return KeyStore.CredentialType.UserCredential;
                }
                
                return KeyStore.CredentialType.DeviceCredential;
            }
        }

        /// <summary>
        /// Gets alias associated with this credential.
        /// </summary>
        public string Alias
        {
            get
            {
                return _alias;
            }
        }

        /// <summary>
        /// Gets organization ABN associated with this credential.
        /// </summary>
        public string OrganisationAbn
        {
            get
            {
                return _abn;
            }
        }

        /// <summary>
        /// Gets reference to an XML document that stores extensions.
        /// </summary>
        public XmlNode CredentialExtensions
        {
            get
            {
                return _credentialExtensions;
            }
        }

        /// <summary>
        /// Static and shared by all credential types. Unlike the version string, it has no trailing
        /// space.
        /// </summary>
        private static string _seperator = ";";
        protected string Seperator { get { return _seperator; } }

        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // E.g. "Alias=a;OrganisationAbn=123" with no trailing separator, so subclasses add
            // their own separator before extra fields. A null alias prints as empty.
            return "Alias=" + Alias + Seperator +
                   "OrganisationAbn=" + OrganisationAbn;
        }
    }
}
