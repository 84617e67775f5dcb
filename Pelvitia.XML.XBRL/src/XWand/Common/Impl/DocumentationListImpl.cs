using System;
using System.Collections;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * An implementation of the <code>DocumentationList</code> interface.
 */
[Serializable]
public sealed class DocumentationListImpl : DocumentationList {

	/*
	 * A collection that holds each <code>Documentation</code> as an element
	 * with order.
	 * @see Documentation
	 */
	ArrayList list;

	/// <summary>
	/// Capacity used only when the backing list is first created, not at construction.
	/// </summary>
	internal int m_cap;
	/*
	 * Constructor of DocumentationListImpl.
	 */
	public DocumentationListImpl() : this(1) {
	}

	/*
	 * Constructor of DocumentationListImpl.
	 * 
	 * @param initialCapacity the initial capacity of a list.
	 */
	public DocumentationListImpl(int cap) {
		// No list is allocated here; an empty DocumentationListImpl holds a null list until the
		// first add.
		m_cap = cap;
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
	public Documentation get(int index) {
		// An empty list has no backing store yet, so any index is out of range.
		if (list == null) {
			throw new ArgumentOutOfRangeException();
		}
		return (Documentation) list[index];
	}

	/*
	 * Returns the number of items.
	 * 
	 * @return Returns the number of items retained.
	 */
	public int size() {
		// A list that has never had an item added reports zero.
		if (list == null) {
			return 0;
		}
		return list.Count;
	}

	/*
	 * This method returns whether the given object is retained or not.
	 * 
	 * @param ld The <code>Documentation</code> which is an object to find.
	 * @return true when the specified instance exists.
	 * @see Documentation
	 */
	public bool contains(Documentation ld) {
		if (list == null) {
			return false;
		}
		return list.Contains(ld);
	}

	/*
	 * This method appends the specified Documentation to this
	 * DocumentationList, and this method always returns <code>true</code>.
	 * @param ld The specified <code>Documentation</code> which is to be
	 * appended.
	 * @return Returns <code>true</code> if a specified
	 * <code>Documentation</code> is appended in the list.
	 * @see Documentation
	 */
	public bool add(Documentation ld) {
		if (list == null) {
			// The list is created on the first insertion, so lists that stay empty never allocate.
			list = new ArrayList(m_cap);
		}
		// ArrayList.Add returns the new index, which is never negative, so this is always true.
		return list.Add(ld) >= 0;
	}

	/*
	 * This method inserts a new element immediately before an element at the
	 * specified position in a <code>DocumentationList</code>.
	 * @param index The index indicates where to insert a new element.
	 * @param ld The <code>Documentation</code> to be inserted.
	 * @exception System.ArgumentOutOfRangeException
	 *                This exception occurs when the index value exceeds the
	 *                range.
	 * @see Documentation
	 */
	public void add(int index, Documentation ld) {
		if (list == null) {
			list = new ArrayList(m_cap);
		}
		// Insert accepts indices from 0 to Count; an index of 0 on a new list appends the first
		// element.
		list.Insert(index, ld);
	}

	/*
	 * This method removes a specified element from this DocumentationList.
	 * @param ld The <code>Documentation</code> to be deleted.
	 * @return Returns the value <code>true</code> if the specified
	 * <code>Documentation</code> is retained in the list and removed
	 * successfully.
	 * @see Documentation
	 */
	public bool remove(Documentation ld) {
		if (list == null) {
			return false;
		}
		// Unlike the other list types, removal goes through CollectionsManager.Remove rather than
		// a Contains/Remove pair.
		return CollectionsManager.Remove(list, ld);
	}

	/*
	 * This method searches for a specified element and returns the index of
	 * the element.
	 * @param ld The <code>Documentation</code> to be looked for.
	 * @return Returns the index corresponding to the specified object. If no
	 * match is found it returns -1.
	 * @see Documentation
	 */
	public int indexOf(Documentation ld) {
		if (list == null) {
			return -1;
		}
		return list.IndexOf(ld);
	}

	public override string ToString() {
		if (list == null) {
			// With no backing list, this falls back to the default object string.
			return base.ToString();
		}
		return list.ToString();
	}
}
}
