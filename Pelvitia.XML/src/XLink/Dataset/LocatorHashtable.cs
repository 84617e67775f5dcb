/*
 * Maps a node to its list of locators; the data set uses one for the resources that start arcs.
 */
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// Locators by node.
	/// </summary>
	public interface LocatorHashtable
	{
		LocatorList get(XmlNode node);
		int size();
		bool containsKey(XmlNode node);
		IEnumerator keys();
		IEnumerator elements();
		LocatorList put(XmlNode node, LocatorList locatorList);
	}
}
