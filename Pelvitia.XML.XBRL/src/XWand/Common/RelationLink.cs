/*
 * A node in a relationship graph. A RelationLink has an Anchor and lists of parent and child
 * links, and keeps LinkInformation for each child. Queries come in plain forms and in filtered
 * forms; the filtered forms take a RelationLinkFilter plus role and arcrole strings. Children are
 * added either as existing RelationLinks or built from an Anchor and an XLinkDecl; the second way
 * returns a RelationLinkModel.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("1CF0816B-7100-4b88-A9A9-B9CD1D84A7CE")]
    public interface RelationLink : Link
    {
        /// <summary>
        /// Redeclares Link.LinkType without new, so it hides the base member; one public property
        /// on a class satisfies both.
        /// </summary>
        LinkType LinkType { get; }
        /// <summary>
        /// getChildrenList and getParentsList take no arguments, like the Children and Parents
        /// properties at the end.
        /// </summary>
        LinkList getChildrenList();
        LinkList getFilteredChildrenList(RelationLinkFilter filter, string role, string arcrole);
        LinkList getParentsList();
        LinkList getFilteredParentList(RelationLinkFilter filter, string role, string arcrole);
        RelationLink getRelationLink(Anchor anchor);
        RelationLink getFilteredRelationLink(Anchor anchor, RelationLinkFilter filter, string role, string arcrole);
        LinkInformationList getLinkInformationListOfRelationLink(RelationLink child);
        LinkInformationList getLinkInformationListByRole(RelationLink child, string role, string arcrole);
        /// <summary>
        /// getChildren and getParents are Obsolete. getChildModels and getParentModels take the
        /// same three arguments and return LinkModelList instead of LinkList.
        /// </summary>
        [Obsolete]
        LinkList getChildren(RelationLinkFilter filter, string role, string arcrole);
        LinkModelList getChildModels(RelationLinkFilter filter, string role, string arcrole);
        [Obsolete]
        LinkList getParents(RelationLinkFilter filter, string role, string arcrole);
        LinkModelList getParentModels(RelationLinkFilter filter, string role, string arcrole);
        /// <summary>
        /// Of the three child edits, only removeChild returns a bool; addChild and insertChild
        /// return nothing.
        /// </summary>
        void addChild(RelationLink child);
        void insertChild(RelationLink child, RelationLink ref_Renamed);
        bool removeChild(RelationLink child);
        /// <summary>
        /// This overload takes only the child. The overload below adds role and arcrole strings,
        /// which narrows the query the way the filtered methods do.
        /// </summary>
        LinkInformationList getLinkInformationList(RelationLink child);
        void addLinkInformation(RelationLink child, LinkInformation linkInfo);
        bool removeLinkInformation(RelationLink child, LinkInformation linkInfo);
        LinkInformationList getLinkInformationList(RelationLink child, string role, string arcrole);
        /// <summary>
        /// An obsolete form that returns one LinkInformation; getResolvedLinkInformationList takes
        /// the same three arguments and returns a list.
        /// </summary>
        [Obsolete]
        LinkInformation getResolvedLinkInformation(RelationLink child, string role, string arcrole);
        LinkInformationList getResolvedLinkInformationList(RelationLink child, string role, string arcrole);
        /// <summary>
        /// Calling this obsolete one-argument overload raises a compiler warning; the
        /// three-argument overload above carries no such attribute.
        /// </summary>
        [Obsolete]
        LinkInformationList getResolvedLinkInformationList(RelationLink child);
        /// <summary>
        /// Has the same parameters as getRelationLink and getFilteredRelationLink, under a
        /// different name.
        /// </summary>
        RelationLink getRelationLinkByAnchor(Anchor anchor);
        RelationLink getRelationLinkByAnchor(Anchor anchor, RelationLinkFilter filter, string role, string arcrole);
        /// <summary>
        /// Unlike addChild(RelationLink), which returns nothing, this overload builds the child
        /// from an Anchor, an XLinkDecl and an arcrole, and returns a RelationLinkModel.
        /// </summary>
        RelationLinkModel addChild(Anchor childAnchor, XLinkDecl xlDecl, string arcrole);
        RelationLinkModel insertChild(Anchor childAnchor, Anchor refAnchor, XLinkDecl xlDecl, string arcrole);
        Anchor Anchor { get; set; }
        LinkList Children { get; }
        LinkList Parents { get; }
    }
}
