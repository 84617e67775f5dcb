/*
 * Maps each Anchor to the Resources linked to it and keeps LinkInformation for each pair of anchor
 * and resource. Queries come in plain forms, in filtered forms that take a ResourceLinkFilter with
 * role and arcrole, and in forms that return models. Resources are added either directly or
 * through an XLinkDecl; the second way returns a ResourceLinkModel.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("8C3767DB-3E5F-43aa-960D-698D5F85513D")]
    public interface ResourceLink : Link
    {
        /// <summary>
        /// getResourcesByAnchor and getResources(Anchor) share one signature under two names.
        /// </summary>
        ResourceList getResourcesByAnchor(Anchor anchor);
        ResourceList getFilteredResourcesByAnchor(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);
        /// <summary>
        /// Likewise, getLinkInformationListOfAnchor matches getLinkInformationList(Anchor,
        /// Resource), and the ByRole form matches the overload with role and arcrole.
        /// </summary>
        LinkInformationList getLinkInformationListOfAnchor(Anchor anchor, Resource resource);
        LinkInformationList getLinkInformationListByRole(Anchor anchor, Resource resource, string role, string arcrole);
        LinkInformationList getResolvedLinkInformationListByRole(Anchor anchor, Resource resource, string role, string arcrole);
        LinkInformationList getResolvedLinkInformationListOfAnchor(Anchor anchor, Resource resource);
        ResourceList getResources(Anchor anchor);
        /// <summary>
        /// This overload returns nothing. The five-argument addResource below also takes an
        /// XLinkDecl, an arcrole and destResRole, and returns a ResourceLinkModel.
        /// </summary>
        void addResource(Anchor anchor, Resource resource);
        bool removeResource(Anchor anchor, Resource resource);
        /// <summary>
        /// An obsolete filtered form that returns a ResourceList; getResourceModels takes the same
        /// four arguments and returns a LinkModelList.
        /// </summary>
        [Obsolete]
        ResourceList getResources(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);
        LinkModelList getResourceModels(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole);
        LinkInformationList getLinkInformationList(Anchor anchor, Resource resource);
        void addLinkInformation(Anchor anchor, Resource resource, LinkInformation linkInfo);
        bool removeLinkInformation(Anchor anchor, Resource resource, LinkInformation linkInfo);
        LinkInformationList getLinkInformationList(Anchor anchor, Resource resource, string role, string arcrole);
        /// <summary>
        /// An obsolete form that returns a single LinkInformation; the list version on the next
        /// line takes identical arguments.
        /// </summary>
        [Obsolete]
        LinkInformation getResolvedLinkInformation(Anchor anchor, Resource resource, string role, string arcrole);
        LinkInformationList getResolvedLinkInformationList(Anchor anchor, Resource resource, string role, string arcrole);
        /// <summary>
        /// An obsolete two-argument overload; getResolvedLinkInformationListOfAnchor has the same
        /// parameters and carries no Obsolete attribute.
        /// </summary>
        [Obsolete]
        LinkInformationList getResolvedLinkInformationList(Anchor anchor, Resource resource);
        /// <summary>
        /// Gives a bool for an anchor without building a ResourceList.
        /// </summary>
        bool hasResources(Anchor anchor);
        ResourceLinkModel addResource(Anchor anchor, Resource resource, XLinkDecl xlDecl, string arcrole, string destResRole);
        /// <summary>
        /// Extends the four-argument getResourceModels with resRole and lang strings.
        /// </summary>
        LinkModelList getResourceModels(Anchor anchor, ResourceLinkFilter filter, string role, string arcrole, string resRole, string lang);
        /// <summary>
        /// Redeclares Link.LinkType without new, hiding it as RelationLink does.
        /// </summary>
        LinkType LinkType { get; }
        AnchorList Anchors { get; }
    }
}
