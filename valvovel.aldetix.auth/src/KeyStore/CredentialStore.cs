/*
 * Classes that XmlSerializer maps to and from the keystore XML, with no logic of their own beyond
 * get/set properties. The root holds a list of credential entries, and each entry carries the
 * certificate data, protected key material and an integrity value.
 */
namespace valvovel.aldetix.auth.KeyStore
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;

    // Classes of the keystore file, in the form of DRADATIXCredentialStore.xsd.

    /// <remarks>The keystore: the salt shared by its credentials, extensions, and the credentials.</remarks>
    [XmlType(AnonymousType = true, Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStore")]
    [XmlRoot("credentialStore", Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStore", IsNullable = false)]
    public class credentialStore
    {
        /// <summary>
        /// base64Binary makes the serializer write the byte array as base64 text, and a null array
        /// leaves the element out.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] salt { get; set; }
        /// <summary>
        /// Kept as a raw XmlElement, so extension content needs no class of its own here.
        /// </summary>
        public XmlElement storeExtensions { get; set; }
        public credentialStoreCredentials credentials { get; set; }
    }

    /// <remarks/>
    [XmlType(AnonymousType = true, Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStore")]
    public class credentialStoreCredentials
    {
        /// <summary>
        /// A named XmlElement on an array drops the inner wrapper, so each entry is a repeated
        /// credential element directly inside credentials.
        /// </summary>
        [XmlElement("credential")]
        public credentialStoreCredentialsCredential[] credential { get; set; }
    }

    /// <remarks>One credential; credentialType is U (user) or D (device).</remarks>
    [XmlType(AnonymousType = true, Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStore")]
    public class credentialStoreCredentialsCredential
    {
        public string abn { get; set; }
        public string name1 { get; set; }
        public string name2 { get; set; }
        public string personId { get; set; }
        public string legalName { get; set; }
        public string serialNumber { get; set; }
        /// <summary>
        /// These DateTime values are not nullable, so all three are always written.
        /// </summary>
        public DateTime creationDate { get; set; }
        public DateTime notBefore { get; set; }
        public DateTime notAfter { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] sha1fingerprint { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] publicCertificate { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] protectedPrivateKey { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] credentialSalt { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] integrityValue { get; set; }
        public XmlElement credentialExtensions { get; set; }

        /// <summary>
        /// id and credentialType are attributes of the credential element, not child elements; a
        /// null string leaves the attribute out.
        /// </summary>
        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public string credentialType { get; set; }
    }
}
