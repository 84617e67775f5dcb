/*
 * Read-only store of LRRValidation entries, read by index with get, counted by size, tested with
 * contains.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>Roles validation storage
	/// </summary>
	[System.Runtime.InteropServices.Guid("76D14600-06C2-4bd6-B803-EE196C2F9A2E")]
	public interface LRRValidationList
	{
		bool contains(LRRValidation validation);
		LRRValidation get(int index);
		int size();
	}
}
