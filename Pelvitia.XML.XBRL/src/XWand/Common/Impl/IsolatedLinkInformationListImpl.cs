using System;
using System.Collections;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * An implementation of the <code>IsolatedLinkInformationList</code>
 * interface.
 */
[Serializable]
public sealed class IsolatedLinkInformationListImpl :
	IsolatedLinkInformationList {
	/*
	 * A collection that holds each {@link IsolatedLinkInformation} as an
	 * element with order.
	 * 
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	IList list;

	/// <summary>
	/// Capacity used for the backing list when the first item is added.
	/// </summary>
	internal int m_cap;

	/*
	 * Constructor of IsolatedLinkInformationListImpl.
	 */
	public IsolatedLinkInformationListImpl() : this(2) {
	}

	/*
	 * Constructor of IsolatedLinkInformationListImpl.
	 * 
	 * @param initialCapacity the initial capacity of a list.
	 */
	public IsolatedLinkInformationListImpl(int cap) {
		// The capacity is stored only; no list exists until an item is added.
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
	public IsolatedLinkInformation get(int index) {
		// A list that has never been filled has no backing store, so every index is out of range.
		if (list == null) {
			throw new ArgumentOutOfRangeException();
		}
		return (IsolatedLinkInformation) list[index];
	}

	/*
	 * Returns the number of items.
	 * 
	 * @return Returns the number of items retained.
	 */
	public int size() {
		// A list that has never been filled reports zero.
		if (list == null) {
			return 0;
		}
		return list.Count;
	}

	/*
	 * This method returns whether the given object is retained or not.
	 * 
	 * @param ld The {@link IsolatedLinkInformation} which is an object to
	 * find.
	 * @return true when the specified instance exists.
	 * 
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	public bool contains(IsolatedLinkInformation ld) {
		// Membership follows the Equals implementation of the elements.
		if (list == null) {
			return false;
		}
		return list.Contains(ld);
	}

	/*
	 * This method appends the specified IsolatedLinkInformation to this
	 * {@link IsolatedLinkInformationList}, and this method always returns
	 * <code>true</code>.
	 * @param ld The specified IsolatedLinkInformation which is to be
	 * appended.
	 * @return Returns <code>true</code> if a specified
	 * IsolatedLinkInformation is appended in the list.
	 * 
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	public bool add(IsolatedLinkInformation ld) {
		if (list == null) {
			// The list is created lazily with the stored capacity.
			list = new ArrayList(m_cap);
		}
		// ArrayList.Add returns the new index, which is never negative, so this is always true.
		return list.Add(ld) >= 0;
	}

	/*
	 * This method inserts a new element immediately before an element at the
	 * specified position in a IsolatedLinkInformationList.
	 * @param index The index indicates where to insert a new element.
	 * @param ld The IsolatedLinkInformation to be inserted.
	 * @exception System.ArgumentOutOfRangeException
	 *                This exception occurs when the index value exceeds the
	 *                range.
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	public void add(int index, IsolatedLinkInformation ld) {
		if (list == null) {
			// An insert on a list with no backing store yet creates it first, so index 0 works
			// there.
			list = new ArrayList(m_cap);
		}
		list.Insert(index, ld);
	}

	/*
	 * This method removes a specified element from this
	 * IsolatedLinkInformationList.
	 * @param ld The IsolatedLinkInformation to be deleted.
	 * @return Returns the value <code>true</code> if the specified
	 * IsolatedLinkInformation is retained in the list and removed
	 * successfully.
	 * 
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	public bool remove(IsolatedLinkInformation ld) {
		if (list == null) {
			return false;
		}
		// Contains is checked first because IList.Remove does not report whether anything was
		// removed; only the first match is removed.
		bool ret = list.Contains(ld);
		list.Remove(ld);
		return ret;
	}

	/*
	 * This method searches for a specified element and returns the index of
	 * the element.
	 * @param ld The IsolatedLinkInformation to be looked for.
	 * @return Returns the index corresponding to the specified object. If no
	 * match is found it returns -1.
	 * 
	 * @see Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation
	 */
	public int indexOf(IsolatedLinkInformation ld) {
		// A list with no backing store yet has no matches.
		if (list == null) {
			return -1;
		}
		return list.IndexOf(ld);
	}

	public override string ToString() {
		if (list == null) {
			// With no backing list, the default object string is returned.
			return base.ToString();
		}
		return list.ToString();
	}
}
}
