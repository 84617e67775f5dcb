/*
 * Internal document contract behind XBRLDocument. It manages the underlying XmlDocument, an
 * Invalid flag and id checking. It also keeps a locator registry that pairs each locator with
 * either LinkInformation or IsolatedLinkInformation. Each remove call reports its outcome as a
 * bool.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface XBRLDocumentInt : XBRLDocument {
		bool Invalid{get;set;}
		XmlDocument Document{get;}
		void checkId(string id);
		void changeLocatorId(Locator loc,string newId);
		bool containsLocator(Locator loc);
		void addLocator(Locator loc,LinkInformation linkInfo);
		bool removeLocator(Locator loc,LinkInformation linkInfo);
		void addLocator(Locator loc,IsolatedLinkInformation isoLinkInfo);
		bool removeLocator(Locator loc,IsolatedLinkInformation isoLinkInfo);

		void removeLinkbaseRefProps(LinkType linkType,Linkbase linkbase);
		void setDocument(XmlDocument xsDoc);

        /// <summary>
        /// ObsoleteAttribute with false makes callers get a compiler warning, not an error.
        /// </summary>
        [ObsoleteAttribute("フラグを設定しても無意味",false)]
		void setUseLocIdCacheEnabled(bool enabled);
		void setIdCheckEnabled(bool enabled);
	}
}
