/*
 * Indexes a relation network by role string: the root links of each role, and per-role
 * dictionaries that map a relation link to the models in which it is the parent or the child.
 * addModel records one model under both its parent and its child, and lookups return shared empty
 * lists instead of null.
 */
using System;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    [Serializable()]
    public class RelationLinkMapImpl : RelationLinkMap
    {
        /// <summary>
        /// Shared results for a role or link with nothing recorded.
        /// </summary>
        private static readonly LinkList EMPTY_LINK_LIST = new EmptyLinkListImpl();
        private static readonly LinkModelList EMPTY_LINK_MODEL_LIST = new EmptyLinkModelListImpl();


        /// <summary>
        /// Role to list of root links.
        /// </summary>
        private OrderedHashMap m_rMap = new OrderedHashMap();
        /// <summary>
        /// m_cMap maps a role to a dictionary from parent link to its child models; m_pMap, below,
        /// does the same from child link to parent models.
        /// </summary>
        private IDictionary m_cMap = new Hashtable();
        private IDictionary m_pMap = new Hashtable();

        public RelationLinkMapImpl() : base() { }

        public ICollection RoleSet { get { return m_rMap.keyList(); } }

        public IEnumerator Roles { get { return m_rMap.keyList().GetEnumerator(); } }

        public virtual bool containsRole(string role)
        {
            return role != null && m_rMap.containsKey(role);
        }

        public virtual LinkList getRootRelationLinks(string role)
        {
            // A null role throws; an unknown role yields the empty list.
            if (role == null) throw new NullReferenceException(); //LLG=911
            LinkListImpl list = (LinkListImpl)m_rMap.get(role);
            return (list != null) ? list : EMPTY_LINK_LIST;
        }

        public virtual LinkModelList getChildModels(string role, RelationLink relLink)
        {
            return getModels(role, relLink, m_cMap);
        }

        public virtual LinkModelList getParentModels(string role, RelationLink relLink)
        {
            return getModels(role, relLink, m_pMap);
        }

        private LinkModelList getModels(string role, RelationLink relLink, IDictionary cpMap)
        {
            if (role == null || relLink == null || cpMap == null) throw new NullReferenceException(); //LLG=914
            IDictionary map = (IDictionary)cpMap[role];
            // Missing role or link yields the shared empty list.
            LinkModelListImpl ret = (map != null) ? (LinkModelListImpl)map[relLink] : null;
            return (ret != null) ? ret : EMPTY_LINK_MODEL_LIST;
        }

        public virtual bool addRootRelationLink(string role, RelationLink rootRelLink)
        {
            LinkListImpl rLinkList = (LinkListImpl)m_rMap.get(role);
            // The root list for a role is created on its first root.
            if (rLinkList == null) {
                rLinkList = new LinkListImpl();
                m_rMap.put(role, rLinkList);
            }
            return rLinkList.add(rootRelLink);
        }

        public virtual bool removeRootRelationLink(string role, RelationLink rootRelLink)
        {
            LinkListImpl rLinkList = (LinkListImpl)m_rMap.get(role);
            if (rLinkList == null) return false;
            bool ret = rLinkList.remove(rootRelLink);
            // A role is dropped once its last root is removed, so containsRole then returns false.
            if (rLinkList.size() == 0) {
                m_rMap.remove(role);
            }
            return ret;
        }

        public virtual bool addModel(string role, RelationLinkModel relLinkModel)
        {
            RelationLink parentLink = relLinkModel.ParentRelationLink;
            RelationLink childLink = relLinkModel.ChildRelationLink;
            bool ret = addModel(role, parentLink, relLinkModel, m_cMap);
            // The child-side entry is added only if the parent-side add succeeded; a false from
            // the child side leaves the parent-side entry in place.
            if (ret) ret &= addModel(role, childLink, relLinkModel, m_pMap);
            return ret;
        }

        private bool addModel(string role, RelationLink relLink,
            RelationLinkModel relLinkModel, IDictionary cpMap)
        {
            IDictionary map = (IDictionary)cpMap[role];
            // Nested dictionaries and lists are created lazily on the first model for a role and
            // link.
            if (map == null) {
                map = new Hashtable();
                cpMap[role] = map;
            }
            LinkModelListImpl modelList = (LinkModelListImpl)map[relLink];
            if (modelList == null) {
                modelList = new LinkModelListImpl();
                map[relLink] = modelList;
            }
            return modelList.add(relLinkModel);
        }


    }
}
