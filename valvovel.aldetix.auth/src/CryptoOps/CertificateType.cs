namespace valvovel.aldetix.auth.CryptoOps
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://auth.dradatix.dormezo.au/AutoRenew")]
    public enum CertificateType
    {
        /// <remarks/>
        U,
        /// <remarks/>
        D,
    }
}
