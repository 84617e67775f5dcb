/*
 * Holds hypercubes in a lazily created ArrayList, using the same null-means-empty rules as the
 * other list classes. It adds sort, which reorders the hypercubes in place by xlink role and then
 * by the text of their element declaration, both compared ordinally. The nested comparator reaches
 * the list's comparer field through the enclosing instance it is constructed with.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// This class is used for storing the Hypercubes in an instance of the ArrayList class. 
    /// It implements methods provided by HypercubeList interface.
    /// </summary>
    public class HypercubeListImpl : HypercubeList
    {
        private IList list;
        /// <summary>
        /// One ordinal comparer per list, shared with every comparator that sort creates.
        /// </summary>
        private IComparer comparer = new MyStringComparator();

        public HypercubeListImpl() { }

        public HypercubeListImpl(int size)
        {
            this.list = new ArrayList(size);
        }

        public virtual int size()
        {
            return (list == null) ? 0 : list.Count;
        }
        
        public virtual Hypercube get(int index)
        {
            if (!(list != null && index >= 0 && index < list.Count))
            {
                // Throws when nothing was ever added or the index falls outside 0..Count-1.
                throw new System.IndexOutOfRangeException("index : " + index);
            }
            return (Hypercube)list[index];
        }
        
        public virtual bool contains(Hypercube hypercube)
        {
            return (list != null && list.Contains(hypercube));
        }
        
        public virtual void add(Hypercube hypercube)
        {
            if (list == null) 
            {
                list = new ArrayList(5);
            }
            list.Add(hypercube);
        }
        
        public virtual void add(int index, Hypercube hypercube)
        {
            if (list == null)
            {
                list = new ArrayList(5);
            }
            list.Insert(index, hypercube);
        }
        
        public virtual bool remove(Hypercube hypercube)
        {
            if (list != null) 
            {
                bool result = list.Contains(hypercube);
                list.Remove(hypercube);
                return result;
            }
            return false;
        }
        
        public virtual Object remove(int index)
        {
            if (list != null) 
            {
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

        public virtual int indexOf(Hypercube hypercube)
        {
            if (list == null) 
            {
                return -1;
            }
            return list.IndexOf(hypercube);
        }

        /// <summary>
        /// Sorts the hypercubes by xlink role, then by element declaration.
        /// </summary>
        public virtual void sort()
        {
            if (list == null) 
            {
                return;
            }
            // A never-filled list returns early. Otherwise the underlying list is reordered in
            // place, so get and indexOf report new positions afterwards.
            CollectionsManager.Sort(list, new AnonymousClassComparator(this));
        }

        private class AnonymousClassComparator : IComparer
        {
            // Constructor.
            public AnonymousClassComparator(HypercubeListImpl enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private HypercubeListImpl enclosingInstance;
            public HypercubeListImpl Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
            }            
            public virtual int Compare(object o1, object o2)
            {
                Hypercube h1 = (Hypercube) o1;
                Hypercube h2 = (Hypercube) o2;
                string lr1 = h1.XLinkRole;
                string lr2 = h2.XLinkRole;
              
                int compareValue = 0;

                // Null roles sort after every non-null role: null against "r" gives 1, "r" against
                // null gives -1, and two nulls count as equal.
                if (lr1 == null)
                {
                    if (lr2 != null)
                    {
                        compareValue = 1;
                    }
                }
                else
                {
                    if (lr2 == null)
                    {
                        compareValue = -1;
                    }
                    else
                    {
                        // Ordinal comparison goes by character code, so "Z" sorts before "a".
                        compareValue=Enclosing_Instance.comparer.Compare(lr1, lr2);
                    }
                }
                if (compareValue != 0)
                {
                    return compareValue;
                }
                // Tie-break for equal roles: two hypercubes with role "r" are ordered by their
                // element declarations' ToString text.
                return Enclosing_Instance.comparer.Compare(h1.ElementDecl.ToString(), h2.ElementDecl.ToString());
            }
        }
    }
}
