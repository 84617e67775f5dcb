/*
 * Holds content both as an XmlDocumentFragment and as a string, with a presence check for each.
 */
using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
	public interface DocumentFragmentHolder {
		XmlDocumentFragment Elements{get; set;}
		string ElementsAsString{get; set;}
		bool hasElements();
		bool hasString();
	}
}
