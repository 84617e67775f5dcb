using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// Documents by URI; system identifiers and URIs with fragments find the same entry.
	/// </summary>
	public interface DocumentHashtable
	{
		XmlNode get(String uri);
		int size();
		bool containsKey(String uri);
		IEnumerator keys();
		IEnumerator elements();
		XmlNode put(String uri, XmlNode node);
	}
}
