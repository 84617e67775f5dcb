/*
 * An appendable ArrayList-backed list of primary items in insertion order. Duplicates stay, and
 * contains and indexOf compare by Equals.
 */
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	public class PrimaryItemListImpl : PrimaryItemList
	{
		private IList list;

		public PrimaryItemListImpl()
		{
			list = new ArrayList();
		}

		public PrimaryItemListImpl(int size)
		{
			list = new ArrayList(size);
		}

		public virtual int size()
		{
			return list.Count;
		}

		public virtual PrimaryItem get(int index)
		{
			// An index outside 0 to size() - 1 throws ArgumentOutOfRangeException.
			return (PrimaryItem)list[index];
		}

		public virtual bool contains(PrimaryItem primaryItem)
		{
			return list.Contains(primaryItem);
		}

		public virtual int indexOf(PrimaryItem primaryItem)
		{
			return list.IndexOf(primaryItem);
		}

		public virtual void add(PrimaryItem primaryItem)
		{
			list.Add(primaryItem);
		}
	}
}
