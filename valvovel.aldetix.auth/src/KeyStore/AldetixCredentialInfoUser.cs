using System.Xml;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Internal class that implements user credential information for the ALDETIX keystore.
    /// </summary>
    internal class AldetixCredentialInfoUser : AldetixCredentialInfo, IAldetixCredentialInfoUser
    {
        private string _givenNames;
        private string _familyName;
        private string _personID;

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="alias">Alias given to credential</param>
        /// <param name="abn">ABN of entity credential applies to</param>
        /// <param name="credentialExtensions">Collection of extensions allows applications to store arbitrary data with the credential</param>
        /// <param name="givenNames">Given names of the person</param>
        /// <param name="familyName">Family name of the person</param>
        /// <param name="personID">Person identifier</param>
        public AldetixCredentialInfoUser(string alias, string abn, XmlNode credentialExtensions, string givenNames, string familyName, string personID)
            : base(alias, abn, credentialExtensions)
        {
            _givenNames = givenNames;
            _familyName = familyName;
            _personID = personID;
        }

        /// <summary>
        /// Copy constructor; like the device info, the extensions node is deep-cloned.
        /// </summary>
        public AldetixCredentialInfoUser(AldetixCredentialInfoUser aldetixUserCredentialInfo)
            : this(aldetixUserCredentialInfo.Alias, aldetixUserCredentialInfo.OrganisationAbn, aldetixUserCredentialInfo.CredentialExtensions == null ? null : aldetixUserCredentialInfo.CredentialExtensions.CloneNode(true),
                   aldetixUserCredentialInfo.GivenNames, aldetixUserCredentialInfo.FamilyName, aldetixUserCredentialInfo.PersonID)
        {
        }

        public string GivenNames { get { return _givenNames; } }

        public string FamilyName { get { return _familyName; } }

        public string PersonID { get { return _personID; } }
    }
}
