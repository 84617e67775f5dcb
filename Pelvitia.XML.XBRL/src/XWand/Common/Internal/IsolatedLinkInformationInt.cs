/*
 * Internal extension of IsolatedLinkInformation that adds one read-write flag,
 * RegisteredToXLinkDecl.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface IsolatedLinkInformationInt : IsolatedLinkInformation {
		bool RegisteredToXLinkDecl{get;set;}
	}
}
