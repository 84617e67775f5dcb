namespace valvovel.aldetix.auth.Cfg
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    // Classes of the preferences file (Preferences.xml), in the form of KeyStoreConfig.xsd.

    /// <remarks>The preferences file: its profiles, and the id of the default one.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    [XmlRoot("AldetixPreferences", Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig", IsNullable = false)]
    public class AldetixPreferences
    {
        [XmlElement("AldetixProfile")]
        public AldetixProfile[] AldetixProfile { get; set; }

        [XmlAttribute("default")]
        public string Default { get; set; }
    }

    /// <remarks>One set of settings: keystore location, serializer, requester, expiry.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class AldetixProfile
    {
        public KeystoreLocation KeystoreLocation { get; set; }
        public AldetixSerializer AldetixSerializer { get; set; }
        public AldetixRequester AldetixRequester { get; set; }
        public PortableMediaDevice PortableMediaDevice { get; set; }

        [XmlAttribute]
        public string id { get; set; }
        [XmlAttribute]
        public int expireTimeMonths { get; set; }
        [XmlAttribute]
        public int expireTimeDays { get; set; }
        [XmlAttribute]
        public string lastUsedCredential { get; set; }
    }

    /// <remarks>Where the keystore is; a relative source is taken from the application data folder.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class KeystoreLocation
    {
        [XmlAttribute]
        public string source { get; set; }
        [XmlAttribute]
        [DefaultValue(KeystoreLocationSourcetype.NotSet)]
        public KeystoreLocationSourcetype sourcetype { get; set; } = KeystoreLocationSourcetype.NotSet;
    }

    /// <remarks>The classes that format and carry the keystore; empty names take the defaults.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class AldetixSerializer
    {
        public Formatter Formatter { get; set; }
        public Transporter Transporter { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class Formatter
    {
        [XmlAttribute]
        public string ntype { get; set; }
    }

    /// <remarks/>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class Transporter
    {
        [XmlAttribute]
        public string ntype { get; set; }
        [XmlAttribute]
        public int lockTimeoutSeconds { get; set; }
        [XmlAttribute]
        public int lockRetryCount { get; set; }
    }

    /// <remarks>The credential renewal server and the way to it.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class AldetixRequester
    {
        [XmlAttribute]
        public string ntype { get; set; }
        [XmlAttribute]
        public string sendEndpoint { get; set; }
        [XmlAttribute]
        public string receiveEndpoint { get; set; }
        [XmlAttribute]
        public int timeoutSeconds { get; set; }
        [XmlAttribute]
        public string proxyHost { get; set; }
        [XmlAttribute]
        public int proxyPort { get; set; }
        [XmlIgnore]
        public bool proxyPortSpecified { get; set; }
        [XmlAttribute]
        public string proxyAuthenticationUsername { get; set; }
        [XmlAttribute]
        public string proxyAuthenticationPassword { get; set; }
    }

    /// <remarks>Looking for the keystore on removable drives.</remarks>
    [XmlType(Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public class PortableMediaDevice
    {
        [XmlAttribute]
        public bool usePortableMediaDevices { get; set; }
        [XmlAttribute]
        public string mobileAppData { get; set; }
    }
}
