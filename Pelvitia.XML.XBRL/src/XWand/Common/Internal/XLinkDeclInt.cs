/*
 * Internal XLinkDecl view that exposes its role type, validator, data properties and a settable
 * LinkType.
 */
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Common.Impl;

namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface XLinkDeclInt : XLinkDecl, TitleHolder, DocumentationHolder {
		RoleTypeInt RoleType{get;}
		XBRLValidator Validator{get;}
		XBRLDataProperties DataProperties{get;}
		LinkType LinkType{get; set;}
	}
}
