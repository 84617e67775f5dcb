namespace Dradatix.Core.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="IdentificationDetails.IdentifierName.TextType", Namespace="http://dradatix.dormezo.au/comn/sbdm.02.data")]
    public enum IdentificationDetailsIdentifierNameTextType {
        
        AgencyInternetDomainName,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Message.Event.Item.Severity.CodeType", Namespace="http://dradatix.dormezo.au/comn/sbdm.02.data")]
    public enum MessageEventItemSeverityCodeType {
        
        Error,
        
        Warning,
        
        Information,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Message.Timestamp.GenerationSource.CodeType", Namespace="http://dradatix.dormezo.au/comn/sbdm.02.data")]
    public enum MessageTimestampGenerationSourceCodeType {
        
        BusinessEntity,
        
        DRADATIXCore,
        
        GovernmentAgency,
        
        VANguard,
    }
}
