/*
 * Read-only list of LRRAttribute items: size gives the count, get reads by index, contains tests
 * membership.
 */
using System;
namespace Pelvitia.XML.XBRL.LRR
{
	
	/// <summary>LRR RoleURIs/ArcRoleURIs list
	/// </summary>
	[System.Runtime.InteropServices.Guid("629FDF37-55FE-45af-A9A9-BF3FE0D8B784")]
	public interface LRRAttributeList
	{
		bool contains(LRRAttribute attribute);
		LRRAttribute get(int index);
		int size();
	}
}
