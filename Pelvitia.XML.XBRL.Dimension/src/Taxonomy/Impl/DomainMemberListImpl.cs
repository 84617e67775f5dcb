/*
 * Keeps domain members in an ArrayList that is created lazily. The parameterless constructor
 * leaves the list null, every read treats null as empty, and the first add allocates a capacity of
 * five. Duplicates and null entries are accepted, and membership tests use the members' Equals.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
    
    /// <summary>
    /// This class is used for storing the domain members in an instance of the 
    /// <code>ArrayList</code> class. It implements methods provided by the 
    /// <code>DomainMemberList</code> interface.
    /// </summary>
    public class DomainMemberListImpl : DomainMemberList
    {
        private IList list;

        public DomainMemberListImpl() { }

        public DomainMemberListImpl(int size)
        {
            // The size argument is only the initial capacity, so size() still returns 0 after this
            // constructor.
            this.list = new ArrayList(size);
        }

        public virtual int size()
        {
            return (list == null) ? 0 : list.Count;
        }
        
        public virtual DomainMember get(int index)
        {
            // Throws IndexOutOfRangeException naming the index when the list is null or the index
            // is outside 0..Count-1, for example "index : 3" on a two-item list.
            if (!(list != null && index >= 0 && index < list.Count))
            {
                throw new System.IndexOutOfRangeException("index : " + index);
            }
            return (DomainMember)list[index];
        }
        
        public virtual bool contains(DomainMember elemDeclRel)
        {
            return (list != null && list.Contains(elemDeclRel));
        }
        
        public virtual void add(DomainMember dm)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            list.Add(dm);
        }
        
        public virtual void add(int index, DomainMember dm)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            // Insert accepts indexes 0..Count, so on a freshly created list only 0 is valid.
            list.Insert(index, dm);
        }
        
        public virtual bool remove(DomainMember elemDeclRel)
        {
            if (list != null)
            {
                // Contains is checked first because ArrayList.Remove reports nothing. Only the
                // first equal entry is removed, so any duplicate stays in the list.
                bool result = list.Contains(elemDeclRel);
                list.Remove(elemDeclRel);
                return result;
            }
            return false;
        }
        
        public virtual Object remove(int index)
        {
            if (list != null) 
            {
                // On an existing list, an out-of-range index throws ArgumentOutOfRangeException
                // from ArrayList. A list that was never filled returns null instead.
                Object result = list[index];
                list.RemoveAt(index);
                return result;
            }
            return null;
        }
        
        public virtual void clear()
        {
            if (list != null) 
            {
                list.Clear();
            }
        }

        public virtual int indexOf(DomainMember dm)
        {
            if (list == null)
	        {
                return -1;
            }
            return list.IndexOf(dm);
        }
    }
}
