/*
 * A filter contract with three overloads named filter and three named methods that repeat the same
 * parameter lists.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("F18CE29E-1D18-4f91-A70F-59485EF01D93")]
    public interface RelationLinkFilter
    {
        LinkList filter(RelationLink parent, LinkList children, string role, string arcrole);
        /// <summary>
        /// The parent and child positions are swapped compared with the overload above. A call such
        /// as filter(null, null, r, a) fits both and fails to compile as ambiguous;
        /// filterChildLinks and filterParentLinks avoid that.
        /// </summary>
        LinkList filter(LinkList parents, RelationLink child, string role, string arcrole);
        /// <summary>
        /// This overload takes three arguments, so it cannot clash with the four-argument pair.
        /// </summary>
        LinkModelList filter(LinkModelList relLinkModelList, string role, string arcrole);
        LinkList filterChildLinks(RelationLink parent, LinkList children, string role, string arcrole);
        LinkList filterParentLinks(LinkList parents, RelationLink child, string role, string arcrole);
        LinkModelList filterLinkModels(LinkModelList relLinkModelList, string role, string arcrole);
    }
}
