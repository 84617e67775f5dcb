/*
 * Holds LRRRequirement entries read-only: count them with size, fetch by index with get, check
 * with contains.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>Roles requirement storage
	/// </summary>
	[System.Runtime.InteropServices.Guid("F8D726D9-43AC-4284-9140-E3B082F72662")]
	public interface LRRRequirementList
	{
		bool contains(LRRRequirement req);
		LRRRequirement get(int index);
		int size();
	}
}
