using System;
using System.Collections;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * An implementation of the <code>LinkList</code> interface.
 */
[Serializable]
public sealed class LinkListImpl : LinkList {

	/*
	 * A collection that holds each <code>Link</code> as an element with
	 * order.
	 * @see Link
	 */
	ArrayList list;

	/// <summary>
	/// Capacity used only when the first link is added.
	/// </summary>
	private int m_initialCapacity;

	/*
	 * Constructor of LinkListImpl.
	 */
	public LinkListImpl() : this(4) {
	}

	/*
	 * Constructor of LinkListImpl.
	 * 
	 * @param initialCapacity the initial capacity of a list.
	 */
	public LinkListImpl(int initialCapacity) {
		m_initialCapacity = initialCapacity;
	}

	/*
	 * This method returns the item at the specified index.
	 * 
	 * @param index The index of the item to be returned.
	 * 
	 * @return Returns the item corresponding to the specified index.
	 * 
	 * @exception System.ArgumentOutOfRangeException
	 *                If the index value exceeds the range.
	 */
	public Link get(int index) {
		// A list with no backing store yet throws for any index.
		if (list == null) {
			throw new ArgumentOutOfRangeException();
		}
		return (Link) list[index];
	}

	/*
	 * Returns the number of items.
	 * 
	 * @return Returns the number of retained items.
	 */
	public int size() {
		// Zero until the first add.
		if (list == null) {
			return 0;
		}
		return list.Count;
	}

	/*
	 * This method returns whether the given object is retained or not.
	 * 
	 * @param ld The Link which is an object to find.
	 * 
	 * @return Returns <code>true</code> when the specified element is in the
	 * list.
	 * @see Link
	 */
	public bool contains(Link ld) {
		if (list == null) {
			return false;
		}
		return list.Contains(ld);
	}

	/*
	 * This method appends a specified item to this LinkList, and the method
	 * always returns the value <code>true</code>.
	 * @param ld The Link to be appended.
	 * @return Returns the value <code>true</code> if the specified link has
	 * added in the list successfully.
	 * @see Link
	 */
	public bool add(Link ld) {
		if (list == null) {
			// The list is created lazily on the first append.
			list = new ArrayList(m_initialCapacity);
		}
		// This is always true, because ArrayList.Add returns a non-negative index.
		return list.Add(ld) >= 0;
	}

	/*
	 * This method inserts a new element immediately before an element at the
	 * specified position in a LinkList.
	 * @param index The index indicates where to insert a new element.
	 * @param ld The Link to be inserted.
	 * @exception System.ArgumentOutOfRangeException
	 *                This exception occurs when the index value exceeds the
	 *                range.
	 * @see Link
	 */
	public void add(int index, Link ld) {
		if (list == null) {
			// Insert at 0 works on a list that has never been filled.
			list = new ArrayList(m_initialCapacity);
		}
		list.Insert(index, ld);
	}

	/*
	 * This method removes a specified element from this LinkList.
	 * @param ld The Link to be removed.
	 * 
	 * @return Returns the value <code>true</code> if the specified item is
	 * removed from the list successfully.
	 * 
	 * @see Link
	 */
	public bool remove(Link ld) {
		if (list == null) {
			return false;
		}
		// Removal goes through CollectionsManager.Remove.
		return CollectionsManager.Remove(list, ld);
	}

	/*
	 * This method searches for a specified element and returns the index of
	 * the element.
	 * @param ld The Link to be looked for.
	 * @return Returns the index of the specified object in the list. If the
	 * specified item is not found in the list, this method returns -1.
	 * @see Link
	 */
	public int indexOf(Link ld) {
		if (list == null) {
			return -1;
		}
		return list.IndexOf(ld);
	}


	public override string ToString() {
		// With no backing list, the default object string is returned.
		if (list == null) {
			return base.ToString();
		}
		return list.ToString();
	}
}
}
