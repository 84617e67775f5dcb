/*
 * Filters resources or link models. There are two filter overloads and two named methods with the
 * same parameter lists.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("F0AEE47B-5223-4cd4-AE2B-37845D3C6FEB")]
    public interface ResourceLinkFilter
    {
        /// <summary>
        /// The five-argument and three-argument filter overloads differ in argument count, so null
        /// arguments cannot make them ambiguous.
        /// </summary>
        ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole);
        LinkModelList filter(LinkModelList resLinkModelList, string role, string arcrole);
        ResourceList filterResources(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole);
        LinkModelList filterLinkModels(LinkModelList resLinkModelList, string role, string arcrole);
    }
}
