/*
 * Carries only a message; XPathErrors rethrows QName creation failures as this type.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	using System;
	
    [Serializable()]
    public class XPathRuntimeException : SystemException
    {
        public XPathRuntimeException(System.String msg):base(msg)
        {
		}
	}
}
