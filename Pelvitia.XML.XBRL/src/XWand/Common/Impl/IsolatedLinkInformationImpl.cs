using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the
 * {@link Pelvitia.XML.XBRL.XWand.Common.Internal.IsolatedLinkInformationInt}
 * interface and
 * {@link Pelvitia.XML.XBRL.XWand.Common.IsolatedLinkInformation} interface,
 * which delivers the other methods that are not specified by the these
 * interfaces.
 */
[Serializable]
public sealed class IsolatedLinkInformationImpl :
					IsolatedLinkInformationInt, IsolatedLinkInformation {
	/// <summary>
	/// Never null once constructed; the constructor rejects null.
	/// </summary>
	Locator m_isoLoc;
	Anchor m_isoAnchor;
	/// <summary>
	/// Starts false, and is changed only through RegisteredToXLinkDecl.
	/// </summary>
	bool m_registered;	// Only for internal


	/*
	 * This property defines the locator. This property is useful for knowing
	 * where the locator represented by this link information exists.
	 */
	public Locator Locator {
		get {
			return m_isoLoc;
		}
	}

	/*
	 * This property defines the owner XBRL document containing this
	 * IsolatedLinkInformation.
	 */
	public XBRLDocument OwnerDocument {
		get {
			// Resolved through the locator's XLink declaration on every call, so no document
			// reference is stored here.
			return OwnerXLinkDecl.OwnerDocument;
		}
	}

	/*
	 * This property defines the owner XLink declaration containing this
	 * IsolatedLinkInformation.
	 */
	public XLinkDecl OwnerXLinkDecl {
		get {
			return m_isoLoc.OwnerXLinkDecl;
		}
	}

	/*
	 * This property defines the anchor pointed to by the <code>href</code>
	 * attribute of the locator. This property is the essential element
	 * (anchor) of this link information.
	 */
	public Anchor Anchor {
		get {
			return m_isoAnchor;
		}
	}

	/*
	 * This property returns the link type of the locator that this
	 * interface represents.
	 */
	public LinkType LinkType {
		get {
			// The link type comes from the locator, not from the anchor.
			return m_isoLoc.LocatorType;
		}
	}

	/*
	 * This property indicates whether this interface has been registered to
	 * the <code>XLinkDecl</code> interface yet.
	 */
	public bool RegisteredToXLinkDecl {
		get {
			return m_registered;
		}
		set {
			m_registered = value;
		}
	}

	/*
	 * Creates a serializable implementation.
	 * 
	 * @param isoLoc An isolated Locator that identifies the anchor.
	 * 
	 * @param isoAnchor An isolated anchor
	 * 
	 * @exception System.NullReferenceException
	 *                Thrown when either argument equals <code>null</code>.
	 */
	public IsolatedLinkInformationImpl(Locator isoLoc, Anchor isoAnchor) {
		// Both arguments are required because the other members dereference the locator directly.
		if (isoLoc == null || isoAnchor == null) {
			throw new NullReferenceException();
		}
		this.m_isoLoc = isoLoc;
		this.m_isoAnchor = isoAnchor;
		this.m_registered = false;
	}

	/*
	 * Converts this object to its string representation.
	 * 
	 * @return Returns the string representation of an
	 * IsolatedLinkInformation.
	 */
	public override string ToString() {
		// Only the locator is shown; the anchor is left out.
		return m_isoLoc.ToString();
	}
}
}
