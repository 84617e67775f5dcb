/*
 * Declares a user-defined extended link named by a namespace URI and local name, with factories
 * for its arcs and locators. Each factory has three overloads, which add the name and then an
 * arcrole or a label.
 */
using System;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A user-defined XLink declaration.
	/// </summary>
	public interface UserXLinkDecl : XLinkDecl
	{
		UserArc createUserArc();
		UserArc createUserArc(String namespaceURI, String localName);
		UserArc createUserArc(String namespaceURI, String localName, String arcrole);
		UserLocator createUserLocator();
		UserLocator createUserLocator(String namespaceURI, String localName);
		UserLocator createUserLocator(String namespaceURI, String localName, String label);
		bool Generic {get;}
		String LocalName {get;}
		String NamespaceURI {get;}
		void setName(String namespaceURI, String localName);
	}
}
