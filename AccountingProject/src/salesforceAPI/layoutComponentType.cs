using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace AccountingProject.salesforceAPI
{
	[Serializable]
	[XmlType(Namespace = "urn:partner.soap.sforce.com")]
	[GeneratedCode("System.Xml", "4.0.30319.1")]
	public enum layoutComponentType
	{
		Field,
		Separator,
		SControl,
		EmptySpace
	}
}
