namespace Pelvitia.XML.XBRL.XWand.Common
{
	using System.Xml;
	using Pelvitia.XML.XBRL.Support;

	/// <summary>
	/// Lets the caller choose the QName that replaces a QName value whose prefix clashes with a
	/// prefix already registered in the document. Null keeps the processor's choice.
	/// </summary>
	public interface QNameResolver
	{
		string resolveQName(XBRLDocument xbrlDoc, XmlElement elem, string attrNsURI, string attrLName, string qName, SetSupport dupPrefixSet);
		string resolveQName(XBRLDocument xbrlDoc, XmlElement elem, string qName, SetSupport dupPrefixSet);
	}
}
