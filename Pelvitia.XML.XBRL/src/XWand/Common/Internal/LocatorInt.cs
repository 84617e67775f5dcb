/*
 * Internal locator view that exposes the RoleTypeInt for its role.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface LocatorInt : Locator, TitleHolder {
		RoleTypeInt RoleType{get;}
	}
}
