using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Impl.Mes;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
using Pelvitia.XML.XBRL.XWand.User;
using Pelvitia.XML.XBRL.XWand.Util;
using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
    /// <summary>
    /// Implementation of the XBRL XMLSchema taxonomy construct interface that provides
    /// overall management of XBRL XSD files.  
    /// </summary>
    [Serializable]
    public sealed class XMLSchemaImpl : XBRLDocumentImpl, XMLSchemaInt
    {
        /// <summary>
        /// Shared resolver used only to build the text for the empty target namespace error raised
        /// by the TargetNamespace setter.
        /// </summary>
        private static readonly MessageResolver m_mesResolver = new CommonMessages();

        /// <summary>
        /// Base (imported) schemas in document order. insertBaseSchema and removeBaseSchema keep
        /// this list and the child's ParentSchemas list in step.
        /// </summary>
        private XBRLDocumentListImpl     m_schemaList;
        /// <summary>
        /// Included schemas in document order. A schema may appear in the included list of at most
        /// one schema, as insertIncludedSchema enforces.
        /// </summary>
        private XBRLDocumentListImpl     m_incSchemaList;
        /// <summary>
        /// The schema's own targetNamespace. Null means the attribute is absent, in which case
        /// getTargetNamespaceOfIncludingSchema borrows the namespace of the including schema.
        /// </summary>
        private string                   m_targetNamespace;

        private ElementDeclListImpl      m_elemDeclList;
        private ArcroleTypeListImpl      m_arcroleTypeList;
        private RoleTypeListImpl         m_roleTypeList; 

        /// <summary>
        /// Name and id indexes for element declarations. Besides this schema's own declarations,
        /// they also hold those pushed up from included schemas by addElementDeclName,
        /// addElementDeclId and registIncludedElements. They can therefore map to declarations
        /// whose OwnerXMLSchema is another schema, while m_elemDeclList holds only this schema's
        /// own.
        /// </summary>
        private Hashtable m_elemDeclMapForName = null;
        private Hashtable m_elemDeclMapForId   = null;
        /// <summary>
        /// Name and id indexes for attribute declarations, filled the same way as the element
        /// indexes, including entries pushed up from included schemas.
        /// </summary>
        private Hashtable m_attrDeclMapForName = null;
        private Hashtable m_attrDeclMapForId   = null;
        /// <summary>
        /// Role URI and arcrole URI indexes for this schema's own role and arcrole types only. They
        /// are maintained by updateRoleTypeMap and updateArcroleTypeMap from the insert and remove
        /// methods.
        /// </summary>
        private IDictionary m_roleTypeMapForName = null;
        private IDictionary m_arcroleTypeMapForName = null;

        /// <summary>
        /// User-visible attribute list of the schema element. The form, block, final and version
        /// setters mirror their values here through setAttributeIfNeeded.
        /// </summary>
        private UserAttrList m_attrs;  

        /// <summary>
        /// Validator CorpusCount value that m_namespaceNode was last computed against.
        /// updateSchemaCorpusIfNeeded recomputes the node whenever the validator's count differs
        /// from this.
        /// </summary>
        private long m_corpusCount;
        /// <summary>
        /// Cached namespace node in the validator's schema corpus for the effective target
        /// namespace, or -1 when there is no validator or no effective namespace. Read it only
        /// through NamespaceNode, which refreshes it first.
        /// </summary>
        private int  m_namespaceNode;

        /// <summary>
        /// Lists of this schema's own top-level attribute, attribute group, simple type,
        /// complex/simple content type and model group declarations. Apart from attributes, these
        /// have no index and are searched linearly by name.
        /// </summary>
        private AttrDeclListImpl      m_attrDeclList;
        private AttrGroupDeclListImpl m_attrGroupDeclList; 
        private SimpleTypeListImpl    m_simpleTypeList;
        private ContentTypeListImpl   m_conTypeList; 
        private GroupDeclListImpl     m_groupList;

        /// <summary>
        /// Every schema that imports or includes this one, filled by the parent's insert methods
        /// through addParentSchema. IncludingSchemas filters it down to the includers.
        /// </summary>
        private XBRLDocumentListImpl m_parentSchemaList;
        /// <summary>
        /// This schema first, then each schema reachable through included and base schemas, without
        /// duplicates. The constructor seeds it with this schema, and
        /// updateDescendantAndSelfSchemaList rebuilds it.
        /// </summary>
        private XBRLDocumentListImpl m_desAndSelfSchemaList; 
        /// <summary>
        /// Dirty flag read through isModified and written only through setModified, which ignores
        /// changes while the taxonomy set is loading.
        /// </summary>
        private bool m_modified;

        /// <summary>
        /// Form default values, which start as unqualified. The Specified flags record whether a
        /// setter ran, and the setters raise them even when a null value was replaced by the
        /// default.
        /// </summary>
        private string m_attrFormDef;
        private bool m_isAttrFormDefSpecified;
        private string m_elemFormDef; 
        private bool m_isElemFormDefSpecified;
        /// <summary>
        /// Raw blockDefault and finalDefault values. Null means the attribute is absent.
        /// </summary>
        private string m_block;         
        private string m_fin;
        /// <summary>
        /// Version token. When normalization is enabled it is interned.
        /// </summary>
        private string m_version;

        /// <summary>
        /// Assigning the target namespace runs several steps in order. It validates and possibly
        /// normalizes the value, rejects an empty string, and refuses a namespace held by an
        /// unrelated registered schema. It then checks agreement with the including schemas, marks
        /// the schema modified, stores the value, and finally propagates the rename.
        /// </summary>
        public string TargetNamespace
        {
            get
            {
                return m_targetNamespace;
            }
            set
            {
                // Without a validator, neither the anyURI check nor the empty-string rejection
                // runs, so an empty namespace is accepted in that case.
                if (m_validator != null)
                {
                    String normalized = m_validator.validate(value,
                          XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                    // The normalized form replaces the caller's value only when normalization is
                    // enabled. Otherwise the original string is stored, although it has still been
                    // validated.
                    if (normalized != null && m_xdProps.NormalizeValueEnabled)
                    {
                        value = normalized;
                    }
                    // The empty check runs after any normalization, so it tests the value that
                    // would actually be stored.
                    if (value != null && value.Length == 0)
                    {
                        throw new XBRLDataException(ErrorCode.ERROR_NULL_OR_EMPTY_TARGET_NAMESPACE,
                            new string[] { m_mesResolver.getMessage(Message.MESSAGE_EMPTY_STRING) });
                    }
                }

                // The uniqueness check applies only once this schema is part of the taxonomy set's
                // AllSchemas. A detached schema can take any namespace until it is registered.
                if (value != null && Registered)
                {
                    XMLSchema tgtXMLSchema = OwnerTaxonomySet.getXMLSchema(value);
                    // Two schemas may share a namespace only if one includes the other. For
                    // example, if unrelated schemas A and B exist and B is renamed to A's
                    // namespace, this throws. If A includes B, the rename is allowed.
                    if (tgtXMLSchema != null && tgtXMLSchema != this
                        && !tgtXMLSchema.isIncludedSchema(this) && !isIncludedSchema(tgtXMLSchema))
                    {
                        throw new XBRLDataException(ErrorCode.ERROR_SAME_TGTNS_AND_NOT_RELATION,
                            new string[] { value }, new object[] { tgtXMLSchema });
                    }
                }

                // Throws when an including schema's effective namespace differs from the new
                // value. A null value always passes.
                checkTargetNamespace(value);

                String oldURI = m_targetNamespace;
                // Compared before storing, so setModified and changeNamespace run only for a real
                // change. Assigning the current value again leaves the flags and the DOM
                // untouched.
                bool modified = !XBRLUtils.equals(oldURI, value);
                if (modified)
                {
                    setModified(true);
                }

                // The new value is stored before changeNamespace runs. This matters because
                // changeNamespace sets the same value on included schemas, and their setters call
                // checkTargetNamespace, which reads this schema's effective namespace and would
                // otherwise still see the old one.
                m_targetNamespace = value;

                if (modified)
                {
                    changeNamespace(oldURI, value);
                }
            }
        }

        /// <summary>
        /// True when the owning taxonomy set lists this schema in AllSchemas. Many cross-schema
        /// checks and registrations are gated on it.
        /// </summary>
        private bool Registered
        {
            get
            {
                return OwnerTaxonomySet.AllSchemas.
                       contains(this);
            }
        }

        /// <summary>
        /// The setter turns null into unqualified and throws for any value that isFormAttr rejects.
        /// Each successful assignment marks the attribute as specified and mirrors it into the user
        /// attribute list.
        /// </summary>
        public String AttributeFormDefault
        {
            get
            {
                return m_attrFormDef;
            }
            set
            {
                // Null is replaced by the default rather than clearing the attribute, so the
                // stored value is never null after a set.
                if (value == null)
                {
                    value = XMLSchema_Fields.FORM_UNQUALIFIED;
                }
                else
                {
                    if (!XBRLStringManager.isFormAttr(value))
                    {
                        throw new XBRLIllegalArgumentException(ErrorCode.ERROR_NOT_SPECIFIED,
                           new string[] { value });
                    }
                }

                // Only a real value change marks the schema modified. The specified flag is raised
                // in every case.
                if (!XBRLUtils.equals(m_attrFormDef, value))
                {
                    setModified(true);
                }

                m_attrFormDef = value;
                m_isAttrFormDefSpecified = true;

                // Written under the empty namespace with the local name from XBRLWords_Fields.
                // setAttributeIfNeeded skips the write if the attribute already holds this value.
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ATTR_FORM_DEF, value);
            }
        }

        /// <summary>
        /// Can be cleared independently of the value, for example to stop the attribute being
        /// treated as explicitly given while keeping the stored value.
        /// </summary>
        public bool AttributeFormDefaultSpecified
        {
            get
            {
                return m_isAttrFormDefSpecified;
            }
            set
            {
                m_isAttrFormDefSpecified = value;
            }
        }

        /// <summary>
        /// Works like AttributeFormDefault: null becomes unqualified, values rejected by isFormAttr
        /// throw, and the result is mirrored into the user attributes.
        /// </summary>
        public String ElementFormDefault
        {
            get
            {
                return m_elemFormDef;
            }
            set
            {
                if (value == null)
                {
                    value = XMLSchema_Fields.FORM_UNQUALIFIED;
                }
                else
                {
                    if (!XBRLStringManager.isFormAttr(value))
                    {
                        throw new XBRLIllegalArgumentException(ErrorCode.ERROR_NOT_SPECIFIED,
                           new string[] { value });
                    }
                }

                if (!XBRLUtils.equals(m_elemFormDef, value))
                {
                    setModified(true);
                }

                m_elemFormDef = value;
                // Setting the property always marks it specified, even when the value equals the
                // constructor default.
                m_isElemFormDefSpecified = true;

                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_ELEM_FORM_DEF, value);
            }
        }

        public bool ElementFormDefaultSpecified
        {
            get
            {
                return m_isElemFormDefSpecified;
            }
            set
            {
                m_isElemFormDefSpecified = value;
            }
        }

        /// <summary>
        /// Null clears the value and, through setAttributeIfNeeded, an existing attribute. A
        /// non-null value is checked with isBlockAttr only when a validator is present.
        /// </summary>
        public String BlockDefault
        {
            get
            {
                return m_block;
            }
            set
            {
                if (m_validator != null)
                {
                    // Without a validator any string is stored unchecked.
                    if (value != null && !XBRLStringManager.isBlockAttr(value))
                    {
                        throw new XBRLIllegalArgumentException(ErrorCode.ERROR_INVALID_ATTRIBUTE_VALUE,
                           new string[] { value });
                    }
                }

                if (!XBRLUtils.equals(m_block, value))
                {
                    setModified(true);
                }

                m_block = value;
                // When the value is null and no attribute exists yet, setAttributeIfNeeded adds
                // nothing.
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_BLOCK_DEF, value);
            }
        }

        /// <summary>
        /// Same pattern as BlockDefault, checked with isFinalAttr and reported with its own error
        /// code.
        /// </summary>
        public String FinalDefault
        {
            get
            {
                return m_fin;
            }
            set
            {
                // The value is checked only when a validator exists. Null is always accepted and
                // clears the attribute.
                if (m_validator != null)
                {
                    if (value != null && !XBRLStringManager.isFinalAttr(value))
                    {
                        throw new XBRLIllegalArgumentException(ErrorCode.ERROR_INVALID_FINAL_ATTRIBUTE_VALUE,
                           new string[] { value });
                    }
                }

                if (!XBRLUtils.equals(m_fin, value))
                {
                    setModified(true);
                }

                m_fin = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_FINAL_DEF, value);
            }
        }

        /// <summary>
        /// The value is validated as an XML Schema token when a validator exists. The normalized
        /// form is used only if normalization is enabled.
        /// </summary>
        public String Version
        {
            get
            {
                return m_version;
            }
            set
            {
                if (m_validator != null)
                {
                    String normalized = m_validator.validate(value,
                         XBRLValidator.XML_SCHEMA_NS_URI, "token");
                    if (normalized != null && m_xdProps.NormalizeValueEnabled)
                    {
                        // Interned so that equal version strings share one instance.
                        value = String.Intern(normalized);
                    }
                }

                // Unlike the form, block and final setters, this one never calls setModified.
                m_version = value;
                setAttributeIfNeeded(XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_VERSION, value);
            }
        }

        public ElementDeclList ElementDecls
        {
            get
            {
                return m_elemDeclList;
            }
        }

        public XBRLDocumentList BaseSchemas
        {
            get
            {
                return m_schemaList;
            }
        }

        /// <summary>
        /// Returns the namespaces that this schema's declarations refer to but that are not already
        /// covered. Covered means the XML Schema namespace, the effective target namespace, or a
        /// namespace of a merged base schema. Each namespace appears once, in the order first met
        /// during the walk.
        /// </summary>
        public String[] RequiredBaseSchemas
        {
            get
            {
                ArrayList nsList = new ArrayList();
                SetSupport okNsSet = new HashSetSupport();
                // The list records the order in which namespaces are found, and the set holds both
                // the covered namespaces and those already reported, so that none is listed twice.
                embedRequiredSchemas(this, nsList, okNsSet);
                string[] result = new string[nsList.Count];
                nsList.CopyTo(result);
                return result;
            }
        }

        public XBRLDocumentList IncludedSchemas
        {
            get
            {
                return m_incSchemaList;
            }
        }

        public RoleTypeList RoleTypes
        {
            get
            {
                return m_roleTypeList;
            }
        }

        public ArcroleTypeList ArcroleTypes
        {
            get
            {
                return m_arcroleTypeList;
            }
        }

        /// <summary>
        /// Builds a fresh list of the names of the simple types each time it is read. Anonymous
        /// types with a null name are skipped, and later changes to SimpleTypes do not affect an
        /// enumerator that was already returned.
        /// </summary>
        public IEnumerator SimpleTypeNames
        {
            get
            {
                ArrayList typeNames = ArrayList.Synchronized(new ArrayList(10));
                SimpleTypeList simpleTypes = SimpleTypes;
                for (int n = 0, s = simpleTypes.size(); n < s; n++)
                {
                    SimpleType type = simpleTypes.get(n);
                    string name = type.Name;
                    if (name != null)
                    {
                        typeNames.Add(name);
                    }
                }
                // Enumerates a private copy of the names, not the live type list.
                return typeNames.GetEnumerator();
            }
        }

        /// <summary>
        /// Same snapshot approach as SimpleTypeNames, applied to the content types.
        /// </summary>
        public IEnumerator ComplexTypeNames
        {
            get
            {
                ArrayList typeNames = ArrayList.Synchronized(new ArrayList(10));
                ContentTypeList conTypes = ContentTypes;
                for (int n = 0, s = conTypes.size(); n < s; n++)
                {
                    ContentType type = conTypes.get(n);
                    string name = type.Name;
                    if (name != null)
                    {
                        typeNames.Add(name);
                    }
                }
                return typeNames.GetEnumerator();
            }
        }

        public AttrDeclList AttrDecls
        {
            get
            {
                return m_attrDeclList;
            }
        }

        public AttrGroupDeclList AttrGroupDecls
        {
            get
            {
                return m_attrGroupDeclList;
            }
        }

        public SimpleTypeList SimpleTypes
        {
            get
            {
                return m_simpleTypeList;
            }
        }

        public ContentTypeList ContentTypes
        {
            get
            {
                return m_conTypeList;
            }
        }

        public GroupDeclList GroupDecls
        {
            get
            {
                return m_groupList;
            }
        }

        public override XBRLDocumentType DocumentType
        {
            get
            {
                return XBRLDocumentType.DOCUMENT_TYPE_XML_SCHEMA;
            }
        }

        public UserAttrList UserAttrs
        {
            get
            {
                return m_attrs;
            }
        }

        /// <summary>
        /// Refreshes the cached namespace node before returning the validator's user schema corpus.
        /// It returns null when there is no validator.
        /// </summary>
        public SchemaCorpus SchemaCorpus
        {
            get
            {
                updateSchemaCorpusIfNeeded();
                return m_validator != null ? m_validator.UsrSchemaCorpus : null;
            }
        }

        /// <summary>
        /// Refreshed lazily from the validator, and -1 when the namespace is not resolvable or
        /// there is no validator.
        /// </summary>
        public int NamespaceNode
        {
            get
            {
                updateSchemaCorpusIfNeeded();
                return m_namespaceNode;
            }
        }

        /// <summary>
        /// Includes both importers and includers. Use IncludingSchemas when only include
        /// relationships matter.
        /// </summary>
        public XBRLDocumentList ParentSchemas
        {
            get
            {
                return m_parentSchemaList;
            }
        }

        /// <summary>
        /// The parent schemas whose IncludedSchemas list contains this schema. It returns null, not
        /// an empty list, when there are none, so every caller checks for null before looping.
        /// </summary>
        private XBRLDocumentList IncludingSchemas
        {
            get
            {
                XBRLDocumentListImpl incSchemas = null;
                XBRLDocumentList parentSchemas = ParentSchemas;
                for (int i = 0, s = parentSchemas.size(); i < s; i++)
                {
                    XMLSchema schema = (XMLSchema)parentSchemas.get(i);
                    // A parent can reach this schema by import or by include. Only the parents
                    // that include it count here.
                    if (schema.IncludedSchemas.contains(this))
                    {
                        if (incSchemas == null)
                        {
                            incSchemas = new XBRLDocumentListImpl();
                        }
                        incSchemas.add(schema);
                    }
                }
                return incSchemas;
            }
        }

        /// <summary>
        /// Maintained by updateDescendantAndSelfSchemaList. The first entry is always this schema.
        /// </summary>
        public XBRLDocumentList DescendantAndSelfSchemas
        {
            get
            {
                return m_desAndSelfSchemaList;
            }
        }

        /// <summary>
        /// Delegates to the taxonomy set. While it reports true, setModified is a no-op and the
        /// insert methods skip their move-in-place handling.
        /// </summary>
        public override bool isLoading()
        {
            return ((TaxonomySetImpl)TaxonomySet).isLoading();
        }

        /// <summary>
        /// Creates empty lists and indexes, seeds the descendant list with this schema, and sets
        /// both form defaults to unqualified. When embedDefaultNs is true, it also pre-binds the
        /// XML Schema, XBRL instance, linkbase and XLink namespaces to prefixes.
        /// </summary>
        public XMLSchemaImpl(TaxonomySet taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps, bool embedDefaultNs)
            : base(taxonomySet, validator, xdProps)
        {
            m_schemaList = new XBRLDocumentListImpl();
            m_incSchemaList = new XBRLDocumentListImpl();

            m_elemDeclList = new ElementDeclListImpl();
            m_arcroleTypeList = new ArcroleTypeListImpl();
            m_roleTypeList = new RoleTypeListImpl();

            m_elemDeclMapForName = new Hashtable();
            m_elemDeclMapForId = new Hashtable();
            m_attrDeclMapForName = new Hashtable();
            m_attrDeclMapForId = new Hashtable();
            m_roleTypeMapForName = new Hashtable();
            m_arcroleTypeMapForName = new Hashtable();

            m_attrs = new XMLSchemaAttrListImpl(this, validator, xdProps);
            m_corpusCount = 0;
            m_namespaceNode = -1;

            m_attrDeclList = new AttrDeclListImpl();
            m_attrGroupDeclList = new AttrGroupDeclListImpl();
            m_simpleTypeList = new SimpleTypeListImpl();
            m_conTypeList = new ContentTypeListImpl();
            m_groupList = new GroupDeclListImpl();

            m_parentSchemaList = new XBRLDocumentListImpl();
            m_desAndSelfSchemaList = new XBRLDocumentListImpl();
            // Keeps the rule that DescendantAndSelfSchemas starts with this schema, even before
            // any rebuild.
            m_desAndSelfSchemaList.add(this);

            // The stored defaults start as unqualified, but the Specified flags stay false until a
            // setter runs.
            m_attrFormDef = XMLSchema_Fields.FORM_UNQUALIFIED;
            m_elemFormDef = XMLSchema_Fields.FORM_UNQUALIFIED;

            m_modified = false;

            // The XML Schema namespace is bound to the empty prefix, which makes it the default
            // namespace. The other three use the prefixes named in XBRLWords_Fields.
            if (embedDefaultNs)
            {
                putNamespacePrefix(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_EMPTY);
                putNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI, XBRLWords_Fields.W_XBRLI);
                putNamespacePrefix(XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI, XBRLWords_Fields.W_XBRLL);
                putNamespacePrefix(XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_XLINK);
            }
        }

        /// <summary>
        /// Returns the namespace this schema's declarations effectively live in. That is its own
        /// target namespace if set; otherwise it is inherited from the first including schema,
        /// recursively. Example: A has namespace X and includes B, which has none, and B includes
        /// C, which has none. Asking C follows C to B to A and yields X.
        /// </summary>
        public String getTargetNamespaceOfIncludingSchema()
        {
            String ns = TargetNamespace;
            if (ns != null)
            {
                return ns;
            }
            // A fresh path list is started for each top-level query, so cycle detection covers
            // only this one walk.
            return getTargetNamespaceOfIncludingSchema_int(new ArrayList());
        }

        /// <summary>
        /// The path-tracking form of the namespace lookup. The path lists the schemas visited so
        /// far. Meeting one of them again ends that branch with null instead of recursing forever
        /// around an include cycle.
        /// </summary>
        public String getTargetNamespaceOfIncludingSchema_int(ArrayList path)
        {
            String ns = TargetNamespace;
            if (ns != null)
            {
                return ns;
            }
            // Cycle guard. An include loop in which no schema has its own namespace yields null.
            if (path.Contains(this))
            {
                return null;
            }
            path.Add(this);
            try
            {
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null && parentSchemas.size() > 0)
                {
                    // Only the first including schema is consulted. A schema can have at most one
                    // includer, because insertIncludedSchema rejects multiple inclusion.
                    XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(0);
                    ns = parentSchema.getTargetNamespaceOfIncludingSchema_int(path);
                }
                return ns;
            }
            finally
            {
                // Pops this schema off the path on every exit, including exceptions, so the path
                // always reflects the current chain of calls.
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Carries a namespace rename into the validator's corpus, optionally across the whole
        /// taxonomy set, into this schema's DOM, into included schemas that declare their own
        /// namespace, and finally into the taxonomy set's namespace index.
        /// </summary>
        private void changeNamespace(String fromNsURI, String toNsURI)
        {
            SchemaCorpus corpus = (m_validator != null ? m_validator.UsrSchemaCorpus : null);
            // The corpus rename is done only when both the old and the new namespace are
            // non-empty. Adding or removing a namespace leaves the corpus alone.
            if (corpus != null && (fromNsURI != null) && fromNsURI.Length > 0
                    && (toNsURI != null) && toNsURI.Length > 0)
            {
                corpus.replaceNamespaceName(fromNsURI, toNsURI);
            }

            // _CSHARPONLY_BEGIN
            if (m_xdProps.AutoNSCorrectionEnabled && isModified())
            {
                // Runs only when automatic namespace correction is enabled and the schema,
                // together with its taxonomy set, reports as modified.
                NSChanger.changeNamespaceURIsOfTaxonomySet(OwnerTaxonomySet, fromNsURI, toNsURI);
            }
            // _CSHARPONLY_END

            XmlDocument doc = Document;
            if (doc != null)
            {
                // Null URIs are passed through Utils.getNonNullString before the DOM rewrite, so
                // the node walker never receives null.
                fromNsURI = Utils.getNonNullString(fromNsURI);
                toNsURI   = Utils.getNonNullString(toNsURI);
                XmlElement docElem = doc.DocumentElement;
                // Rewrites namespace URIs from the root element down.
                NSChanger.changeNamespaceURIsOfNode(docElem, fromNsURI, toNsURI);
            }

            // Included schemas with their own non-null namespace are set to the new namespace so
            // that they stay consistent with this one. Included schemas with no namespace keep
            // null and pick up the new value through getTargetNamespaceOfIncludingSchema.
            XBRLDocumentList incSchemas = IncludedSchemas;
            for (int i = 0, s = incSchemas.size(); i < s; i++)
            {
                XMLSchema impSchema = (XMLSchema)incSchemas.get(i);
                String impNs = impSchema.TargetNamespace;
                // Each child rename goes through the child's TargetNamespace setter, which repeats
                // the same checks and recursion for that child's own includes.
                if (impNs != null && !impNs.Equals(toNsURI))
                {
                    impSchema.TargetNamespace = toNsURI;
                }
            }

            ((TaxonomySetImpl)OwnerTaxonomySet).changeTargetNamespace(this, fromNsURI, toNsURI);
        }

        /// <summary>
        /// Ensures that a new namespace matches what every including schema resolves to. Example:
        /// if the includer resolves to X, setting X passes and setting Y throws. Null always
        /// passes, because a schema with no namespace adopts its includer's.
        /// </summary>
        private void checkTargetNamespace(String namespace_Renamed)
        {
            if ((namespace_Renamed == null))
            {
                return;
            }
            // Null when no schema includes this one, in which case there is nothing to check.
            XBRLDocumentList parentSchemas = IncludingSchemas;
            if (parentSchemas != null)
            {
                for (int n = 0, s = parentSchemas.size(); n < s; n++)
                {
                    XMLSchema parentSchema = (XMLSchema)parentSchemas.get(n);
                    // An includer that itself resolves to null places no constraint on the value.
                    if (parentSchema.getTargetNamespaceOfIncludingSchema() != null
                        && !parentSchema.getTargetNamespaceOfIncludingSchema().Equals(namespace_Renamed))
                    {
                        //ERROR!! Target Namespace conflict
                        throw new XBRLDataException(ErrorCode.ERROR_TGTNS_CONFLICT_WITH_INCLUDING_SCHEMA,
                           new String[] { namespace_Renamed, parentSchema.getTargetNamespaceOfIncludingSchema() },
                           new Object[] { parentSchema, this }, null, SystemId);
                    }
                }
            }
        }

        /// <summary>
        /// The mirror of checkTargetNamespace, used when adding an include. It compares the child's
        /// own namespace with this schema's effective namespace before the link is made.
        /// </summary>
        private void checkTargetNamespaceForIncludedSchema(XMLSchema schema)
        {
            if (schema.TargetNamespace == null) //i.e. LCE without namespace --> Child: NSE etc
            {
                return;
            }

            // Raised when both sides resolve to a namespace and the two differ.
            if ((getTargetNamespaceOfIncludingSchema() != null)
                && !getTargetNamespaceOfIncludingSchema().Equals(schema.TargetNamespace))  //i.e. NSE --> Child: LCE with namespace
            {
                //ERROR!! Target Namespace conflict
                throw new XBRLDataException(ErrorCode.ERROR_TGTNS_CONFLICT_WITH_INCLUDING_SCHEMA,
                   new String[] { schema.TargetNamespace, getTargetNamespaceOfIncludingSchema() },
                   new Object[] { this, schema }, null, schema.SystemId);
            }
        }

        /// <summary>
        /// Syncs one attribute of the schema element with a property value. It writes only when the
        /// value differs from what is stored, and only if the attribute already exists or the value
        /// is non-null. So a null value never creates an attribute, but it does overwrite an
        /// existing one with null.
        /// </summary>
        private void setAttributeIfNeeded(String namespaceURI, String localName, String value)
        {
            UserAttrList attrs = UserAttrs;
            int index = attrs.getIndex(namespaceURI, localName);
            String valueInAttrs = (index >= 0 ? attrs.getValue(index) : null);
            // The index is -1 when the attribute is absent, so the stored value is taken as null
            // in that case.
            if ((index >= 0 || value != null) && !XBRLUtils.equals(value, valueInAttrs))
            {
                attrs.setAttribute(namespaceURI, localName, value);
            }
        }

        /// <summary>
        /// Appends at the end of the list, because a null reference means append.
        /// </summary>
        public void addElementDecl(ElementDecl elemDecl)
        {
            insertElementDecl(elemDecl, null);
        }

        /// <summary>
        /// Adds an element declaration before ref_Renamed, or at the end when ref_Renamed is null.
        /// The declaration must be owned by this schema, and ref_Renamed must already be in the
        /// list. The name and id must be unique across this schema and its includers.
        /// </summary>
        public void insertElementDecl(ElementDecl elemDecl, ElementDecl ref_Renamed)
        {
            if (elemDecl == null)
            {
                throw new NullReferenceException();
            }
            // Only declarations made by this schema's own create methods can be added here.
            if (!(elemDecl.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            // The reference position must already be a member of the list; otherwise the call
            // throws rather than falling back to appending.
            if (ref_Renamed != null && !m_elemDeclList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            // Both checks skip the declaration's own current name and id, so re-inserting an
            // existing member does not collide with itself.
            checkElementDeclName(elemDecl, elemDecl.Name);
            checkElementDeclId(elemDecl, elemDecl.Id);

            // Outside loading, re-inserting an existing member moves it. While loading, the
            // membership test is skipped and the declaration is simply added at the position.
            if (!isLoading() && m_elemDeclList.contains(elemDecl))
            {
                // Moving an element removes it first, so the later indexOf(ref_Renamed) sees the
                // shortened list. Example: for [a,b,c], inserting a before c removes a to give
                // [b,c], finds c at index 1, and produces [b,a,c].
                if (elemDecl != ref_Renamed)
                {
                    m_elemDeclList.remove(elemDecl);
                }
                else
                {
                    // Inserting a declaration before itself is a no-op.
                    return;
                }
            }
            else
            {
                // Only a newly added declaration marks the schema modified. A pure move does not.
                setModified(true);
            }

            // The index is computed after any removal, so it is correct for the list as it stands
            // now.
            int n = (ref_Renamed == null) ? m_elemDeclList.size() : m_elemDeclList.indexOf(ref_Renamed);
            // The indexes are updated, and pushed up to the including schemas, before the list
            // insert.
            addElementDeclName(elemDecl);
            addElementDeclId(elemDecl);
            m_elemDeclList.add(n, elemDecl);
        }

        /// <summary>
        /// Checks that a name can be used for a declaration in this schema. The check is skipped
        /// when the declaration is already in its owner's list under the same name, so an unchanged
        /// name never clashes with itself. A null name or a null declaration is never checked.
        /// </summary>
        public void checkElementDeclName(ElementDecl elemDecl, string name)
        {
            // Short-circuits so that elemDecl.Name is compared only for a declaration that is
            // already listed.
            if (elemDecl != null && name != null &&
                (!elemDecl.OwnerXMLSchema.ElementDecls.contains(elemDecl) || !name.Equals(elemDecl.Name)))
            {
                checkNameOfElemDecl(name);
            }
        }

        /// <summary>
        /// Records the declaration under its name here and in each including schema, recursively.
        /// Because an includer's index also holds its included schemas' declarations, a lookup by
        /// name at the top of an include tree finds names from the whole tree.
        /// </summary>
        public void addElementDeclName(ElementDecl elemDecl)
        {
            if (elemDecl == null)
            {
                return;
            }
            string name = elemDecl.Name;
            // Propagation stops as soon as the entry already points at this declaration, which
            // also ends recursion when includes form a cycle. A different declaration with the
            // same name is overwritten.
            if (name != null && m_elemDeclMapForName[name] != elemDecl)
            {
                m_elemDeclMapForName[name] = elemDecl;
                // Included declarations are always indexed through the includers as well, so a
                // name added to a leaf schema becomes visible to every ancestor.
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.addElementDeclName(elemDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Id counterpart of checkElementDeclName. It skips the check when the declaration is
        /// already listed with the same id and otherwise delegates to checkId, which looks at all
        /// kinds of ids.
        /// </summary>
        public void checkElementDeclId(ElementDecl elemDecl, string id)
        {
            if (elemDecl != null && id != null &&
                (!elemDecl.OwnerXMLSchema.ElementDecls.contains(elemDecl) || !id.Equals(elemDecl.Id)))
            {
                checkId(id);
            }
        }

        /// <summary>
        /// Id counterpart of addElementDeclName, with the same stop-on-same-entry rule and the same
        /// upward propagation.
        /// </summary>
        public void addElementDeclId(ElementDecl elemDecl)
        {
            if (elemDecl == null)
            {
                return;
            }
            string id = elemDecl.Id;
            if (id != null && m_elemDeclMapForId[id] != elemDecl)
            {
                m_elemDeclMapForId[id] = elemDecl;
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.addElementDeclId(elemDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Attribute counterpart of checkElementDeclName. The check is skipped when the name is
        /// unchanged on an already listed declaration.
        /// </summary>
        public void checkAttrDeclName(AttrDecl attrDecl, string name)
        {
            if (attrDecl != null && name != null &&
                (!attrDecl.OwnerXMLSchema.AttrDecls.contains(attrDecl) || !name.Equals(attrDecl.Name)))
            {
                checkNameOfAttrDecl(name);
            }
        }

        /// <summary>
        /// Indexes an attribute declaration by name here and in every including schema. Propagation
        /// stops where the entry already holds this declaration.
        /// </summary>
        public void addAttrDeclName(AttrDecl attrDecl)
        {
            if (attrDecl == null)
            {
                return;
            }
            string name = attrDecl.Name;
            if (name != null && m_attrDeclMapForName[name] != attrDecl)
            {
                m_attrDeclMapForName[name] = attrDecl;
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.addAttrDeclName(attrDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Attribute counterpart of checkElementDeclId, delegating to the general id check.
        /// </summary>
        public void checkAttrDeclId(AttrDecl attrDecl, string id)
        {
            if (attrDecl != null && id != null &&
                (!attrDecl.OwnerXMLSchema.AttrDecls.contains(attrDecl) || !id.Equals(attrDecl.Id)))
            {
                checkId(id);
            }
        }

        /// <summary>
        /// Indexes an attribute declaration by id here and up through the includers, with the same
        /// stop rule as the name index.
        /// </summary>
        public void addAttrDeclId(AttrDecl attrDecl)
        {
            if (attrDecl == null)
            {
                return;
            }
            string id = attrDecl.Id;
            if (id != null && m_attrDeclMapForId[id] != attrDecl)
            {
                m_attrDeclMapForId[id] = attrDecl;
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.addAttrDeclId(attrDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an element declaration. It returns false for null or for a declaration not in
        /// this schema's own list. Unless the target namespace counts as ignorable for XBRL, it
        /// refuses to remove a declaration that links still refer to and throws with those links.
        /// </summary>
        public bool removeElementDecl(ElementDecl elemDecl)
        {
            if (elemDecl == null)
            {
                return false;
            }
            if (!m_elemDeclList.contains(elemDecl))
            {
                return false;
            }

            // The link check is skipped for ignorable namespaces, so their declarations can be
            // removed even when links refer to them.
            if (!XBRLStringManager.isXbrlIgnorableNsURI(TargetNamespace))
            {
                Link[] links = LinkbaseUtils.getReferringLinks(elemDecl);
                if (links.Length > 0)
                {
                    throw new XBRLDataException(ErrorCode.ERROR_CANNOT_DELETE_SCHEMA_OBJECT,
                        new string[] { elemDecl.Namespace, elemDecl.Name }, links);
                }
            }

            // Marked modified before the removal. Both earlier exits have already ruled out an
            // absent declaration.
            setModified(true);

            // The index entries are dropped here and in the includers before the list removal.
            removeElementDeclName(elemDecl);
            removeElementDeclId(elemDecl);
            return m_elemDeclList.remove(elemDecl);
        }

        /// <summary>
        /// Removes the name entry here and in every including schema. It removes the key whatever
        /// declaration the key currently maps to. Recursion stops at schemas where the key is
        /// already gone, which also ends include cycles.
        /// </summary>
        public void removeElementDeclName(ElementDecl elemDecl)
        {
            if (elemDecl == null)
            {
                return;
            }
            string name = elemDecl.Name;
            // Only present keys trigger removal and propagation.
            if (name != null && m_elemDeclMapForName.ContainsKey(name))
            {
                m_elemDeclMapForName.Remove(name);
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.removeElementDeclName(elemDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Id counterpart of removeElementDeclName, with the same stop-when-absent rule for
        /// propagation.
        /// </summary>
        public void removeElementDeclId(ElementDecl elemDecl)
        {
            if (elemDecl == null)
            {
                return;
            }
            string id = elemDecl.Id;
            if (id != null && m_elemDeclMapForId.ContainsKey(id))
            {
                m_elemDeclMapForId.Remove(id);
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.removeElementDeclId(elemDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an attribute name entry here and up through the includers. Recursion stops where
        /// the key is absent.
        /// </summary>
        public void removeAttrDeclName(AttrDecl attrDecl)
        {
            if (attrDecl == null)
            {
                return;
            }
            string name = attrDecl.Name;
            if (name != null && m_attrDeclMapForName.ContainsKey(name))
            {
                m_attrDeclMapForName.Remove(name);
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.removeAttrDeclName(attrDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an attribute id entry here and up through the includers, following the same
        /// rules as the name version.
        /// </summary>
        public void removeAttrDeclId(AttrDecl attrDecl)
        {
            if (attrDecl == null)
            {
                return;
            }
            string id = attrDecl.Id;
            if (id != null && m_attrDeclMapForId.ContainsKey(id))
            {
                m_attrDeclMapForId.Remove(id);
                XBRLDocumentList parentSchemas = IncludingSchemas;
                if (parentSchemas != null)
                {
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.removeAttrDeclId(attrDecl);
                    }
                }
            }
        }

        /// <summary>
        /// Index lookup. It can return a declaration owned by an included schema and returns null
        /// when the name is unknown. A null name throws NullReferenceException.
        /// </summary>
        public ElementDecl getElementDeclByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            // The Hashtable indexer returns null for a missing key, so no separate ContainsKey
            // test is needed.
            return (ElementDecl)m_elemDeclMapForName[name];
        }

        /// <summary>
        /// Id lookup over own and included element declarations. It returns null when the id is
        /// absent, and a null id throws.
        /// </summary>
        public ElementDecl getElementDeclById(string id)
        {
            if (id == null)
            {
                throw new NullReferenceException();
            }
            return (ElementDecl)m_elemDeclMapForId[id];
        }

        /// <summary>
        /// Appends a base schema, because a null reference means append.
        /// </summary>
        public void addBaseSchema(XMLSchema schema)
        {
            insertBaseSchema(schema, null);
        }

        /// <summary>
        /// Links an imported schema before ref_Renamed, or at the end. Both schemas must belong to
        /// the same taxonomy set. No schema in the new subtree may share a namespace with an
        /// unrelated schema in the set. After linking, the descendant lists are rebuilt, the parent
        /// link is set, and role types are registered once this schema is registered.
        /// </summary>
        public void insertBaseSchema(XMLSchema schema, XMLSchema ref_Renamed)
        {
            if (schema == null)
            {
                throw new NullReferenceException();
            }
            // Reference comparison, so a schema from another taxonomy set is rejected even if it
            // is otherwise identical.
            if ((schema.OwnerTaxonomySet != OwnerTaxonomySet))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_TAXONOMY_SET);
            }
            // check target namespace conflict
            XBRLDocumentList descendantAndSelfSchemas = schema.DescendantAndSelfSchemas;
            // Every schema that would become reachable is checked, not just the one being linked.
            for (int i = 0, s = descendantAndSelfSchemas.size(); i < s; i++)
            {
                XMLSchema schemaInModel = (XMLSchema)descendantAndSelfSchemas.get(i);
                String tgtNSOfCurSchemaInModel = schemaInModel.TargetNamespace;
                // Namespaces that count as ignorable for XBRL skip the conflict check.
                if (tgtNSOfCurSchemaInModel != null && !XBRLStringManager.isXbrlIgnorableNsURI(tgtNSOfCurSchemaInModel))
                {
                    XMLSchema schemaWithSameTgtNs = OwnerTaxonomySet.getXMLSchema(tgtNSOfCurSchemaInModel);
                    // A shared namespace is allowed only with the same schema or with one of its
                    // include relatives.
                    if (schemaWithSameTgtNs != null && (schemaWithSameTgtNs != schemaInModel)
                        && !schemaWithSameTgtNs.isIncludedSchema(schemaInModel)
                        && !schemaInModel.isIncludedSchema(schemaWithSameTgtNs))
                    {
                        throw new XBRLDataException(ErrorCode.ERROR_SAME_TGTNS_AND_NOT_RELATION,
                            new string[] { tgtNSOfCurSchemaInModel }, new object[] { schemaWithSameTgtNs });
                    }
                }
            }
            // The reference checks come after the namespace checks, so a conflict is reported even
            // when ref_Renamed is also invalid.
            if (ref_Renamed != null && !m_schemaList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            // As with declarations, inserting a schema already in the list moves it, and inserting
            // it before itself returns at once.
            if (m_schemaList.contains(schema))
            {
                //if already registered before the searched index, need to be re-registered later
                if (schema != ref_Renamed)
                {
                    m_schemaList.remove(schema);
                }
                else
                {
                    // ref_Renamed != null
                    return;
                }
            }
            else
            {
                // Schema-level checks by the taxonomy set run only for a schema whose system id is
                // not already listed, and only if this schema is registered.
                String systemId = schema.SystemId;
                if (systemId == null || !m_schemaList.contains(systemId))
                {
                    TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                    // Unregistered schemas skip the taxonomy set's checks. They run later, when
                    // the set takes in this schema.
                    if (taxonomySet.AllSchemas.contains(this))
                    {
                        taxonomySet.checkSchemas(schema);
                    }
                }
                // A new link marks the schema modified even when the system id test below ends up
                // skipping the insert.
                setModified(true);
            }
            String systemIdTemp = schema.SystemId;  //  systemId is hidden by C#
            // The list is also queried with the system id. When that reports a match, no second
            // entry is added.
            if (systemIdTemp == null || !m_schemaList.contains(systemIdTemp))
            {
                // The insert position follows the same rule as the declaration insert methods:
                // before ref_Renamed, or at the end.
                int n = (ref_Renamed == null) ? m_schemaList.size() : m_schemaList.indexOf(ref_Renamed);
                m_schemaList.add(n, schema);
                // Rebuilds the descendant lists of this schema and all its ancestors, then the
                // taxonomy set's all-schema list. It runs before the parent link is set.
                updateDescendantAndSelfSchemaList();

                // Guards against adding this schema twice to the child's parent list, because
                // addParentSchema itself does not check for duplicates.
                if (!((XMLSchemaInt)schema).ParentSchemas.contains(this))
                {
                    ((XMLSchemaInt)schema).addParentSchema(this);
                }

                // Role and arcrole types from the new subtree join the taxonomy set only if this
                // schema is already registered.
                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                if (taxonomySet.AllSchemas.contains(this))
                {
                    taxonomySet.registRoleTypesAndArcroleTypes(schema);
                }
            }
        }

        /// <summary>
        /// Unlinks an imported schema. It returns false when the schema is null or not listed, and
        /// otherwise rebuilds the descendant lists, drops the parent link, unregisters role types
        /// and marks the schema modified.
        /// </summary>
        public bool removeBaseSchema(XMLSchema schema)
        {
            if (schema == null)
            {
                return false;
            }
            // The list removal decides whether any of the follow-up work happens.
            bool modified = m_schemaList.remove(schema);
            if (modified)
            {
                updateDescendantAndSelfSchemaList();
                ((XMLSchemaInt)schema).removeParentSchema(this);
                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                // Unlike insertion, unregistration here is not gated on this schema being
                // registered.
                taxonomySet.unregistRoleTypesAndArcroleTypes(schema);
                setModified(true);
            }
            return modified;
        }

        /// <summary>
        /// Seeds the set of covered namespaces, then walks every top-level declaration of the given
        /// schema, adding any namespace that is referenced but not covered. Example: an element
        /// typed in namespace Q, with Q not imported, adds Q to the list once, however many
        /// declarations use it.
        /// </summary>
        private void embedRequiredSchemas(XMLSchema schema, IList reqSchemaList, SetSupport okSchemaSet)
        {
            // The XML Schema namespace never needs an import, so it is marked covered first.
            okSchemaSet.Add(XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            String tgtNS = schema.getTargetNamespaceOfIncludingSchema();
            if (tgtNS != null)
            {
                okSchemaSet.Add(tgtNS);
            }

            // Namespaces of the merged base schemas count as already imported.
            XBRLDocumentList mergedSchemas = XMLSchemaUtils.getMergedBaseSchemas(schema);
            for (int n = 0, s = mergedSchemas.size(); n < s; n++)
            {
                XMLSchema mergedSchema = (XMLSchema)mergedSchemas.get(n);
                String ns = mergedSchema.TargetNamespace;
                if (ns != null)
                {
                    okSchemaSet.Add(ns);
                }
            }

            // Each declaration kind gets its own overload. Anonymous nested types are reached
            // through those overloads.
            ElementDeclList elemDecls = schema.ElementDecls;
            for (int n = 0, s = elemDecls.size(); n < s; n++)
            {
                ElementDecl elemDecl = elemDecls.get(n);
                embedRequiredSchemas(elemDecl, reqSchemaList, okSchemaSet);
            }

            AttrDeclList attrDecls = schema.AttrDecls;
            for (int n = 0, s = attrDecls.size(); n < s; n++)
            {
                AttrDecl attrDecl = attrDecls.get(n);
                embedRequiredSchemas(attrDecl, reqSchemaList, okSchemaSet);
            }

            SimpleTypeList simTypes = schema.SimpleTypes;
            for (int n = 0, s = simTypes.size(); n < s; n++)
            {
                SimpleType simType = simTypes.get(n);
                embedRequiredSchemas(simType, reqSchemaList, okSchemaSet);
            }

            ContentTypeList conTypes = schema.ContentTypes;
            for (int n = 0, s = conTypes.size(); n < s; n++)
            {
                ContentType conType = conTypes.get(n);
                embedRequiredSchemas(conType, reqSchemaList, okSchemaSet);
            }

            GroupDeclList groupDecls = schema.GroupDecls;
            for (int n = 0, s = groupDecls.size(); n < s; n++)
            {
                GroupDecl groupDecl = groupDecls.get(n);
                embedRequiredSchemas(groupDecl, reqSchemaList, okSchemaSet);
            }

            AttrGroupDeclList attrGroupDecls = schema.AttrGroupDecls;
            for (int n = 0, s = attrGroupDecls.size(); n < s; n++)
            {
                AttrGroupDecl attrGroupDecl = attrGroupDecls.get(n);
                embedRequiredSchemas(attrGroupDecl, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// Collects the type namespace and substitution group namespace of an element declaration,
        /// then descends into its anonymous simple or content type, if any.
        /// </summary>
        private void embedRequiredSchemas(ElementDecl elemDecl, IList reqSchemaList, SetSupport okSchemaSet)
        {
            String typeNs = elemDecl.TypeNamespaceURI;
            if (typeNs != null && !okSchemaSet.Contains(typeNs))
            {
                reqSchemaList.Add(typeNs);
                okSchemaSet.Add(typeNs);
            }
            // The substitution group head often sits in another namespace, so it needs an import
            // too.
            String subGroupNs = elemDecl.SubstitutionGroupNamespaceURI;
            if (subGroupNs != null && !okSchemaSet.Contains(subGroupNs))
            {
                reqSchemaList.Add(subGroupNs);
                okSchemaSet.Add(subGroupNs);
            }
            // Anonymous inline types are walked here because they do not appear in the schema's
            // top-level type lists.
            SimpleType simType = elemDecl.SimpleType;
            if (simType != null)
            {
                embedRequiredSchemas(simType, reqSchemaList, okSchemaSet);
            }
            ContentType conType = elemDecl.ContentType;
            if (conType != null)
            {
                embedRequiredSchemas(conType, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// Collects the type and ref namespaces of an attribute declaration and walks its anonymous
        /// simple type.
        /// </summary>
        private void embedRequiredSchemas(AttrDecl attrDecl, IList reqSchemaList, SetSupport okSchemaSet)
        {
            String typeNs = attrDecl.TypeNamespaceURI;
            if (typeNs != null && !okSchemaSet.Contains(typeNs))
            {
                reqSchemaList.Add(typeNs);
                okSchemaSet.Add(typeNs);
            }
            // An attribute ref points at a declaration in another namespace, which may need
            // importing.
            String refNs = attrDecl.RefNamespaceURI;
            if (refNs != null && !okSchemaSet.Contains(refNs))
            {
                reqSchemaList.Add(refNs);
                okSchemaSet.Add(refNs);
            }
            SimpleType simType = attrDecl.SimpleType;
            if (simType != null)
            {
                embedRequiredSchemas(simType, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// For simple types only the base type's namespace is collected. Facets add no namespaces.
        /// </summary>
        private void embedRequiredSchemas(SimpleType simType, IList reqSchemaList, SetSupport okSchemaSet)
        {
            String baseNs = simType.BaseNamespaceURI;
            if (baseNs != null && !okSchemaSet.Contains(baseNs))
            {
                reqSchemaList.Add(baseNs);
                okSchemaSet.Add(baseNs);
            }
        }

        /// <summary>
        /// Collects the base namespace, walks the local attributes and attribute group references,
        /// and, for complex content only, the model group and the group reference.
        /// </summary>
        private void embedRequiredSchemas(ContentType conType, IList reqSchemaList, SetSupport okSchemaSet)
        {
            String baseNs = conType.BaseNamespaceURI;
            if (baseNs != null && !okSchemaSet.Contains(baseNs))
            {
                reqSchemaList.Add(baseNs);
                okSchemaSet.Add(baseNs);
            }
            AttrDeclList attrDecls = conType.AttrDecls;
            for (int n = 0, s = attrDecls.size(); n < s; n++)
            {
                AttrDecl attrDecl = attrDecls.get(n);
                embedRequiredSchemas(attrDecl, reqSchemaList, okSchemaSet);
            }
            AttrGroupRefList attrGroupRefs = conType.AttrGroupRefs;
            for (int n = 0, s = attrGroupRefs.size(); n < s; n++)
            {
                AttrGroupRef attrGroupRef = attrGroupRefs.get(n);
                embedRequiredSchemas(attrGroupRef, reqSchemaList, okSchemaSet);
            }
            // The cast to ComplexContent relies on the content type tag. Simple content has no
            // model group or group reference.
            if (conType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
            {
                ModelGroup modelGroup = ((ComplexContent)conType).ModelGroup;
                if (modelGroup != null)
                {
                    embedRequiredSchemas(modelGroup, reqSchemaList, okSchemaSet);
                }
                GroupRef groupRef = ((ComplexContent)conType).GroupRef;
                if (groupRef != null)
                {
                    embedRequiredSchemas(groupRef, reqSchemaList, okSchemaSet);
                }
            }
        }

        /// <summary>
        /// Named model groups contribute only through the particles of their model group.
        /// </summary>
        private void embedRequiredSchemas(GroupDecl group, IList reqSchemaList, SetSupport okSchemaSet)
        {
            ModelGroup modelGroup = group.ModelGroup;
            if (modelGroup != null)
            {
                embedRequiredSchemas(modelGroup, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// Walks the local attributes and attribute group references of a named attribute group. A
        /// referenced group contributes its namespace but is not walked into.
        /// </summary>
        private void embedRequiredSchemas(AttrGroupDecl attrGroup, IList reqSchemaList, SetSupport okSchemaSet)
        {
            AttrDeclList attrDecls = attrGroup.AttrDecls;
            for (int n = 0, s = attrDecls.size(); n < s; n++)
            {
                AttrDecl attrDecl = attrDecls.get(n);
                embedRequiredSchemas(attrDecl, reqSchemaList, okSchemaSet);
            }
            // Only the namespace of each referenced group's declaration is recorded.
            AttrGroupRefList attrGroupRefs = attrGroup.AttrGroupRefs;
            for (int n = 0, s = attrGroupRefs.size(); n < s; n++)
            {
                AttrGroupRef attrGroupRef = attrGroupRefs.get(n);
                embedRequiredSchemas(attrGroupRef, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// Visits every particle of a model group through the dispatcher below.
        /// </summary>
        private void embedRequiredSchemas(ModelGroup modelGroup, IList reqSchemaList, SetSupport okSchemaSet)
        {
            ParticleList particles = modelGroup.ParticlesEx;
            for (int n = 0, s = particles.size(); n < s; n++)
            {
                Particle particle = particles.get(n);
                embedRequiredSchemas_int(particle, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// Dispatches on the particle kind: nested model groups recurse, and element declarations,
        /// element references and group references are handled by their overloads. Any other
        /// particle kind contributes nothing.
        /// </summary>
        private void embedRequiredSchemas_int(Particle particle, IList reqSchemaList, SetSupport okSchemaSet)
        {
            if (particle is ModelGroup)
            {
                ModelGroup modelGroup = (ModelGroup)particle;
                embedRequiredSchemas(modelGroup, reqSchemaList, okSchemaSet);
            }
            else if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_DECL)
            {
                ElementDecl elemDecl = (ElementDecl)particle;
                embedRequiredSchemas(elemDecl, reqSchemaList, okSchemaSet);
            }
            else if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_ELEMENT_REF)
            {
                ElementRef elemRef = (ElementRef)particle;
                embedRequiredSchemas(elemRef, reqSchemaList, okSchemaSet);
            }
            else if (particle.ParticleType == ParticleEnumType.PARTICLE_TYPE_GROUP_REF)
            {
                GroupRef groupRef = (GroupRef)particle;
                embedRequiredSchemas(groupRef, reqSchemaList, okSchemaSet);
            }
        }

        /// <summary>
        /// An element reference contributes the namespace of the declaration it points to. An
        /// unresolved reference, with a null declaration, contributes nothing.
        /// </summary>
        private void embedRequiredSchemas(ElementRef elemRef, IList reqSchemaList, SetSupport okSchemaSet)
        {
            string ns = (elemRef.ElementDecl != null ? elemRef.ElementDecl.Namespace : null);
            if (ns != null && !okSchemaSet.Contains(ns))
            {
                reqSchemaList.Add(ns);
                okSchemaSet.Add(ns);
            }
        }

        /// <summary>
        /// Same as the element reference case, for references to named model groups.
        /// </summary>
        private void embedRequiredSchemas(GroupRef groupRef, IList reqSchemaList, SetSupport okSchemaSet)
        {
            string ns = (groupRef.GroupDecl != null ? groupRef.GroupDecl.Namespace : null);
            if (ns != null && !okSchemaSet.Contains(ns))
            {
                reqSchemaList.Add(ns);
                okSchemaSet.Add(ns);
            }
        }

        /// <summary>
        /// Same as the element reference case, for references to attribute groups.
        /// </summary>
        private void embedRequiredSchemas(AttrGroupRef attrGroupRef, IList reqSchemaList, SetSupport okSchemaSet)
        {
            string ns = (attrGroupRef.AttrGroupDecl != null ? attrGroupRef.AttrGroupDecl.Namespace : null);
            if (ns != null && !okSchemaSet.Contains(ns))
            {
                reqSchemaList.Add(ns);
                okSchemaSet.Add(ns);
            }
        }

        /// <summary>
        /// Appends an included schema, because a null reference means append.
        /// </summary>
        public void addIncludedSchema(XMLSchema schema)
        {
            insertIncludedSchema(schema, null);
        }

        /// <summary>
        /// Links an included schema before ref_Renamed, or at the end. Beyond the base schema
        /// rules, a schema may have only one includer. Its namespace must agree with this schema's
        /// effective namespace, and its names and ids must not clash with those visible here. Its
        /// element and attribute declarations are then indexed here and up through the includers.
        /// </summary>
        public void insertIncludedSchema(XMLSchema schema, XMLSchema ref_Renamed)
        {
            if (schema == null)
            {
                throw new NullReferenceException();
            }
            if ((schema.OwnerTaxonomySet != OwnerTaxonomySet))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_TAXONOMY_SET);
            }
            if (ref_Renamed != null && !m_incSchemaList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            // A schema already included elsewhere is rejected, unless this schema is that includer
            // and the call is only repositioning it.
            if (Pelvitia.XML.XBRL.XWand.Helper.XMLSchemaUtils.getIncludingSchemas(schema).size() > 0 &&
                !IncludedSchemas.contains(schema))
            {
                throw new InvalidOperationException("multiple inclusion");
            }

            // check tgt namespace
            checkTargetNamespaceForIncludedSchema(schema);

            // Re-inserting a listed schema moves it; inserting it before itself is a no-op, as
            // with the other insert methods.
            if (m_incSchemaList.contains(schema))
            {
                //if already registered before the searched index, need to be re-registered later
                if (schema != ref_Renamed)
                {
                    m_incSchemaList.remove(schema);
                }
                else
                {
                    // ref_Renamed != null
                    return;
                }
            }
            else
            {
                // The duplicate checks run only for a schema not already listed by system id.
                String systemId = schema.SystemId;
                if (systemId == null || !m_incSchemaList.contains(systemId))
                {
                    // Must run before the schema is linked. Afterwards its declarations would
                    // already sit in the indexes and would collide with themselves.
                    checkIncludedElementsETC(schema);

                    // The taxonomy set's own schema checks run only when this schema is
                    // registered.
                    TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                    if (taxonomySet.AllSchemas.contains(this))
                    {
                        taxonomySet.checkSchemas(schema);
                    }
                }
                setModified(true);
            }
            String systemIdTemp = schema.SystemId;  //  systemId is hidden by C#
            // Guarded by the same system id test as in insertBaseSchema.
            if (systemIdTemp == null || !m_incSchemaList.contains(systemIdTemp))
            {
                int n = (ref_Renamed == null) ? m_incSchemaList.size() : m_incSchemaList.indexOf(ref_Renamed);
                m_incSchemaList.add(n, schema);
                // Rebuilds the descendant lists up through the ancestors and the taxonomy set, as
                // in insertBaseSchema.
                updateDescendantAndSelfSchemaList();

                if (!((XMLSchemaInt)schema).ParentSchemas.contains(this))
                {
                    ((XMLSchemaInt)schema).addParentSchema(this);
                }

                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                if (taxonomySet.AllSchemas.contains(this))
                {
                    taxonomySet.registRoleTypesAndArcroleTypes(schema);
                }
                // Runs after the list insert, because registIncludedElements first checks that the
                // schema is now part of this schema's include closure.
                registIncludedElements(schema);
            }
        }

        /// <summary>
        /// Unlinks an included schema. It returns false when the schema is null or not listed, and
        /// otherwise also drops the schema's element and attribute entries from the indexes here
        /// and above.
        /// </summary>
        public bool removeIncludedSchema(XMLSchema schema)
        {
            if (schema == null)
            {
                return false;
            }
            bool modified = m_incSchemaList.remove(schema);
            if (modified)
            {
                updateDescendantAndSelfSchemaList();
                ((XMLSchemaInt)schema).removeParentSchema(this);
                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                taxonomySet.unregistRoleTypesAndArcroleTypes(schema);
                // Runs after the list removal, so the closure test inside unregistIncludedElements
                // sees the schema as gone.
                unregistIncludedElements(schema);
                setModified(true);
            }
            return modified;
        }

        /// <summary>
        /// True when the given schema is this one or lies in its include closure, as computed by
        /// XMLSchemaUtils.getIncludedAndSelfSchemas. Namespace conflict checks call it in both
        /// directions.
        /// </summary>
        public bool isIncludedSchema(XMLSchema cSchema)
        {
            XBRLDocumentList mergedAndSelfSchemas = XMLSchemaUtils.getIncludedAndSelfSchemas(this);
            return mergedAndSelfSchemas.contains(cSchema);
        }

        /// <summary>
        /// Pushes every element and attribute declaration merged from the given schema into this
        /// schema's indexes, and from there up to the includers. It does nothing unless the schema
        /// is in the include closure.
        /// </summary>
        private void registIncludedElements(XMLSchema schema)
        {
            // Makes the call safe for schemas reached only by import, whose declarations must not
            // enter these indexes.
            if (XMLSchemaUtils.getIncludedAndSelfSchemas(this). contains(schema))
            {
                ElementDeclList mergedElems = XMLSchemaUtils.getMergedElementDecls(schema);
                for (int n = 0, s = mergedElems.size(); n < s; n++)
                {
                    ElementDecl elem = mergedElems.get(n);
                    addElementDeclName(elem);
                    addElementDeclId(elem);
                }
                AttrDeclList mergedAttrs = XMLSchemaUtils.getMergedAttrDecls(schema);
                for (int n = 0, s = mergedAttrs.size(); n < s; n++)
                {
                    AttrDecl attr = mergedAttrs.get(n);
                    addAttrDeclName(attr);
                    addAttrDeclId(attr);
                }
            }
        }

        /// <summary>
        /// Reverse of registIncludedElements. It runs only when the schema is no longer in the
        /// include closure, so declarations still reachable through another include path keep their
        /// index entries.
        /// </summary>
        private void unregistIncludedElements(XMLSchema schema)
        {
            // Inverted guard: a schema still included some other way is left indexed.
            if (!XMLSchemaUtils.getIncludedAndSelfSchemas(this).contains(schema))
            {
                ElementDeclList mergedElems = XMLSchemaUtils.getMergedElementDecls(schema);
                for (int n = 0, s = mergedElems.size(); n < s; n++)
                {
                    ElementDecl elem = mergedElems.get(n);
                    removeElementDeclName(elem);
                    removeElementDeclId(elem);
                }
                AttrDeclList mergedAttrs = XMLSchemaUtils.getMergedAttrDecls(schema);
                for (int n = 0, s = mergedAttrs.size(); n < s; n++)
                {
                    AttrDecl attr = mergedAttrs.get(n);
                    removeAttrDeclName(attr);
                    removeAttrDeclId(attr);
                }
            }
        }

        /// <summary>
        /// Checks a schema about to be included against this schema and its includers. It covers
        /// element and attribute names and ids, role and arcrole ids and URIs, type names, group
        /// names, and the ids of XLink declarations and their locators. It checks the whole merged
        /// include tree of the new schema and throws at the first clash.
        /// </summary>
        private void checkIncludedElementsETC(XMLSchema schema)
        {
            ElementDeclList mergedElems = XMLSchemaUtils.getMergedElementDecls(schema);
            for (int n = 0, s = mergedElems.size(); n < s; n++)
            {
                ElementDecl elem = mergedElems.get(n);
                checkId(elem.Id);
                checkNameOfElemDecl(elem.Name);
            }
            AttrDeclList mergedAttrs = XMLSchemaUtils.getMergedAttrDecls(schema);
            for (int n = 0, s = mergedAttrs.size(); n < s; n++)
            {
                AttrDecl attr = mergedAttrs.get(n);
                checkId(attr.Id);
                checkNameOfAttrDecl(attr.Name);
            }
            // Role and arcrole ids are checked with isRoleType set to true, which limits the
            // comparison with other role types to those of the source schema.
            ArcroleTypeList mergedArcroleType = XMLSchemaUtils.getMergedArcroleTypes(schema);
            for (int n = 0, s = mergedArcroleType.size(); n < s; n++)
            {
                ArcroleType arcroleType = mergedArcroleType.get(n);
                // Checks the id first, then the arcrole URI for a duplicate within the same owner.
                checkId(arcroleType.Id, true);
                checkDuplicateArcroleType(arcroleType);
            }
            RoleTypeList mergedRoleType = XMLSchemaUtils.getMergedRoleTypes(schema);
            for (int n = 0, s = mergedRoleType.size(); n < s; n++)
            {
                RoleType roleType = mergedRoleType.get(n);
                checkId(roleType.Id, true);
                checkDuplicateRoleType(roleType);
            }
            // Simple and complex types share one name space, so both go through checkNameOfType.
            SimpleTypeList mergedSimpleTypes = XMLSchemaUtils.getMergedSimpleTypes(schema);
            for (int n = 0, s = mergedSimpleTypes.size(); n < s; n++)
            {
                SimpleType simpleType = mergedSimpleTypes.get(n);
                checkNameOfType(simpleType.Name);
            }
            ContentTypeList mergedContentTypes = XMLSchemaUtils.getMergedContentTypes(schema);
            for (int n = 0, s = mergedContentTypes.size(); n < s; n++)
            {
                ContentType contentType = mergedContentTypes.get(n);
                checkNameOfType(contentType.Name);
            }
            GroupDeclList mergedGroupDecls = XMLSchemaUtils.getMergedGroupDecls(schema);
            for (int n = 0, s = mergedGroupDecls.size(); n < s; n++)
            {
                GroupDecl groupDecl = mergedGroupDecls.get(n);
                checkNameOfGroupDecl(groupDecl.Name);
            }
            // check IDs of links included in <Annotation>
            XBRLDocumentList mergedIncludedSchemas = XMLSchemaUtils.getIncludedAndSelfSchemas(schema);
            // Walks every schema in the new schema's include tree, not only the schema itself.
            for (int curSchemaIdx = 0, schemaCount = mergedIncludedSchemas.size(); curSchemaIdx < schemaCount; curSchemaIdx++)
            {
                XMLSchema curSchemaInModel = (XMLSchema)mergedIncludedSchemas.get(curSchemaIdx);
                XLinkDeclList curXLinks = curSchemaInModel.XLinkDecls;
                for (int xLinkCounter = 0, xLinkCount = curXLinks.size(); xLinkCounter < xLinkCount; xLinkCounter++)
                {
                    XLinkDecl curXLink = curXLinks.get(xLinkCounter);
                    checkId(curXLink.Id);
                    LinkInformationList curLinkInfos = curXLink.LinkInformationList;
                    for (int linkInfoCounter = 0, linkInfoCount = curLinkInfos.size();
                         linkInfoCounter < linkInfoCount; linkInfoCounter++)
                    {
                        LinkInformation curLinkInfo = curLinkInfos.get(linkInfoCounter);
                        // For each arc, both the source and the destination locators carry ids
                        // that must not clash.
                        Locator locFrom = curLinkInfo.SrcLocator;
                        Locator locTo = curLinkInfo.DestLocator;
                        checkId(locFrom.Id);
                        checkId(locTo.Id);
                    }
                    // Locators not tied to an arc are kept in a separate list and need the same
                    // check.
                    IsolatedLinkInformationList curIsolatedLinks = curXLink.IsolatedLinkInformationList;
                    for (int linkInfoCounter = 0, linkInfoCount = curIsolatedLinks.size();
                         linkInfoCounter < linkInfoCount; linkInfoCounter++)
                    {
                        IsolatedLinkInformation curLink = curIsolatedLinks.get(linkInfoCounter);
                        Locator loc = curLink.Locator;
                        checkId(loc.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a role type, because a null reference means append.
        /// </summary>
        public void addRoleType(RoleType roleType)
        {
            insertRoleType(roleType, null);
        }

        /// <summary>
        /// Asks the taxonomy set for a role type that duplicates this one's URI. It throws only
        /// when the duplicate has the same owner schema, so matching URIs in different schemas pass
        /// this check.
        /// </summary>
        public void checkDuplicateRoleType(RoleType roleType)
        {
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            XMLSchema[] schemas = new XMLSchema[] { this };
            RoleType dupXSRoleType;
            // The search is handed this schema as its only schema.
            if ((dupXSRoleType = taxonomySet.checkDuplicate(roleType, schemas)) != null)
            {
                // Same-owner duplicates are the only case rejected here.
                if (roleType.OwnerXMLSchema == dupXSRoleType.OwnerXMLSchema)
                {
                    throw new XBRLDataException(ErrorCode.ERROR_IDENTICAL_ROLE_URI,
                        new string[] { roleType.RoleURI }, new Object[] { roleType, dupXSRoleType });
                }
            }
        }

        /// <summary>
        /// Adds a role type before ref_Renamed, or at the end. It requires ownership by this
        /// schema, a unique id and a unique URI within the owner. The type is registered with the
        /// taxonomy set only if this schema is registered, and the URI index is updated last.
        /// </summary>
        public void insertRoleType(RoleType roleType, RoleType ref_Renamed)
        {
            if (roleType == null)
            {
                throw new NullReferenceException();
            }
            if (!(roleType.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_roleTypeList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }

            // The id check is skipped when the id is unchanged on a role type that is already
            // listed.
            checkRoleType(roleType, roleType.Id);
            checkDuplicateRoleType(roleType);

            // Same move-or-no-op rule as the other insert methods, except that a new role type
            // does not call setModified here.
            if (!isLoading() && m_roleTypeList.contains(roleType))
            {
                if (roleType != ref_Renamed)
                {
                    m_roleTypeList.remove(roleType);
                }
                else
                {
                    return;
                }
            }

            // The index is computed after any removal, so a moved role type lands before
            // ref_Renamed in the shortened list.
            int n = (ref_Renamed == null) ? m_roleTypeList.size() : m_roleTypeList.indexOf(ref_Renamed);
            m_roleTypeList.add(n, roleType);

            // An unregistered schema keeps its role types local until the taxonomy set takes it
            // in.
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            if (taxonomySet.AllSchemas.contains(this))
            {
                taxonomySet.addRoleType(roleType);
            }
            // oldName is null, so any existing entry for this URI is simply overwritten.
            string roleUri = roleType.RoleURI;
            updateRoleTypeMap(roleType, null, roleUri);
        }

        /// <summary>
        /// Removes a role type. First it looks through the taxonomy set for uses of the role URI.
        /// Any use by an object other than an XLink declaration or a locator throws. Uses by those
        /// two kinds are then stripped from every schema and linkbase.
        /// </summary>
        public bool removeRoleType(RoleType roleType)
        {
            if (roleType == null)
            {
                return false;
            }
            string roleUri = roleType.RoleURI;
            XMLSchema schema = roleType.OwnerXMLSchema;
            // A role type with no URI or no owner schema skips the usage scan.
            if (roleUri != null && schema != null)
            {
                // The role information covers the owner's whole taxonomy set, not just this
                // schema.
                RoleInfo[] roleInfos = RoleExtractor.getRoleInfos(schema.OwnerTaxonomySet);
                for (int i = 0; i < roleInfos.Length; i++)
                {
                    RoleInfo roleInfo = roleInfos[i];
                    if (roleInfo.containsRole(roleUri))
                    {
                        XBRLDocument xbrlDoc = roleInfo.TargetDocument;
                        // The model objects that use this role type in the target document.
                        IList objList = roleInfo.getModelObjectList((AbstractRoleTypeInt)roleType);
                        for (int n = 0, s = objList.Count; n < s; n++)
                        {
                            Object obj = objList[n];
                            // error: Role and arcrole are refered by XBRL instance or DM object other than XLink/Locator
                            if(!(obj is UserXLinkDecl) && !(obj is UserLocator))
                                reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(roleUri, roleType, xbrlDoc, obj);
                        }
                    }
                }
            }

            // Returns false without touching the taxonomy set, references or index when the role
            // type was not listed, although the usage scan above has already run.
            bool removed = m_roleTypeList.remove(roleType);
            if (removed)
            {
                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                if (taxonomySet.AllSchemas.contains(this))
                {
                    taxonomySet.removeRoleType(roleType);
                }
                // Strips the remaining link and locator uses of the role type throughout the
                // taxonomy set.
                removeRoleRefs(roleType);
                updateRoleTypeMap(roleType, roleUri, null);
            }
            return removed;
        }

        /// <summary>
        /// Always throws. The offending document's system id serves as the location, and the role
        /// type, document and object are attached as arguments.
        /// </summary>
        internal void reportError_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT(string role, RoleType roleType, XBRLDocument xbrlDoc, Object obj)
        {
            throw new XBRLDataException(ErrorCode.ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT,
                new string[] { role }, new Object[] { roleType, xbrlDoc, obj }, null, xbrlDoc.SystemId);
        }

        /// <summary>
        /// Asks every schema, and every linkbase of each link type, to drop its references to the
        /// role type.
        /// </summary>
        private void removeRoleRefs(RoleType roleType)
        {
            XBRLDocumentList docList = OwnerTaxonomySet.AllSchemas;
            for (int n = 0, s = docList.size(); n < s; n++)
            {
                XMLSchema refDoc = (XMLSchema)docList.get(n);
                refDoc.removeReferencedRoleType(roleType);
            }
            // The loop steps the LinkType enum numerically from LINK_TYPE_UNSPECIFIED through
            // LINK_TYPE_DEFINITION inclusive.
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;
                  linkType <= LinkType.LINK_TYPE_DEFINITION; linkType++)
            {
                XBRLDocumentList lbList = OwnerTaxonomySet.getAllLinkbases(linkType);
                for (int n = 0, s = lbList.size(); n < s; n++)
                {
                    Linkbase refLb = (Linkbase)lbList.get(n);
                    refLb.removeReferencedRoleType(roleType);
                }
            }
        }

        /// <summary>
        /// Looks up a role type by URI among this schema's own role types only. It returns null
        /// when the URI is absent and throws for a null URI.
        /// </summary>
        public RoleType getRoleTypeByRoleURI(string roleURI)
        {
            if (roleURI == null)
            {
                throw new NullReferenceException();
            }
            // Included schemas' role types are never entered in this index, because only this
            // schema's insert and remove methods update it.
            return (RoleType)m_roleTypeMapForName[roleURI];
        }

        public void addArcroleType(ArcroleType arcroleType)
        {
            insertArcroleType(arcroleType, null);
        }

        /// <summary>
        /// Arcrole version of checkDuplicateRoleType. It throws only when the duplicate URI sits in
        /// the same owner schema.
        /// </summary>
        public void checkDuplicateArcroleType(ArcroleType arcroleType)
        {
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            XMLSchema[] schemas = new XMLSchema[] { this };
            ArcroleType dupXSArcroleType;
            if ((dupXSArcroleType = taxonomySet.checkDuplicate(arcroleType, schemas)) != null)
            {
                if (arcroleType.OwnerXMLSchema == dupXSArcroleType.OwnerXMLSchema)
                {
                    throw new XBRLDataException(ErrorCode.ERROR_IDENTICAL_ARCROLE_URI,
                        new string[] { arcroleType.ArcroleURI },
                            new Object[] { arcroleType, dupXSArcroleType });
                }
            }
        }

        /// <summary>
        /// Arcrole version of insertRoleType, with the same ownership, reference, id, duplicate,
        /// move and registration rules.
        /// </summary>
        public void insertArcroleType(ArcroleType arcroleType, ArcroleType ref_Renamed)
        {
            if (arcroleType == null)
            {
                throw new NullReferenceException();
            }
            if (!(arcroleType.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_arcroleTypeList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }

            checkArcroleType(arcroleType, arcroleType.Id);
            checkDuplicateArcroleType(arcroleType);

            if (!isLoading() && m_arcroleTypeList.contains(arcroleType))
            {
                if (arcroleType != ref_Renamed)
                {
                    m_arcroleTypeList.remove(arcroleType);
                }
                else
                {
                    return;
                }
            }

            int n = (ref_Renamed == null) ? m_arcroleTypeList.size() : m_arcroleTypeList.indexOf(ref_Renamed);
            m_arcroleTypeList.add(n, arcroleType);

            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            if (taxonomySet.AllSchemas.contains(this))
            {
                taxonomySet.addArcroleType(arcroleType);
            }
            string arcroleUri = arcroleType.ArcroleURI;
            updateArcroleTypeMap(arcroleType, null, arcroleUri);
        }

        /// <summary>
        /// Removes an arcrole type. Its URI may still be used only by arcs; any other using object
        /// throws. The remaining arc uses are stripped from schemas and linkbases afterwards.
        /// </summary>
        public bool removeArcroleType(ArcroleType arcroleType)
        {
            if (arcroleType == null)
            {
                return false;
            }
            string arcroleUri = arcroleType.ArcroleURI;
            XMLSchema schema = arcroleType.OwnerXMLSchema;
            if (arcroleUri != null && schema != null)
            {
                RoleInfo[] roleInfos = RoleExtractor.getRoleInfos(schema.OwnerTaxonomySet);
                for (int i = 0; i < roleInfos.Length; i++)
                {
                    RoleInfo roleInfo = roleInfos[i];
                    if (roleInfo.containsRole(arcroleUri))
                    {
                        XBRLDocument xbrlDoc = roleInfo.TargetDocument;
                        // The model objects in the target document that use this arcrole.
                        IList objList = roleInfo.getModelObjectList((AbstractRoleTypeInt)arcroleType);
                        for (int n = 0, s = objList.Count; n < s; n++)
                        {
                            Object obj = objList[n];
                            // error: Role and arcrole are refered by XBRL instance or DM object other than Arc
                            if(!(obj is UserArc))
                                reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(
                                    arcroleUri, arcroleType, xbrlDoc, obj);
                        }
                    }
                }
            }

            bool removed = m_arcroleTypeList.remove(arcroleType);
            if (removed)
            {
                TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
                if (taxonomySet.AllSchemas.contains(this))
                {
                    taxonomySet.removeArcroleType(arcroleType);
                }
                removeArcroleRefs(arcroleType);
                updateArcroleTypeMap(arcroleType, arcroleUri, null);
            }
            return removed;
        }

        /// <summary>
        /// Always throws, with the document's system id as the location.
        /// </summary>
        internal void reportError_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT(string arcrole, ArcroleType arcroleType, XBRLDocument xbrlDoc, Object obj)
        {
            throw new XBRLDataException(ErrorCode.ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT,
                new string[] { arcrole }, new Object[] { arcroleType, xbrlDoc, obj }, null,
                xbrlDoc.SystemId);
        }

        /// <summary>
        /// Arcrole version of removeRoleRefs, covering every schema and every linkbase of each link
        /// type.
        /// </summary>
        private void removeArcroleRefs(ArcroleType arcroleType)
        {
            XBRLDocumentList docList = OwnerTaxonomySet.AllSchemas;
            for (int n = 0, s = docList.size(); n < s; n++)
            {
                XMLSchema refDoc = (XMLSchema)docList.get(n);
                refDoc.removeReferencedArcroleType(arcroleType);
            }
            for (LinkType linkType = LinkType.LINK_TYPE_UNSPECIFIED;
                  linkType <= LinkType.LINK_TYPE_DEFINITION; linkType++)
            {
                XBRLDocumentList lbList = OwnerTaxonomySet.getAllLinkbases(linkType);
                for (int n = 0, s = lbList.size(); n < s; n++)
                {
                    Linkbase refLb = (Linkbase)lbList.get(n);
                    refLb.removeReferencedArcroleType(arcroleType);
                }
            }
        }

        /// <summary>
        /// Looks up an arcrole type by URI among this schema's own arcrole types. It returns null
        /// when the URI is absent and throws for a null URI.
        /// </summary>
        public ArcroleType getArcroleTypeByArcroleURI(string arcroleURI)
        {
            if (arcroleURI == null)
            {
                throw new NullReferenceException();
            }
            return (ArcroleType)m_arcroleTypeMapForName[arcroleURI];
        }

        /// <summary>
        /// True only when the first content type with this name is simple content. A null name, or
        /// a name that matches nothing, gives false.
        /// </summary>
        public bool isSimpleContent(string name)
        {
            ContentTypeList conTypes = ContentTypes;
            for (int i = 0, s = conTypes.size(); i < s; i++)
            {
                ContentType conType = conTypes.get(i);
                // The first match decides; the loop stops there.
                if (name != null && name.Equals(conType.Name))
                {
                    return conType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the first content type with this name is complex content, and false for a
        /// null or unknown name.
        /// </summary>
        public bool isComplexContent(string name)
        {
            ContentTypeList conTypes = ContentTypes;
            for (int i = 0, s = conTypes.size(); i < s; i++)
            {
                ContentType conType = conTypes.get(i);
                if (name != null && name.Equals(conType.Name))
                {
                    return conType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends an attribute declaration, because a null reference means append.
        /// </summary>
        public void addAttrDecl(AttrDecl attrDecl)
        {
            insertAttrDecl(attrDecl, null);
        }

        /// <summary>
        /// Attribute counterpart of insertElementDecl: the same ownership, reference, name and id
        /// checks, the same move semantics, and index updates before the list insert.
        /// </summary>
        public void insertAttrDecl(AttrDecl attrDecl, AttrDecl ref_Renamed)
        {
            if (attrDecl == null)
            {
                throw new NullReferenceException();
            }
            if (!(attrDecl.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_attrDeclList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            checkAttrDeclName(attrDecl, attrDecl.Name);
            checkAttrDeclId(attrDecl, attrDecl.Id);

            // While loading, the membership test is skipped, just as for element declarations.
            if (!isLoading() && m_attrDeclList.contains(attrDecl))
            {
                if (attrDecl != ref_Renamed)
                {
                    m_attrDeclList.remove(attrDecl);
                }
                else
                {
                    return;
                }
            }
            else
            {
                setModified(true);
            }

            int n = (ref_Renamed == null) ? m_attrDeclList.size() : m_attrDeclList.indexOf(ref_Renamed);
            addAttrDeclName(attrDecl);
            addAttrDeclId(attrDecl);
            m_attrDeclList.add(n, attrDecl);
        }

        /// <summary>
        /// Removes an attribute declaration and its index entries here and above. Unlike
        /// removeElementDecl, it runs no referring-link check. It returns false when the
        /// declaration is null or not listed.
        /// </summary>
        public bool removeAttrDecl(AttrDecl attrDecl)
        {
            if (attrDecl == null)
            {
                return false;
            }
            // The index entries and the modified flag are touched only when something was actually
            // removed.
            bool removed = m_attrDeclList.remove(attrDecl);
            if (removed)
            {
                removeAttrDeclName(attrDecl);
                removeAttrDeclId(attrDecl);
                setModified(true);
            }
            return removed;
        }

        /// <summary>
        /// Id lookup over own and included attribute declarations. It returns null when the id is
        /// absent and throws for a null id.
        /// </summary>
        public AttrDecl getAttrDeclById(string id)
        {
            if (id == null)
            {
                throw new NullReferenceException();
            }
            return (AttrDecl)m_attrDeclMapForId[id];
        }

        public AttrDecl getAttrDeclByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            return (AttrDecl)m_attrDeclMapForName[name];
        }

        /// <summary>
        /// Appends an attribute group declaration, because a null reference means append.
        /// </summary>
        public void addAttrGroupDecl(AttrGroupDecl group)
        {
            insertAttrGroupDecl(group, null);
        }

        /// <summary>
        /// Inserts an attribute group before ref_Renamed, or at the end, after the ownership,
        /// reference and name checks. Attribute groups have no index, so only the list changes.
        /// </summary>
        public void insertAttrGroupDecl(AttrGroupDecl attrGroup, AttrGroupDecl ref_Renamed)
        {
            if (attrGroup == null)
            {
                throw new NullReferenceException();
            }
            if (!(attrGroup.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_attrGroupDeclList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            // Attribute group names are checked against the merged groups of this schema and its
            // includers.
            checkAttrGroupDecl(attrGroup, attrGroup.Name);

            if (!isLoading() && m_attrGroupDeclList.contains(attrGroup))
            {
                if (attrGroup != ref_Renamed)
                {
                    m_attrGroupDeclList.remove(attrGroup);
                }
                else
                {
                    return;
                }
            }
            else
            {
                setModified(true);
            }

            int n = (ref_Renamed == null) ? m_attrGroupDeclList.size() : m_attrGroupDeclList.indexOf(ref_Renamed);
            m_attrGroupDeclList.add(n, attrGroup);
        }

        /// <summary>
        /// Removes an attribute group and marks the schema modified only if it was listed.
        /// </summary>
        public bool removeAttrGroupDecl(AttrGroupDecl attrGroup)
        {
            if (attrGroup == null)
            {
                return false;
            }
            bool removed = m_attrGroupDeclList.remove(attrGroup);
            if (removed)
            {
                setModified(true);
            }
            return removed;
        }

        /// <summary>
        /// Linear search of this schema's own attribute groups. It returns the first with the given
        /// name, or null, and throws for a null name.
        /// </summary>
        public AttrGroupDecl getAttrGroupDeclByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            AttrGroupDeclList attrGroupDecls = AttrGroupDecls;
            for (int i = 0, s = attrGroupDecls.size(); i < s; i++)
            {
                AttrGroupDecl attrGroupDecl = attrGroupDecls.get(i);
                if (name.Equals(attrGroupDecl.Name))
                {
                    return attrGroupDecl;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends a simple type, because a null reference means append.
        /// </summary>
        public void addSimpleType(SimpleType simpleType)
        {
            insertSimpleType(simpleType, null);
        }

        /// <summary>
        /// Inserts a simple type before ref_Renamed, or at the end. The name is checked against
        /// both simple and complex types, and an existing member is moved.
        /// </summary>
        public void insertSimpleType(SimpleType simpleType, SimpleType ref_Renamed)
        {
            if (simpleType == null)
            {
                throw new NullReferenceException();
            }
            if (!(simpleType.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_simpleTypeList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            checkSimpleType(simpleType, simpleType.Name);

            if (!isLoading() && m_simpleTypeList.contains(simpleType))
            {
                if (simpleType != ref_Renamed)
                {
                    m_simpleTypeList.remove(simpleType);
                }
                else
                {
                    return;
                }
            }
            else
            {
                setModified(true);
            }

            int n = (ref_Renamed == null) ? m_simpleTypeList.size() : m_simpleTypeList.indexOf(ref_Renamed);
            m_simpleTypeList.add(n, simpleType);
        }

        /// <summary>
        /// Removes a simple type and marks the schema modified only if it was listed.
        /// </summary>
        public bool removeSimpleType(SimpleType simpleType)
        {
            if (simpleType == null)
            {
                return false;
            }
            bool removed = m_simpleTypeList.remove(simpleType);
            if (removed)
            {
                setModified(true);
            }
            return removed;
        }

        /// <summary>
        /// Linear search of this schema's own simple types. It returns the first with the name, or
        /// null, and throws for a null name.
        /// </summary>
        public SimpleType getSimpleTypeByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            SimpleTypeList simpleTypes = SimpleTypes;
            for (int i = 0, s = simpleTypes.size(); i < s; i++)
            {
                SimpleType simpleType = simpleTypes.get(i);
                if (name.Equals(simpleType.Name))
                {
                    return simpleType;
                }
            }
            return null;
        }

        public void addContentType(ContentType conType)
        {
            insertContentType(conType, null);
        }

        /// <summary>
        /// Inserts a content type before ref_Renamed, or at the end. Content type names share one
        /// name space with simple type names.
        /// </summary>
        public void insertContentType(ContentType conType, ContentType ref_Renamed)
        {
            if (conType == null)
            {
                throw new NullReferenceException();
            }
            if (!(conType.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_conTypeList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            checkContentType(conType, conType.Name);

            if (!isLoading() && m_conTypeList.contains(conType))
            {
                if (conType != ref_Renamed)
                {
                    m_conTypeList.remove(conType);
                }
                else
                {
                    return;
                }
            }
            else
            {
                setModified(true);
            }

            int n = (ref_Renamed == null) ? m_conTypeList.size() : m_conTypeList.indexOf(ref_Renamed);
            m_conTypeList.add(n, conType);
        }

        public bool removeContentType(ContentType conType)
        {
            if (conType == null)
            {
                return false;
            }
            bool removed = m_conTypeList.remove(conType);
            if (removed)
            {
                setModified(true);
            }
            return removed;
        }

        /// <summary>
        /// Linear search of this schema's own content types. It returns the first with the name, or
        /// null, and throws for a null name.
        /// </summary>
        public ContentType getContentTypeByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            ContentTypeList contentTypes = ContentTypes;
            for (int i = 0, s = contentTypes.size(); i < s; i++)
            {
                ContentType contentType = contentTypes.get(i);
                if (name.Equals(contentType.Name))
                {
                    return contentType;
                }
            }
            return null;
        }

        public void addGroupDecl(GroupDecl group)
        {
            insertGroupDecl(group, null);
        }

        /// <summary>
        /// Inserts a named model group before ref_Renamed, or at the end, after the group name
        /// check against the merged groups of this schema and its includers.
        /// </summary>
        public void insertGroupDecl(GroupDecl group, GroupDecl ref_Renamed)
        {
            if (group == null)
            {
                throw new NullReferenceException();
            }
            if (!(group.OwnerXMLSchema == this))
            {
                throw new XBRLDataException(ErrorCode.ERROR_DIFFERENT_SCHEMA);
            }
            if (ref_Renamed != null && !m_groupList.contains(ref_Renamed))
            {
                throw new XBRLDataException(ErrorCode.ERROR_NO_SUCH_OBJECT);
            }
            checkGroupDecl(group, group.Name);

            if (!isLoading() && m_groupList.contains(group))
            {
                if (group != ref_Renamed)
                {
                    m_groupList.remove(group);
                }
                else
                {
                    return;
                }
            }
            else
            {
                setModified(true);
            }

            int n = (ref_Renamed == null) ? m_groupList.size() : m_groupList.indexOf(ref_Renamed);
            m_groupList.add(n, group);
        }

        public bool removeGroupDecl(GroupDecl group)
        {
            if (group == null)
            {
                return false;
            }
            bool removed = m_groupList.remove(group);
            if (removed)
            {
                setModified(true);
            }
            return removed;
        }

        /// <summary>
        /// Linear search of this schema's own model groups. It returns the first with the name, or
        /// null, and throws for a null name.
        /// </summary>
        public GroupDecl getGroupDeclByName(string name)
        {
            if (name == null)
            {
                throw new NullReferenceException();
            }
            GroupDeclList groupDecls = GroupDecls;
            for (int i = 0, s = groupDecls.size(); i < s; i++)
            {
                GroupDecl groupDecl = groupDecls.get(i);
                if (name.Equals(groupDecl.Name))
                {
                    return groupDecl;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks a role type id with isRoleType set to true, skipping the check when the role type
        /// is already in its owner's list under the same id. A null role type with a non-null id
        /// counts as not owned, so its id is checked.
        /// </summary>
        public void checkRoleType(RoleType roleType, string id)
        {
            // Ownership is looked up through the role type's own OwnerXMLSchema, not through this
            // schema.
            bool isOwn = roleType != null && roleType.OwnerXMLSchema.RoleTypes.contains(roleType);
            if (id != null && (!isOwn || !id.Equals(roleType.Id)))
            {
                checkId(id, true);
            }
        }

        /// <summary>
        /// Arcrole counterpart of checkRoleType. The id is checked unless it is unchanged on an
        /// already listed arcrole type.
        /// </summary>
        public void checkArcroleType(ArcroleType arcroleType, string id)
        {
            bool isOwn = arcroleType != null && arcroleType.OwnerXMLSchema.ArcroleTypes.contains(arcroleType);
            if (id != null && (!isOwn || !id.Equals(arcroleType.Id)))
            {
                checkId(id, true);
            }
        }

        /// <summary>
        /// Checks a simple type name unless it is unchanged on an already listed type. The check
        /// covers complex type names too.
        /// </summary>
        public void checkSimpleType(SimpleType type, string name)
        {
            bool isOwn = type != null && type.OwnerXMLSchema.SimpleTypes.contains(type);
            if (name != null && (!isOwn || !name.Equals(type.Name)))
            {
                checkNameOfType(name);
            }
        }

        /// <summary>
        /// Checks a content type name with the same skip rule. It shares the type name space with
        /// simple types.
        /// </summary>
        public void checkContentType(ContentType type, string name)
        {
            bool isOwn = type != null && type.OwnerXMLSchema.ContentTypes.contains(type);
            if (name != null && (!isOwn || !name.Equals(type.Name)))
            {
                checkNameOfType(name);
            }
        }

        /// <summary>
        /// Checks a model group name unless it is unchanged on an already listed group.
        /// </summary>
        public void checkGroupDecl(GroupDecl group, string name)
        {
            bool isOwn = group != null && group.OwnerXMLSchema.GroupDecls.contains(group);
            if (name != null && (!isOwn || !name.Equals(group.Name)))
            {
                checkNameOfGroupDecl(name);
            }
        }

        /// <summary>
        /// Checks an attribute group name unless it is unchanged on an already listed group.
        /// </summary>
        public void checkAttrGroupDecl(AttrGroupDecl attrGroup, string name)
        {
            bool isOwn = attrGroup != null && attrGroup.OwnerXMLSchema.AttrGroupDecls.contains(attrGroup);
            if (name != null && (!isOwn || !name.Equals(attrGroup.Name)))
            {
                checkNameOfAttrGroupDecl(name);
            }
        }

        /// <summary>
        /// Entry point for the id test, treating the id as a general one, not a role type id, with
        /// this schema as the source.
        /// </summary>
        public override bool isIdUsed(string id)
        {
            return isIdUsed(id, false, this, new ArrayList());
        }

        /// <summary>
        /// Boolean twin of the four-argument checkId, with the same search order. The base document
        /// ids come first, then the element and attribute id indexes, then role and arcrole type
        /// ids where they apply, and finally each including schema along the same path.
        /// </summary>
        public bool isIdUsed(string id, bool isRoleType, XMLSchema src, ArrayList path)
        {
            // Cycle guard shared along one walk, so each schema is visited once.
            if (path.Contains(this))
            {
                return false;
            }

            path.Add(this);
            try
            {
                // The base document's own ids are checked before the null test.
                if (base.isIdUsed(id))
                {
                    return true;
                }

                if (id == null)
                {
                    return false;
                }
                // These indexes also hold ids pushed up from included schemas.
                if (m_elemDeclMapForId.ContainsKey(id))
                {
                    return true;
                }
                if (m_attrDeclMapForId.ContainsKey(id))
                {
                    return true;
                }

                // A general id is compared with the merged role and arcrole types at every level.
                // A role type id is compared with role and arcrole types only at the source
                // schema, and then only with its own. Example: a role type id that is already used
                // by a role type in an includer is not reported by this branch.
                if (!isRoleType || this == src)
                {
                    //  * This DM not check roles of ARCROLES. Role/Arcrole/XLink cannot share ID
                    //    For roles
                    SetSupport idSet = new HashSetSupport();
                    idSet.Add(id);
                    // isRoleType selects this schema's own role types; otherwise the merged role
                    // types of its include tree are used.
                    RoleTypeList roleTypes = ((isRoleType) ?
                                 RoleTypes : XMLSchemaUtils.getMergedRoleTypes(this));
                    for (int n = 0, s = roleTypes.size(); n < s; n++)
                    {
                        RoleType roleType = roleTypes.get(n);
                        if (idSet.Contains(roleType.Id))
                        {
                            return true;
                        }
                    }
                    //  For arcroles
                    ArcroleTypeList arcroleTypes = ((isRoleType) ?
                                 ArcroleTypes : XMLSchemaUtils.getMergedArcroleTypes(this));
                    for (int n = 0, s = arcroleTypes.size(); n < s; n++)
                    {
                        ArcroleType arcroleType = arcroleTypes.get(n);
                        if (idSet.Contains(arcroleType.Id))
                        {
                            return true;
                        }
                    }
                }

                // Ids must be unique across an include tree, so the search continues upward.
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int n = 0, s = includingSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(n);
                        if (includingSchema.isIdUsed(id, isRoleType, src, path))
                        {
                            return true;
                        }
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
            return false;
        }

        /// <summary>
        /// Throwing form of the id test for general ids, with this schema as the source.
        /// </summary>
        public override void checkId(string id)
        {
            checkId(id, false);
        }

        /// <summary>
        /// Throwing form of the id test with an explicit role type flag and a fresh path.
        /// </summary>
        public void checkId(string id, bool isRoleType)
        {
            checkId(id, isRoleType, this, new ArrayList());
        }

        /// <summary>
        /// Throws the first clash found for the id, in this order: base document ids, element
        /// declaration ids, attribute declaration ids, role type ids, arcrole type ids, and then
        /// the including schemas, recursively. A null id passes once the base check has run.
        /// </summary>
        public void checkId(string id, bool isRoleType, XMLSchema src, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }

            path.Add(this);
            try
            {
                // The base class checks the ids that the document itself tracks, before this
                // schema's own indexes are looked at.
                base.checkId(id);

                if (id == null)
                {
                    return;
                }

                // The error carries the clashing declaration, which may be owned by an included
                // schema.
                if (m_elemDeclMapForId.ContainsKey(id))
                {
                    throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_IDS_WITH_ELEMENT_DECL,
                      new string[] { id }, new Object[] { m_elemDeclMapForId[id] });
                }
                if (m_attrDeclMapForId.ContainsKey(id))
                {
                    throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_IDS_WITH_ATTRIBUTE_DECL,
                      new string[] { id }, new Object[] { m_attrDeclMapForId[id] });
                }

                //  * This DM not check roles of ARCROLES. Role/Arcrole/XLink cannot share ID
                if (!isRoleType || this == src)
                {
                    // For roles
                    SetSupport idSet = new HashSetSupport();
                    idSet.Add(id);
                    RoleTypeList roleTypes = (isRoleType) ?
                                 RoleTypes : XMLSchemaUtils.getMergedRoleTypes(this);
                    for (int n = 0, s = roleTypes.size(); n < s; n++)
                    {
                        RoleType roleType = roleTypes.get(n);
                        if (idSet.Contains(roleType.Id))
                        {
                            throw new XBRLDataException(ErrorCode.ERROR_ROLETYPE_OWN_ID,
                              new string[] { id }, new Object[] { roleType });
                        }
                    }
                    // For arcroles
                    ArcroleTypeList arcroleTypes = (isRoleType) ?
                                 ArcroleTypes : XMLSchemaUtils.getMergedArcroleTypes(this);
                    for (int n = 0, s = arcroleTypes.size(); n < s; n++)
                    {
                        ArcroleType arcroleType = arcroleTypes.get(n);
                        if (idSet.Contains(arcroleType.Id))
                        {
                            throw new XBRLDataException(ErrorCode.ERROR_ARCROLETYPE_OWN_ID,
                              new string[] { id }, new Object[] { arcroleType });
                        }
                    }
                }

                // Walks upward so that an id clashing with anything anywhere in the include tree
                // above this schema is reported.
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int n = 0, s = includingSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(n);
                        includingSchema.checkId(id, isRoleType, src, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }

        }

        /// <summary>
        /// Starts a fresh path for the upward duplicate-name walk.
        /// </summary>
        public void checkNameOfElemDecl(string name)
        {
            checkNameOfElemDecl(name, new ArrayList());
        }

        /// <summary>
        /// Throws when an element declaration name already exists in this schema's index or in any
        /// including schema's index. Because indexes are pushed up, this also catches siblings.
        /// Example: A includes B and C, and B declares x. Adding x to C fails at A, whose index
        /// holds B's x.
        /// </summary>
        public void checkNameOfElemDecl(string name, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }
            path.Add(this);
            try
            {
                if (name == null)
                {
                    return;
                }
                // A direct index lookup, so an own or included declaration with this name counts
                // as a duplicate.
                if (m_elemDeclMapForName.ContainsKey(name))
                {
                    string[] params_Renamed = new string[] { name };
                    Object[] args_Renamed = new Object[] { m_elemDeclMapForName[name] };

                    throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_ELEMENT_DECL_NAME, params_Renamed, args_Renamed);
                }
                // Each includer repeats the check with the shared path, which stops at cycles.
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int i = 0, s = includingSchemas.size(); i < s; i++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(i);
                        includingSchema.checkNameOfElemDecl(name, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Starts a fresh path for the attribute name walk.
        /// </summary>
        public void checkNameOfAttrDecl(string name)
        {
            checkNameOfAttrDecl(name, new ArrayList());
        }

        /// <summary>
        /// Attribute counterpart of the element name walk: the own index first, then each including
        /// schema.
        /// </summary>
        public void checkNameOfAttrDecl(string name, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }
            path.Add(this);
            try
            {
                if (name == null)
                {
                    return;
                }
                if (m_attrDeclMapForName.ContainsKey(name))
                {
                    string[] params_Renamed = new string[] { name };
                    Object[] args_Renamed = new Object[] { m_attrDeclMapForName[name] };
                    throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_ATTRIBUTE_DECL_NAME, params_Renamed, args_Renamed);
                }
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int i = 0, s = includingSchemas.size(); i < s; i++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(i);
                        includingSchema.checkNameOfAttrDecl(name, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Starts a fresh path for the type name walk.
        /// </summary>
        public void checkNameOfType(string name)
        {
            checkNameOfType(name, new ArrayList());
        }

        /// <summary>
        /// Simple and complex types share one name space. The name is checked against the merged
        /// simple types and then the merged complex types of this schema's include tree, and then
        /// up through the includers. Example: if simple type T exists, adding complex type T throws
        /// the simple type duplicate error.
        /// </summary>
        public void checkNameOfType(string name, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }
            path.Add(this);
            try
            {
                if (name == null)
                {
                    return;
                }
                // A one-element set, so the test is a plain lookup of each type's name.
                SetSupport nameSet = new HashSetSupport();
                nameSet.Add(name);
                SimpleTypeList simpleTypes = XMLSchemaUtils.getMergedSimpleTypes(this);
                for (int i = 0, s = simpleTypes.size(); i < s; i++)
                {
                    SimpleType type = simpleTypes.get(i);
                    if (nameSet.Contains(type.Name))
                    {
                        string[] params_Renamed = new string[] { name };
                        Object[] args_Renamed = new Object[] { type };
                        throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_SIMPLETYPE_NAME, params_Renamed, args_Renamed);
                    }
                }
                // Checked only after the simple types, so a name found in both lists reports the
                // simple type error.
                ContentTypeList contentTypes = XMLSchemaUtils.getMergedContentTypes(this);
                for (int i = 0, s = contentTypes.size(); i < s; i++)
                {
                    ContentType type = contentTypes.get(i);
                    if (nameSet.Contains(type.Name))
                    {
                        string[] params_Renamed = new string[] { name };
                        Object[] args_Renamed = new Object[] { type };
                        throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_COMPLEXTYPE_NAME, params_Renamed, args_Renamed);
                    }
                }
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int i = 0, s = includingSchemas.size(); i < s; i++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(i);
                        includingSchema.checkNameOfType(name, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Starts a fresh path for the model group name walk.
        /// </summary>
        public void checkNameOfGroupDecl(string name)
        {
            checkNameOfGroupDecl(name, new ArrayList());
        }

        /// <summary>
        /// Throws when a model group name exists among the merged groups of this schema's include
        /// tree or of any includer above it.
        /// </summary>
        public void checkNameOfGroupDecl(string name, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }
            path.Add(this);
            try
            {
                if (name == null)
                {
                    return;
                }
                SetSupport nameSet = new HashSetSupport();
                nameSet.Add(name);
                GroupDeclList groupDecls = XMLSchemaUtils.getMergedGroupDecls(this);
                for (int i = 0, s = groupDecls.size(); i < s; i++)
                {
                    GroupDecl group = groupDecls.get(i);
                    if (nameSet.Contains(group.Name))
                    {
                        string[] params_Renamed = new string[] { name };
                        Object[] args_Renamed = new Object[] { group };
                        throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_GROUPDECL_NAME, params_Renamed, args_Renamed);
                    }
                }
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int i = 0, s = includingSchemas.size(); i < s; i++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(i);
                        includingSchema.checkNameOfGroupDecl(name, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Starts a fresh path for the attribute group name walk.
        /// </summary>
        public void checkNameOfAttrGroupDecl(string name)
        {
            checkNameOfAttrGroupDecl(name, new ArrayList());
        }

        /// <summary>
        /// Throws when an attribute group name exists among the merged attribute groups here or in
        /// any includer above.
        /// </summary>
        public void checkNameOfAttrGroupDecl(string name, ArrayList path)
        {
            if (path.Contains(this))
            {
                return;
            }
            path.Add(this);
            try
            {
                if (name == null)
                {
                    return;
                }
                SetSupport nameSet = new HashSetSupport();
                nameSet.Add(name);
                AttrGroupDeclList attrGroupDecls = XMLSchemaUtils.getMergedAttrGroupDecls(this);
                for (int i = 0, s = attrGroupDecls.size(); i < s; i++)
                {
                    AttrGroupDecl group = attrGroupDecls.get(i);
                    if (nameSet.Contains(group.Name))
                    {
                        string[] params_Renamed = new string[] { name };
                        Object[] args_Renamed = new Object[] { group };
                        throw new XBRLDataException(ErrorCode.ERROR_DUPLICATE_ATTRGROUPDECL_NAME, params_Renamed, args_Renamed);
                    }
                }
                XBRLDocumentList includingSchemas = IncludingSchemas;
                if (includingSchemas != null)
                {
                    for (int i = 0, s = includingSchemas.size(); i < s; i++)
                    {
                        XMLSchemaInt includingSchema = (XMLSchemaInt)includingSchemas.get(i);
                        includingSchema.checkNameOfAttrGroupDecl(name, path);
                    }
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Recomputes the cached namespace node only when the validator's corpus count has changed
        /// since the last refresh. Example: the count starts at 0. If the validator reports 3, the
        /// node is recomputed and 3 is stored, and later calls reuse it until the count changes. If
        /// the validator still reports 0 on the first call, nothing is computed and the node stays
        /// -1.
        /// </summary>
        public void updateSchemaCorpusIfNeeded()
        {
            if (m_validator != null)
            {
                // The validator object serves as the lock, so its count and its namespace lookup
                // are read together under that lock.
                lock (m_validator)
                {
                    // A plain inequality test, so any change of the count, up or down, triggers a
                    // refresh.
                    if (m_corpusCount != m_validator.CorpusCount)
                    {
                        String ns = getTargetNamespaceOfIncludingSchema();
                        // Uses the effective namespace, so a schema without its own namespace
                        // resolves through its includer. The string is interned before the lookup.
                        m_namespaceNode = (ns != null)
                                          ? m_validator.getNamespace(String.Intern(ns)) : -1;
                        m_corpusCount = m_validator.CorpusCount;
                    }
                }
            }
            else
            {
                // Without a validator there is no corpus, so the node is reset.
                m_namespaceNode = -1;
            }
        }

        /// <summary>
        /// Returns a declaration owned by this schema but not yet added to it. insertElementDecl
        /// accepts only declarations whose OwnerXMLSchema is this schema.
        /// </summary>
        public ElementDecl createElementDecl()
        {
            return new ElementDeclImpl(this);
        }

        /// <summary>
        /// Names and ids are assigned through the declaration's own properties. Uniqueness is
        /// checked only when the declaration is inserted.
        /// </summary>
        public ElementDecl createElementDecl(String name, String id)
        {
            ElementDecl elemDecl = createElementDecl();
            elemDecl.Name = name;
            elemDecl.Id = id;
            return elemDecl;
        }

        /// <summary>
        /// Builds an item: substitution group item in the XBRL instance namespace, the given named
        /// type, and the given period type.
        /// </summary>
        public ElementDecl createElementDeclOfItem(String name, String id, String typeNamespaceURI, String typeLocalName, String periodType)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_INSTANCE_NS_URI, ElementDecl_Fields.SUB_GROUP_ITEM);
            elemDecl.setType(typeNamespaceURI, typeLocalName);
            elemDecl.PeriodType = periodType;
            return elemDecl;
        }

        /// <summary>
        /// Same as the named-type form, but the item carries an inline simple content type.
        /// </summary>
        public ElementDecl createElementDeclOfItem(String name, String id, SimpleContent type, String periodType)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_INSTANCE_NS_URI, ElementDecl_Fields.SUB_GROUP_ITEM);
            elemDecl.ContentType = type;
            elemDecl.PeriodType = periodType;
            return elemDecl;
        }

        /// <summary>
        /// The monetary, shares, pure, decimal, float, double, fraction and string item helpers
        /// below all pass an XBRL instance namespace type to createElementDeclOfItem.
        /// </summary>
        public ElementDecl createElementDeclOfMonetaryItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_MONETARY_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfSharesItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_SHARES_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfPureItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_PURE_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfDecimalItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_DECIMAL_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfFloatItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_FLOAT_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfDoubleItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_DOUBLE_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfFractionItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_FRACTION_ITEM, periodType);
        }

        public ElementDecl createElementDeclOfStringItem(String name, String id, String periodType)
        {
            return createElementDeclOfItem(name, id, ElementDecl_Fields.XBRL_INSTANCE_NS_URI,
                ElementDecl_Fields.TYPE_STRING_ITEM, periodType);
        }

        /// <summary>
        /// Builds a tuple, in the tuple substitution group of the instance namespace, with a named
        /// type.
        /// </summary>
        public ElementDecl createElementDeclOfTuple(String name, String id, String typeNamespaceURI, String typeLocalName)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_INSTANCE_NS_URI, ElementDecl_Fields.SUB_GROUP_TUPLE);
            elemDecl.setType(typeNamespaceURI, typeLocalName);
            return elemDecl;
        }

        /// <summary>
        /// Builds a tuple with an inline complex content type. A null type is passed on as is.
        /// </summary>
        public ElementDecl createElementDeclOfTuple(String name, String id, ComplexContent type)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_INSTANCE_NS_URI, ElementDecl_Fields.SUB_GROUP_TUPLE);
            elemDecl.ContentType = type;
            return elemDecl;
        }

        /// <summary>
        /// Builds a tuple whose content allows any number of item and tuple elements in any order.
        /// It needs the instance schema's item and tuple declarations; when they cannot be found,
        /// the tuple is created without a content type.
        /// </summary>
        public ElementDecl createElementDeclOfWildcardTuple(String name, String id)
        {
            ComplexContent conType = null;
            // The instance schema is looked up in the taxonomy set first, then among this schema's
            // descendants.
            XMLSchema xmlSchema = OwnerTaxonomySet.getXMLSchema(ElementDecl_Fields.XBRL_INSTANCE_NS_URI);
            if (xmlSchema == null)
            {
                xmlSchema = getDescendantOrSelfSchema(ElementDecl_Fields.XBRL_INSTANCE_NS_URI);
            }
            if (xmlSchema != null)
            {
                ElementDecl itemElem = xmlSchema.getElementDeclByName(XBRLWords_Fields.W_ITEM);
                ElementDecl tupleElem = xmlSchema.getElementDeclByName(XBRLWords_Fields.W_TUPLE);
                // Both declarations must exist, or no content model is built at all.
                if (itemElem != null && tupleElem != null)
                {
                    conType = createComplexContent();
                    Choice choice = createChoice();
                    // The choice itself, and each reference inside it, accept 0 to unbounded
                    // occurrences.
                    choice.MinOccurs = 0;
                    choice.MaxOccurs = Particle_Fields.MAX_OCCURS_UNBOUNDED;
                    conType.ModelGroup = choice;
                    ElementRef itemRef = createElementRef(itemElem);
                    ElementRef tupleRef = createElementRef(tupleElem);
                    itemRef.MinOccurs = 0;
                    itemRef.MaxOccurs = Particle_Fields.MAX_OCCURS_UNBOUNDED;
                    tupleRef.MinOccurs = 0;
                    tupleRef.MaxOccurs = Particle_Fields.MAX_OCCURS_UNBOUNDED;
                    choice.addParticle(itemRef);
                    choice.addParticle(tupleRef);
                }
            }
            // conType is still null here if either lookup failed.
            return createElementDeclOfTuple(name, id, conType);
        }

        /// <summary>
        /// Builds a part, in the linkbase namespace's part substitution group, with a named type.
        /// </summary>
        public ElementDecl createElementDeclOfPart(String name, String id, String typeNamespaceURI, String typeLocalName)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_LINKBASE_NS_URI, ElementDecl_Fields.SUB_GROUP_PART);
            elemDecl.setType(typeNamespaceURI, typeLocalName);
            return elemDecl;
        }

        /// <summary>
        /// Builds a part with an inline simple type.
        /// </summary>
        public ElementDecl createElementDeclOfPart(String name, String id, SimpleType type)
        {
            ElementDecl elemDecl = createElementDecl(name, id);
            elemDecl.setSubstitutionGroup(ElementDecl_Fields.XBRL_LINKBASE_NS_URI, ElementDecl_Fields.SUB_GROUP_PART);
            elemDecl.SimpleType = type;
            return elemDecl;
        }

        /// <summary>
        /// Shortcut for a part typed as the XML Schema string type.
        /// </summary>
        public ElementDecl createElementDeclOfStringPart(String name, String id)
        {
            return createElementDeclOfPart(name, id, ElementDecl_Fields.XML_SCHEMA_NS_URI, "string");
        }

        /// <summary>
        /// The factories below each return a new object bound to this schema, which the caller then
        /// attaches where needed.
        /// </summary>
        public Appinfo createAppinfo()
        {
            return new AppinfoImpl(this);
        }

        public XSDocumentation createXSDocumentation()
        {
            return new XSDocumentationImpl(this);
        }

        public Choice createChoice()
        {
            return new ChoiceImpl(this);
        }

        public Sequence createSequence()
        {
            return new SequenceImpl(this);
        }

        public All createAll()
        {
            return new AllImpl(this);
        }

        public ElementRef createElementRef()
        {
            return new ElementRefImpl(this);
        }

        /// <summary>
        /// Returns an element reference already pointing at the given declaration.
        /// </summary>
        public ElementRef createElementRef(ElementDecl elemDecl)
        {
            ElementRef elemRef = createElementRef();
            elemRef.ElementDecl = elemDecl;
            return elemRef;
        }

        public Any createAny()
        {
            return new AnyImpl(this);
        }

        public GroupDecl createGroupDecl()
        {
            return new GroupDeclImpl(this);
        }

        /// <summary>
        /// A named model group that still has to be added with insertGroupDecl.
        /// </summary>
        public GroupDecl createGroupDecl(String name)
        {
            GroupDecl groupDecl = createGroupDecl();
            groupDecl.Name = name;
            return groupDecl;
        }

        public GroupRef createGroupRef()
        {
            return new GroupRefImpl(this);
        }

        public GroupRef createGroupRef(GroupDecl group)
        {
            GroupRef groupRef = createGroupRef();
            groupRef.GroupDecl = group;
            return groupRef;
        }

        public AttrDecl createAttrDecl()
        {
            return new AttrDeclImpl(this);
        }

        public AttrDecl createAttrDecl(String name, String id)
        {
            AttrDecl attrDecl = createAttrDecl();
            attrDecl.Name = name;
            attrDecl.Id = id;
            return attrDecl;
        }

        public AttrGroupDecl createAttrGroupDecl()
        {
            return new AttrGroupDeclImpl(this);
        }

        public AttrGroupDecl createAttrGroupDecl(String name)
        {
            AttrGroupDecl attrGroup = createAttrGroupDecl();
            attrGroup.Name = name;
            return attrGroup;
        }

        public AttrGroupRef createAttrGroupRef()
        {
            return new AttrGroupRefImpl(this);
        }

        public AttrGroupRef createAttrGroupRef(AttrGroupDecl attrGroup)
        {
            AttrGroupRef attrGroupRef = createAttrGroupRef();
            attrGroupRef.AttrGroupDecl = attrGroup;
            return attrGroupRef;
        }

        public AnyAttr createAnyAttr()
        {
            return new AnyAttrImpl(this);
        }

        public ComplexContent createComplexContent()
        {
            return new ComplexContentImpl(this);
        }

        public ComplexContent createComplexContent(String name)
        {
            ComplexContent conType = createComplexContent();
            conType.Name = name;
            return conType;
        }

        /// <summary>
        /// Complex content with a name and a base type given by namespace and local name.
        /// </summary>
        public ComplexContent createComplexContent(String name, String baseNamespaceURI, String baseLocalName)
        {
            ComplexContent conType = createComplexContent();
            conType.Name = name;
            conType.setBase(baseNamespaceURI, baseLocalName);
            return conType;
        }

        public SimpleContent createSimpleContent()
        {
            return new SimpleContentImpl(this);
        }

        public SimpleContent createSimpleContent(String name)
        {
            SimpleContent conType = createSimpleContent();
            conType.Name = name;
            return conType;
        }

        public SimpleContent createSimpleContent(String name, String baseNamespaceURI, String baseLocalName)
        {
            SimpleContent conType = createSimpleContent();
            conType.Name = name;
            conType.setBase(baseNamespaceURI, baseLocalName);
            return conType;
        }

        public SimpleType createSimpleType()
        {
            return new SimpleTypeImpl(this);
        }

        public SimpleType createSimpleType(String name)
        {
            SimpleType simType = createSimpleType();
            simType.Name = name;
            return simType;
        }

        public SimpleType createSimpleType(String name, String baseNamespaceURI, String baseLocalName)
        {
            SimpleType simType = createSimpleType();
            simType.Name = name;
            simType.setBase(baseNamespaceURI, baseLocalName);
            return simType;
        }

        /// <summary>
        /// The facet factories below each create a facet bound to this schema, optionally with its
        /// value set from the string as given.
        /// </summary>
        public Enumeration createEnumeration()
        {
            return new EnumerationImpl(this);
        }

        public Enumeration createEnumeration(String value_Renamed)
        {
            Enumeration enumeration = createEnumeration();
            enumeration.Value = value_Renamed;
            return enumeration;
        }

        public FractionDigits createFractionDigits()
        {
            return new FractionDigitsImpl(this);
        }

        public FractionDigits createFractionDigits(String value_Renamed)
        {
            FractionDigits digits = createFractionDigits();
            digits.Value = value_Renamed;
            return digits;
        }

        public Length createLength()
        {
            return new LengthImpl(this);
        }

        public Length createLength(String value_Renamed)
        {
            Length length = createLength();
            length.Value = value_Renamed;
            return length;
        }

        public MaxExclusive createMaxExclusive()
        {
            return new MaxExclusiveImpl(this);
        }

        public MaxExclusive createMaxExclusive(String value_Renamed)
        {
            MaxExclusive max = createMaxExclusive();
            max.Value = value_Renamed;
            return max;
        }

        public MaxInclusive createMaxInclusive()
        {
            return new MaxInclusiveImpl(this);
        }

        public MaxInclusive createMaxInclusive(String value_Renamed)
        {
            MaxInclusive max = createMaxInclusive();
            max.Value = value_Renamed;
            return max;
        }

        public MaxLength createMaxLength()
        {
            return new MaxLengthImpl(this);
        }

        public MaxLength createMaxLength(String value_Renamed)
        {
            MaxLength max = createMaxLength();
            max.Value = value_Renamed;
            return max;
        }

        public MinExclusive createMinExclusive()
        {
            return new MinExclusiveImpl(this);
        }

        public MinExclusive createMinExclusive(String value_Renamed)
        {
            MinExclusive min = createMinExclusive();
            min.Value = value_Renamed;
            return min;
        }

        public MinInclusive createMinInclusive()
        {
            return new MinInclusiveImpl(this);
        }

        public MinInclusive createMinInclusive(String value_Renamed)
        {
            MinInclusive min = createMinInclusive();
            min.Value = value_Renamed;
            return min;
        }

        public MinLength createMinLength()
        {
            return new MinLengthImpl(this);
        }

        public MinLength createMinLength(String value_Renamed)
        {
            MinLength min = createMinLength();
            min.Value = value_Renamed;
            return min;
        }

        public Pattern createPattern()
        {
            return new PatternImpl(this);
        }

        public Pattern createPattern(String value_Renamed)
        {
            Pattern pattern = createPattern();
            pattern.Value = value_Renamed;
            return pattern;
        }

        public TotalDigits createTotalDigits()
        {
            return new TotalDigitsImpl(this);
        }

        public TotalDigits createTotalDigits(String value_Renamed)
        {
            TotalDigits digits = createTotalDigits();
            digits.Value = value_Renamed;
            return digits;
        }

        public WhiteSpace createWhiteSpace()
        {
            return new WhiteSpaceImpl(this);
        }

        public WhiteSpace createWhiteSpace(String value_Renamed)
        {
            WhiteSpace whitespace = createWhiteSpace();
            whitespace.Value = value_Renamed;
            return whitespace;
        }

        /// <summary>
        /// Role and arcrole types get the schema's validator and data properties, so their own
        /// setters can validate.
        /// </summary>
        public ArcroleType createArcroleType()
        {
            return new ArcroleTypeImpl(this, m_validator, m_xdProps, false);
        }

        public ArcroleType createArcroleType(String arcroleURI, String cyclesAllowed)
        {
            ArcroleType arcroleType = createArcroleType();
            arcroleType.ArcroleURI = arcroleURI;
            arcroleType.CyclesAllowed = cyclesAllowed;
            return arcroleType;
        }

        /// <summary>
        /// The usedOn object is built from the expanded name before the URI and the cyclesAllowed
        /// value are set.
        /// </summary>
        public ArcroleType createArcroleType(String arcroleURI, String usedOn, String cyclesAllowed)
        {
            ArcroleType arcroleType = createArcroleType();
            // createUsedOn assigns the string through the Value property, which the UsedOn object
            // interprets.
            UsedOn usedOnObj = createUsedOn(usedOn);
            arcroleType.ArcroleURI = arcroleURI;
            arcroleType.addUsedOn(usedOnObj);
            arcroleType.CyclesAllowed = cyclesAllowed;
            return arcroleType;
        }

        public RoleType createRoleType()
        {
            return new RoleTypeImpl(this, m_validator, m_xdProps, false);
        }

        public RoleType createRoleType(String roleURI)
        {
            RoleType roleType = createRoleType();
            roleType.RoleURI = roleURI;
            return roleType;
        }

        public RoleType createRoleType(String roleURI, String usedOn)
        {
            RoleType roleType = createRoleType();
            UsedOn usedOnObj = createUsedOn(usedOn);
            roleType.RoleURI = roleURI;
            roleType.addUsedOn(usedOnObj);
            return roleType;
        }

        /// <summary>
        /// A definition is not bound to any schema, unlike the other factories.
        /// </summary>
        public Definition createDefinition()
        {
            return new DefinitionImpl();
        }

        /// <summary>
        /// The usedOn object is given the validator and data properties, not the schema.
        /// </summary>
        public UsedOn createUsedOn()
        {
            return new UsedOnImpl(m_validator, m_xdProps);
        }

        public UsedOn createUsedOn(string namespaceURI, string localName)
        {
            UsedOn usedOn = createUsedOn();
            usedOn.setValue(namespaceURI, localName);
            return usedOn;
        }

        /// <summary>
        /// Sets the whole expanded name string through the Value property.
        /// </summary>
        public UsedOn createUsedOn(string expandedName)
        {
            UsedOn usedOn = createUsedOn();
            usedOn.Value = expandedName;
            return usedOn;
        }

        /// <summary>
        /// Called by the parent's insert methods. It adds without a duplicate check, so those
        /// callers test ParentSchemas first.
        /// </summary>
        public void addParentSchema(XMLSchema parentSchema)
        {
            m_parentSchemaList.add(parentSchema);
        }

        /// <summary>
        /// Called by the parent's remove methods when unlinking this schema.
        /// </summary>
        public void removeParentSchema(XMLSchema parentSchema)
        {
            m_parentSchemaList.remove(parentSchema);
        }

        // For Custom Action Framework Compliance
        public ElementDecl createNewElementDecl()
        {
            // These Custom Action Framework entry points each forward unchanged to the matching
            // create method.
            return createElementDecl();
        }

        // For Custom Action Framework Compliance
        public ElementDecl createNewElementDeclWithName(String name, String id)
        {
            return createElementDecl(name, id);
        }

        // For Custom Action Framework Compliance
        public ElementRef createNewElementRef()
        {
            return createElementRef();
        }

        // For Custom Action Framework Compliance
        public ElementRef createNewElementRefWithElementDecl(ElementDecl elemDecl)
        {
            return createElementRef(elemDecl);
        }

        // For Custom Action Framework Compliance
        public Enumeration createNewEnumeration()
        {
            return createEnumeration();
        }

        // For Custom Action Framework Compliance
        public Enumeration createNewEnumerationWithValue(string value_Renamed)
        {
            return createEnumeration(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public FractionDigits createNewFractionDigits()
        {
            return createFractionDigits();
        }

        // For Custom Action Framework Compliance
        public FractionDigits createNewFractionDigitsWithValue(string value_Renamed)
        {
            return createFractionDigits(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public Length createNewLength()
        {
            return createLength();
        }

        // For Custom Action Framework Compliance
        public Length createNewLengthWithValue(string value_Renamed)
        {
            return createLength(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MaxExclusive createNewMaxExclusive()
        {
            return createMaxExclusive();
        }

        // For Custom Action Framework Compliance
        public MaxExclusive createNewMaxExclusiveWithValue(string value_Renamed)
        {
            return createMaxExclusive(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MaxInclusive createNewMaxInclusive()
        {
            return createMaxInclusive();
        }

        // For Custom Action Framework Compliance
        public MaxInclusive createNewMaxInclusiveWithValue(string value_Renamed)
        {
            return createMaxInclusive(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MaxLength createNewMaxLength()
        {
            return createMaxLength();
        }

        // For Custom Action Framework Compliance
        public MaxLength createNewMaxLengthWithValue(string value_Renamed)
        {
            return createMaxLength(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MinExclusive createNewMinExclusive()
        {
            return createMinExclusive();
        }

        // For Custom Action Framework Compliance
        public MinExclusive createNewMinExclusiveWithValue(string value_Renamed)
        {
            return createMinExclusive(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MinInclusive createNewMinInclusive()
        {
            return createMinInclusive();
        }

        // For Custom Action Framework Compliance
        public MinInclusive createNewMinInclusiveWithValue(string value_Renamed)
        {
            return createMinInclusive(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public MinLength createNewMinLength()
        {
            return createMinLength();
        }

        // For Custom Action Framework Compliance
        public MinLength createNewMinLengthWithValue(string value_Renamed)
        {
            return createMinLength(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public Pattern createNewPattern()
        {
            return createPattern();
        }

        // For Custom Action Framework Compliance
        public Pattern createNewPatternWithValue(string value_Renamed)
        {
            return createPattern(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public TotalDigits createNewTotalDigits()
        {
            return createTotalDigits();
        }

        // For Custom Action Framework Compliance
        public TotalDigits createNewTotalDigitsWithValue(string value_Renamed)
        {
            return createTotalDigits(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public WhiteSpace createNewWhiteSpace()
        {
            return createWhiteSpace();
        }

        // For Custom Action Framework Compliance
        public WhiteSpace createNewWhiteSpaceWithValue(string value_Renamed)
        {
            return createWhiteSpace(value_Renamed);
        }

        // For Custom Action Framework Compliance
        public ArcroleType createNewArcroleType()
        {
            return createArcroleType();
        }

        // For Custom Action Framework Compliance
        public ArcroleType createNewArcroleTypeWithRoleURI(string arcroleURI, string cyclesAllowed)
        {
            return createArcroleType(arcroleURI, cyclesAllowed);
        }

        // For Custom Action Framework Compliance
        public ArcroleType createNewArcroleTypeWithUsedOn(string arcroleURI, string usedOn, string cyclesAllowed)
        {
            return createArcroleType(arcroleURI, usedOn, cyclesAllowed);
        }

        // For Custom Action Framework Compliance
        public RoleType createNewRoleType()
        {
            return createRoleType();
        }

        // For Custom Action Framework Compliance
        public RoleType createNewRoleTypeWithRoleURI(string roleURI)
        {
            return createRoleType(roleURI);
        }

        // For Custom Action Framework Compliance
        public RoleType createNewRoleTypeWithUsedOn(string roleURI, string usedOn)
        {
            return createRoleType(roleURI, usedOn);
        }

        // For Custom Action Framework Compliance
        public UsedOn createNewUsedOn()
        {
            return createUsedOn();
        }

        // For Custom Action Framework Compliance
        public UsedOn createNewUsedOnWithName(string namespaceURI, string localName)
        {
            return createUsedOn(namespaceURI, localName);
        }

        // For Custom Action Framework Compliance
        public UsedOn createNewUsedOnWithExpandedName(string expandedName)
        {
            return createUsedOn(expandedName);
        }

        /// <summary>
        /// Convenience form of isModified with no processed set.
        /// </summary>
        public bool isModified()
        {
            return isModified(null);
        }

        /// <summary>
        /// True only when this schema's own flag is set and the taxonomy set also reports as
        /// modified for the given processed set.
        /// </summary>
        public bool isModified(SetSupport procSet)
        {
            if (!m_modified)
            {
                return false;
            }

            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            // A clean taxonomy set overrides this schema's flag.
            if (!taxonomySet.isModified(procSet))
            {
                return false;
            }
            // m_modified is true at this point.
            return m_modified;
        }

        public void setModified(bool modified)
        {
            setModified(modified, null);
        }

        /// <summary>
        /// No-op when the value is unchanged or while the taxonomy set is loading. Setting the flag
        /// spreads it up to the taxonomy set and every parent schema. Clearing it spreads down to
        /// every top-level declaration and to each included and base schema. procSet is passed
        /// along to XMLSchemaUtils.setModified on every call.
        /// </summary>
        public void setModified(bool modified, SetSupport procSet)
        {
            // The early exit also ends mutual recursion once a schema already holds the requested
            // value.
            if (modified == m_modified)
            {
                return;
            }
            TaxonomySetImpl taxonomySet = (TaxonomySetImpl)OwnerTaxonomySet;
            // While loading, the flag keeps its value, so objects read from files start out clean.
            if (taxonomySet.isLoading())
            {
                return;
            }

            m_modified = modified;
            // Upward propagation, so containers show as dirty when something inside them changes.
            if (modified)
            {
                // The taxonomy set is marked first, then each importer and includer.
                XMLSchemaUtils.setModified(taxonomySet, true, procSet);

                XBRLDocumentList parentSchemas = ParentSchemas;
                for (int n = 0, s = parentSchemas.size(); n < s; n++)
                {
                    XMLSchema schema = (XMLSchema)parentSchemas.get(n);
                    XMLSchemaUtils.setModified(schema, true, procSet);
                }
            }
            else
            {
                // Downward propagation: every declaration and child schema is marked clean in
                // turn.
                ElementDeclList elemDecls = ElementDecls;
                for (int n = 0, s = elemDecls.size(); n < s; n++)
                {
                    ElementDecl elemDecl = elemDecls.get(n);
                    XMLSchemaUtils.setModified(elemDecl, false, procSet);
                }

                AttrDeclList attrDecls = AttrDecls;
                for (int n = 0, s = attrDecls.size(); n < s; n++)
                {
                    AttrDecl attrDecl = attrDecls.get(n);
                    XMLSchemaUtils.setModified(attrDecl, false, procSet);
                }

                SimpleTypeList simpleTypes = SimpleTypes;
                for (int n = 0, s = simpleTypes.size(); n < s; n++)
                {
                    SimpleType type = simpleTypes.get(n);
                    XMLSchemaUtils.setModified(type, false, procSet);
                }

                ContentTypeList conTypes = ContentTypes;
                for (int n = 0, s = conTypes.size(); n < s; n++)
                {
                    ContentType type = conTypes.get(n);
                    XMLSchemaUtils.setModified(type, false, procSet);
                }

                GroupDeclList groupDecls = GroupDecls;
                for (int n = 0, s = groupDecls.size(); n < s; n++)
                {
                    GroupDecl group = groupDecls.get(n);
                    XMLSchemaUtils.setModified(group, false, procSet);
                }

                AttrGroupDeclList attrGroupDecls = AttrGroupDecls;
                for (int n = 0, s = attrGroupDecls.size(); n < s; n++)
                {
                    AttrGroupDecl attrGroup = attrGroupDecls.get(n);
                    XMLSchemaUtils.setModified(attrGroup, false, procSet);
                }

                // Child schemas are cleared too, which in turn clear their own declarations.
                XBRLDocumentList impSchemas = IncludedSchemas;
                for (int n = 0, s = impSchemas.size(); n < s; n++)
                {
                    XMLSchema impSchema = (XMLSchema)impSchemas.get(n);
                    XMLSchemaUtils.setModified(impSchema, false, procSet);
                }

                XBRLDocumentList impbSchemas = BaseSchemas;
                for (int n = 0, s = impbSchemas.size(); n < s; n++)
                {
                    XMLSchema impbSchema = (XMLSchema)impbSchemas.get(n);
                    XMLSchemaUtils.setModified(impbSchema, false, procSet);
                }
            }
        }

        //Dissect namespace extensions
        public override void setDocument(XmlDocument xsDoc)
        {
            // Keeps a reduced copy of the document. Top-level nodes that can be imported are
            // copied in order, and the root element is copied shallowly. Only the root's children
            // that are not XML Schema components recognised by isSupportedSchemaComponentLocalName
            // are kept. Example: a schema holding only element declarations reduces to a bare
            // root, and null is stored.
            XmlDocument xsDocBase = null;
            if (xsDoc != null)
            {
                xsDocBase = XMLUtils.newDocument();
                // Walks the top-level siblings of the source document, such as the declaration,
                // comments and the root.
                XmlNode curNode = xsDoc.FirstChild;
                while (curNode != null)
                {

                    // The root element is imported without its children, which copyDocElem then
                    // filters.
                    if (curNode.NodeType == XmlNodeType.Element)
                    {
                        // Add document node
                        XmlElement elemNode = (XmlElement)xsDocBase.ImportNode(curNode, false);
                        xsDocBase.AppendChild(elemNode);
                        // copyDocElem needs the element already attached to the new document,
                        // because it imports nodes through OwnerDocument.
                        copyDocElem(elemNode, (XmlElement)curNode);
                    }
                    else if (XMLUtils.isImportableNode(curNode))
                    {
                        // Other importable top-level nodes are copied deeply.
                        xsDocBase.AppendChild(xsDocBase.ImportNode(curNode, true));
                    }
                    curNode = curNode.NextSibling;
                }

                // One child whose root has no children means nothing beyond the modelled
                // components was found, so null is stored instead of an empty shell.
                if (xsDocBase.ChildNodes.Count == 1 &&
                    xsDocBase.DocumentElement != null &&
                    xsDocBase.DocumentElement.ChildNodes.Count == 0)
                {
                    xsDocBase = null;
                }
            }

            // Hands the reduced document, or null, to the base class.
            base.setDocument(xsDocBase);
        }

        /// <summary>
        /// Copies the children of the source root that the object model does not represent.
        /// Supported XML Schema components are skipped, as are text nodes and nodes that cannot be
        /// imported.
        /// </summary>
        private void copyDocElem(XmlElement destDocElem, XmlElement srcDocElem)
        {
            XmlDocument destDoc = destDocElem.OwnerDocument;
            XmlNode curNode = srcDocElem.FirstChild;
            while (curNode != null)
            {
                if (curNode.NodeType == XmlNodeType.Element)
                {
                    String curNamespaceURI = curNode.NamespaceURI;
                    String curLocalName = curNode.LocalName;
                    // Both the XML Schema namespace and a supported local name are required to
                    // skip an element. Elements in other namespaces are always kept.
                    if (XBRLStringManager.isXmlSchemaNsURI(curNamespaceURI) &&
                        XBRLStringManager.isSupportedSchemaComponentLocalName(curLocalName))
                    {
                        // The cursor must advance before continue, or the loop would revisit the
                        // same node.
                        curNode = curNode.NextSibling;
                        continue;
                    }
                }
                else if (!XMLUtils.isImportableNode(curNode) || XMLUtils.isTextNode(curNode))
                {
                    // Text nodes are dropped along with non-importable nodes, so whitespace
                    // between components is not kept.
                    curNode = curNode.NextSibling;
                    continue;
                }

                // Kept nodes are imported deeply.
                destDocElem.AppendChild(destDoc.ImportNode(curNode, true));
                curNode = curNode.NextSibling;
            }
        }

        /// <summary>
        /// Rebuilds the descendant lists of this schema and all its ancestors, then the taxonomy
        /// set's all-schema list. The link and unlink methods call it after every change.
        /// </summary>
        private void updateDescendantAndSelfSchemaList()
        {
            // A fresh path guards the upward walk against include or import cycles.
            updateDescendantAndSelfSchemaList(new ArrayList());
            ((TaxonomySetImpl)OwnerTaxonomySet).updateAllSchemaList();
        }

        /// <summary>
        /// Rebuilds this schema's list, then walks to each parent with the shared path, because
        /// every ancestor's list embeds this one's.
        /// </summary>
        public void updateDescendantAndSelfSchemaList(ArrayList path)
        {
            // Holds this schema's lock during its own rebuild and the recursive walk to its
            // parents.
            lock (this)
            {
                // Cycle guard: a schema already on the path is not rebuilt again in this walk.
                if (path.Contains(this))
                {
                    return;
                }
                path.Add(this);

                try
                {
                    // The own list is rebuilt first, so parents that copy it see the new contents.
                    updateDescendantAndSelfSchemaList_sub();

                    // Parents cover both importers and includers, because both embed this schema's
                    // descendants.
                    XBRLDocumentList parentSchemas = ParentSchemas;
                    for (int n = 0, s = parentSchemas.size(); n < s; n++)
                    {
                        XMLSchemaInt parentSchema = (XMLSchemaInt)parentSchemas.get(n);
                        parentSchema.updateDescendantAndSelfSchemaList(path);
                    }
                }
                finally
                {
                    // Pops this schema on every exit, so sibling branches can still visit it.
                    Support.Support.StackPop(path);
                }
            }
        }

        /// <summary>
        /// Clears the list, puts this schema back first, and then merges the descendants of each
        /// included schema followed by each base schema.
        /// </summary>
        private void updateDescendantAndSelfSchemaList_sub()
        {
            // The list is rebuilt from scratch, so unlinked schemas drop out.
            m_desAndSelfSchemaList.clear();
            m_desAndSelfSchemaList.add(this);

            XBRLDocumentList includedSchemas = IncludedSchemas;
            for (int n = 0, s = includedSchemas.size(); n < s; n++)
            {
                XMLSchema includedSchema = (XMLSchema)includedSchemas.get(n);
                embedDescendantAndSelfSchemas(includedSchema);
            }
            // Included descendants come before base ones in the resulting order.
            XBRLDocumentList baseSchemas = BaseSchemas;
            for (int n = 0, s = baseSchemas.size(); n < s; n++)
            {
                XMLSchema baseSchema = (XMLSchema)baseSchemas.get(n);
                embedDescendantAndSelfSchemas(baseSchema);
            }
        }

        /// <summary>
        /// Merges a child's descendant list into this one without duplicates, keeping the child's
        /// order. If the child's list already contains this schema, the schemas form a cycle and
        /// that list may not be current yet, so the subtree is walked directly instead.
        /// </summary>
        private void embedDescendantAndSelfSchemas(XMLSchema schema)
        {
            XBRLDocumentList schemasInCurSchema = schema.DescendantAndSelfSchemas;
            // The cycle case walks the structure rather than copying the child's list.
            if (schemasInCurSchema.contains(this))
            {
                // recursive
                embedDescendantAndSelfSchemas(schema, new ArrayList());
            }
            else
            {
                // Non-cycle case: the entries of the child's list are appended in order, skipping
                // those already present.
                for (int i = 0, s = schemasInCurSchema.size(); i < s; i++)
                {
                    XMLSchema schemaInCurSchema = (XMLSchema)schemasInCurSchema.get(i);
                    if (!m_desAndSelfSchemaList.contains(schemaInCurSchema))
                    {
                        m_desAndSelfSchemaList.add(schemaInCurSchema);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first walk over the included and base schemas of a subtree. Each unseen schema is
        /// added, and the path stops any cycle.
        /// </summary>
        private void embedDescendantAndSelfSchemas(XMLSchema schema, ArrayList path)
        {
            // A schema already on the current path is skipped, which ends the recursion around a
            // cycle.
            if (path.Contains(schema))
            {
                return;
            }
            path.Add(schema);
            try
            {
                // Duplicates reached through different branches are added only once.
                if (!m_desAndSelfSchemaList.contains(schema))
                {
                    m_desAndSelfSchemaList.add(schema);
                }

                XBRLDocumentList includedSchemas = schema.IncludedSchemas;
                for (int n = 0, s = includedSchemas.size(); n < s; n++)
                {
                    XMLSchema includedSchema = (XMLSchema)includedSchemas.get(n);
                    embedDescendantAndSelfSchemas(includedSchema, path);
                }
                XBRLDocumentList baseSchemas = schema.BaseSchemas;
                for (int n = 0, s = baseSchemas.size(); n < s; n++)
                {
                    XMLSchema baseSchema = (XMLSchema)baseSchemas.get(n);
                    embedDescendantAndSelfSchemas(baseSchema, path);
                }
            }
            finally
            {
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Returns the first schema in DescendantAndSelfSchemas whose target namespace equals the
        /// given one, or null when there is none. A null argument throws.
        /// </summary>
        public XMLSchema getDescendantOrSelfSchema(string namespace_Renamed)
        {
            if (namespace_Renamed == null)
            {
                throw new NullReferenceException();
            }
            XBRLDocumentList desAndSelfSchemas = DescendantAndSelfSchemas;
            for (int i = 0, s = desAndSelfSchemas.size(); i < s; i++)
            {
                XMLSchema desAndSelfSchema = (XMLSchema)desAndSelfSchemas.get(i);
                // Schemas without a namespace are compared using Utils.getNonNullString, so they
                // never match as null.
                String ns = Utils.getNonNullString(desAndSelfSchema.TargetNamespace);
                if (namespace_Renamed.Equals(ns))
                {
                    return desAndSelfSchema;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the annotation number stored in the linkbase reference properties for this link
        /// type and linkbase. It falls back to 1 when no properties exist.
        /// </summary>
        public int getAnnotationNumber(LinkType linkType, Linkbase linkbase)
        {
            LinkbaseRefPropsBaseImpl props = (LinkbaseRefPropsBaseImpl)
                                              getLinkbaseRefProps(linkType, linkbase);
            if (props != null)
            {
                return props.AnnotationNumber;
            }
            // Default used when there are no properties.
            return 1;
        }

        /// <summary>
        /// Stores the annotation number. When no properties exist, the value is silently dropped.
        /// </summary>
        public void setAnnotationNumber(LinkType linkType, Linkbase linkbase, int num)
        {
            LinkbaseRefPropsBaseImpl props = (LinkbaseRefPropsBaseImpl)
                                              getLinkbaseRefProps(linkType, linkbase);
            if (props != null)
            {
                props.AnnotationNumber = num;
            }
        }

        /// <summary>
        /// Appinfo counterpart of getAnnotationNumber, also defaulting to 1.
        /// </summary>
        public int getAppinfoNumber(LinkType linkType, Linkbase linkbase)
        {
            LinkbaseRefPropsBaseImpl props = (LinkbaseRefPropsBaseImpl)
                                              getLinkbaseRefProps(linkType, linkbase);
            if (props != null)
            {
                return props.AppinfoNumber;
            }
            return 1;
        }

        /// <summary>
        /// Appinfo counterpart of setAnnotationNumber, also a no-op without properties.
        /// </summary>
        public void setAppinfoNumber(LinkType linkType, Linkbase linkbase, int num)
        {
            LinkbaseRefPropsBaseImpl props = (LinkbaseRefPropsBaseImpl)
                                              getLinkbaseRefProps(linkType, linkbase);
            if (props != null)
            {
                props.AppinfoNumber = num;
            }
        }

        /// <summary>
        /// Moves a role type in the URI index from oldName to newName. A null oldName means there
        /// is nothing to remove, and a null newName means remove only. Example: renaming A from u1
        /// to u2 drops u1 if it maps to A, then maps u2 to A.
        /// </summary>
        public void updateRoleTypeMap(RoleType roleType, string oldName, string newName)
        {
            // The old key is removed only if it still maps to this role type, so another type
            // already stored under that URI is left in place.
            if (oldName != null && m_roleTypeMapForName[oldName] == roleType)
            {
                m_roleTypeMapForName.Remove(oldName);
            }
            // The new key is overwritten unconditionally.
            if (newName != null)
            {
                m_roleTypeMapForName[newName] = roleType;
            }
        }

        /// <summary>
        /// Arcrole counterpart of updateRoleTypeMap, with the same guard on the old key and the
        /// same overwrite of the new key.
        /// </summary>
        public void updateArcroleTypeMap(ArcroleType arcroleType, string oldName, string newName)
        {
            if (oldName != null && m_arcroleTypeMapForName[oldName] == arcroleType)
            {
                m_arcroleTypeMapForName.Remove(oldName);
            }
            if (newName != null)
            {
                m_arcroleTypeMapForName[newName] = arcroleType;
            }
        }

        /// <summary>
        /// Serialization constructor. Only the base class restores state; none of this class's
        /// fields are set here.
        /// </summary>
        private XMLSchemaImpl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        
        /// <summary>
        /// Leaves every field at its default, so all lists and indexes are null until assigned
        /// elsewhere.
        /// </summary>
        internal XMLSchemaImpl() {}

        /// <summary>
        /// Adds nothing beyond what the base class writes.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
