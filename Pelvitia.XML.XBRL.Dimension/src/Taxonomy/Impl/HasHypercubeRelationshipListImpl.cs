/*
 * Stores has-hypercube relationships in an ArrayList that is allocated only when needed. A null
 * list counts as empty for size, contains, indexOf and clear. The first add creates the list with
 * capacity five. Entries are compared with Equals, and repeats are kept.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

	/// <summary>
    /// This class is used for storing the HasHypercubeRelationships 
	/// instance of the ArrayList class. It implements methods provided by 
	/// HasHypercubeRelationshipList interface.
	/// </summary>
    public class HasHypercubeRelationshipListImpl : HasHypercubeRelationshipList
    {
        private IList list;

        public HasHypercubeRelationshipListImpl() { }

        /// <summary>
        /// Preallocates capacity only; the list still starts with zero entries.
        /// </summary>
        public HasHypercubeRelationshipListImpl(int size)
        {
            this.list = new ArrayList(size);
        }

        public virtual int size()
        {
            return (list == null) ? 0 : list.Count;
        }
        
        public virtual HasHypercubeRelationship get(int index)
        {
            // Rejects both a never-created list and a negative or too-large index with
            // IndexOutOfRangeException, rather than ArrayList's own exception.
            if (!(list != null && index >= 0 && index < list.Count))
            {
                throw new System.IndexOutOfRangeException("index : " + index);
            }
            return (HasHypercubeRelationship)list[index];
        }
        
        public virtual bool contains(HasHypercubeRelationship rel)
        {
            return (list != null && list.Contains(rel));
        }
        
        public virtual void add(HasHypercubeRelationship rel)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            list.Add(rel);
        }
        
        public virtual void add(int index, HasHypercubeRelationship rel)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            // Positions 0 through Count are valid here; a larger index throws from
            // ArrayList.Insert.
            list.Insert(index, rel);
        }
        
        public virtual bool remove(HasHypercubeRelationship rel)
        {
            if (list != null)
            {
                // Records presence before removal so the caller learns whether anything was
                // removed. Only the first matching entry goes.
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
                // Returns the removed entry; an invalid index on a filled list throws from
                // ArrayList, and a null list yields null.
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

        public virtual int indexOf(HasHypercubeRelationship rel)
        {
            if (list == null) 
            {
                return -1;
            }
            // Reports -1 both for a never-created list and for an absent entry.
            return list.IndexOf(rel);
        }
    }
}
