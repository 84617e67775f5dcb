/*
 * Presents an existing element declaration as a read-only view that belongs to a wrapped schema.
 * Plain properties and queries are forwarded to the wrapped declaration, while setters and
 * schema-editing methods throw NotSupportedException. Content type and simple type are wrapped
 * lazily against the same wrapper schema. Link queries and link additions go through LinkbaseUtils
 * with the wrapper itself as the anchor. The element's index in the validator's schema corpus is
 * cached and recomputed when the validator's corpus count changes, and local elements fall back to
 * a lookup through their enclosing global declaration. Relation links that own this declaration
 * are kept in the wrapper, not in the wrapped declaration.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;
    using ElementDecl = Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl;

    /// <summary>
    /// m_wrpSchema, used throughout, is not declared here and so comes from the ParticleWrapper
    /// base, which also receives the enclosing complex content wrapper given to the constructor.
    /// </summary>
    [Serializable]
    public sealed class ElementDeclWrapper : ParticleWrapper, ElementDeclInt
    {
        public string Namespace
        {
            get { return m_orgElemDecl.Namespace; }
        }

        public string Prefix
        {
            get { return m_orgElemDecl.Prefix; }
        }

        /// <summary>
        /// The getter reads the wrapped declaration and the setter always throws; the other
        /// settable properties below follow the same pattern.
        /// </summary>
        public string Name
        {
            get { return m_orgElemDecl.Name; }
            set { throw new NotSupportedException(); }
        }

        public string Id
        {
            get { return m_orgElemDecl.Id; }
            set { throw new NotSupportedException(); }
        }

        public string TypeNamespaceURI
        {
            get { return m_orgElemDecl.TypeNamespaceURI; }
        }

        public string TypeLocalName
        {
            get { return m_orgElemDecl.TypeLocalName; }
        }

        public string SubstitutionGroupNamespaceURI
        {
            get { return m_orgElemDecl.SubstitutionGroupNamespaceURI; }
        }

        public string SubstitutionGroupLocalName
        {
            get { return m_orgElemDecl.SubstitutionGroupLocalName; }
        }

        public bool Abstract
        {
            get { return m_orgElemDecl.Abstract; }
            set { throw new NotSupportedException(); }
        }

        public bool AbstractSpecified
        {
            get { return m_orgElemDecl.AbstractSpecified; }
            set { throw new NotSupportedException(); }
        }

        public bool Nillable
        {
            get { return m_orgElemDecl.Nillable; }
            set { throw new NotSupportedException(); }
        }

        public bool NillableSpecified
        {
            get { return m_orgElemDecl.NillableSpecified; }
            set { throw new NotSupportedException(); }
        }

        public string Block
        {
            get { return m_orgElemDecl.Block; }
            set { throw new NotSupportedException(); }
        }

        public string Default
        {
            get { return m_orgElemDecl.Default; }
            set { throw new NotSupportedException(); }
        }

        public string Final
        {
            get { return m_orgElemDecl.Final; }
            set { throw new NotSupportedException(); }
        }

        public string Fixed
        {
            get { return m_orgElemDecl.Fixed; }
            set { throw new NotSupportedException(); }
        }

        public string Form
        {
            get { return m_orgElemDecl.Form; }
            set { throw new NotSupportedException(); }
        }

        public string BaseURI
        {
            get { return m_orgElemDecl.BaseURI; }
            set { throw new NotSupportedException(); }
        }

        public string PeriodType
        {
            get { return m_orgElemDecl.PeriodType; }
            set { throw new NotSupportedException(); }
        }

        public string Balance
        {
            get { return m_orgElemDecl.Balance; }
            set { throw new NotSupportedException(); }
        }

        public XSDocumentationList Documentations
        {
            get { return m_orgElemDecl.Documentations; }
        }

        public AnnotationList Annotations
        {
            get { return m_orgElemDecl.Annotations; }
        }

        /// <summary>
        /// Builds the wrapper on first use and caches it, so every later call returns the same
        /// wrapper object.
        /// </summary>
        public ContentType ContentType
        {
            get
            {
                // Fast path without the lock: returns the cached wrapper, or null when the wrapped
                // declaration has no content type.
                if (m_wrpContentType != null || m_orgElemDecl.ContentType == null)
                {
                    return m_wrpContentType;
                }

                ContentType orgContentType;
                lock (this)
                {
                    // Checked again under the lock so a second thread that passed the outer test
                    // does not replace the wrapper the first thread created.
                    if (m_wrpContentType == null && m_orgElemDecl.ContentType != null)
                    {
                        orgContentType = m_orgElemDecl.ContentType;

                        // Simple content gets a SimpleContentWrapper and complex content a
                        // ComplexContentWrapper. Any other kind leaves the cache empty, and null
                        // is returned.
                        if (orgContentType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
                        {
                            m_wrpContentType =
                                new SimpleContentWrapper(m_wrpSchema, (SimpleContent) orgContentType);
                        }
                        else if (orgContentType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
                        {
                            m_wrpContentType =
                                new ComplexContentWrapper(m_wrpSchema, (ComplexContent) orgContentType);
                        }
                    }

                    return m_wrpContentType;
                }
            }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Same lazy, lock-guarded caching as ContentType: one SimpleTypeWrapper is built over the
        /// wrapped simple type and bound to the wrapper schema.
        /// </summary>
        public SimpleType SimpleType
        {
            get
            {
                if (m_wrpSimpleType != null || m_orgElemDecl.SimpleType == null)
                {
                    return m_wrpSimpleType;
                }

                SimpleType orgST;
                lock (this)
                {
                    if (m_wrpSimpleType == null && m_orgElemDecl.SimpleType != null)
                    {
                        orgST = m_orgElemDecl.SimpleType;
                        m_wrpSimpleType = new SimpleTypeWrapper(m_wrpSchema, orgST);
                    }

                    return m_wrpSimpleType;
                }
            }
            set { throw new NotSupportedException(); }
        }

        public bool NumericItemDecl
        {
            get { return m_orgElemDecl.NumericItemDecl; }
        }

        public bool MonetaryItemDecl
        {
            get { return m_orgElemDecl.MonetaryItemDecl; }
        }

        public bool SharesItemDecl
        {
            get { return m_orgElemDecl.SharesItemDecl; }
        }

        public bool PureItemDecl
        {
            get { return m_orgElemDecl.PureItemDecl; }
        }

        public bool FractionItemDecl
        {
            get { return m_orgElemDecl.FractionItemDecl; }
        }

        public bool QNameItemDecl
        {
            get { return m_orgElemDecl.QNameItemDecl; }
        }

        public UserAttrList UserAttrs
        {
            get { return m_orgElemDecl.UserAttrs; }
        }

        /// <summary>
        /// The cast requires the wrapped declaration to implement ElementDeclInt; the other members
        /// below that cast this way share the requirement.
        /// </summary>
        public bool hasUserAttrs()
        {
            return ((ElementDeclInt) m_orgElemDecl).hasUserAttrs();
        }

        /// <summary>
        /// Returns the wrapper schema, not the wrapped declaration's own schema, so navigation from
        /// here stays inside the wrapped object graph.
        /// </summary>
        public XMLSchema OwnerXMLSchema
        {
            get { return m_wrpSchema; }
        }

        public AnchorType AnchorType
        {
            get { return m_orgElemDecl.AnchorType; }
        }

        public override ParticleEnumType ParticleType
        {
            get { return m_orgElemDecl.ParticleType; }
        }

        /// <summary>
        /// Refreshes the cached element node first, then returns the validator's user schema
        /// corpus, or null when the wrapper schema has no validator.
        /// </summary>
        public SchemaCorpus SchemaCorpus
        {
            get
            {
                updateSchemaCorpusIfNeeded();

                XBRLValidator validator = Validator;
                return validator != null ? validator.UsrSchemaCorpus : null;
            }
        }

        /// <summary>
        /// Index of this element in the schema corpus, or -1 when there is no validator or no entry
        /// was found; it is refreshed before it is read.
        /// </summary>
        public int ElementNode
        {
            get
            {
                updateSchemaCorpusIfNeeded();
                return m_wrpElementNode;
            }
        }

        public bool Finalized
        {
            get { return ((ElementDeclInt) m_orgElemDecl).Finalized; }
        }

        public XBRLDataProperties DataProperties
        {
            get { return m_wrpSchema.DataProperties; }
        }

        /// <summary>
        /// May be null; updateSchemaCorpusIfNeeded and SchemaCorpus treat null as having no corpus.
        /// </summary>
        public XBRLValidator Validator
        {
            get { return m_wrpSchema.Validator; }
        }

        /// <summary>
        /// The wrapped declaration is kept both here and in the base class.
        /// </summary>
        public ElementDeclWrapper(XMLSchemaWrapper wrpSchema, ComplexContentWrapper wrpConType,
            ElementDecl orgElemDecl)
            : base(wrpSchema, wrpConType, orgElemDecl)
        {
            m_orgElemDecl = orgElemDecl;
            // A zero counter and node -1 mean no lookup has been done yet; the first call to
            // updateSchemaCorpusIfNeeded compares the counter with the validator's corpus count.
            m_corpusCount = 0L;
            m_wrpElementNode = -1;
        }

        /// <summary>
        /// This method and the documentation and annotation methods that follow always throw,
        /// because the declaration cannot be changed through the wrapper.
        /// </summary>
        public void setType(String namespaceURI, String localName)
        {
            throw new NotSupportedException();
        }

        public void setSubstitutionGroup(String namespaceURI, String localName)
        {
            throw new NotSupportedException();
        }

        public void addDocumentation(XSDocumentation documentation)
        {
            throw new NotSupportedException();
        }

        public void insertDocumentation(XSDocumentation documentation, XSDocumentation ref_Renamed)
        {
            throw new NotSupportedException();
        }

        public bool removeDocumentation(XSDocumentation documentation)
        {
            throw new NotSupportedException();
        }

        public void addAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }

        public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
        {
            throw new NotSupportedException();
        }

        public bool removeAnnotation(Annotation annotation)
        {
            throw new NotSupportedException();
        }

        public bool ItemDecl
        {
            get { return m_orgElemDecl.ItemDecl; }
        }

        public bool TupleDecl
        {
            get { return m_orgElemDecl.TupleDecl; }
        }

        public bool PartDecl
        {
            get { return m_orgElemDecl.PartDecl; }
        }

        public bool canSubstituteElement(String namespace_Renamed, String name)
        {
            return m_orgElemDecl.canSubstituteElement(namespace_Renamed, name);
        }

        /// <summary>
        /// Overload that carries the set of declarations already visited, forwarded through the
        /// ElementDeclInt cast.
        /// </summary>
        public bool canSubstituteElement(String namespace_Renamed, String name, HashSetSupport path)
        {
            return ((ElementDeclInt) m_orgElemDecl).canSubstituteElement(namespace_Renamed, name, path);
        }

        public bool canSetAttribute(String namespace_Renamed, String name)
        {
            return m_orgElemDecl.canSetAttribute(namespace_Renamed, name);
        }

        public bool hasDescendantOrSelfTypeOf(String namespace_Renamed, String name)
        {
            return m_orgElemDecl.hasDescendantOrSelfTypeOf(namespace_Renamed, name);
        }

        /// <summary>
        /// Link lookups pass the wrapper, not the wrapped declaration, so LinkbaseUtils resolves
        /// links against the wrapped object graph.
        /// </summary>
        public Link getLink(LinkType linkType)
        {
            return LinkbaseUtils.getLink(this, linkType);
        }

        public LinkModelList getChildRelationLinkModels(LinkType linkType, RelationLinkFilter filter, String role,
            String arcrole)
        {
            return LinkbaseUtils.getChildRelationLinkModels(this, linkType, filter, role, arcrole);
        }

        public LinkModelList getParentRelationLinkModels(LinkType linkType, RelationLinkFilter filter, String role,
            String arcrole)
        {
            return LinkbaseUtils.getParentRelationLinkModels(this, linkType, filter, role, arcrole);
        }

        public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter, String role,
            String arcrole)
        {
            return LinkbaseUtils.getResourceLinkModels(this, linkType, filter, role, arcrole);
        }

        public LinkModelList getResourceLinkModels(LinkType linkType, ResourceLinkFilter filter, String role,
            String arcrole, String resRole, String lang)
        {
            return LinkbaseUtils.getResourceLinkModels(this, linkType, filter, role, arcrole, resRole, lang);
        }

        public Label getStandardLabel(String lang)
        {
            return LinkbaseUtils.getStandardLabel(this, lang);
        }

        public Label getLabel(String resRole, String lang)
        {
            return LinkbaseUtils.getLabel(this, resRole, lang);
        }

        public Label getLabel(String role, String arcrole, String resRole, String lang)
        {
            return LinkbaseUtils.getLabel(this, role, arcrole, resRole, lang);
        }

        /// <summary>
        /// The add and insert methods also pass the wrapper as the anchor, so new relationships and
        /// labels attach to the wrapper.
        /// </summary>
        public RelationLinkModel addChild(LinkType linkType, Anchor childAnchor, XLinkDecl xlDecl, String arcrole)
        {
            return LinkbaseUtils.addChild(this, linkType, childAnchor, xlDecl, arcrole);
        }

        public RelationLinkModel insertChild(LinkType linkType, Anchor childAnchor, Anchor refAnchor,
            XLinkDecl xlDecl, String arcrole)
        {
            return LinkbaseUtils.insertChild(this, linkType, childAnchor, refAnchor, xlDecl, arcrole);
        }

        public ResourceLinkModel addResource(LinkType linkType, Resource resource, XLinkDecl xlDecl, String arcrole,
            String destResRole)
        {
            return LinkbaseUtils.addResource(this, linkType, resource, xlDecl, arcrole, destResRole);
        }

        public ResourceLinkModel addLabel(String labelValue, String lang, XLinkDecl xlDecl, String destResRole)
        {
            return LinkbaseUtils.addLabel(this, labelValue, lang, xlDecl, destResRole);
        }

        /// <summary>
        /// Occurrence bounds override ParticleWrapper and read the wrapped declaration; their
        /// setters throw.
        /// </summary>
        public override int MinOccurs
        {
            get { return m_orgElemDecl.MinOccurs; }
            set { throw new NotSupportedException(); }
        }

        public override bool MinOccursSpecified
        {
            get { return m_orgElemDecl.MinOccursSpecified; }
            set { throw new NotSupportedException(); }
        }

        public override int MaxOccurs
        {
            get { return m_orgElemDecl.MaxOccurs; }
            set { throw new NotSupportedException(); }
        }

        public override bool MaxOccursSpecified
        {
            get { return m_orgElemDecl.MaxOccursSpecified; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Recomputes m_wrpElementNode only when the validator's CorpusCount differs from the count
        /// recorded at the last successful resolution. Example: with the counter at 0 and
        /// CorpusCount at 3, the node is looked up. If it is found, or the taxonomy set has
        /// finished loading, the counter becomes 3 and later calls return at once until CorpusCount
        /// changes again.
        /// </summary>
        public void updateSchemaCorpusIfNeeded()
        {
            XBRLValidator validator = Validator;
            if (validator != null)
            {
                // Locks the shared validator rather than this wrapper, so resolution is serialised
                // with other declarations that use the same validator.
                lock (validator)
                {
                    if (m_corpusCount != validator.CorpusCount)
                    {
                        String localName = Name;
                        SchemaCorpus schemaCorpus = validator.UsrSchemaCorpus;
                        int nsNode = ((XMLSchemaInt) OwnerXMLSchema).NamespaceNode;
                        // First tries the global lookup by namespace node and interned local name.
                        // It stays -1 when the schema has no namespace node or the name is null.
                        m_wrpElementNode = nsNode != -1 && null != localName
                            ? schemaCorpus.getElemOfNamespace(nsNode, String.Intern(localName))
                            : -1;

                        // The casts require the owner schema to implement XMLSchemaInt and its
                        // taxonomy set to be a TaxonomySetImpl.
                        bool isLoading = ((TaxonomySetImpl) OwnerXMLSchema.OwnerTaxonomySet).isLoading();
                        // Only after loading has finished is a miss retried as a local element,
                        // found through the enclosing global declaration.
                        if (m_wrpElementNode == -1
                            && !isLoading)
                        {
                            m_wrpElementNode = LocalElementNode;
                        }

                        // During loading a miss leaves the counter unchanged, so the next call
                        // tries again. Once loading is over, even a result of -1 is recorded as
                        // final for this corpus count.
                        if (m_wrpElementNode != -1
                            || !isLoading)
                        {
                            m_corpusCount = validator.CorpusCount;
                        }
                    }
                }
            }
            else
            {
                // Without a validator there is no corpus, so the node is reset and the counter is
                // left as it was.
                m_wrpElementNode = -1;
            }
        }

        /// <summary>
        /// Resolves a local element through its parent: if the parent has a corpus node, the
        /// validator looks up the child by namespace and name under it; otherwise the result is -1.
        /// </summary>
        private int LocalElementNode
        {
            get
            {
                ElementDecl parent = ParentElementDecl;
                if (parent != null)
                {
                    // Reading the parent's ElementNode runs the parent's own refresh when the
                    // parent is an ElementDeclWrapper, so the lookup climbs through its ancestors.
                    int parentNode = ((ElementDeclInt) parent).ElementNode;
                    if (parentNode != -1)
                    {
                        // Validator is used without a null check; this property is reached only
                        // from updateSchemaCorpusIfNeeded after a non-null validator was found.
                        XBRLValidator val = Validator;
                        return val.getElemOfElem(parentNode, Namespace, Name);
                    }
                }

                return -1;
            }
        }

        /// <summary>
        /// Finds the global declaration whose content model directly holds this declaration. A
        /// global declaration, or one found in no content model, gives null.
        /// </summary>
        private ElementDecl ParentElementDecl
        {
            get
            {
                XMLSchema xs = OwnerXMLSchema;

                // Declarations listed at schema level are global and have no parent.
                if (!xs.ElementDecls.contains(this))
                {
                    // One visited set serves the whole scan, so a model group shared by several
                    // global declarations is searched only once.
                    SetSupport path = new HashSetSupport();
                    ElementDeclList elemDecls = xs.ElementDecls;

                    for (int i = 0, il = elemDecls.size(); i < il; i++)
                    {
                        ElementDecl curElemDecl = elemDecls.get(i);
                        // Only complex content with a model group can hold child declarations;
                        // simple content and missing content types are skipped.
                        ContentType ct = XMLSchemaUtils.getContentType(curElemDecl);

                        if (ct != null && ct.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
                        {
                            ModelGroup mg = ((ComplexContent) ct).ModelGroup;
                            if (mg != null)
                            {
                                ElementDecl decl = getParentElementDecl(curElemDecl, mg, path);
                                if (decl != null)
                                {
                                    return decl;
                                }
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Depth-first search through nested model groups. It returns the top-level declaration
        /// being scanned when this wrapper appears as an element particle anywhere inside it.
        /// Element particles are only compared and never descended into. Example: global A with a
        /// sequence holding a choice that holds this declaration returns A.
        /// </summary>
        private ElementDecl getParentElementDecl(ElementDecl curElemDecl, ModelGroup modelGroup, SetSupport procSet)
        {
            // Stops on an already visited model group and on this declaration itself, which guards
            // against cycles in recursive content models.
            if (procSet.Contains(modelGroup) || (object) curElemDecl == this)
            {
                return null;
            }

            procSet.Add(modelGroup);
            ParticleList particleList = modelGroup.ParticlesEx;

            for (int i = 0, il = particleList.size(); i < il; i++)
            {
                Particle curParticle = particleList.get(i);

                // Compared by reference, so only this exact wrapper object matches, not another
                // declaration with the same name.
                if (curParticle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL)
                {
                    if ((object) curParticle == this)
                    {
                        return curElemDecl;
                    }
                }
                else if (curParticle is ModelGroup)
                {
                    // Nested groups are searched with the same visited set, and the first match
                    // found ends the whole search.
                    ElementDecl decl = getParentElementDecl(curElemDecl, (ModelGroup) curParticle, procSet);
                    if (decl != null)
                    {
                        return decl;
                    }
                }
            }

            return null;
        }

        public String validate(String str, NamespacePrefixMap nsPrefixMap)
        {
            return ((ElementDeclInt) m_orgElemDecl).validate(str, nsPrefixMap);
        }

        /// <summary>
        /// This check and the tuple and part checks below forward the visited set so recursion
        /// through substitution groups can stop.
        /// </summary>
        public bool isItemDecl(HashSetSupport path)
        {
            return ((ElementDeclInt) m_orgElemDecl).isItemDecl(path);
        }

        public bool isTupleDecl(HashSetSupport path)
        {
            return ((ElementDeclInt) m_orgElemDecl).isTupleDecl(path);
        }

        public bool isPartDecl(HashSetSupport path)
        {
            return ((ElementDeclInt) m_orgElemDecl).isPartDecl(path);
        }

        /// <summary>
        /// Returns the wrapper's own list once a link has been added, and the shared empty list
        /// before that; links of the wrapped declaration are not included.
        /// </summary>
        public LinkList OwnerRelationLinks
        {
            get
            {
                LinkList orgLinkList = EMPTY_LINK_LIST;

                lock (this)
                {
                    if (m_wrpRelLinkList == null)
                    {
                        return orgLinkList;
                    }

                    return m_wrpRelLinkList;
                }
            }
        }

        public void addOwnerRelationLink(RelationLink relLink)
        {
            lock (this)
            {
                if (m_wrpRelLinkList == null)
                {
                    // The list is created on first add, sized from the wrapped declaration's
                    // relation link count, and starts empty.
                    m_wrpRelLinkList = new LinkListImpl(((ElementDeclInt) m_orgElemDecl).OwnerRelationLinks.size());
                }

                m_wrpRelLinkList.add(relLink);
            }
        }

        /// <summary>
        /// Returns false when no link was ever added through this wrapper.
        /// </summary>
        public bool removeOwnerRelationLink(RelationLink relLink)
        {
            lock (this)
            {
                if (m_wrpRelLinkList == null)
                {
                    return false;
                }

                return m_wrpRelLinkList.remove(relLink);
            }
        }

        public override String ToString()
        {
            return m_orgElemDecl.ToString();
        }

        // member variables
        private static readonly LinkList EMPTY_LINK_LIST = new EmptyLinkListImpl();

        private ElementDecl m_orgElemDecl;
        /// <summary>
        /// Validator CorpusCount at the last resolution that counted as final; compared in
        /// updateSchemaCorpusIfNeeded.
        /// </summary>
        private long m_corpusCount;
        /// <summary>
        /// Cached corpus node of this element; -1 means unresolved or absent.
        /// </summary>
        private int m_wrpElementNode;
        private ContentType m_wrpContentType;
        private SimpleType m_wrpSimpleType;
        /// <summary>
        /// Created lazily under the lock by addOwnerRelationLink; null until then.
        /// </summary>
        private LinkListImpl m_wrpRelLinkList;
    }
}
