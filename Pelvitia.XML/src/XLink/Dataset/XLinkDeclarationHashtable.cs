/*
 * Maps each owner document to the list of links declared in it; the data set exposes one as
 * XLinkDeclarations.
 */
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// The links of each document.
	/// </summary>
	public interface XLinkDeclarationHashtable
	{
		XLinkDeclarationList get(XmlDocument owner);
		int size();
		bool containsKey(XmlDocument owner);
		IEnumerator keys();
		IEnumerator elements();
		XLinkDeclarationList put(XmlDocument owner, XLinkDeclarationList xLinkDeclList);
	}
}
