/*
 * Ordered resource list whose ArrayList is allocated only on the first add, with capacity 4 unless
 * given. Before that, size is 0, contains and remove return false, indexOf returns -1, and get
 * throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections;


using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class ResourceListImpl : ResourceList
	{
		private ArrayList	list;
		private int		m_initialCapacity;

		public ResourceListImpl()
			: this(4)
		{
		}

		public ResourceListImpl(int initialCapacity)
		{
			m_initialCapacity = initialCapacity;
		}

		public Resource get(int index)
		{
			if(list == null)
				throw new ArgumentOutOfRangeException();

			return (Resource)list[index];
		}

		public int size()
		{
			return (list == null) ? 0 : list.Count;
		}

		public bool contains(Resource ld)
		{
			return (list == null) ? false : list.Contains(ld);
		}

		public bool add(Resource ld)
		{
			if(list == null)
				list = new ArrayList(m_initialCapacity);

			return list.Add(ld) >= 0;
		}

		public void add(int index, Resource ld)
		{
			if(list == null)
				list = new ArrayList(m_initialCapacity);

			list.Insert(index, ld);
		}

		public bool remove(Resource ld)
		{
			return (list == null) ? false : CollectionsManager.Remove(list, ld);
		}

		public int indexOf(Resource ld)
		{
			return (list == null) ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			// Falls back to the object's default text until the list is allocated.
			return (list == null) ? base.ToString() : list.ToString();
		}
	}
}
