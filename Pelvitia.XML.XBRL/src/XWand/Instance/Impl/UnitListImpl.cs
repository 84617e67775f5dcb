/*
 * Stores Unit objects in an untyped ArrayList and forwards each operation to it, casting on read;
 * insertion order is kept and neither duplicates nor nulls are rejected.
 */
using System;
using System.Collections;
using CollectionsManager = Pelvitia.XML.XBRL.Support.CollectionsManager;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{	
	[Serializable]
	public sealed class UnitListImpl : UnitList
	{
		private ArrayList list;

        public UnitListImpl()
		{
			list = new ArrayList();
		}

		public Unit @get(int index)
		{
			return (Unit)list[index];
		}

		public int size()
		{
			return list.Count;
		}
		
		public bool contains(Unit ld)
		{
			return list.Contains(ld);
		}
		
		public bool add(Unit ld)
		{
			// ArrayList.Add returns the new item's index, which is never negative, so this always
			// returns true.
			return list.Add(ld) >= 0;
		}
		
		public void add(int index, Unit ld)
		{
			// Insert accepts an index equal to size(), which appends.
			list.Insert(index, ld);
		}

		public bool remove(Unit ld)
		{
			return CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Unit ld)
		{
			return list.IndexOf(ld);
		}
		
		public override System.String ToString()
		{
			return list.ToString();
		}
	}
}
