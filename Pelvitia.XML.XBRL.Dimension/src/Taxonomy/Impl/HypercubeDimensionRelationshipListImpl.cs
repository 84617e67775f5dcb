/*
 * Holds hypercube-dimension relationships in a lazily created ArrayList. Until the first add, the
 * field stays null and reads behave as if the list were empty. Adding allocates room for five
 * entries. Lookups and removals rely on Equals, and the same relationship may appear more than
 * once.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

	/// <summary>
	/// This class is used for storing the HypercudeDimensionRelationship
	/// in an instance of the ArrayList class. It implements methods provided by the 
	/// HypercubeDimensionRelationshipList interface.
	/// </summary>
    public class HypercubeDimensionRelationshipListImpl : HypercubeDimensionRelationshipList
    {
        private IList list;

        public HypercubeDimensionRelationshipListImpl() { }

        public HypercubeDimensionRelationshipListImpl(int size)
        {
            // The argument sets capacity, not length, so size() reports 0 until something is
            // added.
            this.list = new ArrayList(size);
        }

        public virtual int size()
        {
            return (list == null) ? 0 : list.Count;
        }
        
        public virtual HypercubeDimensionRelationship get(int index)
        {
            if (!(list != null && index >= 0 && index < list.Count))
            {
                // Every invalid access, including any access before the first add, throws
                // IndexOutOfRangeException with the index in its message, e.g. "index : -1".
                throw new System.IndexOutOfRangeException("index : " + index);
            }
            return (HypercubeDimensionRelationship)list[index];
        }
        
        public virtual bool contains(HypercubeDimensionRelationship rel)
        {
            return (list != null && list.Contains(rel));
        }
        
        public virtual void add(HypercubeDimensionRelationship rel)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            list.Add(rel);
        }
        
        public virtual void add(int index, HypercubeDimensionRelationship rel)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            // Valid insert positions run from 0 to Count inclusive, so inserting at Count appends.
            list.Insert(index, rel);
        }
        
        public virtual bool remove(HypercubeDimensionRelationship rel)
        {
            if (list != null)
            {
                // Presence is recorded before removal to produce the return value. With
                // duplicates, only the earliest one is removed.
                bool result = list.Contains(rel);
                list.Remove(rel);
                return result;
            }
            return false;
        }
        
        public virtual Object remove(int index)
        {
            if (list != null) 
            {
                // Gives back the removed element. A bad index on an allocated list makes ArrayList
                // throw, while an unallocated list just returns null.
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

        public virtual int indexOf(HypercubeDimensionRelationship rel)
        {
            if (list == null) 
            {
                return -1;
            }
            // IndexOf finds the first entry equal to rel, or -1 if none matches.
            return list.IndexOf(rel);
        }
    }
}
