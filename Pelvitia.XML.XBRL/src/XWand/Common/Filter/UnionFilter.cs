namespace Pelvitia.XML.XBRL.XWand.Common.Filter
{
    using System;

    /// <summary>
    /// A filter that accumulates superimposed filtering. It can acquire the result by
    /// accumulating a lot of filters superimposed.
    /// </summary>
    [Serializable]
    public sealed class UnionFilter : RelationLinkFilter, ResourceLinkFilter
    {
        //----------------------------------------------------
        // instance variables
        //----------------------------------------------------

        /// <summary>
        /// A RelationLinkFilter to be superimposed.
        /// </summary>
        private RelationLinkFilter filter1;

        /// <summary>
        /// A RelationLinkFilter to be superimposed.
        /// </summary>
        private RelationLinkFilter filter2;

        /// <summary>
        /// A ResourceLinkFilter to be superimposed.
        /// </summary>
        private ResourceLinkFilter filter3;

        /// <summary>
        /// A ResourceLinkFilter to be superimposed.
        /// </summary>
        private ResourceLinkFilter filter4;


        //----------------------------------------------------
        // constructors
        //----------------------------------------------------

        /// <summary>
        /// Constructs a union filter.
        /// </summary>
        /// <param name="filter1"> a filter. </param>
        /// <param name="filter2"> a filter. </param>
        public UnionFilter(RelationLinkFilter filter1, RelationLinkFilter filter2)
        {
            // checks NullReferenceException.
            if (filter1 == null || filter2 == null)
            {
                // Only the RelationLinkFilter pair is set by this constructor. filter3 and filter4
                // stay null, so the resource overload cannot be used on an instance built here.
                throw new NullReferenceException();
            }
            // filter1 runs first and its output feeds filter2, so the order of these arguments
            // decides which filter sees the raw input.
            this.filter1 = filter1;
            this.filter2 = filter2;
        }

        /// <summary>
        /// Constructs a union filter.
        /// </summary>
        /// <param name="filter3"> a filter. </param>
        /// <param name="filter4"> a filter. </param>
        public UnionFilter(ResourceLinkFilter filter3, ResourceLinkFilter filter4)
        {
            // checks NullReferenceException.
            if (filter3 == null || filter4 == null)
            {
                // Only the ResourceLinkFilter pair is set here, so filter1 and filter2 stay null
                // and the relation-link overloads cannot be used.
                throw new NullReferenceException();
            }
            // filter3 runs first and filter4 receives its output.
            this.filter3 = filter3;
            this.filter4 = filter4;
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
        public LinkList filter(RelationLink parent, LinkList children, string role, string arcrole)
        {
            // The filters are chained, not merged: filter2 sees only what filter1 returned. An
            // ordering filter followed by a resolving filter keeps the order and removes
            // prohibited links.
            return filter2.filter(parent, filter1.filter(parent, children, role, arcrole), role, arcrole);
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
        public LinkList filter(LinkList parents, RelationLink child, string role, string arcrole)
        {
            // The parent list passes through filter1 and then filter2, with the same child, role
            // and arcrole given to both.
            return filter2.filter(filter1.filter(parents, child, role, arcrole), child, role, arcrole);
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
        public ResourceList filter(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole)
        {
            // The resources pass through filter3 and then filter4. This requires the instance to
            // have been built with the ResourceLinkFilter constructor.
            return filter4.filter(resLink, anchor, filter3.filter(resLink, anchor, resources, role, arcrole), role, arcrole);
        }

        /// <summary>
        /// Returns the filtered LinkModelList.
        /// </summary>
        /// <param name="linkModelList"> the LinkModelList to be returned. </param>
        /// <param name="role"> a role URI = If null then no processing ". </param>
        /// <param name="arcrole"> an arc role URI, if null then no processing
        /// is performed. </param>
        public LinkModelList filter(LinkModelList linkModelList, string role, string arcrole)
        {
            // Which pair exists depends on the constructor used. The relation pair is preferred,
            // and otherwise the resource pair handles the model list.
            if (filter1 != null && filter2 != null)
            {
                return filter2.filter(filter1.filter(linkModelList, role, arcrole), role, arcrole);
            }
            // This line is reached only by instances built from two ResourceLinkFilters.
            return filter4.filter(filter3.filter(linkModelList, role, arcrole), role, arcrole);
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
        public LinkList filterChildLinks(RelationLink parent, LinkList children, string role, string arcrole)
        {
            // This delegates to the chained child-list filter.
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
        public LinkList filterParentLinks(LinkList parents, RelationLink child, string role, string arcrole)
        {
            // This delegates to the chained parent-list filter.
            return filter(parents, child, role, arcrole);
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
        public ResourceList filterResources(ResourceLink resLink, Anchor anchor, ResourceList resources, string role, string arcrole)
        {
            // This delegates to the chained resource filter.
            return filter(resLink, anchor, resources, role, arcrole);
        }

        /// <summary>
        /// Returns the LinkModelList depending on the specified parent child(link) relationnship.
        /// </summary>
        /// <param name="resLinkModelList"> representing the parent child relatioinship for which
        ///        LinkModels are to be returned. </param>
        /// <param name="role"> a role URI = If null then no processing ". </param>
        /// <param name="arcrole"> an arc role URI, if null then no processing
        /// is performed. </param>
        /// <returns> LinkModelList depending on the specified specified Condition. </returns>
        public LinkModelList filterLinkModels(LinkModelList resLinkModelList, string role, string arcrole)
        {
            // This delegates to the chained LinkModelList filter.
            return filter(resLinkModelList, role, arcrole);
        }
    }
}
