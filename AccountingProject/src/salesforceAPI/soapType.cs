using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace AccountingProject.salesforceAPI
{
	[Serializable]
	[XmlType(Namespace = "urn:partner.soap.sforce.com")]
	[GeneratedCode("System.Xml", "4.0.30319.1")]
	public enum soapType
	{
		[XmlEnum("tns:ID")]
		tnsID,
		[XmlEnum("xsd:base64Binary")]
		xsdbase64Binary,
		[XmlEnum("xsd:boolean")]
		xsdboolean,
		[XmlEnum("xsd:double")]
		xsddouble,
		[XmlEnum("xsd:int")]
		xsdint,
		[XmlEnum("xsd:string")]
		xsdstring,
		[XmlEnum("xsd:date")]
		xsddate,
		[XmlEnum("xsd:dateTime")]
		xsddateTime,
		[XmlEnum("xsd:time")]
		xsdtime,
		[XmlEnum("xsd:anyType")]
		xsdanyType
	}
}
