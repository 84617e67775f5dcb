using System;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a user-defined link.
	/// </summary>
	public interface UserArc : Arc
	{
		bool Generic {get;}
		String LocalName {get;}
		Common.NamespacePrefixMap NamespacePrefixMap {get;set;}
		String NamespaceURI {get;}
		void setName(String namespaceURI, String localName);
	}
}
