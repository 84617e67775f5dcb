/*
 * Ordered title list with the same lazy ArrayList behaviour as the resource list, allocating
 * capacity 1 by default on the first add. Before that, size is 0, contains and remove return
 * false, indexOf returns -1, and get throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections;


using Pelvitia.XML.XBRL.Support;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class TitleListImpl : TitleList
	{
		/// <summary>
		/// Capacity used when the list is first allocated.
		/// </summary>
		internal int m_cap;

		public TitleListImpl()
			: this(1)
		{
		}

		public TitleListImpl(int cap)
		{
			m_cap = cap;
		}

		public Title get(int index)
		{
			if(list == null)
				throw new ArgumentOutOfRangeException();

			return (Title)list[index];
		}

		public int size()
		{
			return (list == null) ? 0 : list.Count;
		}

		public bool contains(Title ld)
		{
			return (list == null) ? false : list.Contains(ld);
		}

		public bool add(Title ld)
		{
			if(list == null)
				list = new ArrayList(m_cap);

			return list.Add(ld) >= 0;
		}

		public void add(int index, Title ld)
		{
			if(list == null)
				list = new ArrayList(m_cap);

			list.Insert(index, ld);
		}

		public bool remove(Title ld)
		{
			return (list == null) ? false : CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Title ld)
		{
			return (list == null) ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			return (list == null) ? base.ToString() : list.ToString();
		}

		private ArrayList list;
	}
}
