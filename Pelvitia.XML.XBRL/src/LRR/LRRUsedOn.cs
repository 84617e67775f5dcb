/*
 * Names one element by namespace URI and local name; both values are read-only, with no setters.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>roleURI/arcroleURI and &lt;usedOn&gt;s pair
	/// </summary>
	[System.Runtime.InteropServices.Guid("E2616B62-3232-4635-B4AA-4114BD8C0A71")]
	public interface LRRUsedOn
	{
		System.String NamespaceURI
		{
		    get;
			
		}
		System.String LocalName
		{
		    get;
			
		}
	}
}
