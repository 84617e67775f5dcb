namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    using System;
    using System.Collections;

    
    using Pelvitia.XML.XBRL.Support;

    /// <summary> XLinkDeclListImpl Class represents a list of XLinkDecl
    /// objects, essentially provides a single point of access for manipulating and 
    /// iterating over ordered collections of XLinkDecl objects. 
    /// 
    /// </summary>
    /// <seealso cref="XLinkDecl">
    /// </seealso>
    /// <version>  XWand 100
    /// </version>
    [Serializable]
    public sealed class XLinkDeclListImpl : XLinkDeclList
    {
        /// <summary> returns the XLinkDecl at the specified 
        /// position of this list.
        /// 
        /// </summary>
        /// <param name="index">index of the element to return.
        /// </param>
        /// <returns> the element at the specified position in this list.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">if the index is out of range (index 
        /// >= size()).
        /// 
        /// </exception>
        public XLinkDecl get(int index)
        {
            
            // The backing list is created lazily by the first add, so an empty list reports out of
            // range here instead of failing on a null field.
            if (list == null)
            {
                throw new ArgumentOutOfRangeException();
            }
            return (XLinkDecl) list[index];
        }
        /// <summary> returns the number of elements in this list.
        /// 
        /// </summary>
        /// <returns> size the number of elements in this list.
        /// </returns>
        public int size()
        {
            // No add has happened yet, so the list counts as empty.
            if (list == null)
            {
                return 0;
            }
            return list.Count;
        }
        /// <summary> Appends the specified XLinkDecl 
        /// to the end of this list.
        /// 
        /// </summary>
        /// <param name="ld">XLinkDecl to be added to this list.
        /// </param>
        /// <returns> <tt>true</tt> if the element was added.
        /// </returns>
        public bool add(XLinkDecl ld)
        {
            if (list == null)
            {
                // The first add allocates the backing list with the capacity given to the
                // constructor, ten by default.
                list = new ArrayList(m_cap);
            }
            // ArrayList.Add returns the new index, which is never negative, so this always returns
            // true unless Add throws.
            return list.Add(ld) >= 0;
        }
        /// <summary> Inserts the specified XLinkDecl 
        /// at the specified position in this list.
        /// 
        /// </summary>
        /// <param name="index">index at which the specified element is to be inserted.
        /// </param>
        /// <param name="ld">element to be inserted.
        /// 
        /// </param>
        public void add(int index, XLinkDecl ld)
        {
            if (list == null)
            {
                // Insert on a fresh empty list accepts only index 0; any other index throws
                // ArgumentOutOfRangeException.
                list = new ArrayList(m_cap);
            }
            list.Insert(index, ld);
        }
        /// <summary> Removes the specified XLinkDecl from this list, if it is present.
        /// 
        /// </summary>
        /// <param name="ld">XLinkDecl to be removed from this list, if present.
        /// </param>
        /// <returns> <tt>true</tt> if this list contained the specified element.
        /// 
        /// </returns>
        public bool remove(XLinkDecl ld)
        {
        if (list == null)
        {
            // Nothing was ever added, so there is nothing to remove.
            return false;
        }
            return CollectionsManager.Remove(list,ld);
        }
        /// <summary> Returns <tt>true</tt> if this list contains the specified element. 
        /// 
        /// </summary>
        /// <param name="ld">element whose presence in this list is to be tested.
        /// </param>
        /// <returns> <tt>true</tt> if this list contains the specified XLinkDecl object.
        /// 
        /// </returns>
        public bool contains(XLinkDecl ld)
        {
        if (list == null)
        {
            return false;
        }
            return list.Contains(ld);
        }
        
        /// <summary> Returns the index in this list of the first occurrence of the 
        /// specified element, or -1 if this list does not contain this element. 
        /// 
        /// </summary>
        /// <param name="ld">element to search for.
        /// </param>
        /// <returns> The index in this List of the first occurrence of the specified element, 
        /// or -1 if the List does not contain this element.
        /// </returns>
        public int indexOf(XLinkDecl ld)
        {
            if (list == null)
            {
                // Matches ArrayList.IndexOf, which returns -1 when the element is absent.
                return - 1;
            }
            return list.IndexOf(ld);
        }

        /// <summary> returns a string represents the object.
        /// 
        /// </summary>
        /// <returns> string represents the object.
        /// </returns>
        public override System.String ToString()
        {
            if (list == null)
            {
                // Before the first add there is no backing list to describe, so the object's
                // default text is used.
                return base.ToString();
            }
            else
            {
                return list.ToString();
            }
        }
       
        /// <summary> A ArrayList of XLinkDecls</summary>
        private ArrayList list;
        
        /// <summary> Capacity of the list</summary>
        private int m_cap;

        /// <summary>
        /// Ten is only the starting capacity; the list grows past it as elements are added.
        /// </summary>
        public XLinkDeclListImpl():this(10)
        {
        }

        public XLinkDeclListImpl(int cap)
        {
            // The capacity is only stored here and takes effect when the first add allocates the
            // list.
            m_cap = cap;
        }
    }
}
