/*
 * Lets callers count LRRDefinition entries with size, read one by index with get, or test
 * membership.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>Roles definition storage
	/// </summary>
	[System.Runtime.InteropServices.Guid("DE6AC77D-F61E-49fe-881B-C1CA95EBF651")]
	public interface LRRDefinitionList
	{
		bool contains(LRRDefinition def);
		LRRDefinition get(int index);
		int size();
	}
}
