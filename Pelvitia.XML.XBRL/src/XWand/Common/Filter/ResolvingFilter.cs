namespace Pelvitia.XML.XBRL.XWand.Common.Filter
{
    using System;

    using XBRLStringManager = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
    using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
    using LinkListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.LinkListImpl;
    using LinkModelListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.LinkModelListImpl;
    using ResourceListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.ResourceListImpl;

    /// <summary>
    /// A filter that returns all links that are resolvable from the specified
    /// expanded name or resource: in other words, this filter returns all links
    /// that their use="optional" and use="required" (i.e. returns all links
    /// that don't have use="prohibited").
    /// Note that in class LinkList, LinkModelList and ResourceList returned by this
    /// filter, duplicate links are removed.
    /// </summary>
    [Serializable]
    public sealed class ResolvingFilter : FilterBase
    {
        //----------------------------------------------------
        // public methods
        //----------------------------------------------------

        /// <summary>
        /// Filters <code>RelationLink</code>s excluding duplicate links.
        /// </summary>
        public override LinkList filter(RelationLink parent, LinkList children, string role, string arcrole)
        {
            // As in the ordering filter, null arguments are rejected instead of being treated as
            // empty lists.
            if (parent == null || children == null)
            {
                throw new NullReferenceException();
            }

            // The input size is an upper bound for the result.
            LinkListImpl result_links = new LinkListImpl(children.size());

            for (int i = 0, limit = children.size(); i < limit; i++)
            {
                RelationLink child = (RelationLink) children.get(i);
                // The pair is checked before resolution, with the parent argument first.
                check(parent, child);

                // A null result means no arc under these roles, and the child is dropped.
                LinkInformation link_info = parent.getResolvedLinkInformation(child, role, arcrole);
                if (link_info != null)
                {
                    Arc arc = link_info.Arc;
                    // A child whose resolved arc is marked use="prohibited" is excluded, while
                    // optional and required arcs pass. The input order is kept.
                    if (!XBRLStringManager.isUseProhibited(arc.Use))
                    {
                        result_links.add(child);
                    }
                }
            }

            // links in the link list returned here are unique.
            return result_links;
        }

        /// <summary>
        /// Filters <code>RelationLink</code>s excluding duplicate links.
        /// </summary>
        public override LinkList filter(LinkList parents, RelationLink child, string role, string arcrole)
        {
            // This mirrors the child-list overload, with a list of parents and one fixed child.
            if (parents == null || child == null)
            {
                throw new NullReferenceException();
            }

            LinkListImpl result_links = new LinkListImpl(parents.size());

            for (int i = 0, limit = parents.size(); i < limit; i++)
            {
                // Each parent is resolved against the same child, and the parent is kept only if
                // its arc is not prohibited.
                RelationLink parent = (RelationLink) parents.get(i);
                check(parent, child);

                LinkInformation link_info = parent.getResolvedLinkInformation(child, role, arcrole);
                if (link_info != null)
                {
                    Arc arc = link_info.Arc;
                    if (!XBRLStringManager.isUseProhibited(arc.Use))
                    {
                        result_links.add(parent);
                    }
                }
            }

            // links in the link list returned here are unique.
            return result_links;
        }

        /// <summary>
        /// Filters <code>Resource</code>s excluding duplicate resources.
        /// </summary>
        public override ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole)
        {
            // All three context arguments are required.
            if (resLink == null || anchor == null || resources == null)
            {
                throw new NullReferenceException();
            }

            ResourceListImpl result_resources = new ResourceListImpl(resources.size());

            for (int i = 0, limit = resources.size(); i < limit; i++)
            {
                Resource resource = resources.get(i);

                // Each resource is checked against the link and anchor before it is resolved.
                check(resLink, anchor, resource);

                LinkInformation link_info = resLink.getResolvedLinkInformation(anchor, resource, role, arcrole);
                if (link_info != null)
                {
                    Arc arc = link_info.Arc;
                    // A resource joined only by a prohibited arc is left out, and the others keep
                    // their input order.
                    if (!XBRLStringManager.isUseProhibited(arc.Use))
                    {
                        result_resources.add(resource);
                    }
                }
            }

            // resources in the resource list returned here are unique.
            return result_resources;
        }

        /// <summary>
        /// Returns the filtered LinkModelList. However, unprocessed when it
        /// is first, a duplicate is deleted.
        /// </summary>
        /// <param name="linkModelList"> the LinkModelList to be returned. </param>
        /// <param name="role"> a role URI = If null then no processing ". </param>
        /// <param name="arcrole"> an arc role URI, if null then no processing
        /// is performed. </param>
        public override LinkModelList filter(LinkModelList linkModelList, string role, string arcrole)
        {
            if (linkModelList == null)
            {
                throw new NullReferenceException();
            }

            // An empty input is returned as the same instance.
            if (linkModelList.size() == 0)
            {
                return linkModelList;
            }

            // check if there is any element to be removed.
            bool[] isDeleted = null;

            // As the primary index, it holds the array length.
            int length = linkModelList.size();

            for (int i = 0; i < length; i++)
            {
                LinkModel linkModel = linkModelList.get(i);
                // The model is checked before the Arc and OwnerXLinkDecl chain is read.
                check(linkModel);

                LinkInformation linkInfo = linkModel.LinkInformation;
                Arc arc = linkInfo.Arc;
                XLinkDecl xlinkDecl = arc.OwnerXLinkDecl;
                // A model is dropped if its arc is prohibited, or if a non-null role or arcrole
                // fails to match. A null role or arcrole imposes no condition.
                if (XBRLStringManager.isUseProhibited(arc.Use) || (((role != null) && (!XBRLUtils.equals(role, xlinkDecl.Role))) || ((arcrole != null) && (!XBRLUtils.equals(arcrole, arc.Arcrole)))))
                {
                    // Elements that correspond to the condition that is not the target are deleted.
                    if (isDeleted == null)
                    {
                        // The array is sized to the whole input so that it can be indexed by the
                        // same position i.
                        isDeleted = new bool[length];
                    }
                    isDeleted[i] = true;
                }
            }

            // Only the necessary portion is deleted.
            if (isDeleted != null)
            {
                // This branch is reached only when at least one model was dropped. Survivors keep
                // their original relative order.
                LinkModelListImpl link_modeles = new LinkModelListImpl(length);

                // The one that is not removed is stored in return value `LinkModelList'.
                for (int i = 0; i < length; i++)
                {
                    if (!isDeleted[i])
                    {
                        LinkModel linkModel = linkModelList.get(i);
                        link_modeles.add(linkModel);
                    }
                }
                return link_modeles;
            }
            else
            {
                // When nothing was dropped, the caller gets back its own list instance, not a
                // copy.
                return linkModelList;
            }
        }

        //----------------------------------------------------
        // private methods
        //----------------------------------------------------

        /// <summary>
        /// Duplicated LinkInformation is checked. If it duplicates, LinkInformation
        /// is returned. Other null is return.
        /// </summary>
        private LinkInformation getFirstEquivalentLinkInformation(LinkInformationList linkInfoList, LinkInformation linkInfo)
        {
            // This performs a linear scan and returns the first entry for which isEquivalent is
            // true, or null when none is.
            for (int i = 0, limit = linkInfoList.size(); i < limit; i++)
            {
                LinkInformation linfo = linkInfoList.get(i);
                if (linfo.isEquivalent(linkInfo))
                {
                    return linfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Filters the child <code>RelationLink</code>s of specified parent depending on the
        /// specified conditions.
        /// </summary>
        /// <param name="parent"> context parent <code>RelationLink</code>. </param>
        /// <param name="children"> a list of child <code>RelationLink</code> of parent. </param>
        /// <param name="role"> a role URI, or <code>null</code>. If <code>null</code>,
        /// only <code>ExtendedLink</code>s with the default role are returned. </param>
        /// <param name="arcrole"> an arc role URI, or <code>null</code>. If <code>null</code>,
        /// only <code>ExtendedLink</code>s with the default role are returned. </param>
        /// <returns> filtered list of child <code>RelationLink</code>s. </returns>
        public override LinkList filterChildLinks(RelationLink parent, LinkList children, string role, string arcrole)
        {
            // This delegates to the child-list filter overload.
            return filter(parent, children, role, arcrole);
        }

        /// <summary>
        /// Filters the parent <code>RelationLinks</code>s of specified child depending on the
        /// specified conditions.
        /// </summary>
        /// <param name="parents"> a list of parent <code>RelationLink</code> of child. </param>
        /// <param name="child"> context child <code>RelationLink</code>. </param>
        /// <param name="role"> a role URI, or <code>null</code>. If <code>null</code>,
        /// only Arcs with the default role are returned. </param>
        /// <param name="arcrole"> an arc role URI, or <code>null</code>. If <code>null</code>,
        /// only Arcs with the default role are returned. </param>
        /// <returns> filtered list of parent <code>RelationLink</code>s. </returns>
        public override LinkList filterParentLinks(LinkList parents, RelationLink child, string role, string arcrole)
        {
            // This delegates to the parent-list filter overload.
            return filter(parents, child, role, arcrole);
        }

        /// <summary>
        /// Returns the LinkModelList depending on the specified parent child(link) relationnship.
        /// </summary>
        /// <param name="relLinkModelList"> representing the parent child relatioinship for which
        ///        LinkModels are to be returned. </param>
        /// <param name="role"> a role URI = If null then no processing ". </param>
        /// <param name="arcrole"> an arc role URI, if null then no processing
        /// is performed. </param>
        /// <returns> LinkModelList depending on the specified specified Condition. </returns>
        public override LinkModelList filterLinkModels(LinkModelList relLinkModelList, string role, string arcrole)
        {
            // This delegates to the LinkModelList filter overload.
            return filter(relLinkModelList, role, arcrole);
        }

        /// <summary>
        /// Filters the <code>Resource</code>s of specified anchor depending on the
        /// specified conditions.
        /// </summary>
        /// <param name="resLink"> the context of resource link. </param>
        /// <param name="anchor"> context anchor. Instance of expanded name or resource. </param>
        /// <param name="resources"> a list of <code>Resource</code>s of anchor. </param>
        /// <param name="role"> a role URI, or <code>null</code>. If <code>null</code>,
        /// only <code>ExtendedLink</code>s with the default role are returned. </param>
        /// <param name="arcrole"> an arc role URI, or <code>null</code>. If <code>null</code>,
        /// only <code>ExtendedLink</code>s with the default role are returned. </param>
        /// <returns> filtered list of <code>Resource</code>s. </returns>
        public override ResourceList filterResources(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole)
        {
            // This delegates to the resource filter overload.
            return filter(resLink, anchor, resources, role, arcrole);
        }
    }
}
