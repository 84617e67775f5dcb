using System;

namespace Pelvitia.XML.XLink.Util
{
	/// <summary>
	/// Tests on XLink names and values.
	/// </summary>
	internal sealed class XLinkStringChecker
	{
		internal const String XLINK_NS_URI = "http://www.w3.org/1999/xlink";
		internal const String LINKBASE_ARCROLE = "http://www.w3.org/1999/xlink/properties/linkbase";

		private XLinkStringChecker()
		{
		}

		internal static bool isXLinkNamespace(String namespaceURI)
		{
			return XLINK_NS_URI == namespaceURI;
		}

		/// <summary>
		/// Whether the arcrole, white space around it ignored, is the linkbase arcrole.
		/// </summary>
		internal static bool isLinkbaseArcrole(String arcrole)
		{
			return arcrole != null && LINKBASE_ARCROLE == arcrole.Trim();
		}
	}
}
