using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Helper;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the
 * {@link Pelvitia.XML.XBRL.XWand.Common.LinkbaseRefProps} interface, which
 * delivers the other methods that are not specified by the interface.
 */
[Serializable]
public abstract class LinkbaseRefPropsBaseImpl : SimpleLinkPropsImpl {

	/// <summary>
	/// Both numbers start at 1, meaning the first annotation and the first appinfo; the setters
	/// accept any value.
	/// </summary>
	int m_annNum = 1;
	int m_appNum = 1;

	/*
	 * This property defines the annotation number of a linkbase that is the
	 * target of the XML pointer defined by a linkbaseRef element. The
	 * default annotation number is 1 (this means first annotation in the
	 * lbelement). If a new LinkbaseRefProps has been created then this value
	 * is set to 1.
	 */
	public virtual int AnnotationNumber {
		set {
			m_annNum = value;
		}

		get {
			return m_annNum;
		}

	}

	/*
	 * This property defines the appinfo number of a linkbase that is the
	 * target of the XML pointer defined by a linkbaseRef element. The
	 * default appinfo number is 1 (this means first appinfo in the
	 * lbelement). If a new LinkbaseRefProps has been created then this value
	 * is set to 1.
	 */
	public virtual int AppinfoNumber {
		set {
			m_appNum = value;
		}

		get {
			return m_appNum;
		}

	}

	/*
	 * This property is fixed for the linkbase arcrole.
	 */
	public override string Arcrole {
		// Assignments are silently ignored, so the arcrole always reads as the fixed linkbase
		// arcrole and the base validation never runs.
		set {
		}

		get {
			return XBRLNamespaceURIs_Fields.LINKBASE_ARCROLE_URI;
		}

	}

	public LinkbaseRefPropsBaseImpl(XBRLValidator validator,
									XBRLDataProperties xdProps)
													: base(validator, xdProps) {
	}
}
}
