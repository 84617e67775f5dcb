using System;
using System.Collections;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
/*
 * An implementation of the <code>LinkModelList</code> interface.
 */
[Serializable]
public sealed class LinkModelListImpl : LinkModelList {

	/*
	 * A collection that hold each LinkModel as en element with order.
	 * 
	 * @see LinkModel
	 */
	ArrayList list;

	/// <summary>
	/// Capacity used when the first model is added.
	/// </summary>
	private int m_initialCapacity;

	/*
	 * Constructor of LinkModelListImpl.
	 */
	public LinkModelListImpl() : this(10) {
	}

	/*
	 * Constructor of LinkModelListImpl.
	 * 
	 * @param initialCapacity the initial capacity of a list.
	 */
	public LinkModelListImpl(int initialCapacity) {
		m_initialCapacity = initialCapacity;
	}

	/*
	 * This method returns an item at the specified index.
	 * 
	 * @param index The index of an item to be returned.
	 * 
	 * @return Returns an item corresponding to the specified index.
	 * 
	 * @exception System.ArgumentOutOfRangeException
	 *                If the index value exceeds the range.
	 * 
	 * @see LinkModel
	 */
	public LinkModel get(int index) {
		// A list with no backing store yet throws for any index.
		if (list == null) {
			throw new ArgumentOutOfRangeException();
		}
		return (LinkModel) list[index];
	}

	/*
	 * Returns the number of items.
	 * 
	 * @return Returns the number of items retained.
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
	 * @param ld The LinkModel which is an object to find.
	 * @return true when the specified instance exists.
	 * 
	 * @see LinkModel
	 */
	public bool contains(LinkModel ld) {
		if (list == null) {
			return false;
		}
		return list.Contains(ld);
	}

	/*
	 * This method appends the specified LinkModel to this LinkModelList, and
	 * this method always returns <code>true</code>.
	 * @param ld The specified LinkModel which is to be appended.
	 * @return Returns <code>true</code> if a specified LinkModel is appended
	 * in the list.
	 * 
	 * @see LinkModel
	 */
	public bool add(LinkModel ld) {
		if (list == null) {
			// The list is created lazily on the first append.
			list = new ArrayList(m_initialCapacity);
		}
		// This is always true, because ArrayList.Add returns a non-negative index.
		return list.Add(ld) >= 0;
	}

	/*
	 * This method inserts a new element immediately before an element at the
	 * specified position in a LinkModelList.
	 * @param index The index indicates where to insert a new element.
	 * @param ld The LinkModel to be inserted.
	 * @exception System.ArgumentOutOfRangeException
	 *                This exception occurs when the index value exceeds the
	 *                range.
	 * @see LinkModel
	 */
	public void add(int index, LinkModel ld) {
		if (list == null) {
			// The list is created before inserting, so index 0 works on a new list.
			list = new ArrayList(m_initialCapacity);
		}
		list.Insert(index, ld);
	}

	/*
	 * This method removes a specified element from this LinkModelList.
	 * @param ld The LinkModel to be deleted.
	 * @return Returns the value <code>true</code> if the specified LinkModel
	 * is retained in the list and removed successfully.
	 * @see LinkModel
	 */
	public bool remove(LinkModel ld) {
		if (list == null) {
			return false;
		}
		// Removal goes through CollectionsManager.Remove.
		return CollectionsManager.Remove(list, ld);
	}

	/*
	 * This method searches for a specified element and returns the index of
	 * the element.
	 * @param ld The LinkModel to be looked for.
	 * @return Returns the index corresponding to the specified object. If no
	 * match is found it returns -1.
	 * @see LinkModel
	 */
	public int indexOf(LinkModel ld) {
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
