using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A list of the parts of a reference. The backing list is created on the first add, so an empty list costs
	/// no storage.
	/// </summary>
	[Serializable]
	public sealed class PartListImpl : PartList
	{
		private ArrayList list;
		internal int m_cap;

		public PartListImpl() : this(4)
		{
		}

		public PartListImpl(int cap)
		{
			this.m_cap = cap;
		}

		public Part get(int index)
		{
			if (list == null)
				throw new ArgumentOutOfRangeException();
			return (Part) list[index];
		}

		public int size()
		{
			return list == null ? 0 : list.Count;
		}

		public bool contains(Part ld)
		{
			return list != null && list.Contains(ld);
		}

		public bool add(Part ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			return list.Add(ld) >= 0;
		}

		public void add(int index, Part ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			list.Insert(index, ld);
		}

		public bool remove(Part ld)
		{
			return list != null && CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Part ld)
		{
			return list == null ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			return list == null ? base.ToString() : list.ToString();
		}
	}
}
