/*
 * List of instance elements whose backing ArrayList is allocated only on the first add, with the
 * initial capacity passed to the constructor (4 by default). Until then, reads treat the list as
 * empty, except get, which throws. Equality with any XBRLSet is delegated to XBRLUtils.s_equals
 * together with the caller's comparison cache.
 */
using System;
using XBRLComparable = Pelvitia.XML.XBRL.XWand.Helper.XBRLComparable;
using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Support;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;


namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable()]
	public class InstanceElementListImpl: InstanceElementList, XBRLSet, XBRLComparable
	{
		/// <summary>
		/// Shared iterator returned while no backing list exists.
		/// </summary>
		protected internal static readonly IEnumerator EMPTY_ITERATOR = new EmptyIterator();
		protected internal  ArrayList list;
		/// <summary>
		/// Used only when the backing list is first allocated.
		/// </summary>
		protected internal  int m_cap;
		
		public InstanceElementListImpl():this(4)
		{
		}
		
		public InstanceElementListImpl(int m_cap)
		{
			this.m_cap = m_cap;
		}
		
		public virtual InstanceElement get(int index)
		{
			// Before the first add, every index is out of range.
			if (list == null)
				throw new ArgumentOutOfRangeException();

			return (InstanceElement) list[index];
		}
		
		public virtual int size()
		{
			if (list == null)
				return 0;

			return list.Count;
		}
		
		public virtual bool contains(InstanceElement ld)
		{
			if (list == null)
				return false;
            return list.Contains(ld);
		}
		
		public virtual bool add(InstanceElement ld)
		{
			if (list == null)
				list = new ArrayList(this.m_cap);
            // ArrayList.Add returns the new index, which is never negative, so this returns true
            // whenever it does not throw.
            return (list.Add(ld) >= 0);   
		}
		
		/// <summary>
		/// The index must lie between 0 and the current count; while nothing has been added, only 0
		/// is valid.
		/// </summary>
		public virtual void  add(int index, InstanceElement ld)
		{
			if (list == null)
				list = new ArrayList(this.m_cap);
            list.Insert(index, ld);
		}
		
		public virtual void  addAll(InstanceElementList insElemList)
		{
			// Appends in source order without skipping duplicates.
			for (int i = 0, size = insElemList.size(); i < size; i++)
			{
				InstanceElement insElem = insElemList.get(i);
				add(insElem);
			}
		}
		
		public virtual bool remove(InstanceElement ld)
		{
			if (list == null)
				return false;
            return CollectionsManager.Remove(list,ld);
		}
		
		public virtual int indexOf(InstanceElement ld)
		{
			if (list == null)
				return -1;
            return list.IndexOf(ld);
		}
		
		public virtual IEnumerator iterator()
		{
			if (list == null)
				return EMPTY_ITERATOR;

			return list.GetEnumerator();
		}
		
		public virtual void clear()
		{
			if (list == null)
				return ;

			list.Clear();
		}
		
		public virtual bool s_equals(XBRLComparable comparable, IDictionary compCache)
		{
			// Any XBRLSet can be compared, not only this class; other types give false.
			if (comparable == null || !(comparable is XBRLSet))
				return false;
			return XBRLUtils.s_equals((XBRLSet) comparable, this, compCache);
		}
		
		public override System.String ToString()
		{
			// Before allocation, falls back to the default object text.
			if (list == null)
				return base.ToString();
			return list.ToString();
		}
	}
}
