/*
 * Indexed, read-only list of usedOn entries; contains matches either an LRRUsedOn object or a
 * namespace URI and local name pair given directly.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>&lt;usedOn&gt;s storage
	/// </summary>
	[System.Runtime.InteropServices.Guid("A9633ACE-A628-42f3-AD7E-9C7C4628BF7E")]
	public interface LRRUsedOnList
	{
		bool contains(LRRUsedOn lrrUsedOn);
		bool contains(System.String namespaceURI, System.String localName);
		LRRUsedOn get(int index);
		int size();
	}
}
