/*
 * Exposes three read-only values, a namespace URI, a short Use value and an NCName, without
 * setters.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>Represents roleURI or arcroleURI.
	/// </summary>
	[System.Runtime.InteropServices.Guid("D4CDF2A9-5ED3-46bb-BCB2-77D12208DD07")]
	public interface LRRAttribute
	{
		System.String NamespaceURI
		{
		    get;
			
		}
		short Use
		{
		    get;
			
		}
		System.String NCName
		{
		    get;
			
		}
	}
}
