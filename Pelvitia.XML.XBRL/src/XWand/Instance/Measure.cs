/*
 * Declares a unit measure named by a namespace URI and local name, which are read separately but
 * set together through setValue, plus s-equality with an optional comparison cache.
 */
using Pelvitia.XML.XBRL.XWand.Helper;
using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A measure of a unit.
	/// </summary>
	public interface Measure
	{
		String LocalName {get;}
		String NamespaceURI {get;}
		bool s_equals(Measure measure);
		bool s_equals(XBRLComparable comparable, IDictionary compCache);
		void setValue(String namespaceURI, String localName);
	}
}
