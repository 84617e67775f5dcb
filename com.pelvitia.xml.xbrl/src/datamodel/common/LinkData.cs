using System;
using com.pelvitia.xml.xbrl.datamodel.core;

namespace com.pelvitia.xml.xbrl.datamodel.common
{
	/// <summary> The <code>LinkData</code> interface is the base of the link data of every kind
	/// (presentation, calculation, definition, label, reference and footnote). A link data belongs
	/// to one XBRLDocument and makes the LinkInformation objects of its links.
	/// </summary>
	public interface LinkData
	{
		XBRLDocument OwnerDocument { get; }

		XBRLLinkDataType LinkDataType { get; }

		LinkInformation createLinkInformation(XBRLArc arc, XBRLArc cArc, XBRLLocator srcLoc, XBRLLocator destLoc);
	}
}
