using System;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A locator of a user-defined link.
	/// </summary>
	public interface UserLocator : Locator
	{
		String LocalName {get;}
		NamespacePrefixMap NamespacePrefixMap {get;}
		String NamespaceURI {get;}
		void setName(String namespaceURI, String localName);
		UserAttrList UserAttrs {get;}
	}
}
