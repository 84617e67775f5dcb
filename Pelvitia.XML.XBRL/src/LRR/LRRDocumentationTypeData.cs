/*
 * Offers documentation content both as a string and as an XML fragment, with an XHTML flag and
 * language, all read-only.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	[System.Runtime.InteropServices.Guid("2C06A5CE-24C9-4ccf-A030-385DCDB80B22")]
	public interface LRRDocumentationTypeData
	{
		System.String DataAsString
		{
		    get;
			
		}
		System.Xml.XmlDocumentFragment Data
		{
		    get;
			
		}
		bool XHTMLData
		{
		    get;
			
		}
		System.String Language
		{
		    get;
			
		}
		
	}
}
