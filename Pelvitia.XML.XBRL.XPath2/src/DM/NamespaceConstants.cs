/*
 * Holds three XPath namespace URIs as static strings: built-in functions, error codes and the
 * Unicode code-point collation.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	public sealed class NamespaceConstants
	{
		public NamespaceConstants()
		{
		}
		
		public static readonly string XPATH_BUILTIN_FUNCTIONS_URI = "http://www.w3.org/2005/xpath-functions";
		public static readonly string XPATH_ERROR_URI = "http://www.w3.org/2005/xqt-errors";
		public static readonly string COLLATION_UNICODE_CODE_POINT = "http://www.w3.org/2005/xpath-functions/collation/codepoint";
	}
}
