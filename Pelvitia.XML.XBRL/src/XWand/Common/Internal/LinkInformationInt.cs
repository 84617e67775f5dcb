/*
 * Internal link-information view that adds RegisteredToXLinkDecl and a settable owning LinkModel.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface LinkInformationInt : LinkInformation {
		bool RegisteredToXLinkDecl{get;set;}
		LinkModel OwnerLinkModel{get;set;}
	}
}
