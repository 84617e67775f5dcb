using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the {@link LinkInformation} interface.
 */
[Serializable]
public sealed class LinkInformationImpl : LinkInformationInt, LinkInformation {
	Arc arc;
	Locator srcLoc;
	Locator destLoc;
	LinkModel m_linkModel;
	/// <summary>
	/// Starts false, and is changed only through RegisteredToXLinkDecl.
	/// </summary>
	bool m_registered; // Only for internal


	/*
	 * This property defines the arc. This property is useful for knowing how
	 * the locators have been related. This arc has the smallest cardinality
	 * among multiple link informations that have been related the same
	 * locators. For more information about cardinality, see <b>Locators and
	 * Relationships (TR)</b>.
	 */
	public Arc Arc {
		get {
			return arc;
		}
	}

	/*
	 * This property defines the locator of the source anchor. This property
	 * is useful for knowing where the resource/source anchor represented by
	 * this link information exists.
	 */
	public Locator SrcLocator {
		get {
			return srcLoc;
		}
	}

	/*
	 * This property defines the locator of the destination anchor. This
	 * property is useful for knowing where the target/destination anchor
	 * represented by this link information exists.
	 */
	public Locator DestLocator {
		get {
			return destLoc;
		}
	}

	/*
	 * This property defines the owner XBRL document containing this
	 * LinkInformation.
	 */
	public XBRLDocument OwnerDocument {
		get {
			return OwnerXLinkDecl.OwnerDocument;
		}
	}

	/*
	 * This property defines the owner XLink declaration containing this
	 * LinkInformation.
	 */
	public XLinkDecl OwnerXLinkDecl {
		get {
			// The owner is taken from the arc; the constructor guarantees both locators share this
			// declaration.
			return arc.OwnerXLinkDecl;
		}
	}

	/*
	 * This property defines the owner link containing this LinkInformation.
	 * If this link information is a definition link data part of an
	 * inter-concept definition link, the value of this property is the
	 * <code>Link</code> containing this <code>LinkInformation</code>. If
	 * this link information is an extended link information, the value of
	 * this property is <code>null</code>.
	 */
	public Link OwnerLink {
		get {
			// This is null until a link model has been assigned through OwnerLinkModel.
			return (m_linkModel != null) ? m_linkModel.Link
										 : null;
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
	 * This method returns the link type that this interface represents.
	 */
	public LinkType LinkType {
		get {
			return arc.ArcType;
		}
	}

	/*
	 * Creates a serializable implementation of LinkInformation.
	 * 
	 * @param srcLoc A locator that identifies the source anchor.
	 * 
	 * @param destLoc A locator that identifies the destination anchor.
	 * 
	 * @param arc An arc that relates between the source and destination
	 * anchors.
	 * 
	 * @exception System.NullReferenceException
	 *                Thrown when at least one argument equals
	 *                <code>null</code>.
	 */
	public LinkInformationImpl(Locator srcLoc, Locator destLoc, Arc arc) {

		/* Check arguments */
		if (srcLoc == null || destLoc == null || arc == null) {
			// NullReferenceException is thrown by design here for null arguments, as the
			// documentation above says.
			throw new NullReferenceException();
		}
		XLinkDecl srcXLinkDecl = srcLoc.OwnerXLinkDecl;
		// All three parts must belong to the same XLink declaration, compared by reference.
		if (destLoc.OwnerXLinkDecl != srcXLinkDecl ||
			arc.OwnerXLinkDecl != srcXLinkDecl) {
			throw new XBRLDataException(
										4108,
										null, null);
		}
		LinkType linkType = srcLoc.LocatorType;
		// The locator types and the arc type must all match, so LinkType can be read from the arc
		// alone.
		if (destLoc.LocatorType != linkType || arc.ArcType != linkType) {
			throw new XBRLDataException(
										4110,
										null, null);
		}

		/* Store parameters */
		this.srcLoc = srcLoc;
		this.destLoc = destLoc;
		this.arc = arc;
		this.m_registered = false;
	}

	/*
	 * This method checks whether the given link information overrides or
	 * prohibits this link information.
	 * 
	 * @param linkInfo The link information to check.
	 * 
	 * @return Returns <code>true</code> if this link information is
	 * overridden or prohibited by the given link information,
	 * <code>false</code> otherwise.
	 * 
	 * @see LinkModel
	 */
	public bool isEquivalent(LinkInformation linkInfo) {
		if (linkInfo == null) {
			return false;
		}
		Arc arc = this.Arc;
		Arc otherArc = linkInfo.Arc;
		// The same arc, or arcs with equal signatures, make two items equivalent; both arcs must
		// implement ArcInt or the cast throws.
		return arc == otherArc ||
			   ((ArcInt) arc).Signature.Equals(((ArcInt) otherArc).Signature);
	}

	/*
	 * Creates a cloned LinkInformation for a schema element in other schema
	 * document.
	 *
	 * @param xlDecl An XLinkDecl that this LinkInformation will belong to.
	 *
	 * @return Returns a cloned LinkInformation.
	 */
	public LinkInformation clone(XLinkDecl xlDecl) {
		// The locators and the arc are cloned into the target declaration first, so that the
		// constructor's same-declaration check passes.
		Locator cloneSrcLoc = SrcLocator.clone(xlDecl);
		Locator cloneDestLoc = DestLocator.clone(xlDecl);
		Arc cloneArc = this.Arc.clone(xlDecl);
		LinkInformation cloneLinkInformation =
						xlDecl.createLinkInformation(cloneSrcLoc,
													 cloneDestLoc, cloneArc);
		return cloneLinkInformation;
	}

	/*
	 * This property is for internal library use only and does not belong to
	 * any interface. This property defines the owner link model containing
	 * this LinkInformation.
	 */
	public LinkModel OwnerLinkModel {
		get {
			return m_linkModel;
		}
		set {
			m_linkModel = value;
		}
	}

	/*
	 * Converts this object to its string representation.
	 * 
	 * @return Returns the string representation of a LinkInformation.
	 */
	public override string ToString() {
		return srcLoc + " -> " + arc + " -> " + destLoc;
	}
}
}
