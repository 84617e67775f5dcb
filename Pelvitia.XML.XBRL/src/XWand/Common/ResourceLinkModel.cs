/*
 * A LinkModel for a pair of anchor and resource. It redeclares Link and LinkInformation with the
 * same types and adds the ResourceLink, Anchor and Resource.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("620A4172-08DD-4254-851B-6AE031C7E17A")]
    public interface ResourceLinkModel : LinkModel
    {
        Link Link { get; }
        LinkInformation LinkInformation { get; }
        ResourceLink ResourceLink { get; }
        Anchor Anchor { get; }
        Resource Resource { get; }
    }
}
