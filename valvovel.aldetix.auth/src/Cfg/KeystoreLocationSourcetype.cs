namespace valvovel.aldetix.auth.Cfg
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://auth.aldetix.dormezo.au/credential/xsd/KeyStoreConfig")]
    public enum KeystoreLocationSourcetype
    {
        /// <remarks/>
        file,
        /// <remarks/>
        stream,
        /// <remarks>Not given in the preferences: the keystore is looked for on first load.</remarks>
        NotSet,
    }
}
