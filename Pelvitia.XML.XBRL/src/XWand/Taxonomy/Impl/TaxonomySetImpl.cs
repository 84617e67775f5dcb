/*
 * Keeps a taxonomy set: ordered primary schemas and linkbases, root relation links for each link
 * type, label and reference resource links, and registries of role and arcrole types. Inserting a
 * primary schema first checks for namespace clashes and conflicting role or arcrole definitions.
 * It then rebuilds the flattened schema list and namespace map, and only after that registers the
 * schema's types, because registration counts only schemas already in that list. Root-link and
 * relation-map queries that take a filter, role or arcrole walk the stored link trees to work out
 * which links act as roots. A shared path set keeps these walks from recursing forever on cycles.
 * Loading mode builds URI-keyed caches of role and arcrole types for fast lookup and turns off
 * modification tracking, and factory methods create documents, links and resources bound to this
 * set and its validator.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.User.Impl;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.Support;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl {
    /// TaxonomySet 関連インターフェースの実装 【XWand 4.0】
	
    [Serializable]
    public class TaxonomySetImpl : TaxonomySet, ModificationStatus {

        /// <summary>
        /// Every document, resource and user object created by the factory methods receives this
        /// validator. The SchemaCorpus property also reads and replaces the user schema corpus it
        /// holds.
        /// </summary>
        private XBRLValidator m_validator;
        private XBRLDataProperties m_xdProps;
        
        /// <summary>
        /// Primary schemas in caller-controlled order. AllSchemas and the namespace map are derived
        /// from this list by updateAllSchemaList.
        /// </summary>
        private XBRLDocumentListImpl m_schemaList;
        /// <summary>
        /// Indexed by (int)LinkType; the constructor fills every slot from LINK_TYPE_UNSPECIFIED
        /// through LINK_TYPE_REFERENCE.
        /// </summary>
        private XBRLDocumentListImpl[] m_linkbaseLists;
        /// <summary>
        /// Indexed by (int)LinkType, with slots only from LINK_TYPE_UNSPECIFIED through
        /// LINK_TYPE_DEFINITION, since only relation links have roots.
        /// </summary>
        private LinkListImpl[] m_rootLinkLists;
        /// <summary>
        /// Only the label and reference slots are filled. getResourceLink limits its argument to
        /// that range, so the other slots are never read through it.
        /// </summary>
        private ResourceLink[] m_resourceLinks;
        /// <summary>
        /// Used as an ordered set: each arcrole type is stored as both key and value, and the set
        /// starts with the built-in types.
        /// </summary>
        private OrderedHashMap m_arcroleTypeSet;
        /// <summary>
        /// Maps an arcrole URI to its built-in type. createArcroleTypeList puts this entry first
        /// when it collects types for a URI.
        /// </summary>
        private IDictionary m_builtinArcroleTypeMap;
        private OrderedHashMap m_roleTypeSet;
        private IDictionary m_builtinRoleTypeMap;
        /// <summary>
        /// Non-null only while loading: maps a role or arcrole URI to the list of registered types
        /// that share it. Both maps are built by setLoading(true), extended by addRoleType and
        /// addArcroleType, and dropped by setLoading(false).
        /// </summary>
        private IDictionary m_arcroleTypeMapForLoading;
        private IDictionary m_roleTypeMapForLoading;
        /// <summary>
        /// Maps a target namespace to the first schema in AllSchemas order that declares it.
        /// updateAllSchemaList rebuilds it and changeTargetNamespace patches single entries.
        /// </summary>
        private IDictionary m_namespaceToSchemaMap;
        /// <summary>
        /// Each primary schema followed by its descendants, with no schema listed twice.
        /// </summary>
        private XBRLDocumentListImpl m_allSchemaList;
        // 2004-08-30
        private bool m_modified;
        /// <summary>
        /// While true, isModified reports false, setModified does nothing, and inserting a root
        /// link skips the loop check.
        /// </summary>
        private bool m_loading;
        private bool m_merged;
        private bool m_changing;
        /// <summary>
        /// Not serialized, so after deserialization the pool stays null until SchemaPool is set
        /// again.
        /// </summary>
        [NonSerialized]
        private XMLSchemaPool m_schemaPool;
        /// <summary>
        /// Not serialized; the deserialization constructor creates a new one and EmptyDocument also
        /// creates one lazily.
        /// </summary>
        [NonSerialized]
        private XmlDocument m_emptyDoc;
        /// <summary>
        /// Keys are exactly the current primary schemas. The value is the flag read by
        /// isReferencedBySchemaRef, and insertPrimarySchema resets it to true.
        /// </summary>
        private IDictionary m_schemaToReferencedMap;
        /// <summary>
        /// One map per link type, keyed by the primary linkbases of that type, holding the same
        /// kind of flag as the schema map.
        /// </summary>
        private IDictionary[] m_linkbaseToReferencedMaps;
        
        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public virtual XBRLDocumentList PrimarySchemas { // thread-safe
            get {
                return m_schemaList;
            }
        }
        
        /// <summary>
        /// The label slot is always filled by the constructor, so the cast never sees null.
        /// </summary>
        public virtual LabelLink LabelLink { // thread-safe
            get {
                return (LabelLink)getResourceLink_int(LinkType.LINK_TYPE_LABEL);
            }
        }
        
        public virtual ReferenceLink ReferenceLink { // thread-safe
            get {
                return (ReferenceLink)getResourceLink_int(LinkType.LINK_TYPE_REFERENCE);
            }
        }
        
        public virtual XBRLValidator Validator { // thread-safe
            get {
                return m_validator;
            }
        }
        
        public virtual XBRLDataProperties DataProperties { // thread-safe
            get {
                return m_xdProps;
            }
        }

        /// <summary>
        /// Needs a user schema corpus on the validator and no pending modification. Because
        /// isModified reports false while loading, during loading this depends only on the corpus.
        /// </summary>
        public virtual bool Finalized {
            get {
                return SchemaCorpus != null && !isModified(); 
            }
        }

        public virtual bool Merged {
            get {
                return m_merged;
            }
            set {
                m_merged = value;
            }
        }
        
        public virtual bool Changing {
            get {
                return m_changing;
            }
            set {
                m_changing = value;
            }
        }
        
        public virtual XMLSchemaPool SchemaPool {
            get {
                return m_schemaPool;
            }
            set {
                m_schemaPool = value;
            }
        }
        
        /// <summary>
        /// Derived data: it is rebuilt by updateAllSchemaList whenever primary schemas are added,
        /// moved or removed.
        /// </summary>
        public virtual XBRLDocumentList AllSchemas { // thread-safe // changeTargetNamespace method
            get {
                return m_allSchemaList;
            }
        }

        /// <summary>
        /// Creates every list and map empty, apart from the role and arcrole type registries. Those
        /// are seeded with the built-in types so that lookups and duplicate checks find them before
        /// any schema is added.
        /// </summary>
        public TaxonomySetImpl(XBRLValidator validator,
                XBRLDataProperties xdProps) {
            m_validator = validator;
            m_xdProps = xdProps;
            m_schemaList = new XBRLDocumentListImpl();
            LinkType linkType;
            // Length 6; the loop fills the slots from LINK_TYPE_UNSPECIFIED to
            // LINK_TYPE_REFERENCE, so the array must be at least as long as
            // (int)LINK_TYPE_REFERENCE + 1.
            m_linkbaseLists = new XBRLDocumentListImpl[6];
            for (linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++) {
                m_linkbaseLists[(int)linkType] = new XBRLDocumentListImpl();
            }
            // Only relation link types get a root list; the array ends at LINK_TYPE_DEFINITION.
            m_rootLinkLists = new LinkListImpl[4];
            for (linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_DEFINITION; linkType++) {
                m_rootLinkLists[(int)linkType] = new LinkListImpl();
            }
            m_resourceLinks = new ResourceLink[6];
            m_resourceLinks[((int)LinkType.LINK_TYPE_LABEL)] = new LabelLinkImpl(this);
            m_resourceLinks[((int)LinkType.LINK_TYPE_REFERENCE)] = new ReferenceLinkImpl(this);
            
            m_arcroleTypeSet = new OrderedHashMap();
            m_builtinArcroleTypeMap = new Hashtable();
            {
                // Each built-in arcrole type goes into both the ordered set and the URI map. The
                // set feeds the null-URI lookups and the map feeds the per-URI lookups.
                ArcroleType[] builtInArcroleTypes = ArcroleTypeImpl.BUILT_IN_ARCROLE_TYPES;
                for (int i = 0; i < builtInArcroleTypes.Length; i++) {
                    ArcroleType arcroleType = builtInArcroleTypes[i];
                    m_arcroleTypeSet.put(arcroleType, arcroleType);
                    m_builtinArcroleTypeMap[arcroleType.ArcroleURI] = arcroleType;
                }
            }
            
            m_roleTypeSet = new OrderedHashMap();
            m_builtinRoleTypeMap = new Hashtable();
            {
                // Same seeding as for arcrole types, for the built-in role types.
                RoleType[] builtInRoleTypes = RoleTypeImpl.BUILT_IN_ROLE_TYPES;
                for (int i = 0; i < builtInRoleTypes.Length; i++) {
                    RoleType roleType = builtInRoleTypes[i];
                    m_roleTypeSet.put(roleType, roleType);
                    m_builtinRoleTypeMap[roleType.RoleURI] = roleType;
                }
            }
            m_allSchemaList = new XBRLDocumentListImpl();
            
            m_modified = false;
            m_loading = false;
            m_merged = false;
            m_changing = false;
            m_schemaToReferencedMap = new Hashtable();
            // One referenced-flag map per link type, covering the same index range as
            // m_linkbaseLists.
            m_linkbaseToReferencedMaps = new Hashtable[6];
            for (linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++) {
                m_linkbaseToReferencedMaps[(int)linkType] = new Hashtable();
            }
            m_namespaceToSchemaMap = new Hashtable();
            // Created eagerly here; the deserialization constructor does the same.
            m_emptyDoc = XMLUtils.newDocument();
        }
        
        // primary
        public void addPrimarySchema(XMLSchema schema) {
            // Appends, because a null reference position means "at the end" in
            // insertPrimarySchema.
            insertPrimarySchema(schema, null);
        }
        
        /// <summary>
        /// Places a schema before ref_, or at the end when ref_ is null. All checks run before any
        /// change, so a thrown XBRLDataException leaves the set as it was. A schema that is already
        /// primary is moved rather than added: it skips checkSchemas and does not mark the set
        /// modified. On both paths its referenced flag is reset to true.
        /// </summary>
        public void insertPrimarySchema(XMLSchema schema, XMLSchema ref_) {
            if (schema == null) throw new NullReferenceException();
            if (schema.OwnerTaxonomySet != this) throw new XBRLDataException(4109, null, null);
            if (ref_ != null && !m_schemaList.contains(ref_)) throw new XBRLDataException(4099, null, null);
            XBRLDocumentList schemaList2 = schema.DescendantAndSelfSchemas;
            // Checks the schema and each of its descendants for target-namespace clashes with
            // schemas already in AllSchemas.
            for (int i2 = 0, size2 = schemaList2.size(); i2 < size2; i2++) {
                XMLSchema childSchema = (XMLSchema)schemaList2.get(i2);
                String ns = childSchema.TargetNamespace;
                // Schemas with no target namespace, or with a namespace XBRLStringManager treats
                // as ignorable, are exempt from the clash check.
                if (ns != null && !XBRLStringManager.isXbrlIgnorableNsURI(ns)) {
                    XMLSchema sameSchema = getXMLSchema(ns);
                    // Sharing a namespace is allowed for the same schema object, or when either
                    // schema includes the other. For example, if AllSchemas maps namespace X to
                    // schema S, and a new schema T also targets X and neither includes the other,
                    // exception 4194 is thrown with X and S.
                    if (sameSchema != null && sameSchema != childSchema && !sameSchema.isIncludedSchema(childSchema)
                            && !childSchema.isIncludedSchema(sameSchema)) {
                        throw new XBRLDataException(4194,
                                new String[]{ns}, new Object[]{sameSchema});
                    }
                }
            }
            if (m_schemaList.contains(schema)) { // modify
                // Moving a schema in front of itself leaves the order unchanged, so nothing is
                // done.
                if (schema == ref_) {
                    return;
                }                
                m_schemaList.remove(schema);
            } else { // add
                // Throws if any role or arcrole type in the new schema tree clashes with a
                // registered one, before the schema enters any list.
                checkSchemas(schema);
                setModified(true);
            }
            // The index is taken after any removal. Example: [A, B, C] with C moved before A
            // becomes [A, B], then A is at index 0, giving [C, A, B].
            int index = (ref_ == null) ? m_schemaList.size() : m_schemaList.indexOf(ref_);
            m_schemaList.add(index, schema);
            // Must come before registration: registRoleTypesAndArcroleTypes only handles schemas
            // already present in AllSchemas.
            updateAllSchemaList();
            registRoleTypesAndArcroleTypes(schema);
            m_schemaToReferencedMap[schema] = true;
        }
        
        // private
        public void checkSchemas(XMLSchema schema) {
            XBRLDocumentList schemaList = schema.DescendantAndSelfSchemas;
            for (int i = 0, size = schemaList.size(); i < size; i++) {
                XMLSchema schema2 = (XMLSchema)schemaList.get(i);
                RoleTypeList roleTypes = schema2.RoleTypes;
                ArcroleTypeList arcroleTypes = schema2.ArcroleTypes;
                for (int j = 0, size3 = roleTypes.size(); j < size3; j++) {
                    RoleType roleType = roleTypes.get(j);
                    checkDuplicate(roleType);
                }
                for (int j = 0, size3 = arcroleTypes.size(); j < size3; j++) {
                    ArcroleType arcroleType = arcroleTypes.get(j);
                    checkDuplicate(arcroleType);
                }
            }
        }
        
        // primary
        public bool removePrimarySchema(XMLSchema schema) {
            if (schema == null) return false;
            bool result = m_schemaList.remove(schema);
            if (result) {
                updateAllSchemaList();
                unregistRoleTypesAndArcroleTypes(schema);
                m_schemaToReferencedMap.Remove(schema);
                setModified(true);
            }
            return result;
        }
        
        // 2004-09-09
        public virtual bool isReferencedBySchemaRef(XMLSchema schema) { // thread-safe
            if (schema == null) return false;
            object result = m_schemaToReferencedMap[schema];
            return (result != null) ? (bool)result : false;
        }
        
        /// <summary>
        /// Only schemas that are currently primary are updated; others are ignored. The argument
        /// must not be null, because Hashtable.Contains rejects a null key.
        /// </summary>
        public virtual void setReferencedBySchemaRef(XMLSchema schema, bool flg) {
            if (m_schemaToReferencedMap.Contains(schema)) {
                m_schemaToReferencedMap[schema] = flg;
            }
        }
        
        // private
        public void registRoleTypesAndArcroleTypes(XMLSchema schema) {
            XBRLDocumentList schemaList = schema.DescendantAndSelfSchemas;
            for (int i = 0, size = schemaList.size(); i < size; i++) {
                XMLSchema schema2 = (XMLSchema)schemaList.get(i);
                if (AllSchemas.contains(schema2)) {
                    RoleTypeList roleTypes = schema2.RoleTypes;
                    ArcroleTypeList arcroleTypes = schema2.ArcroleTypes;
                    for (int j = 0, size3 = roleTypes.size(); j < size3; j++) {
                        RoleType roleType = roleTypes.get(j);
                        addRoleType(roleType);
                    }
                    for (int j = 0, size3 = arcroleTypes.size(); j < size3; j++) {
                        ArcroleType arcroleType = arcroleTypes.get(j);
                        addArcroleType(arcroleType);
                    }
                }                
            }
        }
        
        /// <summary>
        /// Only types from descendants that dropped out of AllSchemas are removed. A schema that is
        /// still reachable from another primary schema keeps its types registered.
        /// </summary>
        public void unregistRoleTypesAndArcroleTypes(XMLSchema schema) {
            XBRLDocumentList schemaList = schema.DescendantAndSelfSchemas;
            for (int i = 0, size = schemaList.size(); i < size; i++) {
                XMLSchema schema2 = (XMLSchema)schemaList.get(i);
                if (!AllSchemas.contains(schema2)) {
                    RoleTypeList roleTypes = schema2.RoleTypes;
                    ArcroleTypeList arcroleTypes = schema2.ArcroleTypes;
                    for (int j = 0, size3 = roleTypes.size(); j < size3; j++) {
                        RoleType roleType = roleTypes.get(j);
                        removeRoleType(roleType);
                    }
                    for (int j = 0, size3 = arcroleTypes.size(); j < size3; j++) {
                        ArcroleType arcroleType = arcroleTypes.get(j);
                        removeArcroleType(arcroleType);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first schema in AllSchemas order with this target namespace, or null if
        /// there is none.
        /// </summary>
        public XMLSchema getXMLSchema(String namespace_) {
            if (namespace_ == null) throw new NullReferenceException();
            return (XMLSchema)m_namespaceToSchemaMap[namespace_];
        }
        
        /// <summary>
        /// Only applies to schemas in AllSchemas. It drops the entry for the old namespace and maps
        /// the new namespace to this schema, replacing any schema already mapped there.
        /// </summary>
        public void changeTargetNamespace(XMLSchema schema, // utararefSchema use
                String namespaceOld, String namespaceNew) {
            if (m_allSchemaList.contains(schema)) {
                if (namespaceOld != null) {
                    m_namespaceToSchemaMap.Remove(namespaceOld);
                }
                if (namespaceNew != null) {
                    m_namespaceToSchemaMap[namespaceNew] = schema;
                }
            }
        }

        /// <summary>
        /// Searches link types from LINK_TYPE_UNSPECIFIED to LINK_TYPE_REFERENCE, each in
        /// getAllLinkbases order (schema-referenced linkbases first, then primary ones). The first
        /// match under Utils.isSameURI is returned, or null when none matches.
        /// </summary>
        public Linkbase getLinkbaseBySystemId(String sysId) {
            if (sysId == null) throw new NullReferenceException();
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED; linkType <= LinkType.LINK_TYPE_REFERENCE; linkType++) {
                XBRLDocumentList linkbases = getAllLinkbases(linkType);
                for (int i = 0, size = linkbases.size(); i < size; i++) {
                    Linkbase linkbase = (Linkbase)linkbases.get(i);
                    String sysId2 = linkbase.SystemId;
                    if (Utils.isSameURI(sysId, sysId2)) {
                        return linkbase;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Resolves the schema through the namespace map, so only the first schema for a namespace
        /// is searched. Returns null when no schema has that namespace.
        /// </summary>
        public ElementDecl getElementDecl(String namespace_,
                String name) {// includes
            if (namespace_ == null || name == null) throw new NullReferenceException();
            XMLSchema schema = getXMLSchema(namespace_);
            return (schema != null) ? schema.getElementDeclByName(name) : null;
        }
        
        // primary
        public XBRLDocumentList getPrimaryLinkbases(LinkType linkType) {
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
            return m_linkbaseLists[(int)linkType];
        }
        
        // primary
        public void addPrimaryLinkbase(LinkType linkType,
                Linkbase linkbase) {
            insertPrimaryLinkbase(linkType, linkbase, null);
        }
        
        public void insertPrimaryLinkbase(LinkType linkType,
                Linkbase linkbase, Linkbase ref_) {
            if (linkbase == null) throw new NullReferenceException();
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
            if (linkbase.OwnerTaxonomySet != this) throw new XBRLDataException(4109, null, null);
            XBRLDocumentListImpl linkbaseList = m_linkbaseLists[(int)linkType];
            if (ref_ != null && !linkbaseList.contains(ref_)) throw new XBRLDataException(4099, null, null);
            if (linkbaseList.contains(linkbase)) { // modify
                // Inserting a linkbase before itself leaves the order unchanged.
                if (linkbase == ref_) {
                    return;
                }                
                removePrimaryLinkbase(linkType, linkbase);
            }
            // add
            int index = (ref_ == null) ? linkbaseList.size() : linkbaseList.indexOf(ref_);
            // The index is computed after any removal, so a move lands directly before ref_; a
            // null ref_ appends.
            linkbaseList.add(index, linkbase);
            m_linkbaseToReferencedMaps[(int)linkType][linkbase] = true;
        }
        
        // primary
        public bool removePrimaryLinkbase(LinkType linkType,
                Linkbase linkbase) {
            if (linkbase == null) return false;
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
            bool result = m_linkbaseLists[(int)linkType].remove(linkbase);
            if (result) {
                m_linkbaseToReferencedMaps[(int)linkType].Remove(linkbase);
                setModified(true);
            }
            return result;
        }
        
        // 2004-09-09
        public virtual bool isReferencedByLinkbaseRef(LinkType linkType, Linkbase linkbase) { // thread-safe
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_REFERENCE);
            if (linkbase == null) return false;
            object result = m_linkbaseToReferencedMaps[(int)linkType][linkbase];
            return (result != null) ? (bool)result : false;
        }
        
        /// <summary>
        /// Has no link-type check. Only linkbases already primary for that type are updated, and
        /// the linkbase must not be null, for the same Hashtable reason as the schema variant.
        /// </summary>
        public virtual void setReferencedByLinkbaseRef(LinkType linkType, Linkbase linkbase, bool flg) {
            if (m_linkbaseToReferencedMaps[(int)linkType].Contains(linkbase)) {
                m_linkbaseToReferencedMaps[(int)linkType][linkbase] = flg;
            }
        }
        
        // UserRelationLink root
        public LinkList RootUserRelationLinks {
            get {
                return getRootRelationLinks_int(LinkType.LINK_TYPE_UNSPECIFIED);
            }
        }

        // UserRelationLink root
        public void addRootUserRelationLink(UserRelationLink link) {
            addRootRelationLink_int(LinkType.LINK_TYPE_UNSPECIFIED, link);
        }

        // UserRelationLink root
        public void insertRootUserRelationLink(UserRelationLink link,
                UserRelationLink ref_) {
            insertRootRelationLink_int(LinkType.LINK_TYPE_UNSPECIFIED, link, ref_);
        }

        // UserRelationLink root
        public bool removeRootUserRelationLink(UserRelationLink link) {
            return removeRootRelationLink_int(LinkType.LINK_TYPE_UNSPECIFIED, link);
        }

        // UserRelationLink root
        public LinkList getRootUserRelationLinks(
                String role, String arcrole) {
            // A null filter is later replaced by RelationLink_Fields.FILTER_DO_NOTHING.
            return getRootUserRelationLinks(null, role, arcrole);
        }

        // UserRelationLink root
        public LinkList getRootUserRelationLinks(RelationLinkFilter filter,
                String role, String arcrole) {
            return getRootRelationLinks_int(LinkType.LINK_TYPE_UNSPECIFIED, filter, role, arcrole);
        }
        
        // root
        public LinkList RootPresentationLinks {
            get {
                return getRootRelationLinks_int(LinkType.LINK_TYPE_PRESENTATION);
            }
        }

        // root
        public void addRootPresentationLink(PresentationLink link) {
            addRootRelationLink_int(LinkType.LINK_TYPE_PRESENTATION, link);
        }

        // root
        public void insertRootPresentationLink(PresentationLink link,
                PresentationLink ref_) {
            insertRootRelationLink_int(LinkType.LINK_TYPE_PRESENTATION, link, ref_);
        }

        // root
        public bool removeRootPresentationLink(PresentationLink link) {
            return removeRootRelationLink_int(LinkType.LINK_TYPE_PRESENTATION, link);
        }

        // root
        public LinkList getRootPresentationLinks(
                String role, String arcrole) {
            return getRootPresentationLinks(null, role, arcrole);
        }

        // root
        public LinkList getRootPresentationLinks(RelationLinkFilter filter,
                String role, String arcrole) {
            return getRootRelationLinks_int(LinkType.LINK_TYPE_PRESENTATION, filter, role, arcrole);
        }
        
        // root
        public LinkList RootCalculationLinks {
            get {
                return getRootRelationLinks_int(LinkType.LINK_TYPE_CALCULATION);
            }
        }

        // root
        public void addRootCalculationLink(CalculationLink link) {
            addRootRelationLink_int(LinkType.LINK_TYPE_CALCULATION, link);
        }

        // root
        public void insertRootCalculationLink(CalculationLink link,
                CalculationLink ref_) {
            insertRootRelationLink_int(LinkType.LINK_TYPE_CALCULATION, link, ref_);
        }

        // root
        public bool removeRootCalculationLink(CalculationLink link) {
            return removeRootRelationLink_int(LinkType.LINK_TYPE_CALCULATION, link);
        }

        // root
        public LinkList getRootCalculationLinks(
                String role, String arcrole) {
            return getRootCalculationLinks(null, role, arcrole);
        }

        // root
        public LinkList getRootCalculationLinks(RelationLinkFilter filter,
                String role, String arcrole) {
            return getRootRelationLinks_int(LinkType.LINK_TYPE_CALCULATION, filter, role, arcrole);
        }
        
        // root
        public LinkList RootDefinitionLinks {
            get {
                return getRootRelationLinks_int(LinkType.LINK_TYPE_DEFINITION);
            }
        }

        // root
        public void addRootDefinitionLink(DefinitionLink link) {
            addRootRelationLink_int(LinkType.LINK_TYPE_DEFINITION, link);
        }

        // root
        public void insertRootDefinitionLink(DefinitionLink link,
                DefinitionLink ref_) {
            insertRootRelationLink_int(LinkType.LINK_TYPE_DEFINITION, link, ref_);
        }

        // root
        public bool removeRootDefinitionLink(DefinitionLink link) {
            return removeRootRelationLink_int(LinkType.LINK_TYPE_DEFINITION, link);
        }

        // root
        public LinkList getRootDefinitionLinks(
                String role, String arcrole) {
            return getRootDefinitionLinks(null, role, arcrole);
        }

        // root
        public LinkList getRootDefinitionLinks(RelationLinkFilter filter,
                String role, String arcrole) {
            return getRootRelationLinks_int(LinkType.LINK_TYPE_DEFINITION, filter, role, arcrole);
        }
        
        // thread-safe
        public LinkList getRootRelationLinks(LinkType linkType) {
            checkLinkTypeForRelationLink(linkType);
            return getRootRelationLinks_int(linkType);
        }
        
        /// <summary>
        /// Returns the stored root list itself for the slot.
        /// </summary>
        private LinkList getRootRelationLinks_int(LinkType linkType) {
            return m_rootLinkLists[(int)linkType];
        }
        
        public void addRootRelationLink(LinkType linkType, RelationLink link) {
            checkLinkTypeForRelationLink(linkType);
            addRootRelationLink_int(linkType, link);
        }
        
        private void addRootRelationLink_int(LinkType linkType, RelationLink link) {
            insertRootRelationLink_int(linkType, link, null);
        }

        public void insertRootRelationLink(LinkType linkType, RelationLink link,
                RelationLink ref_) {
            checkLinkTypeForRelationLink(linkType);
            insertRootRelationLink_int(linkType, link, ref_);
        }
        
        /// <summary>
        /// Adds or moves a root relation link. The cast chosen by linkType must match the link's
        /// runtime type, or an InvalidCastException occurs. The link must belong to this set, and
        /// ref_, when given, must already be a root in the same list.
        /// </summary>
        private void insertRootRelationLink_int(LinkType linkType, RelationLink link,
                RelationLink ref_) {
            if (link == null) throw new NullReferenceException();
            TaxonomySet owner = null;
            switch (linkType) {                    
            case LinkType.LINK_TYPE_PRESENTATION:
                owner = ((PresentationLink)link).OwnerTaxonomySet;
                break;
            case LinkType.LINK_TYPE_CALCULATION:
                owner = ((CalculationLink)link).OwnerTaxonomySet;
                break;
            case LinkType.LINK_TYPE_DEFINITION:
                owner = ((DefinitionLink)link).OwnerTaxonomySet;
                break;
            case LinkType.LINK_TYPE_UNSPECIFIED:
                owner = ((UserRelationLink)link).OwnerTaxonomySet;
                break;
            default:
                break;
            }
            // The default branch leaves owner null, so a link type outside the four relation types
            // always ends in exception 4109.
            if (owner != this) throw new XBRLDataException(4109, null, null);
            LinkListImpl rootList = m_rootLinkLists[(int)linkType];
            if (ref_ != null && !rootList.contains(ref_)) throw new XBRLDataException(4099, null, null);
            // 2004-08-28 UN loop
            if (!isLoading()) {
                ((RelationLinkInt)link).checkDescendantAndSelf(new HashSetSupport());
            }/* 2006-03-25 上の条件はあるべき (Loop 防止のチェック)。
＜13.2.4 リンク木のループ＞
 インターフェースは次を満たさなければならない：セマンティックなリンク木はループ（DAG でない）を作るべきではない。
 たいていのインターフェースはこの規約を実行するために努力すると考えられる。しかし、もし、ループが検知された場合は、
セマンティックなリンク木はいかなるパスの下でも無限ループを引き起こすべきではない。
*/
            if (rootList.contains(link)) { // modify
                // Placing a root before itself leaves the order unchanged.
                if (link == ref_) {
                    return;
                }                
                // The link is removed before the index is computed, so the move uses positions in
                // the shortened list.
                rootList.remove(link);
            }
            // add
            int index = (ref_ == null) ? rootList.size() : rootList.indexOf(ref_);
            rootList.add(index, link);
        }

        public bool removeRootRelationLink(LinkType linkType, RelationLink link) {
            checkLinkTypeForRelationLink(linkType);
            return removeRootRelationLink_int(linkType, link);
        }
        
        /// <summary>
        /// Returns true only if the link was a root in that list; null gives false.
        /// </summary>
        private bool removeRootRelationLink_int(LinkType linkType, RelationLink link) {
            if (link == null) return false;
            LinkListImpl rootList = m_rootLinkLists[(int)linkType];
            bool result = rootList.remove(link);
            if (result) {
            }
            return result;
        }

        public LinkList getRootRelationLinks(LinkType linkType,
                String role, String arcrole) {
            checkLinkTypeForRelationLink(linkType);
            return getRootRelationLinks_int(linkType, role, arcrole);
        }
        
        private LinkList getRootRelationLinks_int(LinkType linkType,
                String role, String arcrole) {
            return getRootRelationLinks_int(linkType, null, role, arcrole);
        }

        public LinkList getRootRelationLinks(LinkType linkType,
                RelationLinkFilter filter, String role, String arcrole) {
            checkLinkTypeForRelationLink(linkType);
            return getRootRelationLinks_int(linkType, filter, role, arcrole);
        }
        
        private LinkList getRootRelationLinks_int(LinkType linkType,
                RelationLinkFilter filter, String role, String arcrole) {
            return getRootRelationLinks_int_sub(getRootRelationLinks_int(linkType), filter, role, arcrole);
        }
        
        public RelationLinkMap getRelationLinkMap(LinkType linkType) {
            return getRelationLinkMap(linkType, null, null);
        }
        
        public RelationLinkMap getRelationLinkMap(LinkType linkType,
                String arcrole) {
            return getRelationLinkMap(linkType, null, arcrole);
        }
        
        public RelationLinkMap getRelationLinkMap(LinkType linkType,
                RelationLinkFilter filter, String arcrole) {
            checkLinkTypeForRelationLink(linkType);
            return getRelationLinkMap_int(linkType, filter, arcrole);
        }
        
        private RelationLinkMap getRelationLinkMap_int(LinkType linkType,
                RelationLinkFilter filter, String arcrole) {
            return getRelationLinkMap_int_sub(getRootRelationLinks_int(linkType), filter, arcrole);
        }
        
        /// <summary>
        /// With no filter, role or arcrole, the stored roots are returned unchanged. Otherwise the
        /// roots are worked out again by walking every stored root's tree. A link counts as a root
        /// when it has matching child models and has not been seen as a matching child of another
        /// link. For example, if stored root P has no role-X arcs but its child link Q does,
        /// filtering by role X yields [Q].
        /// </summary>
        private LinkList getRootRelationLinks_int_sub(LinkList relLinkList,
                RelationLinkFilter filter,
                String role, String arcrole) {
            if (filter == null) filter = RelationLink_Fields.FILTER_DO_NOTHING;
            if (filter == RelationLink_Fields.FILTER_DO_NOTHING &&  role == null && arcrole == null) {
                return relLinkList;
            }
            LinkListImpl rootList = new LinkListImpl();
            if (relLinkList.size() > 0) {
                SetSupport rootSet = new HashSetSupport();
                SetSupport ngSet = new HashSetSupport();
                // A single path set is shared across all stored roots, so each link is expanded at
                // most once per query even if several trees reach it.
                SetSupport path = new HashSetSupport(); // 経路
                for (int i = 0, size = relLinkList.size(); i < size; i++) {
                    RelationLink relLink = (RelationLink)relLinkList.get(i);
                    embedRootRelationLinks(null, relLink, filter, role, arcrole,
                            rootList, rootSet, ngSet, path);
                }
            }
            return rootList;
        }
        
        /// <summary>
        /// curRootRelLink is the root of the matching chain currently being walked, or null when
        /// the chain was broken by a non-matching step. rootSet mirrors rootList, and ngSet holds
        /// links already seen as matching children, which may no longer become roots.
        /// </summary>
        private void embedRootRelationLinks(RelationLink curRootRelLink,
                RelationLink relLink, RelationLinkFilter filter,
                String role, String arcrole,
                LinkListImpl rootList, SetSupport rootSet, SetSupport ngSet, SetSupport path) {
            // Marking the link before recursing ends cycles: a link reached again anywhere in this
            // query is skipped.
            if (path.Contains(relLink)) return; // 経路
            path.Add(relLink);
            LinkModelList childModels = relLink.getChildModels(filter, role, arcrole);
            if (childModels.size() > 0 && !ngSet.Contains(relLink) && !rootSet.Contains(relLink)) {
                rootList.add(relLink); // ルート
                rootSet.Add(relLink);
                // The first root found on a chain stays its current root for all matching
                // descendants.
                if (curRootRelLink == null) {
                    curRootRelLink = relLink;
                }
            }
            SetSupport linkModelSet = new HashSetSupport();
            for (int i = 0, size = childModels.size(); i < size; i++) {
                RelationLinkModel childModel = (RelationLinkModel)childModels.get(i);
                RelationLink childRelLink = childModel.ChildRelationLink;
                // ルートで無限ループ防止の判定
                if ((curRootRelLink != null && childRelLink != curRootRelLink)
                        || !hasLoop(childRelLink, filter, role, arcrole)) {
                    // Undoes an earlier promotion when the link turns out to be someone's matching
                    // child.
                    if (rootSet.Contains(childRelLink)) {
                        rootList.remove(childRelLink);
                        rootSet.Remove(childRelLink);
                    }
                    ngSet.Add(childRelLink);
                }
                // Records the children reached through matching arcs, so that only they inherit
                // the current root below.
                linkModelSet.Add(childRelLink);
            }
            // Recursion covers every child link, not only the matching ones. Children reached only
            // through non-matching arcs get null, so a new root can start beneath them.
            LinkList childLinks = relLink.Children;
            for (int i = 0, size = childLinks.size(); i < size; i++) {
                RelationLink childRelLink = (RelationLink)childLinks.get(i);
                RelationLink curRootRelLink2 = linkModelSet.Contains(childRelLink) ? curRootRelLink : null;
                embedRootRelationLinks(curRootRelLink2,
                        childRelLink, filter, role, arcrole, rootList, rootSet, ngSet, path);
            }
        }
        
        /// <summary>
        /// Reports a direct cycle: a matching child that is this link itself, or whose
        /// getRelationLinkByAnchor for this link's anchor returns this link.
        /// </summary>
        private bool hasLoop(RelationLink relLink, // calc child only
                RelationLinkFilter filter, String role, String arcrole) {
            LinkModelList childModels = relLink.getChildModels(filter, role, arcrole);
            for (int i = 0, size = childModels.size(); i < size; i++) {
                RelationLink childRelLink = ((RelationLinkModel)childModels.get(i)).ChildRelationLink;
                RelationLink childCalcLinkWithAnchor = childRelLink
                        .getRelationLinkByAnchor(relLink.Anchor, filter, role, arcrole);
                if (childRelLink == relLink || childCalcLinkWithAnchor == relLink) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same root calculation as getRootRelationLinks_int_sub, but kept separately for each
        /// role. Roles come from the extended-link declaration owning each matching arc, so one
        /// tree can be a root in one role and a child in another. Each stored root starts with an
        /// empty role-to-current-root map, while root, demoted and path sets are shared.
        /// </summary>
        private RelationLinkMap getRelationLinkMap_int_sub(LinkList relLinkList,
                RelationLinkFilter filter,
                String arcrole) {
            if (filter == null) filter = RelationLink_Fields.FILTER_DO_NOTHING;
            RelationLinkMapImpl map = new RelationLinkMapImpl();
            if (relLinkList.size() > 0) {
                IDictionary roleToRootSetMap = new Hashtable();
                Hashtable roleToNgSetMap = new Hashtable();
                SetSupport path = new HashSetSupport();
                for (int i = 0, size = relLinkList.size(); i < size; i++) {
                    RelationLink relLink = (RelationLink)relLinkList.get(i);
                    embedRelationLinkMap(new Hashtable(), relLink, filter, arcrole,
                            map, roleToRootSetMap, roleToNgSetMap, path);
                }
            }
            return map;
        }
        
        /// <summary>
        /// The per-role version of embedRootRelationLinks. roleToCurRootRelLinkMap holds the
        /// current root of each role along this chain, and the root lists and child models are
        /// collected into roleToRootListMap.
        /// </summary>
        private void embedRelationLinkMap(IDictionary roleToCurRootRelLinkMap,
                RelationLink relLink, RelationLinkFilter filter,
                String arcrole,
                RelationLinkMapImpl roleToRootListMap,
                IDictionary roleToRootSetMap, Hashtable roleToNgSetMap, SetSupport path) {
            if (path.Contains(relLink)) return; // 経路
            path.Add(relLink);
            // Role is passed as null, so child models of every role are fetched and then sorted by
            // their own role.
            LinkModelList childModels = relLink.getChildModels(filter, null, arcrole);
            IDictionary childToRoleSetMap = new Hashtable();
            for (int i = 0, size = childModels.size(); i < size; i++) {
                RelationLinkModel model = (RelationLinkModel)childModels.get(i);
                RelationLink childRelLink = model.ChildRelationLink;
                String roleChild = model.LinkInformation
                        .OwnerXLinkDecl.Role;
                RelationLink curRootRelLinkTmp = (RelationLink)roleToCurRootRelLinkMap[roleChild];
                // The link becomes a root for this role once, and only if it has not already been
                // seen as a matching child in that role. The set check keeps several arcs of the
                // same role from adding it twice.
                if (!containsInSet(roleToNgSetMap, roleChild, relLink)
                        && !containsInSet(roleToRootSetMap, roleChild, relLink)) {
                    addToList(roleToRootListMap, roleChild, relLink);
                    addToSet(roleToRootSetMap, roleChild, relLink);
                    if (curRootRelLinkTmp == null) {
                        curRootRelLinkTmp = relLink;
                        // The first root found in a role becomes that role's current root for this
                        // link's subtree.
                        roleToCurRootRelLinkMap[roleChild] = curRootRelLinkTmp;
                    }
                }
                // mapに対して、curRootごとに無限ループ防止の判定して、rootListから削除。
                if ((curRootRelLinkTmp != null && childRelLink != curRootRelLinkTmp)
                        || !hasLoop(childRelLink, filter, roleChild, arcrole)) {
                    if (containsInSet(roleToRootSetMap, roleChild, childRelLink)) {
                        removeFromList(roleToRootListMap, roleChild, childRelLink);
                        removeFromSet(roleToRootSetMap, roleChild, childRelLink);
                    }
                    addToSet(roleToNgSetMap, roleChild, childRelLink);
                }
                // どのrootの配下にある路線リンクかをマッピング
                embedChildToRoleSetMap(childRelLink, roleChild, childToRoleSetMap);
                // mapに追加
                roleToRootListMap.addModel(roleChild, model);
            }
            // By this point childToRoleSetMap lists, for each child reached through a matching
            // arc, the roles of those arcs, and every child model has been added to the map.
            LinkList childLinks = relLink.Children;
            for (int i = 0, size = childLinks.size(); i < size; i++) {
                RelationLink childRelLink = (RelationLink)childLinks.get(i);
                // A child inherits current roots only for roles in which it was reached. A child
                // reached through no matching arc gets an empty map and starts new roots of its
                // own.
                IDictionary curRootRelLinkMap = getCurRootRelLinkMap(childRelLink,
                        childToRoleSetMap, roleToCurRootRelLinkMap);
                embedRelationLinkMap(curRootRelLinkMap, childRelLink, filter,
                        arcrole, roleToRootListMap, roleToRootSetMap, roleToNgSetMap, path);
            }
        }
        
        /// <summary>
        /// Records that the child was reached through an arc of this role; repeated roles are
        /// stored once.
        /// </summary>
        private void embedChildToRoleSetMap(RelationLink child, String role,
                IDictionary childToRoleSetMap) {
            SetSupport roleSet = (SetSupport)childToRoleSetMap[child];
            if (roleSet == null) {
                roleSet = new HashSetSupport();
                childToRoleSetMap[child] = roleSet;
            }
            if (!roleSet.Contains(role)) {// 2005-09-20
                roleSet.Add(role);
            }
        }

        /// <summary>
        /// Example: child C reached through arcs in roles X and Y, with current roots {X: R1, Z:
        /// R2}, gives {X: R1}. Y has no current root and Z was not a role of C's arcs.
        /// </summary>
        private IDictionary getCurRootRelLinkMap(RelationLink child,
                IDictionary childToRoleSetMap, IDictionary roleToCurRootRelLinkMap) {
            IDictionary roleToRootRelLinkMap = new Hashtable();
            SetSupport roleSet = (SetSupport)childToRoleSetMap[child];
            if (roleSet != null) {
                for (IEnumerator roleEnum = roleSet.GetEnumerator(); roleEnum.MoveNext();) {
                    String role = (String)roleEnum.Current;
                    RelationLink rootRelLink = (RelationLink)roleToCurRootRelLinkMap[role];
                    if (rootRelLink != null) {
                        roleToRootRelLinkMap[role] = rootRelLink;
                    }
                }
            }
            return roleToRootRelLinkMap;
        }

        /// <summary>
        /// A role with no set yet counts as not containing the link.
        /// </summary>
        private bool containsInSet(IDictionary roleToSetMap, String role,
                RelationLink relLink) {
            SetSupport relLinkSet = (SetSupport)roleToSetMap[role];
            if (relLinkSet != null) {
                return relLinkSet.Contains(relLink);
            }
            return false;
        }

        /// <summary>
        /// Creates the role's set on first use; returns false when the link was already in it.
        /// </summary>
        private bool addToSet(IDictionary roleToSetMap, String role,
                RelationLink relLink) {
            SetSupport relLinkSet = (SetSupport)roleToSetMap[role];
            if (relLinkSet == null) {
                relLinkSet = new HashSetSupport();
                roleToSetMap[role] = relLinkSet;
            }
            return relLinkSet.Add(relLink);
        }

        private bool addToList(RelationLinkMapImpl roleToListMap, String role,
                RelationLink relLink) {
            return roleToListMap.addRootRelationLink(role, relLink);
        }

        /// <summary>
        /// Returns whether the link was present before removal; a missing role set gives false.
        /// </summary>
        private bool removeFromSet(IDictionary roleToSetMap, String role,
                RelationLink relLink) {
            SetSupport relLinkSet = (SetSupport)roleToSetMap[role];
            if (relLinkSet != null) {
                bool result = relLinkSet.Contains(relLink);
                relLinkSet.Remove(relLink);
                return result;
            }
            return false;
        }

        private bool removeFromList(RelationLinkMapImpl roleToListMap,
                String role, RelationLink relLink) {
            return roleToListMap.removeRootRelationLink(role, relLink);
        }

        /// <summary>
        /// Searches the derived roots in order and returns the first link any of them resolves for
        /// the anchor, or null. Going through the public getRootRelationLinks validates the link
        /// type.
        /// </summary>
        public virtual RelationLink getRelationLinkByAnchor(LinkType linkType, Anchor anchor) {
            return getRelationLinkByAnchor(linkType, anchor, null, null, null);
        }

        public virtual RelationLink getRelationLinkByAnchor(LinkType linkType, Anchor anchor, 
                RelationLinkFilter filter, String role, String arcrole) {
            LinkList relLinks = getRootRelationLinks(linkType, filter, role, arcrole);
            for (int i = 0, size = relLinks.size(); i < size; i++) {
                RelationLink relLink = (RelationLink)relLinks.get(i);
                RelationLink relLinkTmp = relLink.getRelationLinkByAnchor(anchor, filter, role, arcrole);
                if (relLinkTmp != null) {
                    return relLinkTmp;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Only LINK_TYPE_LABEL through LINK_TYPE_REFERENCE are accepted, matching the slots filled
        /// in the constructor.
        /// </summary>
        public ResourceLink getResourceLink(LinkType linkType) {
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_LABEL, LinkType.LINK_TYPE_REFERENCE);
            return getResourceLink_int(linkType);
        }
        
        // thread-safe
        private ResourceLink getResourceLink_int(LinkType linkType) {
            return m_resourceLinks[(int)linkType];
        }
        
        /// <summary>
        /// Factory methods pass this set (and where needed the validator and data properties) to
        /// the new object. The insert methods reject objects whose OwnerTaxonomySet is another set.
        /// </summary>
        public UserResource createUserResource() {
            return new UserResourceImpl(this, m_validator, m_xdProps);
        }
        
        public UserResource createUserResource(
                String namespaceURI, String localName) {
            // Convenience overloads create the bare object first and then set its properties, so
            // each property setter's own rules apply.
            UserResource resource = createUserResource();
            resource.setName(namespaceURI, localName);
            return resource;
        }

        public UnresolvedAnchor createUnresolvedAnchor() {
            return new UnresolvedAnchorImpl(this, m_validator, m_xdProps);
        }

        public UnresolvedAnchor createUnresolvedAnchor(String sysId, String fid) {
            UnresolvedAnchor anchor = createUnresolvedAnchor();
            anchor.SystemId = sysId;
            anchor.FragmentIdentifier = fid;
            return anchor;
        }
        
        public UserRelationLink createUserRelationLink() {
            return new UserRelationLinkImpl(this);
        }

        public UserRelationLink createUserRelationLink(Anchor userAnchor) {
            UserRelationLink relLink = createUserRelationLink();
            relLink.Anchor = userAnchor;
            return relLink;
        }

        public PresentationLink createPresentationLink() {
            return new PresentationLinkImpl(this);
        }

        public PresentationLink createPresentationLink(ElementDecl elemDecl) {
            PresentationLink relLink = createPresentationLink();
            relLink.ElementDecl = elemDecl;
            return relLink;
        }

        public CalculationLink createCalculationLink() {
            return new CalculationLinkImpl(this);
        }

        public CalculationLink createCalculationLink(ElementDecl elemDecl) {
            CalculationLink relLink = createCalculationLink();
            relLink.ElementDecl = elemDecl;
            return relLink;
        }
        
        public DefinitionLink createDefinitionLink() {
            return new DefinitionLinkImpl(this);
        }

        public DefinitionLink createDefinitionLink(ElementDecl elemDecl) {
            DefinitionLink relLink = createDefinitionLink();
            relLink.ElementDecl = elemDecl;
            return relLink;
        }
        
        /// <summary>
        /// After the range check the switch covers all four relation link types, so the result is
        /// non-null for any accepted type.
        /// </summary>
        public RelationLink createRelationLink(LinkType linkType) {
            checkLinkTypeForRelationLink(linkType);
            RelationLink relLink = null;
            switch (linkType) {
            case LinkType.LINK_TYPE_PRESENTATION:
                relLink = createPresentationLink();
                break;
            case LinkType.LINK_TYPE_CALCULATION:
                relLink = createCalculationLink();
                break;
            case LinkType.LINK_TYPE_DEFINITION:
                relLink = createDefinitionLink();
                break;
            case LinkType.LINK_TYPE_UNSPECIFIED:
                relLink = createUserRelationLink();
                break;
            default:
                break;
            }
            return relLink;
        }
        
        private void checkLinkTypeForRelationLink(LinkType linkType) {
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_UNSPECIFIED, LinkType.LINK_TYPE_DEFINITION);
        }

        public RelationLink createRelationLink(LinkType linkType, Anchor anchor) {
            RelationLink relLink = createRelationLink(linkType);
            relLink.Anchor = anchor;
            return relLink;
        }
        
        public Label createLabel() {
            return new LabelImpl(this, m_validator, m_xdProps);
        }

        public Label createLabel(String labelValue, String lang) {
            Label label = createLabel();
            label.LabelElementsAsString = labelValue;
            label.Language = lang;
            return label;
        }

        public Reference createReference() {
            return new ReferenceImpl(this, m_validator, m_xdProps);
        }

        /// <summary>
        /// Uses embedDefaultNs = true, the same default as createXMLSchema().
        /// </summary>
        public Linkbase createLinkbase() {
            return createLinkbase(true);
        }
        
        public Linkbase createLinkbase(String sysId) {
            Linkbase linkbase = createLinkbase();
            linkbase.SystemId = sysId;
            return linkbase;
        }
        
        public Linkbase createLinkbase(bool embedDefaultNs) {
            return new LinkbaseImpl(this, m_validator, m_xdProps, embedDefaultNs);
        }
        
        public XMLSchema createXMLSchema() {
            return createXMLSchema(true);
        }
        
        public XMLSchema createXMLSchema(String sysId, String namespace_) {
            XMLSchema xmlSchema = createXMLSchema();
            xmlSchema.SystemId = sysId;
            xmlSchema.TargetNamespace = namespace_;
            return xmlSchema;
        }

        public XMLSchema createXMLSchema(bool embedDefaultNs) {
            return new XMLSchemaImpl(this, m_validator, m_xdProps, embedDefaultNs);
        }

        public Part createPart() {
            return new PartImpl(this);
        }
        
        public Part createPart(
                String namespaceURI, String localName, String value_) {
            Part part = createPart();
            part.setName(namespaceURI, localName);
            part.Value = value_;
            return part;
        }
        
        /// <summary>
        /// After the range check only label and reference remain, so one of the two branches always
        /// applies.
        /// </summary>
        public Resource createResource(LinkType linkType) {
            LinkbaseUtils.checkLinkType(linkType, LinkType.LINK_TYPE_LABEL, LinkType.LINK_TYPE_REFERENCE);
            Resource resource = null;
            switch (linkType) {
            case LinkType.LINK_TYPE_LABEL:
                resource = createLabel();
                break;
            case LinkType.LINK_TYPE_REFERENCE:
                resource = createReference();
                break;
            default:
                break;
            }
            return resource;
        }

        /// <summary>
        /// Works under a lock on the set. A type already present by key is ignored. checkDuplicate
        /// may throw before insertion, leaving the set unchanged. While loading, the type is also
        /// appended to its URI list, so lookups served from the cache see it.
        /// </summary>
        public void addArcroleType(ArcroleType arcroleType) {
            lock (m_arcroleTypeSet) {
                if (!m_arcroleTypeSet.containsKey(arcroleType)) {
                    checkDuplicate(arcroleType);
                    m_arcroleTypeSet.put(arcroleType, arcroleType);
                    if (m_arcroleTypeMapForLoading != null) {
                        String arcroleURI = arcroleType.ArcroleURI;
                        if (arcroleURI != null) {
                            ArcroleTypeListImpl arcroleTypeList = (ArcroleTypeListImpl)m_arcroleTypeMapForLoading[arcroleURI];
                            if (arcroleTypeList == null) {
                                // A cache list is started with capacity 2; the loading build in
                                // setLoading uses the same size.
                                arcroleTypeList = new ArcroleTypeListImpl(2);
                                m_arcroleTypeMapForLoading[arcroleURI] = arcroleTypeList;
                            }
                            if (!arcroleTypeList.contains(arcroleType)) {
                                arcroleTypeList.add(arcroleType);
                            }
                        }
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Only the ordered set is changed; the loading cache is left as it is.
        /// </summary>
        public bool removeArcroleType(ArcroleType arcroleType) {
            lock (m_arcroleTypeSet) {
                return (m_arcroleTypeSet.remove(arcroleType) != null);
            }
        }
        
        /// <summary>
        /// Rejects a null URI, whereas the two-argument overload returns an empty list for it.
        /// </summary>
        public ArcroleTypeList getArcroleTypesByArcroleURI(String arcroleURI) {
            if (arcroleURI == null) throw new NullReferenceException();
            return getArcroleTypesByArcroleURI(arcroleURI, new XMLSchema[]{});
        }

        /// <summary>
        /// While loading, a URI found in the cache returns that cached list itself. Otherwise a new
        /// list is built: built-in type, then matches in AllSchemas order, then supplementary
        /// schemas outside the set. A null URI gives an empty list.
        /// </summary>
        public ArcroleTypeList getArcroleTypesByArcroleURI(
                String arcroleURI, XMLSchema[] supSchemas) {
            if (arcroleURI != null) {
                if (m_arcroleTypeMapForLoading != null) {
                    ArcroleTypeList arcroleTypeList = (arcroleURI != null) ? (ArcroleTypeList)m_arcroleTypeMapForLoading[arcroleURI] : null;
                    if (arcroleTypeList != null) {
                        return arcroleTypeList;
                    }
                }
                ArcroleTypeListImpl arcroleTypeList2 = new ArcroleTypeListImpl(2);
                IList arcroleTypeList1 = createArcroleTypeList(arcroleURI,
                        supSchemas);
                for (int i = 0, size = arcroleTypeList1.Count; i < size; i++) {
                    ArcroleTypeInt arcroleType = (ArcroleTypeInt)arcroleTypeList1[i];
                    arcroleTypeList2.add(arcroleType);
                }
                return arcroleTypeList2;
            } else {
                return new ArcroleTypeListImpl(1);
            }            
        }

        /// <summary>
        /// Starts from every registered arcrole type plus those of supplementary schemas outside
        /// the set. It keeps the types with a URI whose hasUsedOn accepts usedOn, in that order;
        /// null usedOn gives an empty array.
        /// </summary>
        public ArcroleType[] getArcroleTypeByUsedOn(String usedOn) {
            return getArcroleTypeByUsedOn(usedOn, new XMLSchema[]{});
        }

        public ArcroleType[] getArcroleTypeByUsedOn(String usedOn,
                XMLSchema[] supSchemas) {
            if (usedOn != null) {
                IList arcroleTypeList1 = createArcroleTypeList(null, supSchemas);
                System.Collections.ArrayList arcroleList2 = new System.Collections.ArrayList(arcroleTypeList1.Count);
                for (int i = 0, size = arcroleTypeList1.Count; i < size; i++) {
                    ArcroleTypeInt arcroleType = (ArcroleTypeInt)arcroleTypeList1[i];
                    if (arcroleType.ArcroleURI != null && arcroleType.hasUsedOn(usedOn)) {
                        arcroleList2.Add(arcroleType);
                    }
                }
                ArcroleType[] arcroleTypeArray = new ArcroleType[arcroleList2.Count];
                arcroleList2.CopyTo(arcroleTypeArray);
                return arcroleTypeArray;
            } else {
                return new ArcroleType[0];
            }
        }

        /// <summary>
        /// Same rules as addArcroleType, applied to role types and the role cache.
        /// </summary>
        public void addRoleType(RoleType roleType) {
            lock (m_roleTypeSet) {
                if (!m_roleTypeSet.containsKey(roleType)) {
                    checkDuplicate(roleType);
                    m_roleTypeSet.put(roleType, roleType);
                    if (m_roleTypeMapForLoading != null) {
                        String roleURI = roleType.RoleURI;
                        if (roleURI != null) {
                            RoleTypeListImpl roleTypeList = (RoleTypeListImpl)m_roleTypeMapForLoading[roleURI];
                            if (roleTypeList == null) {
                                roleTypeList = new RoleTypeListImpl(2);
                                m_roleTypeMapForLoading[roleURI] = roleTypeList;
                            }
                            if (!roleTypeList.contains(roleType)) {
                                roleTypeList.add(roleType);
                            }
                        }
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Only the ordered set is changed; the loading cache is left as it is.
        /// </summary>
        public bool removeRoleType(RoleType roleType) {
            lock (m_roleTypeSet) {
                return (m_roleTypeSet.remove(roleType) != null);
            }
        }
        
        /// <summary>
        /// Rejects a null URI, whereas the two-argument overload returns an empty list for it.
        /// </summary>
        public RoleTypeList getRoleTypesByRoleURI(String roleURI) {
            if (roleURI == null) throw new NullReferenceException();
            return getRoleTypesByRoleURI(roleURI, new XMLSchema[]{});
        }

        /// <summary>
        /// Same lookup as getArcroleTypesByArcroleURI: cache while loading, otherwise built-in,
        /// AllSchemas matches, then supplementary schemas.
        /// </summary>
        public RoleTypeList getRoleTypesByRoleURI(String roleURI,
                XMLSchema[] supSchemas) {
            if (roleURI != null) {
                if (m_roleTypeMapForLoading != null) {
                    RoleTypeList roleTypeList = (roleURI != null) ? (RoleTypeList)m_roleTypeMapForLoading[roleURI] : null;
                    if (roleTypeList != null) {
                        return roleTypeList;
                    }
                }
                RoleTypeListImpl roleTypeList2 = new RoleTypeListImpl(2);
                IList roleTypeList1 = createRoleTypeList(roleURI,
                        supSchemas);
                for (int i = 0, size = roleTypeList1.Count; i < size; i++) {
                    RoleTypeInt roleType = (RoleTypeInt)roleTypeList1[i];
                    roleTypeList2.add(roleType);
                }
                return roleTypeList2;
            } else {
                return new RoleTypeListImpl(2);
            }            
        }

        /// <summary>
        /// Checks against registered sources only, with no supplementary schemas.
        /// </summary>
        public RoleType checkDuplicate(RoleType roleType) {
            return checkDuplicate(roleType, new XMLSchema[]{});
        }
        
        /// <summary>
        /// Compares the type with every other role type of the same URI. Any one that is not
        /// s_equals throws 4199 with the URI and both types; otherwise the last equal one is
        /// returned. Example: arg A, found [A, B, C] with A s_equals B and C, returns C. A null URI
        /// returns null.
        /// </summary>
        public RoleType checkDuplicate(RoleType roleType,
                XMLSchema[] supSchemas) {
            RoleType duplicate = null;
            RoleTypeInt roleTypeImpl = (RoleTypeInt)roleType;
            String roleURI;
            if ((roleURI = roleTypeImpl.RoleURI) != null) {
                IList roleTypeList = createRoleTypeList(roleURI, supSchemas);
                for (int i = 0, size = roleTypeList.Count; i < size; i++) {
                    RoleTypeInt roleType2 = (RoleTypeInt)roleTypeList[i];
                    // Skips the argument itself by identity, so re-checking an already registered
                    // type is not reported as a duplicate.
                    if (roleTypeImpl != roleType2) {
                        if (!roleTypeImpl.s_equals(roleType2)) {
                            throw new XBRLDataException(
                                    4199,
                                    new String[]{roleURI},
                                    new Object[]{roleTypeImpl, roleType2});
                        }
                        duplicate = roleType2;
                    }
                }
            }
            return duplicate;
        }
        
        public ArcroleType checkDuplicate(ArcroleType arcroleType) {
            return checkDuplicate(arcroleType, new XMLSchema[]{});
        }

        /// <summary>
        /// Same rule as the role type check, using exception 4200 and arcrole types.
        /// </summary>
        public ArcroleType checkDuplicate(ArcroleType arcroleType,
                XMLSchema[] supSchemas) {
            ArcroleType duplicate = null;
            ArcroleTypeInt arcroleTypeImpl = (ArcroleTypeInt)arcroleType;
            String arcroleURI;
            if ((arcroleURI = arcroleTypeImpl.ArcroleURI) != null) {
                IList arcroleTypeList = createArcroleTypeList(arcroleURI, supSchemas);
                for (int i = 0, size = arcroleTypeList.Count; i < size; i++) {
                    ArcroleTypeInt arcroleType2 = (ArcroleTypeInt)arcroleTypeList[i];
                    if (arcroleTypeImpl != arcroleType2) {
                        if (!arcroleTypeImpl.s_equals(arcroleType2)) {
                            throw new XBRLDataException(
                                    4200,
                                    new String[]{arcroleURI},
                                    new Object[]{arcroleTypeImpl, arcroleType2});
                        }
                        duplicate = arcroleType2;
                    }
                }
            }
            return duplicate;
        }
        
        /// <summary>
        /// Reads the validator's user corpus, or null without a validator. The setter replaces a
        /// null or empty corpus with the validator's standard corpus, assigns it under a lock on
        /// the validator only when it differs, and does nothing when there is no validator.
        /// </summary>
        public SchemaCorpus SchemaCorpus {
            get {
                return (m_validator != null) ? m_validator.UsrSchemaCorpus : null;
            }
            set {
                SchemaCorpus corpus = value;
                if (m_validator != null) {
                    lock (m_validator) {
                        if (corpus == null || corpus.getSchemaCount() == 0) {
                            corpus = m_validator.StdSchemaCorpus;
                        }
                        if (m_validator.UsrSchemaCorpus != corpus) {
                            m_validator.UsrSchemaCorpus = corpus;
                        }
                    }
                }
            }
        }
        
        public virtual bool isModified() {
            return isModified(null);
        }
        
        /// <summary>
        /// While loading this always returns false, whatever m_modified holds.
        /// </summary>
        public virtual bool isModified(SetSupport procSet) {
            if (isLoading()) return false;
            return m_modified;
        }
        
        public virtual void setModified(bool modified) {
            setModified(modified, null);
        }
        
        /// <summary>
        /// Does nothing when the value is unchanged or while loading. Only clearing the flag
        /// propagates: each primary schema is then set unmodified through XMLSchemaUtils with the
        /// same procSet.
        /// </summary>
        public virtual void setModified(bool modified, SetSupport procSet) {
            if (modified == m_modified) return;
            if (isLoading()) return;
            m_modified = modified;
            if (!modified) {
                XBRLDocumentList schemaList = PrimarySchemas;
                for (int i = 0, size = schemaList.size(); i < size; i++) {
                    XMLSchema schema = (XMLSchema)schemaList.get(i);
                    XMLSchemaUtils.setModified(schema, false, procSet);
                }
            }
        }
        
        public bool isLoading() {
            return m_loading;
        }
        
        /// <summary>
        /// Turning loading on rebuilds both URI caches from the current registries, built-ins
        /// included, so repeated calls start fresh. Turning it off drops the caches, and lookups go
        /// back to scanning schemas. Example: two registered role types sharing a URI end up in one
        /// cached list, in registry order.
        /// </summary>
        public void setLoading(bool loading) {
            lock (this) {
                m_loading = loading;
                if (loading) {
                    m_arcroleTypeMapForLoading = new Hashtable();
                    m_roleTypeMapForLoading = new Hashtable();
                    for (IEnumerator arcroleEnum = m_arcroleTypeSet.keys(); arcroleEnum.MoveNext();) {
                        ArcroleType arcroleType = (ArcroleType)arcroleEnum.Current;
                        String arcroleURI = arcroleType.ArcroleURI;
                        if (arcroleURI != null) {
                            ArcroleTypeListImpl arcroleTypeList = (ArcroleTypeListImpl)m_arcroleTypeMapForLoading[arcroleURI];
                            if (arcroleTypeList == null) {
                                arcroleTypeList = new ArcroleTypeListImpl(2);
                                m_arcroleTypeMapForLoading[arcroleURI] = arcroleTypeList;
                            }
                            if (!arcroleTypeList.contains(arcroleType)) {
                                arcroleTypeList.add(arcroleType);
                            }
                        }
                    }
                    for (IEnumerator roleEnum = m_roleTypeSet.keys(); roleEnum.MoveNext();) {
                        RoleType roleType = (RoleType)roleEnum.Current;
                        String roleURI = roleType.RoleURI;
                        if (roleURI != null) {
                            RoleTypeListImpl roleTypeList = (RoleTypeListImpl)m_roleTypeMapForLoading[roleURI];
                            if (roleTypeList == null) {
                                roleTypeList = new RoleTypeListImpl(2);
                                m_roleTypeMapForLoading[roleURI] = roleTypeList;
                            }
                            if (!roleTypeList.contains(roleType)) {
                                roleTypeList.add(roleType);
                            }
                        }
                    }
                } else {
                    m_arcroleTypeMapForLoading = null;
                    m_roleTypeMapForLoading = null;
                }
            }
        }
        
        /// <summary>
        /// With a null URI it returns the registered role types, extended by those of supplementary
        /// schemas outside the set when there are any. With a URI it collects the built-in type,
        /// then each AllSchemas match, then supplementary matches; only the supplementary step
        /// skips entries already listed.
        /// </summary>
        private IList createRoleTypeList(String roleURI, XMLSchema[] supSchemas) {
            XBRLDocumentList allSchemas = AllSchemas;
            if (roleURI == null) {
                IList roleTypeList = null;
                for (int i = 0; i < supSchemas.Length; i++) {
                    XMLSchema supSchema = supSchemas[i];
                    if (!allSchemas.contains(supSchema)) {
                        XBRLDocumentList schemaList = supSchema.DescendantAndSelfSchemas;
                        for (int j = 0, size = schemaList.size(); j < size; j++) {
                            XMLSchema schema = (XMLSchema)schemaList.get(j);
                            if (roleTypeList == null) {
                                // The keys are copied into a new ArrayList before extending, so
                                // the supplementary types never enter the registry itself.
                                roleTypeList = new ArrayList(m_roleTypeSet.keyList());
                            }
                            embedRoleTypes(schema, roleTypeList);
                        }
                    }
                }
                // With no supplementary schema outside the set, the registry's key list is
                // returned without copying.
                return (roleTypeList != null) ? roleTypeList : m_roleTypeSet.keyList();
            } else {
                IList roleTypeList = new ArrayList();
                RoleType builtinRoleType = (RoleType)m_builtinRoleTypeMap[roleURI];
                if (builtinRoleType != null) {
                    roleTypeList.Add(builtinRoleType);
                }
                for (int j = 0, size = allSchemas.size(); j < size; j++) {
                    XMLSchema schema = (XMLSchema)allSchemas.get(j);
                    RoleType roleType = schema.getRoleTypeByRoleURI(roleURI);
                    if (roleType != null) {
                        roleTypeList.Add(roleType);
                    }
                }
                for (int i = 0; i < supSchemas.Length; i++) {
                    XMLSchema supSchema = supSchemas[i];
                    if (!allSchemas.contains(supSchema)) {
                        XBRLDocumentList schemaList = supSchema.DescendantAndSelfSchemas;
                        for (int j = 0, size = schemaList.size(); j < size; j++) {
                            XMLSchema schema = (XMLSchema)schemaList.get(j);
                            RoleType roleType = schema.getRoleTypeByRoleURI(roleURI);
                            if (roleType != null && !roleTypeList.Contains(roleType)) {
                                roleTypeList.Add(roleType);
                            }
                        }
                    }
                }
                return roleTypeList;
            }
        }
        
        /// <summary>
        /// Appends each of the schema's role types not already present, judged by IList.Contains.
        /// </summary>
        private void embedRoleTypes(XMLSchema schema, IList roleTypeList) {
            RoleTypeList roleTypes = schema.RoleTypes;
            for (int i = 0, size = roleTypes.size(); i < size; i++) {
                RoleType roleType = roleTypes.get(i);
                if (!roleTypeList.Contains(roleType)) {
                    roleTypeList.Add(roleType);
                }
            }
        }
        
        /// <summary>
        /// Arcrole counterpart of createRoleTypeList, with the same two modes and ordering.
        /// </summary>
        private IList createArcroleTypeList(String arcroleURI, XMLSchema[] supSchemas) {
            XBRLDocumentList allSchemas = AllSchemas;
            if (arcroleURI == null) {
                IList arcroleTypeList = null;
                for (int i = 0; i < supSchemas.Length; i++) {
                    XMLSchema supSchema = supSchemas[i];
                    if (!allSchemas.contains(supSchema)) {
                        XBRLDocumentList schemaList = supSchema.DescendantAndSelfSchemas;
                        for (int j = 0, size = schemaList.size(); j < size; j++) {
                            XMLSchema schema = (XMLSchema)schemaList.get(j);
                            if (arcroleTypeList == null) {
                                arcroleTypeList = new ArrayList(m_arcroleTypeSet.keyList());
                            }
                            embedArcroleTypes(schema, arcroleTypeList);
                        }
                    }
                }
                return (arcroleTypeList != null) ? arcroleTypeList : m_arcroleTypeSet.keyList();
            } else {
                IList arcroleTypeList = new ArrayList();
                ArcroleType builtinArcroleType = (ArcroleType)m_builtinArcroleTypeMap[arcroleURI];
                if (builtinArcroleType != null) {
                    arcroleTypeList.Add(builtinArcroleType);
                }
                for (int j = 0, size = allSchemas.size(); j < size; j++) {
                    XMLSchema schema = (XMLSchema)allSchemas.get(j);
                    ArcroleType arcroleType = schema.getArcroleTypeByArcroleURI(arcroleURI);
                    if (arcroleType != null) {
                        arcroleTypeList.Add(arcroleType);
                    }
                }
                for (int i = 0; i < supSchemas.Length; i++) {
                    XMLSchema supSchema = supSchemas[i];
                    if (!allSchemas.contains(supSchema)) {
                        XBRLDocumentList schemaList = supSchema.DescendantAndSelfSchemas;
                        for (int j = 0, size = schemaList.size(); j < size; j++) {
                            XMLSchema schema = (XMLSchema)schemaList.get(j);
                            ArcroleType arcroleType = schema.getArcroleTypeByArcroleURI(arcroleURI);
                            if (arcroleType != null && !arcroleTypeList.Contains(arcroleType)) {
                                arcroleTypeList.Add(arcroleType);
                            }
                        }
                    }
                }
                return arcroleTypeList;
            }
        }
        
        /// <summary>
        /// Appends each of the schema's arcrole types not already present, judged by
        /// IList.Contains.
        /// </summary>
        private void embedArcroleTypes(XMLSchema schema, IList arcroleTypeList) {
            ArcroleTypeList arcroleTypes = schema.ArcroleTypes;
            for (int i = 0, size = arcroleTypes.size(); i < size; i++) {
                ArcroleType arcroleType = arcroleTypes.get(i);
                if (!arcroleTypeList.Contains(arcroleType)) {
                    arcroleTypeList.Add(arcroleType);
                }
            }
        }
        
        /// <summary>
        /// Collects, without duplicates, the linkbases of this type referenced by each schema in
        /// AllSchemas order, then appends primary linkbases not already listed. A linkbase both
        /// referenced and primary therefore keeps its schema-derived position.
        /// </summary>
        public XBRLDocumentList getAllLinkbases(LinkType linkType) {
            XBRLDocumentListImpl linkbaseList = new XBRLDocumentListImpl();
            XBRLDocumentList schemaList = AllSchemas;
            for (int i = 0, size = schemaList.size(); i < size; i++) {
                XMLSchema schema = (XMLSchema)schemaList.get(i);
                // 2004-10-05
                XBRLDocumentList linkbases = schema.getLinkbases(linkType);
                for (int j = 0, size2 = linkbases.size(); j < size2; j++) {
                    Linkbase linkbase = (Linkbase)linkbases.get(j);
                    if (!linkbaseList.contains(linkbase)) {
                        linkbaseList.add(linkbase);
                    }
                }
            }
            XBRLDocumentList linkbaseList2 = getPrimaryLinkbases(linkType);
            for (int j = 0, size2 = linkbaseList2.size(); j < size2; j++) {
                Linkbase linkbase = (Linkbase)linkbaseList2.get(j);
                if (!linkbaseList.contains(linkbase)) {
                    linkbaseList.add(linkbase);
                }
            }
            return linkbaseList;
        }
        
        /// <summary>
        /// Clears and rebuilds AllSchemas and the namespace map together under a lock on this set,
        /// so the two always describe the same schemas.
        /// </summary>
        public void updateAllSchemaList() {
            lock (this) {
                m_allSchemaList.clear();
                m_namespaceToSchemaMap.Clear();
                XBRLDocumentList schemaList = PrimarySchemas;
                for (int i = 0, size = schemaList.size(); i < size; i++) {
                    XMLSchema schema = (XMLSchema)schemaList.get(i);
                    // 2004-11-10
                    embedDescendantAndSelfSchemas(schema);
                }
            }
        }
        
        /// <summary>
        /// A schema shared by several trees is listed once, and the first schema seen for a
        /// namespace keeps it. Example: primaries [A, B] whose trees hold S1 and S2, both with
        /// namespace X, map X to S1.
        /// </summary>
        private void embedDescendantAndSelfSchemas(XMLSchema schema) {
            XBRLDocumentList schemaList = schema.DescendantAndSelfSchemas;
            for (int i = 0, size = schemaList.size(); i < size; i++) {
                XMLSchema schema2 = (XMLSchema)schemaList.get(i);
                if (!m_allSchemaList.contains(schema2)) {
                    m_allSchemaList.add(schema2);
                    String ns = schema2.TargetNamespace;
                    if (ns != null && !m_namespaceToSchemaMap.Contains(ns)) {
                        m_namespaceToSchemaMap[ns] = schema2;
                    }
                }
            }
        }
        
        /// <summary>
        /// Also covers a deserialized instance, whose field starts out empty.
        /// </summary>
        public XmlDocument EmptyDocument {
            get {
                if (m_emptyDoc == null) {
                    m_emptyDoc = XMLUtils.newDocument();
                }
                return m_emptyDoc;
            }
        }
        
        /// <summary>
        /// Fields are restored by Support.DefaultReadObject; the empty document is created again
        /// here, while the schema pool stays null.
        /// </summary>
        private TaxonomySetImpl(System.Runtime.Serialization.SerializationInfo info,
                                   System.Runtime.Serialization.StreamingContext context) {
            Pelvitia.XML.XBRL.Support.Support.DefaultReadObject(info, context, this);
            m_emptyDoc = XMLUtils.newDocument();
        }

/*** The following methods were needed to support 
     Wand serialization. ***/
     
    public CalculationLink createNewCalculationLink() {return createCalculationLink();}

    /// <summary>
    /// Each createNew... method forwards to the create overload with the same arguments, so they
    /// add no checks or state of their own.
    /// </summary>
    public CalculationLink createNewCalculationLinkWithElementDecl(
     ElementDecl elemDecl) {return createCalculationLink(elemDecl);}
     
    public DefinitionLink createNewDefinitionLink() {
        return createDefinitionLink();
    }

    public DefinitionLink createNewDefinitionLinkWithElementDecl(
     ElementDecl elemDecl) {return createDefinitionLink(elemDecl);}

    public PresentationLink createNewPresentationLink() {return createPresentationLink();}

    public PresentationLink createNewPresentationLinkWithElementDecl(
     ElementDecl elemDecl) {return createPresentationLink(elemDecl);}

    public Linkbase createNewLinkbase() {return createLinkbase();}
    
    public Linkbase createNewLinkbaseWithSystemId(String sysId) {return
     createLinkbase(sysId);}

    public XMLSchema createNewXMLSchema() {return createXMLSchema();}

    public XMLSchema createNewXMLSchemaWithSystemId(String sysId, String
     namespace_) {return createXMLSchema(sysId, namespace_);}

    public Part createNewPart() {return createPart();}

    public Part createNewPartWithName(String namespaceURI, String localName, String
     value_) {return createPart(namespaceURI, localName, value_);}

    }
}
