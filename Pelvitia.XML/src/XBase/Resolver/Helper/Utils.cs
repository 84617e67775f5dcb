using System;
using System.Xml;

namespace Pelvitia.XML.XBase.Resolver.Helper
{
	/// <summary>
	/// URI and name helpers of the XML Base resolver.
	/// </summary>
	public sealed class Utils
	{
		private Utils()
		{
		}

		/// <summary>
		/// The escaped form of an absolute URI. A string that is not an absolute URI throws
		/// UriFormatException.
		/// </summary>
		public static String toAbsoluteURLString(String uri)
		{
			return new Uri(uri, UriKind.Absolute).AbsoluteUri;
		}

		/// <summary>
		/// The escaped absolute URI of relativeURI resolved against baseURI, or null when the two
		/// do not make one.
		/// </summary>
		public static String toAbsoluteURLString(String baseURI, String relativeURI)
		{
			Uri baseUri;
			Uri result;
			if (!Uri.TryCreate(baseURI, UriKind.Absolute, out baseUri) || !Uri.TryCreate(baseUri, relativeURI, out result))
			{
				return null;
			}
			return result.AbsoluteUri;
		}

		public static bool isNCName(String str)
		{
			if (str == null || str.Length == 0)
			{
				return false;
			}
			try
			{
				XmlConvert.VerifyNCName(str);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
		}

		public static bool isNCNameChar(char c)
		{
			return XmlConvert.IsNCNameChar(c);
		}
	}
}
