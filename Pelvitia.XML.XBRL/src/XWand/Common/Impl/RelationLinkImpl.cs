/*
 * Keeps one node of a directed graph of relation links between anchors, with ordered children and
 * parents lists and, for each child, a list of link information (arc data) for that
 * parent-to-child edge. insertChild wires both directions and gives the child a link-information
 * list, adopting one that getLinkInformationList handed out before the child was inserted;
 * addLinkInformation then stores arc data and makes its RelationLinkModel. The model, lookup and
 * arc-loop methods walk the graph depth-first with a visited set, so cycles end, and resolve
 * overriding arcs by priority. Subclasses supply the root links of the network, link-information
 * validation, node creation and the loading flag.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    /// <summary>
    /// RelationLink implementation class.
    /// </summary>
    [Serializable()]
    public abstract class  RelationLinkImpl : LinkImpl, RelationLinkInt, ISerializable
    {
        /// <summary>
        /// Node identity used by the anchor lookups; it is assigned only through the Anchor
        /// property so that checkAnchor runs first.
        /// </summary>
        private Anchor anchor;

        //Link information lists by child relation link
        private IDictionary relLinkToLinkInfoListMap;
        //Link information lists for children not yet inserted
        private IDictionary relLinkToLinkInfoListMapForMissingChildren;

        /// <summary>
        /// Order matters: insertChild places a child before a given sibling, and the model lists
        /// and arc-order numbering follow this order.
        /// </summary>
        private LinkListImpl children = new LinkListImpl(4);
        /// <summary>
        /// Kept in step with the parents' children lists by insertChild and removeChild; addParent
        /// keeps each parent here at most once.
        /// </summary>
        private LinkListImpl parents = new LinkListImpl(1);

        
        /// <summary>
        /// Roots of the whole network; searched when an anchor is not under this node and when
        /// checking that an element is not already placed under a different node.
        /// </summary>
        protected internal abstract LinkList RootRelationLinks { get; }
        /// <summary>
        /// Validation hook called on each link information before it is stored, from the
        /// anchor-based insertChild and from addLinkInformation.
        /// </summary>
        protected internal abstract void checkLinkInformation(LinkInformation linkInfo);
        /// <summary>
        /// Factory used by the anchor-based insertChild when no node in this subtree or under any
        /// root carries the child anchor.
        /// </summary>
        protected internal abstract RelationLink createRelationLink();
        /// <summary>
        /// Called after an insertion when a former root has become a descendant of another root.
        /// </summary>
        protected internal abstract bool removeRootRelationLink(RelationLink relLink);
        /// <summary>
        /// While this returns true, insertChild skips the subtree registration check.
        /// </summary>
        protected internal abstract bool isLoading();

        public RelationLinkImpl() : base()
        {
            // The map of placeholder lists for children not yet inserted stays null until
            // getLinkInformationList first needs it.
            this.relLinkToLinkInfoListMap = new Hashtable(4);
        }


        public virtual Anchor Anchor
        {
            get { return anchor; }
            // A non-null anchor must pass checkAnchor before it is stored; null clears the anchor
            // with no checks.
            set
            {
                Anchor anchor2 = value;
                if (anchor2 != null) checkAnchor(anchor2);
                this.anchor = anchor2;
            }
        }


        /// <summary>
        /// Returns the field itself rather than a copy, so changes made through insertChild and
        /// removeChild are visible to holders of this list.
        /// </summary>
        public LinkList Children { get { return children; } }

        /// <summary>
        /// Append RelationLink object to the end of the list in the RelationLink 
        /// for normalization.
        /// </summary>
        /// <param name="child">RelationLink object appended</param>
        public void addChild(RelationLink child)
        {
            // A null reference position means append at the end.
            insertChild(child, null); //last child
        }

        public virtual RelationLinkModel addChild(Anchor childAnchor, XLinkDecl xlDecl, string arcrole)
        {
            return insertChild(childAnchor, null, xlDecl, arcrole); //last child
        }

        /// <summary>
        /// Insert relation into relations list in the RelationLink.
        /// </summary>
        /// <param name="child">RelationLink object inserted</param>
        /// <param name="ref_Renamed">RelationLink object add child's position at before</param>
        /// <exception cref="NullReferenceException">
        /// If child is null value, throw this exception.
        /// </exception>
        /// <exception cref="XBRLDataException">
        /// If ref does not belong to this.children, throw this exception.
        /// </exception>
        /// <remarks>
        /// A specified RelationLink is inserted into the target which just before the ref value. 
        /// If the child already belongs to the target, only the order of child collection in the target is changed.
        /// Link information kept for a child that was not yet inserted is reused.
        /// </remarks>
        public void insertChild(RelationLink child, RelationLink ref_Renamed)
        {
            if (child == null) throw new NullReferenceException(); //LLG=882
            // Parent and child must have the same link type; otherwise an XBRLDataException is
            // thrown before anything changes.
            if (child.LinkType != this.LinkType) throw new XBRLDataException(4106, null, null);
            // The reference position must already be a child, tested through its parents list
            // rather than by searching children.
            if (ref_Renamed != null && !ref_Renamed.Parents.contains(this)) throw new XBRLDataException(4099, null, null);
            // Outside loading, the child and its whole subtree are run through
            // checkDescendantAndSelf, which throws if an element anchor is already held by a
            // different node under a root.
            if (!isLoading())
            {
                ((RelationLinkInt)child).checkDescendantAndSelf(new Pelvitia.XML.XBRL.Support.HashSetSupport()); //throw XBRLException
            }

            // An existing child is moved, not duplicated: it is taken out of both lists first, so
            // the index computed below is for the list without it.
            if (child.Parents.contains(this))
            {
                // Inserting a child before itself leaves the order as it is.
                if (ReferenceEquals(child, ref_Renamed)) return; //no changed
                children.remove(child); //Punch old child RelationLink
                ((RelationLinkInt)child).removeParent(this);
            }

            // Example: children [A, B, C], insert C before A: C is removed giving [A, B],
            // indexOf(A) is 0, and the result is [C, A, B].
            int idx = (ref_Renamed == null) ? children.size() : children.indexOf(ref_Renamed);
            children.add(idx, child);
            ((RelationLinkInt)child).addParent(this);

            // A child that already has a list keeps it, so moving a child keeps its arcs.
            LinkInformationList linkInfoList = (LinkInformationList)this.relLinkToLinkInfoListMap[child];
            if (linkInfoList == null)
            {       //missing case
                // Adopts the placeholder list handed out earlier by getLinkInformationList for
                // this child, so any entries already in it stay attached.
                if (this.relLinkToLinkInfoListMapForMissingChildren != null &&
                    this.relLinkToLinkInfoListMapForMissingChildren.Contains(child))
                {       //recyle missing info
                    object missingInfo = this.relLinkToLinkInfoListMapForMissingChildren[child];
                    this.relLinkToLinkInfoListMapForMissingChildren.Remove(child);
                    linkInfoList = (LinkInformationList)missingInfo;
                }
                else
                {       //create new instance
                    linkInfoList = new LinkInformationListImpl();
                }
                this.relLinkToLinkInfoListMap[child] = linkInfoList;
            }
        }

        /// <summary>
        /// Finds or creates the child node, builds new arc data through the XLink declaration with
        /// generated labels and order, inserts the child, stores the information and returns the
        /// model that owns it.
        /// </summary>
        public virtual RelationLinkModel insertChild(Anchor childAnchor, Anchor refAnchor, XLinkDecl xlDecl, string arcrole)
        {
            if (childAnchor == null || xlDecl == null) throw new NullReferenceException(); //LLG=890
            // The parent anchor is needed for the source label and for
            // LinkbaseUtils.changeLinkInformation below.
            if (this.Anchor == null) throw new InvalidOperationException();

            // This subtree is searched first, then every root's subtree, so an existing node for
            // the anchor is reused and no second node is created.
            RelationLink childRelLink = this.getRelationLinkByAnchor(childAnchor);
            LinkList childRelLinks = RootRelationLinks;
            if (childRelLink == null) {
                for (int i = 0, size = childRelLinks.size(); i < size; i++) {
                    RelationLink cRelLink = (RelationLink) childRelLinks.get(i);
                    RelationLink childRelLink2 = cRelLink.getRelationLinkByAnchor(childAnchor);
                    if (childRelLink2 != null) {
                        childRelLink = childRelLink2;
                        break;
                    }
                }
            }
            if (childRelLink == null) {
                childRelLink = this.createRelationLink();
                // Setting Anchor runs checkAnchor on the new node.
                childRelLink.Anchor = childAnchor;
            }
            RelationLink refRelLink = null;
            // The reference is matched by anchor identity among direct children only; no match
            // throws the same exception as an unknown reference node.
            if (refAnchor != null) {
                LinkList rChildren = this.Children;
                for (int i = 0, size = rChildren.size(); i < size; i++) {
                    RelationLink rChild = (RelationLink) rChildren.get(i);
                    if (rChild.Anchor == refAnchor) {
                        refRelLink = rChild;
                        break;
                    }
                }
                if (refRelLink == null)
                    throw new XBRLDataException(4099, null, null);
            }

            // generate user arc description

            LinkModelList relLinkModels = getChildModels(RelationLink_Fields.FILTER_ORDERING,
                xlDecl.Role, arcrole);
            // Existing child models for this role and arcrole under FILTER_ORDERING; their count
            // drives the source label and the new arc order.
            int relLinkModelCount = relLinkModels.size();
            // For a child not inserted yet, this call creates a placeholder list that insertChild
            // later adopts.
            int linkInfoCount = getLinkInformationList(childRelLink).size();

            // Labels default to the anchor names, with a numeric suffix once arcs exist. Example:
            // two existing models give source suffix "_3"; one existing arc to this child gives
            // destination suffix "_2".
            String srcSuffix = XBRLUtils.getName(this.Anchor);
            String destSuffix = XBRLUtils.getName(childAnchor);
            // Fallback labels when XBRLUtils.getName returns null.
            if (srcSuffix == null) srcSuffix = "src";
            if (destSuffix == null) destSuffix = "dest";
            if (relLinkModelCount > 0) {
                srcSuffix += "_" + (relLinkModelCount + 1);
            }
            if (linkInfoCount > 0) {
                destSuffix += "_" + (linkInfoCount + 1);
            }

            LinkInformation linkInfo = xlDecl.createLinkInformation(this.LinkType,
                srcSuffix, destSuffix, arcrole);

            // The new arc order is one more than the floor of the last model's order. Example: a
            // last order of 2.5 gives 3.0; with no models the order from createLinkInformation is
            // left as it is.
            if (relLinkModelCount > 0) {
                double order = System.Math.Floor(relLinkModels.get(relLinkModelCount - 1).LinkInformation.Arc.Order);
                linkInfo.Arc.Order = order + 1.0;
            }
            // The value returned by changeLinkInformation replaces linkInfo, and that value is
            // what is validated and stored.
            linkInfo = LinkbaseUtils.changeLinkInformation(linkInfo, this.Anchor);
            this.checkLinkInformation(linkInfo);

            // insert relation structure

            this.insertChild(childRelLink, refRelLink);
            // The order matters: addLinkInformation needs the child already among the children (it
            // checks the child's parents) and rejects information whose RegisteredToXLinkDecl flag
            // is unset, so insertion and declaration registration come first.
            xlDecl.addLinkInformation(linkInfo);
            addLinkInformation(childRelLink, linkInfo);

            // A child that was a root and now sits under another root is taken off the root list.
            if (childRelLinks.contains(childRelLink)) {
                if (LinkbaseUtils.isDescendantOfAnotherRootRelationLink(childRelLinks, childRelLink)) {
                    removeRootRelationLink(childRelLink);
                }
            }
            // addLinkInformation set OwnerLinkModel to the new RelationLinkModelImpl.
            return ((RelationLinkModel) linkInfo.OwnerLinkModel);
        }

        /// <summary>
        /// Remove RelationLink object from the list in the RelationLink.
        /// </summary>
        /// <param name="child">RelationLink object removed</param>
        /// <returns>
        /// Return true if the list contains a specific child object.
        /// </returns>
        /// <remarks>
        /// This method also deletes the link information between this and the child.
        /// </remarks>
        public bool removeChild(RelationLink child)
        {
            // A null child is ignored and reported as not found.
            if (child == null) return false; //LLG=900
            LinkInformationList linkInfoList = getLinkInformationList(child);
            // Iterates backwards because removeLinkInformation removes from this same list. For a
            // non-child, getLinkInformationList returns an empty placeholder, so nothing is
            // removed.
            for (int i = linkInfoList.size() - 1; i >= 0; i--)
            {
                LinkInformation linkInfo = linkInfoList.get(i);
                removeLinkInformation(child, linkInfo);
            }

            // The parent link is dropped only when the child really was in the children list.
            bool found = children.remove(child);
            if (found)
            {
                ((RelationLinkInt)child).removeParent(this); //Solving the double management store this(RelationLink) and LinkModel
            }
            return found;
        }

        /// <summary>
        /// Gets a list of RelationLink objects stored in this object 
        /// and linked this object by arc stored its Children.
        /// </summary>
        public LinkList getChildren(RelationLinkFilter filter, string role, string arcrole)
        {
            // A null filter is treated as the do-nothing filter.
            if (filter == null) { //LLG=909
                filter = RelationLink_Fields.FILTER_DO_NOTHING;
            }
            // With no filter, role or arcrole, the live children list is returned; otherwise the
            // filter builds its result.
            if (ReferenceEquals(filter, RelationLink_Fields.FILTER_DO_NOTHING) && role == null && arcrole == null) {
                return this.Children;
            }
            return filter.filter(this, this.Children, role, arcrole);
        }

        /// <summary>
        /// Builds one model per resolved link information of each child, in children order, reusing
        /// an information's owner model or wrapping it in a new RelationLinkModelImpl when it has
        /// none.
        /// </summary>
        public LinkModelList getChildModels(RelationLinkFilter filter, string role, string arcrole)
        {
            LinkModelListImpl childModels = new LinkModelListImpl();
            LinkList children = this.Children;

            for (int i = 0, size = children.size(); i < size; i++) {
                RelationLink child = (RelationLink) children.get(i);
                LinkInformationList linkInfos = this.getResolvedLinkInformationList(child, role, arcrole);
                for (int k = 0, kSize = linkInfos.size(); k < kSize; k++) {
                    LinkInformationInt linkInfo = (LinkInformationInt) linkInfos.get(k);
                    RelationLinkModel relLinkModel = (linkInfo.OwnerLinkModel != null) ? (RelationLinkModel) linkInfo.OwnerLinkModel :
                        new RelationLinkModelImpl(this, child, linkInfo);
                    childModels.add(relLinkModel);
                }
            }
            if (filter == null) { //LLG=909
                filter = RelationLink_Fields.FILTER_DO_NOTHING;
            }
            // The filter runs on the collected models, after role and arcrole have already
            // narrowed them.
            if (ReferenceEquals(filter, RelationLink_Fields.FILTER_DO_NOTHING)) {
                return childModels;
            }
            return filter.filter(childModels, null, null);
        }

        /// <summary>
        /// Gets parents list of this instance.
        /// </summary>
        public LinkList Parents { get { return parents; } }

        /// <summary>
        /// Mirrors getChildren, passing the parents list and this node to the filter in the reverse
        /// order of getChildren's arguments.
        /// </summary>
        public LinkList getParents(RelationLinkFilter filter, string role, string arcrole) {
            if (filter == null) { //LLG=918
                filter = RelationLink_Fields.FILTER_DO_NOTHING;
            }
            if (ReferenceEquals(filter, RelationLink_Fields.FILTER_DO_NOTHING) && role == null && arcrole == null) {
                return this.Parents;
            }
            return filter.filter(this.Parents, this, role, arcrole);
        }

        /// <summary>
        /// Mirror of getChildModels from the child side: each parent is asked for its resolved link
        /// information toward this node.
        /// </summary>
        public LinkModelList getParentModels(RelationLinkFilter filter, string role, string arcrole)
        {
            LinkModelListImpl parentModels = new LinkModelListImpl();
            LinkList parents = this.Parents;

            for (int i = 0, size = parents.size(); i < size; i++) {
                RelationLink parent = (RelationLink) parents.get(i);
                LinkInformationList linkInfos =
                    parent.getResolvedLinkInformationList(this, role, arcrole);
                for (int k = 0, kSize = linkInfos.size(); k < kSize; k++) {
                    LinkInformationInt linkInfo = (LinkInformationInt) linkInfos.get(k);
                    RelationLinkModel relLinkModel = (linkInfo.OwnerLinkModel != null) ? (RelationLinkModel)linkInfo.OwnerLinkModel :
                        new RelationLinkModelImpl(parent, this, linkInfo);
                    parentModels.add(relLinkModel);
                }
            }
            if (filter == null) {         //LLG=918
                filter = RelationLink_Fields.FILTER_DO_NOTHING;
            }
            if (ReferenceEquals(filter, RelationLink_Fields.FILTER_DO_NOTHING)) {
                return parentModels;
            }
            return filter.filter(parentModels, null, null);
        }

        /// <summary>
        /// Removing first and then appending keeps each parent once and moves a re-added parent to
        /// the end.
        /// </summary>
        public void addParent(RelationLink parent)
        {
            if (parents.contains(parent)) {
                parents.remove(parent);
            }
            parents.add(parent);
        }

        public bool removeParent(RelationLink parent)
        {
            return parents.remove(parent);
        }

        /// <summary>
        /// For an inserted child, returns the stored list. For any other link, returns a
        /// placeholder kept in the missing-children map, created on first request, so repeated
        /// calls return the same list and insertChild later adopts it.
        /// </summary>
        public LinkInformationList getLinkInformationList(RelationLink child)
        {
            if (child == null) throw new NullReferenceException(); //LLG=876
            LinkInformationList linkInfoList = (LinkInformationList)this.relLinkToLinkInfoListMap[child];
            if (linkInfoList == null) {
                // Creation of the placeholder map and list runs under the main map's SyncRoot.
                lock (this.relLinkToLinkInfoListMap.SyncRoot) {
                    // reason: synchronized may cause deadlock.
                    if (this.relLinkToLinkInfoListMapForMissingChildren == null) {
                        this.relLinkToLinkInfoListMapForMissingChildren = new Hashtable(1);
                    }
                    linkInfoList = (LinkInformationList)this.relLinkToLinkInfoListMapForMissingChildren[child];
                    if (linkInfoList == null) {
                        linkInfoList = new LinkInformationListImpl();
                        this.relLinkToLinkInfoListMapForMissingChildren[child] = (linkInfoList);
                    }
                    return (linkInfoList);
                }
            }
            return linkInfoList;
        }

        //NOTE:important
        //This method assumes that the child has already added into parent's children.
        /// <summary>
        /// Store LinkInformation object for information of child-relation.
        /// </summary>
        /// <param name="child">RelationLink object</param>
        /// <param name="linkInfo">LinkInformation object.</param>
        /// <exception cref="NullReferenceException">
        /// If some value is null, throw this exception.
        /// </exception>
        public void addLinkInformation(RelationLink child, LinkInformation linkInfo)
        {
            if (child == null || linkInfo == null) throw new NullReferenceException(); //LLG=930
            // The child must already be inserted; this is checked through the child's parents
            // list.
            if (!child.Parents.contains(this)) throw new XBRLDataException(4130, null, new object[] { this, child });

            checkLinkInformation(linkInfo);

            // This list exists because insertChild created or adopted it for every inserted child.
            LinkInformationListImpl linkInfoList = (LinkInformationListImpl)this.relLinkToLinkInfoListMap[child];

            RelationLinkModel linkModel = (RelationLinkModel) linkInfo.OwnerLinkModel;

            // Information already owned by a model for this same pair is removed and appended
            // again, so it moves to the end and is not duplicated.
            if (linkModel != null && linkModel.ParentRelationLink == this && linkModel.ChildRelationLink == child) {
                linkInfoList.remove(linkInfo);
            } else {
                // Any other information must have no owner, be registered to its XLinkDecl, and
                // that declaration must be in its document's XLinkDecls; then a new model is made
                // its owner.
                XLinkDecl xlDecl = linkInfo.OwnerXLinkDecl;
                XBRLDocument xlDoc = xlDecl.OwnerDocument;
                if (linkModel != null) {
                    throw new XBRLDataException(4201, null, null);
                }
                if (!((LinkInformationInt)linkInfo).RegisteredToXLinkDecl) {
                    throw new XBRLDataException(4190, null, null);
                }
                if (!xlDoc.XLinkDecls.contains(xlDecl)) {
                    throw new XBRLDataException(4191, null, null);
                }
                LinkModel relLinkModel = new RelationLinkModelImpl(this, child, linkInfo);
                ((LinkInformationInt)linkInfo).OwnerLinkModel = relLinkModel;
            }
            linkInfoList.add(linkInfo); //store LinkInformation for child-relation
        }


        /// <summary>
        /// Returns false for null arguments, for a child with no entry in the main map
        /// (placeholders are not consulted), or for information not in the list; on success the
        /// information's owner model is cleared.
        /// </summary>
        public bool removeLinkInformation(RelationLink child, LinkInformation linkInfo)
        {
            if (child == null || linkInfo == null) return false; //LLG=945

            LinkInformationListImpl linkInfoList = (LinkInformationListImpl)this.relLinkToLinkInfoListMap[child];
            if (linkInfoList == null) return false;


            bool result = linkInfoList.remove(linkInfo);

            if (result)
            {
                ((LinkInformationInt)linkInfo).OwnerLinkModel = (null);
            }


            return result;
        }


        /// <summary>
        /// Gets a list of LinkInformation objects stored in the link.
        /// </summary>
        public LinkInformationList getLinkInformationList(RelationLink child, string role, string arcrole)
        {
            // Returns a new filtered list each time; null role or arcrole matches any, and role is
            // compared with the role of the arc's owner declaration.
            if (child == null) throw new NullReferenceException(); //LLG=937
            LinkInformationList linkInfoList = getLinkInformationList(child);
            LinkInformationListImpl result = new LinkInformationListImpl(linkInfoList.size());
            for (int i = 0, size = linkInfoList.size(); i < size; i++) {
                LinkInformation linkInfo = linkInfoList.get(i);
                if ((role == null || role.Equals(linkInfo.Arc.OwnerXLinkDecl.Role)) &&
                    (arcrole == null || arcrole.Equals(linkInfo.Arc.Arcrole))) {
                    result.add(linkInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Picks a single matching information with the highest priority; because of &gt;=, a tie
        /// goes to the later entry. Example: matching priorities 0, 2, 2 return the third entry.
        /// </summary>
        public LinkInformation getResolvedLinkInformation(RelationLink child, string role, string arcrole)
        {
            if (child == null) throw new NullReferenceException(); //LLG=954
            LinkInformationList linkInfoList = getLinkInformationList(child);
            LinkInformation result = null;
            int max = 0;
            for (int i = 0, size = linkInfoList.size(); i < size; i++) {
                LinkInformation linkInfo = linkInfoList.get(i);
                Arc arc = linkInfo.Arc;
                XLinkDecl xlDecl = arc.OwnerXLinkDecl;
                int priority = arc.Priority;
                if (result == null || priority >= max) {
                    if ((role == null || XBRLUtils.equals(role, xlDecl.Role)) &&
                        (arcrole == null || XBRLUtils.equals(arcrole, arc.Arcrole))) {
                        result = linkInfo;
                        max = priority;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups filtered information by arc signature and keeps, for each signature, the one with
        /// the highest priority, the later one on ties. Example: two arcs with one signature and
        /// priorities 0 and 1 leave only the priority-1 arc.
        /// </summary>
        public LinkInformationList getResolvedLinkInformationList(RelationLink child, string role, string arcrole)
        {
            if (child == null) throw new NullReferenceException(); //LLG=967
            LinkInformationList linkInfoList = getLinkInformationList(child, role, arcrole);
            // With fewer than two entries nothing can override anything, so the filtered copy is
            // returned as it is.
            if (linkInfoList.size() < 2) {
                return linkInfoList;
            }
            LinkInformationListImpl resultList = new LinkInformationListImpl();
            OrderedHashMap map = new OrderedHashMap();
            for (int i = 0, size = linkInfoList.size(); i < size; i++) {
                LinkInformation linkInfo = linkInfoList.get(i);
                Arc arc = linkInfo.Arc;
                string signature = ((ArcInt)arc).Signature;
                int priority = arc.Priority;
                LinkInformation result = (LinkInformation)map.get(signature);
                if (result == null || priority >= result.Arc.Priority) {
                    map.put(signature, linkInfo);
                }
            }
            for (IEnumerator values = map.values(); values.MoveNext(); ) {
                LinkInformation linkInfo = (LinkInformation)values.Current;
                resultList.add(linkInfo);
            }
            return resultList;
        }

        /// <summary>
        /// Unfiltered variant that groups by declaration role and arcrole joined with "^" instead
        /// of the arc's Signature; with fewer than two entries it returns the stored list itself.
        /// </summary>
        public LinkInformationList getResolvedLinkInformationList(RelationLink child)
        {
            if (child == null) throw new NullReferenceException(); //LLG=967
            LinkInformationList linkInfoList = getLinkInformationList(child);
            if (linkInfoList.size() < 2) {
                return linkInfoList;
            }
            LinkInformationListImpl resultList = new LinkInformationListImpl();
            OrderedHashMap map = new OrderedHashMap();
            for (int i = 0, size = linkInfoList.size(); i < size; i++) {
                LinkInformation linkInfo = linkInfoList.get(i);
                Arc arc = linkInfo.Arc;
                XLinkDecl xlDecl = arc.OwnerXLinkDecl;
                string signature = xlDecl.Role + "^" + arc.Arcrole;
                int priority = arc.Priority;
                LinkInformation result = (LinkInformation)map.get(signature);
                if (result == null || priority >= result.Arc.Priority) {
                    map.put(signature, linkInfo);
                }
            }
            for (IEnumerator values = map.values(); values.MoveNext(); ) {
                LinkInformation linkInfo = (LinkInformation)values.Current;
                resultList.add(linkInfo);
            }
            return resultList;
        }


        public RelationLink getRelationLinkByAnchor(Anchor anchor)
        {
            return getRelationLinkByAnchor(anchor, null, null, null);
        }

        public virtual RelationLink getRelationLinkByAnchor(Anchor anchor, RelationLinkFilter filter,
            string role, string arcrole)
        {
            // Matching is by reference identity of the anchor.
            if (ReferenceEquals(this.anchor, anchor)) return this;
            // A fresh visited set starts each depth-first search.
            return getRelationLinkByAnchor_sub(anchor, filter, role, arcrole,
                new Pelvitia.XML.XBRL.Support.HashSetSupport());
        }

        public RelationLink getRelationLinkByAnchor_sub(Anchor anchor, RelationLinkFilter filter,
            string role, string arcrole, Pelvitia.XML.XBRL.Support.SetSupport path)
        {
            if (ReferenceEquals(this.anchor, anchor)) return this;
            // Each node is searched at most once per lookup, which ends cycles and skips nodes
            // reachable along several paths.
            if (path.Contains(this)) return null;
            path.Add(this);
            if (filter == null) { //LLG=909
                filter = RelationLink_Fields.FILTER_DO_NOTHING;
            }
            // Without filtering, direct children are walked; otherwise the filtered child models
            // are walked and each model's child node is searched.
            if (ReferenceEquals(filter, RelationLink_Fields.FILTER_DO_NOTHING) && role == null && arcrole == null) {
                LinkList children = this.Children;
                for (int i = 0, size = children.size(); i < size; i++) {
                    RelationLinkInt child = (RelationLinkInt)children.get(i);
                    RelationLink result = child.getRelationLinkByAnchor_sub(anchor, filter, role, arcrole, path);
                    if (result != null) {
                        return result;
                    }
                }
            }
            else {
                LinkModelList children = this.getChildModels(filter, role, arcrole);
                for (int i = 0, size = children.size(); i < size; i++) {
                    RelationLinkModel child = (RelationLinkModel)children.get(i);
                    RelationLinkInt childLink = (RelationLinkInt)child.ChildRelationLink;
                    RelationLink result = childLink.getRelationLinkByAnchor_sub(anchor, filter, role, arcrole, path);
                    if (result != null) {
                        return result;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Only element-declaration anchors are checked: the element must be listed in its schema,
        /// the schema's taxonomy set must be the one related to this link, and when another link of
        /// the same type owns the element, no root's tree may hold a different node for it.
        /// </summary>
        protected internal virtual void checkAnchor(Anchor anchor)
        {
            if (anchor != null && anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL) { 
                ElementDecl elemDecl = (ElementDecl) anchor;
                XMLSchema xmlSchema = elemDecl.OwnerXMLSchema;
                if (!xmlSchema.ElementDecls.contains(elemDecl))
                    throw new XBRLDataException(4115, null, null);
                TaxonomySet taxonomySet = xmlSchema.OwnerTaxonomySet;
                // Taxonomy sets are compared by reference.
                if (taxonomySet != XBRLUtils.getRelatedTaxonomySet(this)) {
                    throw new XBRLDataException(4109, null, null);
                }

                if (mayBeRegisteredToAnotherLink(elemDecl)) {
                    LinkList roots = this.RootRelationLinks;
                    for (int i = 0, rSize = roots.size(); i < rSize; i++) {
                        RelationLink rRoot = (RelationLink) roots.get(i);
                        RelationLink preReg = rRoot.getRelationLinkByAnchor(elemDecl);
                        if (preReg != null && !ReferenceEquals(preReg, this)) {
                            throw new XBRLDataException(
                                4193, null,
                                new object[] { preReg });
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs the same duplicate-registration test as checkAnchor on this node and every
        /// descendant, once each, using the shared visited set.
        /// </summary>
        public virtual void checkDescendantAndSelf(Pelvitia.XML.XBRL.Support.HashSetSupport path)
        {
            if (path.Contains(this)) return;
            path.Add(this);
            Anchor anchor = this.Anchor;
            if (anchor != null && anchor.AnchorType == AnchorType.ANCHOR_TYPE_ELEMENT_DECL) {
                ElementDecl elemDecl = (ElementDecl)anchor;
                if (mayBeRegisteredToAnotherLink(elemDecl)) {
                    LinkList rRLinks = this.RootRelationLinks;
                    for (int j = 0, rSize = rRLinks.size(); j < rSize; j++) {
                        RelationLink rRoot = (RelationLink)rRLinks.get(j);
                        RelationLink preReg = rRoot.getRelationLinkByAnchor(elemDecl);
                        if (preReg != null && !ReferenceEquals(preReg, this)) {
                            throw new XBRLDataException(
                                4193, null,
                                new object[] { preReg });
                        }
                    }
                }
            }
            LinkList children = this.Children;
            for (int i = 0, size = children.size(); i < size; i++) {
                RelationLink child = (RelationLink)children.get(i);
                RelationLinkInt childInt = (RelationLinkInt)child;
                childInt.checkDescendantAndSelf(path);
            }
        }

        /// <summary>
        /// True when the element's owner relation links include a different link of this link type;
        /// the element declaration is locked while its list is scanned.
        /// </summary>
        protected internal virtual bool mayBeRegisteredToAnotherLink(ElementDecl elemDecl)
        {
            lock (elemDecl)
            {
                LinkList links = ((ElementDeclInt) elemDecl).OwnerRelationLinks;
                for (int i = 0, size = links.size(); i < size; i++)
                {
                    RelationLink link = (RelationLink) links.get(i);
                    if (link.LinkType == this.LinkType &&
                        !ReferenceEquals(link, this))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Depth-first walk that hands each effective arc from this node to each child to
        /// networkSet, visiting each node once.
        /// </summary>
        public void checkArcLoop(Pelvitia.XML.XBRL.Support.HashSetSupport visitedLinks, ArcNetworkSet networkSet)
        {
            LinkType linkType = this.LinkType;
            if (visitedLinks.Contains(this)) return; //LLG:886
            visitedLinks.Add(this);
            LinkList children = Children;
            for (int i = 0, size = children.size(); i < size; i++) {
                RelationLinkInt child = (RelationLinkInt)children.get(i);
                LinkInformationList linkInfoList = getLinkInformationList(child);
                // Several arcs to one child are first resolved by signature and priority, so
                // overridden arcs are left out.
                if (linkInfoList.size() > 1) {
                    // resolve  overridding arcs
                    linkInfoList = getResolvedLinkInformationList(child, null, null); // No filtering yet
                }
                for (int j = 0, jSize = linkInfoList.size(); j < jSize; j++) {
                    LinkInformation linkInfo = linkInfoList.get(j);
                    Arc arc = linkInfo.Arc;
                    string use = arc.Use;
                    // In label links, a user arc counts only if it is generic or belongs to a
                    // generic-link declaration.
                    if (linkType == LinkType.LABEL &&
                        arc is UserArc) {
                        UserArc uArc = (UserArc)arc;
                        if (!uArc.Generic && !LinkbaseUtils.isGNL(arc.OwnerXLinkDecl)) {
                            continue;
                        }
                    }
                    // Arcs whose use is prohibited are not added to the network set.
                    if (use == null ||
                        !XBRLStringManager.isUseProhibited(use)) {
                        networkSet.putArc(this, child, arc);
                    }
                }
                // The child is walked after all of its arcs from this node have been recorded.
                child.checkArcLoop(visitedLinks, networkSet);
            }
        }



        /// <summary>
        /// The following accessors forward to the members above with no added logic.
        /// </summary>
        public LinkList getChildrenList() { return this.Children; }

        public LinkList getFilteredChildrenList(
            RelationLinkFilter filter, string role, string arcrole)
        { return this.getChildren(filter, role, arcrole); }

        public LinkList getParentsList() { return this.Parents; }

        public LinkList getFilteredParentList(
            RelationLinkFilter filter, string role, string arcrole)
        { return this.getParents(filter, role, arcrole); }

        public RelationLink getRelationLink(Anchor anchor)
        { return getRelationLinkByAnchor(anchor); }

        public RelationLink getFilteredRelationLink(
            Anchor anchor, RelationLinkFilter filter, string role, string arcrole)
        { return this.getRelationLinkByAnchor(anchor, filter, role, arcrole); }

        public LinkInformationList getLinkInformationListOfRelationLink(RelationLink child)
        { return getLinkInformationList(child); }

        public LinkInformationList getLinkInformationListByRole(
            RelationLink child, string role, string arcrole)
        { return getLinkInformationList(child, role, arcrole); }

        public override string ToString()
        {
            Anchor anchor = this.Anchor;
            if (anchor != null) {
                return "link for " + anchor;
            }
            return base.ToString();
        }


        /// <summary>
        /// Field initializers still create children and parents here, but the map assigned in the
        /// parameterless constructor is left to DefaultReadObject to fill.
        /// </summary>
        protected RelationLinkImpl(SerializationInfo stream, StreamingContext context)
        {
            Pelvitia.XML.XBRL.Support.Support.DefaultReadObject(stream, context, this);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Pelvitia.XML.XBRL.Support.Support.DefaultWriteObject(info, context, this);
        }
    }
}
