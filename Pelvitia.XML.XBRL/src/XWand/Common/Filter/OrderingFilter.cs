namespace Pelvitia.XML.XBRL.XWand.Common.Filter
{
    using System;
    using System.Collections;

    using RelationLinkModel = Pelvitia.XML.XBRL.XWand.Common.RelationLinkModel;
    using ResourceLinkModel = Pelvitia.XML.XBRL.XWand.Common.ResourceLinkModel;
    using XBRLUtils = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
    using LinkListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.LinkListImpl;
    using LinkModelListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.LinkModelListImpl;
    using RelationLinkModelImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.RelationLinkModelImpl;
    using ResourceListImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.ResourceListImpl;
    using ResourceLinkModelImpl = Pelvitia.XML.XBRL.XWand.Common.Impl.ResourceLinkModelImpl;
    using Sorter = Pelvitia.XML.XBRL.XWand.Util.Sorter;

    /// <summary>
    /// A filter that returns links with their orders.
    /// </summary>
    [Serializable]
    public sealed class OrderingFilter : FilterBase
    {
        //----------------------------------------------------
        // instance variables
        //----------------------------------------------------

        /// <summary>
        /// An comparator that is used to determine the order of links.
        /// </summary>
        private OrderComparator m_orderComparator;

        //----------------------------------------------------
        // constructors
        //----------------------------------------------------

        /// <summary>
        /// Constructs an ordering filter.
        /// </summary>
        public OrderingFilter()
            : base()
        {
            // One comparator serves every call; it holds no state, so sharing it across calls is
            // harmless.
            m_orderComparator = new OrderComparator();
        }

        //----------------------------------------------------
        // public methods
        //----------------------------------------------------

        /// <summary>
        /// Filters the specified child <code>RelationLink</code>s of the
        /// specified parent <code>RelationLink</code>.
        /// </summary>
        /// <param name="parent"> a parent <code>RelationLink</code>. </param>
        /// <param name="children"> child <code>RelationLink</code>s of the
        /// parent. </param>
        /// <param name="role"> a role URI, if null then only arcs with the
        /// XBRL linkbase role are included. </param>
        /// <param name="arcrole"> an arc role URI, if null then only arcs with the
        /// XBRL linkbase arc are included. </param>
        public override LinkList filter(RelationLink parent, LinkList children, string role, string arcrole)
        {
            // Both arguments are required. A null list is not treated as empty, so callers must
            // pass an empty LinkList rather than null.
            if (parent == null || children == null)
            {
                throw new NullReferenceException();
            }

            // creates an array list with the specified size.
            int size = children.size();
            // The capacity is the input size, because the result can never hold more links than
            // the input.
            ArrayList tmp_list = new ArrayList(size);

            LinkListImpl result_links = new LinkListImpl(size);

            for (int i = 0; i < size; i++)
            {
                RelationLink child = (RelationLink) children.get(i);
                // Each child is checked against the parent before its link information is
                // resolved, so a mismatched pair fails here rather than inside the resolver.
                check(parent, child);

                // A null result means no arc joins this parent and child under the given role and
                // arcrole, and the child is dropped. Only children that resolve are sorted.
                LinkInformation link_info = parent.getResolvedLinkInformation(child, role, arcrole);
                if (link_info != null)
                {
                    // creates a relation link model.
                    RelationLinkModel model = new RelationLinkModelImpl(parent, child, link_info);
                    // The model, not the bare child, goes into the sort list, because the
                    // comparator reads the arc order from the model's LinkInformation.
                    tmp_list.Add(model);
                }
            }

            // Links are ranked by arc order, lowest first. Ties compare as 0, so their relative
            // order depends on whether Sorter keeps equal items in place.
            Sorter.sort(tmp_list, m_orderComparator);

            // The count is re-read because unresolved children were skipped. Five children with
            // two unresolved leave three models here.
            size = tmp_list.Count;
            for (int i = 0; i < size; i++)
            {
                RelationLinkModel model = (RelationLinkModel) tmp_list[i];
                // Only the child link is returned. The model and its LinkInformation are discarded
                // once the order is fixed.
                result_links.add(model.ChildRelationLink);
            }

            return result_links;
        }

        /// <summary>
        /// Filters the specified parent <code>RelationLink</code>s of the
        /// specified child <code>RelationLink</code>.
        /// </summary>
        /// <param name="parents"> parent <code>RelationLink</code>s of the
        /// child. </param>
        /// <param name="child"> a child <code>RelationLink</code>. </param>
        /// <param name="role"> a role URI, if null then only arcs with the
        /// XBRL linkbase role are included. </param>
        /// <param name="arcrole"> an arc role URI, if null then only arcs with the
        /// XBRL linkbase arc are included. </param>
        public override LinkList filter(LinkList parents, RelationLink child, string role, string arcrole)
        {
            // This mirrors the child-list overload with the roles swapped: the single child is
            // fixed and each parent in the list is resolved against it.
            if (parents == null || child == null)
            {
                throw new NullReferenceException();
            }

            int size = parents.size();
            ArrayList tmp_list = new ArrayList(size);
            LinkListImpl result_links = new LinkListImpl(size);

            for (int i = 0; i < size; i++)
            {
                RelationLink parent = (RelationLink) parents.get(i);
                // The argument order is always parent, then child, whichever side is the list.
                check(parent, child);

                LinkInformation link_info = parent.getResolvedLinkInformation(child, role, arcrole);
                if (link_info != null)
                {
                    // creates a relation link model.
                    RelationLinkModel model = new RelationLinkModelImpl(parent, child, link_info);
                    tmp_list.Add(model);
                }
            }

            // The parents are ranked by the order of the arc that leads from each of them to the
            // child.
            Sorter.sort(tmp_list, m_orderComparator);

            size = tmp_list.Count;
            for (int i = 0; i < size; i++)
            {
                RelationLinkModel model = (RelationLinkModel) tmp_list[i];
                // Only the parent side of each sorted model goes into the result.
                result_links.add(model.ParentRelationLink);
            }

            return result_links;
        }

        /// <summary>
        /// Filters the specified <code>Resource</code>s.
        /// </summary>
        /// <param name="resLink"> a starting <code>ResourceLink</code>. </param>
        /// <param name="anchor"> a starting <code>Anchor</code>. </param>
        /// <param name="resources"> <code>Resource</code>s of the anchor. </param>
        /// <param name="role"> a role URI, if null then only arcs with the
        /// XBRL linkbase role are included. </param>
        /// <param name="arcrole"> an arc role URI, if null then only arcs with the
        /// XBRL linkbase arc are included. </param>
        public override ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole)
        {
            // All three context arguments are required. An empty resource list is fine, but a null
            // one is not.
            if (resLink == null || anchor == null || resources == null)
            {
                throw new NullReferenceException();
            }

            // creates an array list with the specified size.
            int size = resources.size();
            ArrayList tmp_list = new ArrayList(size);

            ResourceListImpl result_resources = new ResourceListImpl(size);

            for (int i = 0; i < size; i++)
            {
                Resource resource = resources.get(i);
                // Each resource is checked against the link and anchor before it is resolved.
                check(resLink, anchor, resource);

                // Resources with no arc from the anchor under this role and arcrole are left out
                // of the result.
                LinkInformation link_info = resLink.getResolvedLinkInformation(anchor, resource, role, arcrole);
                if (link_info != null)
                {
                    // creates a resource link model.
                    ResourceLinkModel model = new ResourceLinkModelImpl(resLink, anchor, resource, link_info);
                    tmp_list.Add(model);
                }
            }

            // Resources are ranked by the order of the arc that leads from the anchor to each one.
            Sorter.sort(tmp_list, m_orderComparator);

            size = tmp_list.Count;
            for (int i = 0; i < size; i++)
            {
                ResourceLinkModel model = (ResourceLinkModel) tmp_list[i];
                // Only the Resource object is copied out of each sorted model.
                result_resources.add(model.Resource);
            }

            return result_resources;
        }

        /// <summary>
        /// Returns the filtered LinkModelList.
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

            // An empty input is returned as is, not copied, so the caller may receive the same
            // instance it passed in.
            if (linkModelList.size() == 0)
            {
                return linkModelList;
            }

            // As the primary index, it holds the array length.
            int length = linkModelList.size();

            // Temporarily holds the LinkModel. (At this time, the order assumes the LinkModel.)
            ArrayList tmp_list = new ArrayList(length);
            LinkModelListImpl result_modeles = new LinkModelListImpl(length);

            for (int i = 0; i < length; i++)
            {
                LinkModel linkModel = linkModelList.get(i);
                // Each model is checked before its LinkInformation, Arc and OwnerXLinkDecl are
                // read, because the chain below dereferences all three without null tests.
                check(linkModel);

                LinkInformation linkInfo = linkModel.LinkInformation;
                Arc arc = linkInfo.Arc;
                XLinkDecl xlinkDecl = arc.OwnerXLinkDecl;

                // Elements that correspond to condition are collected.
                if (((role == null) || XBRLUtils.equals(role, xlinkDecl.Role)) && ((arcrole == null) || XBRLUtils.equals(arcrole, arc.Arcrole)))
                {
                    tmp_list.Add(linkModel);
                }
            }


            // The order is interchanged.
            Sorter.sort(tmp_list, m_orderComparator);

            // The filtered result is stored in the LinkModel.
            for (int i = 0, j = tmp_list.Count; i < j; i++)
            {
                LinkModel linkModel = (LinkModel) tmp_list[i];
                // Whole models are returned with their LinkInformation intact, not just the links.
                result_modeles.add(linkModel);
            }

            return result_modeles;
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
            // This delegates so that the ordering rules live only in filter.
            return filter(parent, children, role, arcrole);
        }

        /// <summary>
        /// Filters the parent <code>RelationLinks</code>s of specified child depending on the
        /// specified conditions.
        /// </summary>
        /// <param name="parents"> a list of parent <code>RelationLink</code> of child.
        /// . </param>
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
            // This delegates to the LinkModelList filter overload, so role and arcrole act as
            // optional matches here as well.
            return filter(relLinkModelList, role, arcrole);
        }

        /// <summary>
        /// Filters the <code>Resource</code>s of specified anchor depending on the
        /// specified conditions.
        /// </summary>
        /// <param name="resLink"> context <code>ResourceLink</code>. </param>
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

        //----------------------------------------------------
        // inner class
        //----------------------------------------------------

        /// <summary>
        /// A comparator that is used to determine the order of links.
        /// </summary>
        [Serializable]
        private class OrderComparator : IComparer
        {
            //----------------------------------------------------
            // public methods
            //----------------------------------------------------

            /// <summary>
            /// Compares the specified two objects.
            /// </summary>
            /// <returns> +1 if the linkInfo of o1 is greater than that of o2, 0 if
            /// they are equal to each other, -1 otherwise. </returns>
            public int Compare(object o1, object o2)
            {
                // Only LinkModel instances can be compared; any other element fails the cast with
                // InvalidCastException.
                LinkModel model1 = (LinkModel) o1;
                LinkModel model2 = (LinkModel) o2;

                LinkInformation info1 = model1.LinkInformation;
                LinkInformation info2 = model2.LinkInformation;

                // A model without link information has no arc order, so the sort is aborted with
                // XBRLDataException instead of placing that model arbitrarily.
                if (info1 == null || info2 == null)
                {
                    throw new XBRLDataException(4113, null, null);
                }

                Arc arc1 = info1.Arc;
                Arc arc2 = info2.Arc;

                // uses the order of arc to determine the order of link.
                if (arc1.Order > arc2.Order)
                {
                    return 1;
                }
                else if (arc1.Order < arc2.Order)
                {
                    return -1;
                }

                // if the order is the same, the links are treated as equal.

                return 0;
            }
        }
    }

}
