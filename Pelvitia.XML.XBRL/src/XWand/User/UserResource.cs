using System;
using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A resource of a user-defined link.
	/// </summary>
	public interface UserResource : Resource
	{
		XmlDocumentFragment ChildNodes {get;set;}
		String ChildNodesAsString {get;set;}
		String LocalName {get;}
		String NamespaceURI {get;}
		void setName(String namespaceURI, String localName);
	}
}
