/*
 * Exposes the XLink link role URI through an instance property that reads XLinkDecl_Fields.
 */
namespace Pelvitia.XML.XBRL.XWand.Common {
    using System.Runtime.InteropServices;

	[GuidAttribute("9C7C15BD-7369-48e1-B87F-E54874AE978E")]
	public sealed class XLinkDeclType {
        public string ROLE_LINK {
			get {
				return XLinkDecl_Fields.ROLE_LINK;
			}
		}

	}

}
