using System;
using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A node that user-defined links point at.
	/// </summary>
	public interface UserNode : Anchor
	{
		String FragmentIdentifier {get;set;}
		XmlNode Node {get;set;}
		XBRLDocument OwnerDocument {get;}
	}
}
