using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace AccountingProject.salesforceAPI
{
	[Serializable]
	[GeneratedCode("System.Xml", "4.0.30319.1")]
	[XmlType(Namespace = "urn:partner.soap.sforce.com")]
	public enum fieldType
	{
		@string,
		picklist,
		multipicklist,
		combobox,
		reference,
		base64,
		boolean,
		currency,
		textarea,
		@int,
		@double,
		percent,
		phone,
		id,
		date,
		datetime,
		time,
		url,
		email,
		encryptedstring,
		datacategorygroupreference,
		anyType
	}
}
