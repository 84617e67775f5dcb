/*
 * Internal arc view that adds its arcrole type, a Signature string and hasUserAttrs.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface ArcInt : Arc, TitleHolder {
		ArcroleTypeInt ArcroleType{get;}
		string Signature{get;}
		bool hasUserAttrs();
	}
}
