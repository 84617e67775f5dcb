using System;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * An abstract class of <code>Link</code> interface.
 */
[Serializable]
public abstract class LinkImpl : Link {

	/// <summary>
	/// Each concrete link reports its own type.
	/// </summary>
	public abstract LinkType LinkType {
		get;
	}
}
}
