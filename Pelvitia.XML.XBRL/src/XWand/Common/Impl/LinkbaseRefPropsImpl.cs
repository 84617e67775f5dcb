using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using XBRLValidator = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the {@link LinkbaseRefProps} interface.
 */
[Serializable]
public sealed class LinkbaseRefPropsImpl : LinkbaseRefPropsBaseImpl {


	/*
	 * This property is fixed for linkbase RefPointers.
	 */
	public override string Role {
		// Assignments are ignored, and the role always reads as null for linkbase references.
		set {
		}

		get {
			return null;
		}

	}

	public LinkbaseRefPropsImpl(XBRLValidator validator,
								XBRLDataProperties xdProps)
													: base(validator, xdProps) {
	}
}
}
