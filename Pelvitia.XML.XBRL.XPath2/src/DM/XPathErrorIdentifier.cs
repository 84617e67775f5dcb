/*
 * Builds an error QName from a local name placed in the XPath error namespace.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public class XPathErrorIdentifier : AtomicQNameValue
    {
        public XPathErrorIdentifier(string name):base(name, NamespaceConstants.XPATH_ERROR_URI)
        {
		}
	}
}
