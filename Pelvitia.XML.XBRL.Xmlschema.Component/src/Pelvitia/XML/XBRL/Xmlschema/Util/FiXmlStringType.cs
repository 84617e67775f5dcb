namespace Pelvitia.XML.XBRL.Xmlschema.Util
{
	using System;
	using System.Xml;

	/// <summary>
	/// Checks of the XML name productions (Name, NCName, QName, Nmtoken) used by the string-based
	/// built-in types.
	/// </summary>
	public sealed class FiXmlStringType
	{
		private FiXmlStringType()
		{
		}

		public static bool isName(string str)
		{
			return verify(str, delegate(string s) { XmlConvert.VerifyName(s); });
		}

		public static bool isNCName(string str)
		{
			return verify(str, delegate(string s) { XmlConvert.VerifyNCName(s); });
		}

		public static bool isNmtoken(string str)
		{
			return verify(str, delegate(string s) { XmlConvert.VerifyNMTOKEN(s); });
		}

		/// <summary>A QName is an NCName, or two NCNames joined by one colon.</summary>
		public static bool isQName(string str)
		{
			if (str == null)
			{
				return false;
			}
			int colon = str.IndexOf(':');
			if (colon < 0)
			{
				return isNCName(str);
			}
			return isNCName(str.Substring(0, colon)) && isNCName(str.Substring(colon + 1));
		}

		private static bool verify(string str, Action<string> check)
		{
			if (str == null || str.Length == 0)
			{
				return false;
			}
			try
			{
				check(str);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}
	}
}
