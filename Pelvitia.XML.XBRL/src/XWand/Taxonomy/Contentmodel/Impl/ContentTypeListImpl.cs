/*
 * Backs the list with an ArrayList; every reader treats a missing list as empty, and both add
 * overloads create it with the capacity given at construction.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A list of complex type definitions. The backing list is created on the first add, so an empty list costs
	/// no storage.
	/// </summary>
	[Serializable]
	public sealed class ContentTypeListImpl : ContentTypeList
	{
		private ArrayList list;
		internal int m_cap;

		/// <summary>
		/// The default capacity is 4.
		/// </summary>
		public ContentTypeListImpl() : this(4)
		{
		}

		public ContentTypeListImpl(int cap)
		{
			this.m_cap = cap;
		}

		public ContentType get(int index)
		{
			// An untouched list throws the same exception ArrayList gives for a bad index.
			if (list == null)
				throw new ArgumentOutOfRangeException();
			return (ContentType) list[index];
		}

		public int size()
		{
			return list == null ? 0 : list.Count;
		}

		public bool contains(ContentType ld)
		{
			return list != null && list.Contains(ld);
		}

		public bool add(ContentType ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			// ArrayList.Add returns the new index, which is never negative, so this returns true.
			return list.Add(ld) >= 0;
		}

		public void add(int index, ContentType ld)
		{
			if (list == null)
				list = new ArrayList(m_cap);
			// On a new list only index 0 is accepted; any other index throws.
			list.Insert(index, ld);
		}

		public bool remove(ContentType ld)
		{
			// Returns false when nothing was ever added.
			return list != null && CollectionsManager.Remove(list, ld);
		}

		public int indexOf(ContentType ld)
		{
			// Gives -1 like ArrayList.IndexOf when absent.
			return list == null ? -1 : list.IndexOf(ld);
		}

		public override string ToString()
		{
			return list == null ? base.ToString() : list.ToString();
		}
	}
}
