/*
 * Each test compares its argument with one fixed string by ordinal, case-sensitive equality, so
 * null or a value in another case gives false. The namespace tests take a whole URI and the name
 * tests take a local name; none of them strips a prefix.
 */
using System;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Tests of names and namespace URIs against the words of XBRL 2001.
	/// </summary>
	public sealed class XBRLStringManager
	{
		/// <summary>
		/// Private, so the class, which holds only static tests, is never instantiated.
		/// </summary>
		private XBRLStringManager()
		{
		}

		public static bool isXbrlInsNsURI(string uri)
		{
			return "http://www.xbrl.org/2001/instance".Equals(uri);
		}

		public static bool isXbrlLinkbaseNsURI(string uri)
		{
			return "http://www.xbrl.org/2001/XLink/xbrllinkbase".Equals(uri);
		}

		public static bool isXmlSchemaNsURI(string uri)
		{
			return "http://www.w3.org/2001/XMLSchema".Equals(uri);
		}

		public static bool isNameGroup(string name)
		{
			return "group".Equals(name);
		}

		public static bool isNameXBRL(string name)
		{
			return "xbrl".Equals(name);
		}

		public static bool isNameItem(string name)
		{
			return "item".Equals(name);
		}

		public static bool isNameTuple(string name)
		{
			return "tuple".Equals(name);
		}
	}
}
