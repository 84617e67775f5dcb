/*
 * Holds the link role URI as a shared read-only string that XLinkDeclType returns.
 */
namespace Pelvitia.XML.XBRL.XWand.Common {
    using System.Runtime.InteropServices;

	[GuidAttribute("784EB13E-9EDC-44cd-8A46-DC265DAAC449")]
	public struct XLinkDecl_Fields
	{
		public static readonly string ROLE_LINK = "http://www.xbrl.org/2003/role/link"; 
	}
}
