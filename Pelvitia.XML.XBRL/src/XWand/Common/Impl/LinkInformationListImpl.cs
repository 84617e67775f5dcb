using System;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * An implementation of the LinkInformationList interface.
 */
[Serializable]
public sealed class LinkInformationListImpl : LinkInformationList {

	/*
	 * A collection that holds each LinkInformation as an element with order.
	 * 
	 * @see LinkInformation
	 */
	IList list;
	/// <summary>
	/// Capacity used when the backing list is first created.
	/// </summary>
	internal int m_cap;

	/*
	 * Constructor of LinkInformationListImpl.
	 */
	public LinkInformationListImpl() : this(2) {
	}

	/*
	 * Constructor of LinkInformationListImpl.
	 * 
	 * @param initialCapacity the initial capacity of a list.
	 */
	public LinkInformationListImpl(int cap) {
		m_cap = cap;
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
	 * @see LinkInformation
	 */
	public LinkInformation get(int index) {
		// A list that has never been filled throws for any index.
		if(list == null) {
			throw new ArgumentOutOfRangeException();
		}
		return (LinkInformation) list[index];
	}

	/*
	 * Returns the number of items.
	 * 
	 * @return Returns the number of items retained.
	 */
	public int size() {
		// A list that has never been filled reports zero.
		if(list == null) {
			return 0;
		}
		return list.Count;
	}

	/*
	 * This method returns whether the given object is retained or not.
	 * 
	 * @param ld The LinkInformation which is an object to find.
	 * @return true when the specified instance exists.
	 * 
	 * @see LinkInformation
	 */
	public bool contains(LinkInformation ld) {
		if(list == null) {
			return false;
		}
		return list.Contains(ld);
	}

	/*
	 * This method appends the specified LinkInformation to this
	 * LinkInformationList, and this method always returns
	 * <code>true</code>.
	 * @param ld The specified LinkInformation which is to be appended.
	 * @return Returns <code>true</code> if a specified LinkInformation is
	 * appended in the list.
	 * 
	 * @see LinkInformation
	 */
	public bool add(LinkInformation ld) {
		if (list == null) {
			list = new ArrayList(m_cap);
		}
		// ArrayList.Add never returns a negative index, so this is always true.
		return list.Add(ld) >= 0;
	}

	/*
	 * This method inserts a new element immediately before an element at the
	 * specified position in a LinkInformationList.
	 * @param index The index indicates where to insert a new element.
	 * @param ld The LinkInformation to be inserted.
	 * @exception System.ArgumentOutOfRangeException
	 *                This exception occurs when the index value exceeds the
	 *                range.
	 * @see LinkInformation
	 */
	public void add(int index, LinkInformation ld) {
		if (list == null) {
			// The list is created before inserting, so index 0 works on a new list.
			list = new ArrayList(m_cap);
		}
		list.Insert(index, ld);
	}

	/*
	 * This method removes a specified element from this
	 * LinkInformationList.
	 * @param ld The LinkInformation to be deleted.
	 * @return Returns the value <code>true</code> if the specified
	 * LinkInformation is retained in the list and removed successfully.
	 * @see LinkInformation
	 */
	public bool remove(LinkInformation ld) {
		if (list == null) {
			return false;
		}
		// Contains is checked before Remove because IList.Remove gives no result; only the first
		// occurrence is removed.
		bool ret = list.Contains(ld);
		list.Remove(ld);
		return ret;
	}

	/*
	 * This method searches for a specified element and returns the index of
	 * the element.
	 * @param ld The LinkInformation to be looked for.
	 * @return Returns the index corresponding to the specified object. If no
	 * match is found it returns -1.
	 * @see LinkInformation
	 */
	public int indexOf(LinkInformation ld) {
		if (list == null) {
			return -1;
		}
		return list.IndexOf(ld);
	}

	/*
	 * This method creates a LinkInformationList that contains this object and
	 * every LinkInformation that is equivalent to the given LinkInformation
	 * in this collection.
	 * 
	 * @param linkInfo The link information to check.
	 * 
	 * @return Returns a LinkInformationList that contains this object and all
	 * equivalent link informations of the given link information.
	 * 
	 * @exception System.NullReferenceException
	 *                Thrown when a specified argument equals
	 *                <code>null</code>.
	 * 
	 * @see LinkInformation
	 */
	public LinkInformationList getEquivalentLinkInformationList(
															LinkInformation linkInfo) {
		if (linkInfo == null) {
			// Null is rejected explicitly, since isEquivalent would simply return false for it.
			throw new NullReferenceException();
		}

		// The result is sized to hold every item; order follows this list and members may include
		// linkInfo itself.
		LinkInformationListImpl equivList = new LinkInformationListImpl(
																		this.size());
		for (int i = 0, sz = this.size(); i < sz; i++) {
			LinkInformation eqLi = this.get(i);
			if (eqLi.isEquivalent(linkInfo)) {
				equivList.add(eqLi);
			}
		}
		return equivList;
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
