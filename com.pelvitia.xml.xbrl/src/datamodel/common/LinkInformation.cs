using System;

namespace com.pelvitia.xml.xbrl.datamodel.common
{
	/// <summary> The <code>LinkInformation</code> interface represents one link: an arc, its
	/// counter arc (which may be null), and the locators at both of its ends.
	/// </summary>
	public interface LinkInformation
	{
		XBRLArc Arc { get; }

		XBRLArc CounterArc { get; }

		XBRLLocator SrcLocator { get; }

		XBRLLocator DestLocator { get; }

		LinkData OwnerLinkData { get; }
	}
}
