/*
 * Keeps simple type definitions in order in an ArrayList made on the first add; size, contains and
 * indexOf give 0, false and -1 until then, while get throws ArgumentOutOfRangeException for any
 * index.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A list of simple type definitions. The backing list is created on the first add, so an empty list costs
	/// no storage.
	/// </summary>
	[Serializable]
	public sealed class SimpleTypeListImpl : SimpleTypeList
	{
		private ArrayList list;
		internal int m_cap;

		public SimpleTypeListImpl() : this(4)
		{
		}

		public SimpleTypeListImpl(int cap)
		{
			this.m_cap = cap;
		}

		public SimpleType get(int index)
		{
			if (list == null)
				throw new ArgumentOutOfRangeException();
			return (SimpleType) list[index];
		}

		public int size()
		{
			return list == null ? 0 : list.Count;
		}

		public bool contains(SimpleType ld)
		{
			return list != null && list.Contains(ld);
		}

		public bool add(SimpleType ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			return list.Add(ld) >= 0;
		}

		public void add(int index, SimpleType ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			// Before any add, only index 0 is valid, since Insert rejects an index above the
			// current count.
			list.Insert(index, ld);
		}

		public bool remove(SimpleType ld)
		{
			// False when nothing was ever added; otherwise the result of
			// CollectionsManager.Remove.
			return list != null && CollectionsManager.Remove(list, ld);
		}

		public int indexOf(SimpleType ld)
		{
			return list == null ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			return list == null ? base.ToString() : list.ToString();
		}
	}
}
