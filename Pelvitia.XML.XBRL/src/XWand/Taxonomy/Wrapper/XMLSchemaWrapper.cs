using System.Collections;

using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Common.Wrapper;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Wrapper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Impl;
using Pelvitia.XML.XBRL.Xsc;
using System;



namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Wrapper
{
	/// <summary> This is an implementation of the 'XMLSchema' interface, which represents W3C XML Schema.
	/// The object of this class is created, and is managed in the 'TaxonomySet' object.
	/// This class is also used as a wrapped object.
	/// </summary>
	/// <seealso cref="XMLSchema">
	/// </seealso>
	[System.Serializable]
	public sealed class XMLSchemaWrapper : XBRLDocumentWrapper, XMLSchemaInt
	{
		//------------------------------------------------------------
		// Wrapped object
		//------------------------------------------------------------
		private XMLSchema m_orgSchema = null;

		/// <summary>The XBRL validator, which has various schemas.
		/// </summary>
		private XBRLValidator m_validator;

		/// <summary>The data properties, which represents controling values for controling validations.</summary>
		private XBRLDataProperties m_xdProps;

		// List of base schemas 
		private XBRLDocumentListImpl m_wrpSchemaList;
		// List of included schemas 
		private XBRLDocumentListImpl m_wrpIncSchemaList;
		// List of element delcs
        private ElementDeclListImpl m_wrpElemDeclList;

	    // List of arcrole type
	    private ArcroleTypeListImpl m_wrpArcroleTypeList = null;
        // List of role type
        private RoleTypeListImpl m_wrpRoleTypeList = null;

        // List of attribute delcs
	    private AttrDeclListImpl m_wrpAttrDeclList = null;
        // List of attribute group delcs
	    private AttrGroupDeclListImpl m_wrpAttrGroupDeclList = null;
        // List of simple type delcs
	    private SimpleTypeListImpl m_wrpSimpleTypeList = null;
        // List of content type delcs
	    private ContentTypeListImpl m_wrpConTypeList = null;
        // List of group delcs
	    private GroupDeclListImpl m_wrpGroupList = null;

		// List of parent schemas
		private XBRLDocumentListImpl m_wrpPSchemaList;

		//------------------
		// Validation extension
		private long m_corpusCount;
		private int m_wrpNamespaceNode;
		/// <summary>List of descendant and self schemas</summary>
		private XBRLDocumentListImpl m_wrpDesAndSelfSchemaList;
	    
		/// <summary>
		/// Get the value of Target namespace.
		/// </summary>
		/// <returns> The 'targetNamespace' value.</returns>
		public string TargetNamespace
		{
			// This view is read-only: every getter reads the wrapped schema and every setter
			// throws NotSupportedException.
			get{ return m_orgSchema.TargetNamespace; }
			set{ throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// Get the value of AttributeFormDefault.
		/// Check AttributeFormDefaultSpecified to know whether the value was specified.
		/// </summary>
		/// <returns> The value of the attiribute 'attributeFormDefault'.</returns>
		public string AttributeFormDefault
		{
			get { return m_orgSchema.AttributeFormDefault; }
			set { throw new System.NotSupportedException(); }
		}

		public bool AttributeFormDefaultSpecified
		{
			get { return m_orgSchema.AttributeFormDefaultSpecified; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// Get the value of ElementFormDefault.
		/// Check ElementFormDefaultSpecified to know whether the value was specified.
		/// </summary>
		/// <returns> The value of the attiribute 'elementFormDefault'.</returns>
		public string ElementFormDefault
		{
			get { return m_orgSchema.ElementFormDefault; }
			set { throw new System.NotSupportedException(); }
		}

		public bool ElementFormDefaultSpecified
		{
			get { return m_orgSchema.ElementFormDefaultSpecified; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// Get the value of 'blockDefault' attribute.
		/// </summary>
		public string BlockDefault
		{
			get { return m_orgSchema.BlockDefault; }
			set { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// Get the value of 'finalDefault' attribute.
		/// For detail, refer W3C XML Schmea specification.
		/// </summary>
		/// <returns> The value of the attiribute 'finalDefault'.</returns>
		public string FinalDefault
		{
			get { return m_orgSchema.FinalDefault; }
			set { throw new System.NotSupportedException(); }
		}

		// version attribute
		public string Version
		{
			get { return m_orgSchema.Version; }
			set { throw new System.NotSupportedException(); }
		}
		// list of base schemas
		public XBRLDocumentList BaseSchemas
		{
			// The list is filled only by init. Before init it is empty.
			get { return m_wrpSchemaList; }
		}
		// list of required base schemas
		public string[] RequiredBaseSchemas
		{
			// This returns the original schema's array itself, not a wrapped copy.
			get { return m_orgSchema.RequiredBaseSchemas; }
		}
		// list of included schemas
		public XBRLDocumentList IncludedSchemas
		{
			get { return m_wrpIncSchemaList; }
		}
		// list of role types
		public RoleTypeList RoleTypes
		{
            get
            {
                if (m_wrpRoleTypeList != null)
                    return m_wrpRoleTypeList;

                // The list is built only once. It is created under the lock and re-checked, so
                // concurrent first readers do not each build and register their own role type
                // wrappers.
                lock (this)
                {
                    if (m_wrpRoleTypeList == null)
                    {
                        RoleTypeListImpl list = new RoleTypeListImpl();
                        RoleTypeList orgRoleTypeList = m_orgSchema.RoleTypes;
                        for (int i = 0, n = orgRoleTypeList.size(); i < n; i++)
                        {
                            RoleType orgRoleType = orgRoleTypeList.get(i);
                            // Wrappers are shared across the whole taxonomy set. If another schema
                            // view has already wrapped this role type, that instance is reused, so
                            // one original always maps to one wrapper.
                            RoleType wrpRoleType = (RoleType)m_taxonomySet.getWrpObj(orgRoleType);
                            if (wrpRoleType == null)
                            {
                                wrpRoleType = new RoleTypeWrapper(this, orgRoleType);
                                // Registering the wrapper here is what later lets
                                // getRoleTypeByRoleURI turn an original into a wrapper through
                                // getWrpObj.
                                m_taxonomySet.putWrpObj(orgRoleType, wrpRoleType);
                            }
                            list.add(wrpRoleType);
                        }
                        m_wrpRoleTypeList = list;
                    }
                }
                return m_wrpRoleTypeList;
            }
		}

		// list of arcrole types
		public ArcroleTypeList ArcroleTypes
		{
            get
            {
                if (m_wrpArcroleTypeList != null)
                    return m_wrpArcroleTypeList;

                lock (this)
                {
                    if (m_wrpArcroleTypeList == null)
                    {
                        ArcroleTypeListImpl list = new ArcroleTypeListImpl();
                        ArcroleTypeList orgArcroleTypeList = m_orgSchema.ArcroleTypes;
                        for (int i = 0, n = orgArcroleTypeList.size(); i < n; i++)
                        {
                            ArcroleType orgArcroleType = orgArcroleTypeList.get(i);
                            ArcroleType wrpArcroleType = (ArcroleType)m_taxonomySet.getWrpObj(orgArcroleType);
                            if (wrpArcroleType == null)
                            {
                                wrpArcroleType = new ArcroleTypeWrapper(this, orgArcroleType);
                                m_taxonomySet.putWrpObj(orgArcroleType, wrpArcroleType);
                            }
                            list.add(wrpArcroleType);
                        }
                        m_wrpArcroleTypeList = list;
                    }
                }
                return m_wrpArcroleTypeList;
            }
		}
		// list of element declarations
		public ElementDeclList ElementDecls
		{
			// Filled by initElementDecls during init, not on first use like the other declaration
			// lists.
			get { return m_wrpElemDeclList; }
		}
		// list of attribute declarations
        public AttrDeclList AttrDecls
        {
            get
            {
                if (m_wrpAttrDeclList != null)
                    return m_wrpAttrDeclList;

                lock (this)
                {
                    if (m_wrpAttrDeclList == null)
                    {
                        AttrDeclListImpl list = new AttrDeclListImpl();
                        AttrDeclList orgAttrDeclList = m_orgSchema.AttrDecls;
                        for (int i = 0, n = orgAttrDeclList.size(); i < n; i++)
                        {
                            AttrDecl orgAttrDecl = orgAttrDeclList.get(i);
                            AttrDecl wrpAttrDecl = (AttrDecl)m_taxonomySet.getWrpObj(orgAttrDecl);
                            if (wrpAttrDecl == null)
                            {
                                wrpAttrDecl = new AttrDeclWrapper(this, orgAttrDecl);
                                m_taxonomySet.putWrpObj(orgAttrDecl, wrpAttrDecl);
                            }
                            list.add(wrpAttrDecl);
                        }
                        m_wrpAttrDeclList = list;
                    }
                }
                return m_wrpAttrDeclList;
            }
        }
		// list of attribute group declarations
        public AttrGroupDeclList AttrGroupDecls
        {
            get
            {
                if (m_wrpAttrGroupDeclList != null)
                    return m_wrpAttrGroupDeclList;

                lock (this)
                {
                    if (m_wrpAttrGroupDeclList == null)
                    {
                        AttrGroupDeclListImpl list = new AttrGroupDeclListImpl();
                        AttrGroupDeclList orgGroupList = m_orgSchema.AttrGroupDecls;
                        for (int i = 0, n = orgGroupList.size(); i < n; i++)
                        {
                            AttrGroupDecl orgGroup = orgGroupList.get(i);
                            AttrGroupDecl wrpGroup = (AttrGroupDecl)m_taxonomySet.getWrpObj(orgGroup);
                            if (wrpGroup == null)
                            {
                                wrpGroup = new AttrGroupDeclWrapper(this, orgGroup);
                                m_taxonomySet.putWrpObj(orgGroup, wrpGroup);
                            }
                            list.add(wrpGroup);
                        }
                        m_wrpAttrGroupDeclList = list;
                    }
                }
                return m_wrpAttrGroupDeclList;
            }
        }

        // list of simple names of simple and complex type declarations
        public System.Collections.IEnumerator SimpleTypeNames
        {
            // This is passed straight from the original. The enumerator is not wrapped.
            get { return m_orgSchema.SimpleTypeNames; }
        }

        // list of simple names of complex type declarations
        public System.Collections.IEnumerator ComplexTypeNames
        {
            get { return m_orgSchema.ComplexTypeNames; }
        }
        // list of simple type declarations
        public SimpleTypeList SimpleTypes
        {
            get
            {
                if (m_wrpSimpleTypeList != null)
                    return m_wrpSimpleTypeList;

                lock (this)
                {
                    if (m_wrpSimpleTypeList == null)
                    {
                        SimpleTypeListImpl list = new SimpleTypeListImpl();
                        SimpleTypeList orgSimpleTypeList = m_orgSchema.SimpleTypes;
                        for (int i = 0, n = orgSimpleTypeList.size(); i < n; i++)
                        {
                            SimpleType orgSimpleType = orgSimpleTypeList.get(i);
                            SimpleType wrpSimpleType = (SimpleType)m_taxonomySet.getWrpObj(orgSimpleType);
                            if (wrpSimpleType == null)
                            {
                                wrpSimpleType = new SimpleTypeWrapper(this, orgSimpleType);
                                m_taxonomySet.putWrpObj(orgSimpleType, wrpSimpleType);
                            }
                            list.add(wrpSimpleType);
                        }
                        m_wrpSimpleTypeList = list;
                    }
                }
                return m_wrpSimpleTypeList;
            }
        }
        // list of complex type declarations
        public ContentTypeList ContentTypes
        {
            get
            {
                if (m_wrpConTypeList != null)
                    return m_wrpConTypeList;
                
                lock (this)
                {
                    if (m_wrpConTypeList == null)
                    {
                        ContentTypeListImpl list = new ContentTypeListImpl();
                        ContentTypeList orgConTypeList = m_orgSchema.ContentTypes;
                        for (int i = 0, n = orgConTypeList.size(); i < n; i++)
                        {
                            ContentType orgConType = orgConTypeList.get(i);
                            ContentType wrpConType = (ContentType)m_taxonomySet.getWrpObj(orgConType);
                            if (wrpConType == null)
                            {
                                // The wrapper class depends on the content kind: simple content
                                // gets SimpleContentWrapper and complex content gets
                                // ComplexContentWrapper.
                                if (orgConType.getContentType() == ContentTypeType.CONTENT_TYPE_SIMPLE)
                                {
                                    wrpConType = new SimpleContentWrapper(this, (SimpleContent)orgConType);
                                }
                                else if (orgConType.getContentType() == ContentTypeType.CONTENT_TYPE_COMPLEX)
                                {
                                    wrpConType = new ComplexContentWrapper(this, (ComplexContent)orgConType);
                                }
                                // The mapping is stored once per original, so later calls to
                                // ContentTypes or getContentTypeByName return this same wrapper.
                                m_taxonomySet.putWrpObj(orgConType, wrpConType);
                            }
                            list.add(wrpConType);
                        }
                        m_wrpConTypeList = list;
                    }
                }
                return m_wrpConTypeList;
            }
        }
        // list of group declarations
        public GroupDeclList GroupDecls
        {
            get
            {
                if (m_wrpGroupList != null)
                    return m_wrpGroupList;

                lock (this)
                {
                    if (m_wrpGroupList == null)
                    {
                        GroupDeclListImpl list = new GroupDeclListImpl();
                        GroupDeclList orgGroupList = m_orgSchema.GroupDecls;
                        for (int i = 0, n = orgGroupList.size(); i < n; i++)
                        {
                            GroupDecl orgGroup = orgGroupList.get(i);
                            GroupDecl wrpGroup = null;
                            // This reuses a group wrapper that was already registered for the
                            // original, or creates and registers a new one.
                            if (m_taxonomySet.getWrpObj(orgGroup) != null)
                            {
                                wrpGroup = (GroupDecl)m_taxonomySet.getWrpObj(orgGroup);
                            }
                            else
                            {
                                wrpGroup = new GroupDeclWrapper(this, orgGroup);
                                m_taxonomySet.putWrpObj(orgGroup, wrpGroup);
                            }
                            list.add(wrpGroup);
                        }
                        m_wrpGroupList = list;
                    }
                }
                return m_wrpGroupList;
            }
        }
        // get the value of userAttrs attirubte, it contains No Standard schema attirubte.
        public UserAttrList UserAttrs
        {
            // User attributes are returned from the original without wrapping.
            get { return m_orgSchema.UserAttrs; }
        }
        // ownerTaxonomySet
        public TaxonomySet OwnerTaxonomySet
        {
            get { return m_taxonomySet; }
        }
        // Not wrapped object

        // list of parent schemas
        public XBRLDocumentList ParentSchemas
        {
            // Entries are added by child wrappers through addParentSchema while they are
            // initialised.
            get { return m_wrpPSchemaList; }
        }

        // return the XBRLValidator.
        // XBRLValidator holds Schema Corpus for validation.
        public XBRLValidator Validator
        {
            get { return m_validator; }
        }

        // DataProperty for check Diff optimize
        public XBRLDataProperties DataProperties
        {
            get { return m_xdProps; }
        }

        /// <summary>Get the schema corpus.</summary>
        /// <returns> The SchemaCorpus object if there is a schema corpus, otherwise null.</returns>
        public SchemaCorpus SchemaCorpus
        {
            get
            {
                // The corpus is refreshed first so that the namespace state matches the
                // validator's current corpus count.
                updateSchemaCorpusIfNeeded();
                return m_validator != null ? m_validator.UsrSchemaCorpus : null;
            }
        }

        /// <summary>Get the namespace node.</summary>
        /// <returns> The namespace node.</returns>
        public int NamespaceNode
        {
            get
            {
                // The node is refreshed before it is read, because it goes stale whenever the
                // validator's corpus count changes.
                updateSchemaCorpusIfNeeded();
                return m_wrpNamespaceNode;
            }
        }

        /// <summary>Get the descendant-and-self schemas.</summary>
        /// <returns> The descendant-and-self schemas.</returns>
        public XBRLDocumentList DescendantAndSelfSchemas
        {
            get
            {
                if (m_wrpDesAndSelfSchemaList != null)
                    return m_wrpDesAndSelfSchemaList;

                lock (this)
                {
                    if (m_wrpDesAndSelfSchemaList == null)
                    {
                        // The list is filled with wrappers rather than originals.
                        // getWrpSchemaPutIfNeeded returns an existing schema wrapper or registers
                        // one.
                        XBRLDocumentListImpl list = new XBRLDocumentListImpl();
                        XBRLDocumentList orgSchemaList = m_orgSchema.DescendantAndSelfSchemas;
                        for (int i = 0, n = orgSchemaList.size(); i < n; i++)
                        {
                            XMLSchema orgSchema = (XMLSchema)orgSchemaList.get(i);
                            XMLSchema wrpSchema = m_taxonomySet.getWrpSchemaPutIfNeeded(orgSchema);
                            // If no wrapper can be obtained, the original schema is added in its
                            // place and a diagnostic line is written to standard error, so the
                            // list still holds one entry per original schema.
                            if (wrpSchema == null)
                            {
                                wrpSchema = orgSchema;
                                System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#getDescendantAndSelfSchemas()");//DEBUG
                            }
                            list.add(wrpSchema);
                        }
                        m_wrpDesAndSelfSchemaList = list;
                    }
                }
                return m_wrpDesAndSelfSchemaList;
            }
        }

		//------------------------------------------------------------
		// Constructors/destructor
		//------------------------------------------------------------
		/// <summary>Constructs the XMLSchemaWrapper</summary>
		/// <param name="taxonomySet"> the TaxonomySetWrapper object to which the constructing XMLSchemaWrapper object belongs.</param>
		/// <param name="orgSchema"> the XMLSchema object to be wrapped.</param>
		/// <param name="validator"> the XBRLValidator object.</param>
		/// <param name="xdProps"> the wand validation property.</param>
		public XMLSchemaWrapper(TaxonomySetWrapper taxonomySet, XMLSchema orgSchema, XBRLValidator validator, XBRLDataProperties xdProps) : base(taxonomySet, orgSchema)
		{
            // set the given original object to the member variable.
			m_orgSchema = orgSchema;
        	// set a XBRLValidator object.
			m_validator = validator;
			// set a wand validation property object.
			m_xdProps = xdProps;

            // The parent list starts empty and is sized from the original's parent count. It is
            // filled when other schema wrappers call addParentSchema during their own init.
            m_wrpPSchemaList = new XBRLDocumentListImpl(((XMLSchemaInt)orgSchema).ParentSchemas.size());

			// validation extension
			m_corpusCount = 0;
			// A value of -1 means that no namespace node has been resolved.
			// updateSchemaCorpusIfNeeded replaces it.
			m_wrpNamespaceNode = -1;

			// list of base schemas
			XBRLDocumentList orgBSchemaList = m_orgSchema.BaseSchemas;
			// Only the capacity is set here. init fills the base schema list through
			// initBaseSchemas, so the list is empty until init has run.
			m_wrpSchemaList = new XBRLDocumentListImpl(orgBSchemaList.size());

			// list of included schemas
			XBRLDocumentList orgIncSchemaList = m_orgSchema.IncludedSchemas;
			// The capacity comes from the original's included schemas. initIncludedSchemas fills
			// the list.
			m_wrpIncSchemaList = new XBRLDocumentListImpl(orgIncSchemaList.size());

			// list of element declarations
			ElementDeclList orgElemList = m_orgSchema.ElementDecls;
			// The list is sized here and filled by initElementDecls. Until init runs, ElementDecls
			// returns an empty list.
			m_wrpElemDeclList = new ElementDeclListImpl(orgElemList.size());
		}

		//------------------------------------------------------------
		// Initial setup
		//------------------------------------------------------------
		/// <summary>Initializes the Schema instance.</summary>
		/// <param name="procInfo"> the object holding the Processor construction information. (optional)</param>
		public override void init(ProcessInformation procInfo)
		{
			// Base schemas are wrapped before included schemas and element declarations, and
			// base.init runs last. Each referenced schema wrapper is created and initialised
			// recursively inside these calls.
			initBaseSchemas(procInfo);
			initIncludedSchemas(procInfo);
			initElementDecls();
			base.init( procInfo );
		}

		// gets the target namespace of the including schema.
		public string getTargetNamespaceOfIncludingSchema()
		{
			return m_orgSchema.getTargetNamespaceOfIncludingSchema();
		}

		//------------------------------------------------------------
		// Base and included schemas
		//------------------------------------------------------------
		// initializes base schemas list.
		private void initBaseSchemas(ProcessInformation procInfo)
		{
			// Schema wrappers are resolved per original schema in this order: an existing wrapper
			// in the taxonomy set, then the procInfo namespace map, then the taxonomy set's schema
			// for the same target namespace, and finally a new wrapper.
			XBRLDocumentList orgSchemaList = m_orgSchema.BaseSchemas;
			for (int i = 0, n = orgSchemaList.size(); i < n; i++)
			{
				XMLSchema orgSchema = (XMLSchema) orgSchemaList.get(i);
				// An original that has already been wrapped is reused as it is, so the same schema
				// referenced from several parents shares one wrapper.
				XMLSchemaInt wrpSchema = (XMLSchemaInt) m_taxonomySet.getWrpObj(orgSchema);
				if (wrpSchema == null)
				{
					// procInfo is optional. When it is null, only the taxonomy set is consulted.
					if (procInfo != null)
						wrpSchema = (XMLSchemaInt) procInfo.nsURIToSchemaMap[orgSchema.TargetNamespace];

					// A schema with no target namespace cannot be matched by namespace, so it
					// skips this lookup and gets its own wrapper.
					if (wrpSchema == null && orgSchema.TargetNamespace != null)
						wrpSchema = (XMLSchemaInt) m_taxonomySet.getXMLSchema(orgSchema.TargetNamespace);

					// The new wrapper is registered in both directions before its init runs. A
					// schema reached again through the recursion is then found by getWrpObj and is
					// not wrapped a second time.
					if (wrpSchema == null)
					{
						// wrap a new one
						wrpSchema = new XMLSchemaWrapper(m_taxonomySet, orgSchema, this.Validator, this.DataProperties);
						// put it to the taxonomy set wrapper
						m_taxonomySet.putWrpObj(orgSchema, (XBRLDocumentWrapper) wrpSchema);
						// The reverse mapping from wrapper to original is what getOrgSchema later
						// uses to translate wrapped arguments back.
						m_taxonomySet.putOrgObj((XBRLDocumentWrapper) wrpSchema, orgSchema);
						// initialize it
						((XMLSchemaWrapper) wrpSchema).init(procInfo);
					}
					else
					{
						// register ommitted document
						m_taxonomySet.registSkipDocument(orgSchema);

						// put it to the taxonomy set wrapper
						m_taxonomySet.putWrpObjDescendantAndSelf(orgSchema, wrpSchema);
						// When another schema with the same namespace already has a wrapper, this
						// original is recorded as skipped and mapped, together with its
						// descendants, onto that existing wrapper.
						m_taxonomySet.putOrgObjDescendantAndSelf(wrpSchema, orgSchema);
					}
				}
				// Every base schema is added, whether it is reused or new, and this schema becomes
				// one of its parents. A schema referenced twice is therefore added twice.
				m_wrpSchemaList.add(wrpSchema);
				wrpSchema.addParentSchema(this);
			}
		}

		/// <summary> the base schema can not be add with this method.</summary>
		public void addBaseSchema(XMLSchema schema)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the base schema can not be inserted with this method.</summary>
		public void insertBaseSchema(XMLSchema schema, XMLSchema ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the base schema can not be remove with this method.</summary>
		public System.Boolean removeBaseSchema(XMLSchema schema)
		{
			throw new System.NotSupportedException();
		}

		// initializes included schemas list.
		private void initIncludedSchemas(ProcessInformation procInfo)
		{
			// This follows the same resolution order as initBaseSchemas: existing wrapper,
			// procInfo map, namespace lookup, then a new wrapper registered before its init.
			XBRLDocumentList orgSchemaList = m_orgSchema.IncludedSchemas;
			for (int i = 0, n = orgSchemaList.size(); i < n; i++)
			{
				XMLSchema orgSchema = (XMLSchema) orgSchemaList.get(i);
				XMLSchemaInt wrpSchema = (XMLSchemaInt) m_taxonomySet.getWrpObj(orgSchema);
				if (wrpSchema == null)
				{
					if (procInfo != null)
						wrpSchema = (XMLSchemaInt) procInfo.nsURIToSchemaMap[orgSchema.TargetNamespace];

					// Included schemas without a target namespace are never matched by namespace
					// here.
					if (wrpSchema == null && orgSchema.TargetNamespace != null)
						wrpSchema = (XMLSchemaInt) m_taxonomySet.getXMLSchema(orgSchema.TargetNamespace);

					// The wrapper is registered in both directions before init, so recursion that
					// reaches this original again reuses the wrapper.
					if (wrpSchema == null)
					{
						// wrap a new one
						wrpSchema = new XMLSchemaWrapper(m_taxonomySet, orgSchema, this.Validator, this.DataProperties);
						// put it to the taxonomy set wrapper
						m_taxonomySet.putWrpObj(orgSchema, (XBRLDocumentWrapper) wrpSchema);
						m_taxonomySet.putOrgObj((XBRLDocumentWrapper) wrpSchema, orgSchema);
						// initialize it
						((XMLSchemaWrapper) wrpSchema).init(procInfo);
					}
					else
					{
						// register ommitted document
						m_taxonomySet.registSkipDocument(orgSchema);

						// put it to the taxonomy set wrapper
						m_taxonomySet.putWrpObjDescendantAndSelf(orgSchema, wrpSchema);
						// A namespace match with an already wrapped schema makes this original a
						// skipped document that shares that wrapper.
						m_taxonomySet.putOrgObjDescendantAndSelf(wrpSchema, orgSchema);
					}
				}
				// This schema is recorded as a parent of every included schema, including reused
				// ones.
				m_wrpIncSchemaList.add(wrpSchema);
				wrpSchema.addParentSchema(this);
			}
		}

		/// <summary> the included schema can not be add with this method.</summary>
		public void addIncludedSchema(XMLSchema schema)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the included schema can not be insert with this method.</summary>
		public void insertIncludedSchema(XMLSchema schema, XMLSchema ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the included schema can not be removed with this method.</summary>
		public System.Boolean removeIncludedSchema(XMLSchema schema)
		{
			throw new System.NotSupportedException();
		}

		// is included schema
		public System.Boolean isIncludedSchema(XMLSchema wrpCSchema)
		{
			// A null argument is passed through as null. A wrapper is translated back to its
			// original, because the original schema compares originals.
			XMLSchema orgCSchema = null;
			if (wrpCSchema != null)
			{
				orgCSchema = m_taxonomySet.getOrgSchema(wrpCSchema, m_orgSchema.OwnerTaxonomySet);
				// If the wrapper has no known original, the argument itself is used and a
				// diagnostic line goes to standard error.
				if (orgCSchema == null)
				{
					orgCSchema = wrpCSchema;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#isIncludedSchema()");//DEBUG
				}
			}
			return m_orgSchema.isIncludedSchema(orgCSchema);
		}

		//------------------------------------------------------------
		// Annotations, appinfos, roletypes and arcroletypes
		//------------------------------------------------------------

		// gets the number of annotations owing to this schema.
		public int getAnnotationNumber(LinkType linkType, Linkbase wrpLinkbase)
		{
			// A null linkbase stays null. Otherwise the wrapped linkbase is mapped back to the
			// original, which the original schema expects.
			Linkbase orgLinkbase = null;
			if (wrpLinkbase != null)
			{
				orgLinkbase = m_taxonomySet.getOrgLinkbase(wrpLinkbase, m_orgSchema.OwnerTaxonomySet);
				// If no original is found, the wrapped linkbase is passed through and a diagnostic
				// line is written.
				if (orgLinkbase == null)
				{
					orgLinkbase = wrpLinkbase;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#getAnnotationNumber()");//DEBUG
				}
			}
			return m_orgSchema.getAnnotationNumber(linkType, orgLinkbase);
		}

		// NOT SUPPORTED
		public void setAnnotationNumber(LinkType linkType, Linkbase linkbase, int num)
		{
			throw new System.NotSupportedException();
		}

		// gets the number of appinfos owing to this schema.
		public int getAppinfoNumber(LinkType linkType, Linkbase wrpLinkbase)
		{
			// Same translation as in getAnnotationNumber: the wrapped linkbase becomes the
			// original one before the count is asked for.
			Linkbase orgLinkbase = null;
			if (wrpLinkbase != null)
			{
				orgLinkbase = m_taxonomySet.getOrgLinkbase(wrpLinkbase, m_orgSchema.OwnerTaxonomySet);
				if (orgLinkbase == null)
				{
					// This falls back to the wrapper itself, with a diagnostic line, when no
					// original is registered.
					orgLinkbase = wrpLinkbase;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#getAppinfoNumber()");//DEBUG
				}
			}
			return m_orgSchema.getAppinfoNumber(linkType, orgLinkbase);
		}

		// NOT SUPPORTED
		public void setAppinfoNumber(LinkType linkType, Linkbase linkbase, int num)
		{
			throw new System.NotSupportedException();
		}

		// adds roletype to the last of the list.
		public void addRoleType(RoleType roleType)
		{
			throw new System.NotSupportedException();
		}

		// inserts roletype before the ref object.
		public void insertRoleType(RoleType roleType, RoleType ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		// removes roletype.
		public System.Boolean removeRoleType(RoleType roleType)
		{
			throw new System.NotSupportedException();
		}

		// gets roletype which has the value of 'roleURI' attribute.
		public RoleType getRoleTypeByRoleURI(string roleURI)
		{
            // The role type list is built first for its side effect. Building it registers every
            // role type wrapper with the taxonomy set, and without that the getWrpObj lookup below
            // would return null for a role type that exists.
            if (m_wrpRoleTypeList == null)
            {
                RoleTypeList notUsed = RoleTypes;
            }
			RoleType orgRoleType = m_orgSchema.getRoleTypeByRoleURI(roleURI);
			return (orgRoleType != null) ? (RoleType)m_taxonomySet.getWrpObj(orgRoleType) : null;
		}

		// adds arcroletype to the last of the list.
		 public void addArcroleType(ArcroleType arcroleType)
		{
			throw new System.NotSupportedException();
		}

		 // inserts arcroletype before the ref object.
		public void insertArcroleType(ArcroleType arcroleType, ArcroleType ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		// removes arcroletype.
		public bool removeArcroleType(ArcroleType arcroleType)
		{
			throw new System.NotSupportedException();
		}

		// gets arcroletype which has the value of 'arcroleURI' attribute.
		public ArcroleType getArcroleTypeByArcroleURI(string arcroleURI)
		{
            // The arcrole type list is built first so that its wrappers are registered. Otherwise
            // getWrpObj would return null for an arcrole type that exists.
            if (m_wrpArcroleTypeList == null)
            {
                ArcroleTypeList notUsed = ArcroleTypes;
            }
			ArcroleType orgArcroleType = m_orgSchema.getArcroleTypeByArcroleURI(arcroleURI);
			return (orgArcroleType != null) ? (ArcroleType)m_taxonomySet.getWrpObj(orgArcroleType) : null;
		}

		//------------------------------------------------------------
		// ElementDecl/NameSpaceMgr for name space management XMERA-10435
		//------------------------------------------------------------
		// initialize ElementDeclList
		private void initElementDecls()
		{
			ElementDeclList orgElemDeclList = m_orgSchema.ElementDecls;
			for (int i = 0, n = orgElemDeclList.size(); i < n; i++)
			{
				// Element declarations use the taxonomy set's anchor map instead of the general
				// wrapper map. The lookups by name and id below read the same anchor map.
				ElementDecl orgElemDecl = orgElemDeclList.get(i);
				ElementDecl wrpElemDecl = (ElementDecl) m_taxonomySet.getWrpAnchor(orgElemDecl);
				if (wrpElemDecl == null)
				{
					// The new wrapper gets null for its second constructor argument.
					wrpElemDecl = new ElementDeclWrapper(this, null, orgElemDecl);
					m_taxonomySet.putWrpAnchor(orgElemDecl, wrpElemDecl);
				}
				// add the element declaration to the list without any checks
				m_wrpElemDeclList.add(wrpElemDecl);
			}
		}
		/// <summary> the element declaration can not be add with this method.</summary>
		public void addElementDecl(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the element declaration can not be insert with this method.</summary>
		public void insertElementDecl(ElementDecl elemDecl, ElementDecl ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> the element declaration can not be remove with this method.</summary>
		public System.Boolean removeElementDecl(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> Gets the element declaration which has the 'name' attribute.</summary>
		public ElementDecl getElementDeclByName(string name)
		{
			ElementDecl orgElemDecl = m_orgSchema.getElementDeclByName(name);
			// This relies on initElementDecls having registered the anchor. Before init, the
			// result is null even when the original has the declaration.
			return (orgElemDecl != null) ? (ElementDecl) m_taxonomySet.getWrpAnchor(orgElemDecl) : null;
		}
		
		/// <summary> Gets the element declaration which has the 'id' attribute.</summary>
		public ElementDecl getElementDeclById(string id)
		{
			ElementDecl orgElemDecl = m_orgSchema.getElementDeclById(id);
			// The lookup by id reads the same anchor map that initElementDecls fills.
			return (orgElemDecl != null) ? (ElementDecl) m_taxonomySet.getWrpAnchor(orgElemDecl) : null;
		}

		//---attributeDeclaration
		// adds attribute declaration to the last of the list.
		public void addAttrDecl(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

        // inserts attribute declaration before the ref object.
		public void insertAttrDecl(AttrDecl attrDecl, AttrDecl ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		// removes attribute declaration.
		public bool removeAttrDecl(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		// gets attribute declaration which has the value of 'name' attribute.
		public AttrDecl getAttrDeclByName(string name)
		{
            // The attribute declaration list is built first so that its wrappers are registered
            // with the taxonomy set before the original is mapped to a wrapper.
            if (m_wrpAttrDeclList == null)
            {
                AttrDeclList notUsed = AttrDecls;
            }
			AttrDecl orgAttrDecl = m_orgSchema.getAttrDeclByName(name);
			return (orgAttrDecl != null) ? (AttrDecl)m_taxonomySet.getWrpObj(orgAttrDecl) : null;
		}

		// gets attribute declaration which has the value of 'id' attribute.
		public AttrDecl getAttrDeclById(string id)
		{
            // The list is built for the same reason as in getAttrDeclByName. The lookup by id
            // relies on the wrappers that building the list registers.
            if (m_wrpAttrDeclList == null)
            {
                AttrDeclList notUsed = AttrDecls;
            }
			AttrDecl orgAttrDecl = m_orgSchema.getAttrDeclById(id);
			return (orgAttrDecl != null) ? (AttrDecl)m_taxonomySet.getWrpObj(orgAttrDecl) : null;
		}

		//---attributeGroup
		// add the attribute group to the last of the list.
		public void addAttrGroupDecl(AttrGroupDecl attrGroup)
		{
			throw new System.NotSupportedException();
		}

		// insert the attribute group before 'ref'.
		public void insertAttrGroupDecl(AttrGroupDecl attrGroup, AttrGroupDecl ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		// remove the attribute group.
		public bool removeAttrGroupDecl(AttrGroupDecl attrGroup)
		{
			throw new System.NotSupportedException();
		}

        // get the attribute group which has the 'name' Attribute.
        public AttrGroupDecl getAttrGroupDeclByName(string name)
        {
            // The attribute group list is built first so that the getWrpObj lookup below can find
            // the wrapper.
            if (m_wrpAttrGroupDeclList == null)
            {
                AttrGroupDeclList notUsed = AttrGroupDecls;
            }
            AttrGroupDecl orgAttrGroup = m_orgSchema.getAttrGroupDeclByName(name);
            return (orgAttrGroup != null) ? (AttrGroupDecl)m_taxonomySet.getWrpObj(orgAttrGroup) : null;
        }

		//---SimpleContent
        // whether the content type of this type declaration is SimpleContent.
        public bool isSimpleContent(string name)
        {
            return m_orgSchema.isSimpleContent(name);
        }

		//---ComplexContent
        // whether the content type of this type declaration is ComplexContent.
        public bool isComplexContent(string name)
        {
            return m_orgSchema.isComplexContent(name);
        }

        //---simpleType
        // adds simple type.
        public void addSimpleType(SimpleType dType)
        {
            throw new System.NotSupportedException();
        }

        // inserts simple type.
        public void insertSimpleType(SimpleType dType, SimpleType ref_Renamed)
        {
            throw new System.NotSupportedException();
        }

        // removes simple type.
        public bool removeSimpleType(SimpleType dType)
        {
            throw new System.NotSupportedException();
        }

        // gets simple type according to the name of simple type.
        public SimpleType getSimpleTypeByName(string name)
        {
            // The simple type list is built first so that its wrappers exist in the taxonomy set
            // map when the original is looked up.
            if (m_wrpSimpleTypeList == null)
            {
                SimpleTypeList notUsed = SimpleTypes;
            }
            SimpleType orgSimpleType = m_orgSchema.getSimpleTypeByName(name);
            return (orgSimpleType != null) ? (SimpleType)m_taxonomySet.getWrpObj(orgSimpleType) : null;
        }

		//---complexContent
        // adds content type.
        public void addContentType(ContentType dType)
        {
            throw new System.NotSupportedException();
        }

        // inserts content type.
        public void insertContentType(ContentType dType, ContentType ref_Renamed)
        {
            throw new System.NotSupportedException();
        }

        // removes content type.
        public bool removeContentType(ContentType dType)
        {
            throw new System.NotSupportedException();
        }

        // gets content type according to the name of content type.
        public ContentType getContentTypeByName(string name)
        {
            // The content type list is built first so that the simple or complex content wrapper
            // is registered before the lookup.
            if (m_wrpConTypeList == null)
            {
                ContentTypeList notUsed = ContentTypes;
            }
            ContentType orgContentType = m_orgSchema.getContentTypeByName(name);
            return (orgContentType != null) ? (ContentType)m_taxonomySet.getWrpObj(orgContentType) : null;
        }

		//---GroupDecl
		// add the group to the last of the list.
		public void addGroupDecl(GroupDecl group)
		{
			throw new System.NotSupportedException();
		}

		// insert the group before 'ref'.
		public void insertGroupDecl(GroupDecl group, GroupDecl ref_Renamed)
		{
			throw new System.NotSupportedException();
		}

		// remove the group.
		public bool removeGroupDecl(GroupDecl group)
		{
			throw new System.NotSupportedException();
		}

		// get the group which has the 'name' Attribute.
        public GroupDecl getGroupDeclByName(string name)
        {
            // The group list is built first so that its wrappers are registered before getWrpObj
            // is called.
            if (m_wrpGroupList == null)
            {
                GroupDeclList notUsed = GroupDecls;
            }
            GroupDecl orgGroup = m_orgSchema.getGroupDeclByName(name);
            return (orgGroup != null) ? (GroupDecl)m_taxonomySet.getWrpObj(orgGroup) : null;
        }
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDecl()
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDecl(string name, string id)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfDecimalItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfDoubleItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfFloatItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfFractionItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfItem(string name, string id, SimpleContent type, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfItem(string name, string id, string typeNamespaceURI, string typeLocalName, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfMonetaryItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfPart(string name, string id, SimpleType type)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfPart(string name, string id, string typeNamespaceURI, string typeLocalName)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfPureItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfSharesItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfStringItem(string name, string id, string periodType)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfStringPart(string name, string id)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfTuple(string name, string id, ComplexContent type)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfTuple(string name, string id, string typeNamespaceURI, string typeLocalName)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New element declaration can not be created with this method.</summary>
		public ElementDecl createElementDeclOfWildcardTuple(string name, string id)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New appinfo can not be created with this method.</summary>
		public Appinfo createAppinfo()
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> New xsdocumentation can not be created with this method.</summary>
		public XSDocumentation createXSDocumentation()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : Choice
		public Choice createChoice()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : Sequence
		public Sequence createSequence()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : All
		public All createAll()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : ElementRef
		public ElementRef createElementRef()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : ElementRef
		public ElementRef createElementRef(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : Any
		public Any createAny()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : GroupRef
		public GroupRef createGroupRef()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : AttrDecl
		public AttrDecl createAttrDecl()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : AttrDecl
		public AttrDecl createAttrDecl(string name, string id)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : AttrGroupDecl
		public AttrGroupDecl createAttrGroupDecl()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : AttrGroupDecl
		public AttrGroupDecl createAttrGroupDecl(string name)
		{
			throw new System.NotSupportedException();
		}

		// create the inner schema object : AttrGroupRef
		public AttrGroupRef createAttrGroupRef()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : AttrGroupRef
		public AttrGroupRef createAttrGroupRef(AttrGroupDecl attrGroup)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : GroupRef
		public GroupRef createGroupRef(GroupDecl group)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : GroupDecl
		public GroupDecl createGroupDecl()
		{
			throw new System.NotSupportedException();
		}
		
		// New GroupDecl can not be created with this method.
		public GroupDecl createGroupDecl(string name)
		{
			throw new System.NotSupportedException();
		}
		
		// New AnyAttr can not be created with this method.
		public AnyAttr createAnyAttr()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : CompleContent
		public ComplexContent createComplexContent()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : CompleContent
		public ComplexContent createComplexContent(string name)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : CompleContent
		public ComplexContent createComplexContent(string name, string baseNamespaceURI, string baseLocalName)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : SimpleContent
		public SimpleContent createSimpleContent()
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : SimpleContent
		public SimpleContent createSimpleContent(string name)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : SimpleContent
		public SimpleContent createSimpleContent(string name, string baseNamespaceURI, string baseLocalName)
		{
			throw new System.NotSupportedException();
		}
		
		// create the inner schema object : SimpleType
		public SimpleType createSimpleType()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : SimpleType.
		public SimpleType createSimpleType(string name)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : SimpleType.
		public SimpleType createSimpleType(string name, string baseNamespaceURI, string baseLocalName)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Enumeration.
		public Enumeration createEnumeration()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Enumeration.
		public Enumeration createEnumeration(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : FractionDigits.
		public FractionDigits createFractionDigits()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : FractionDigits.
		public FractionDigits createFractionDigits(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Length.
		public Length createLength()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Length.
		public Length createLength(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxExclusive.
		public MaxExclusive createMaxExclusive()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxExclusive.
		public MaxExclusive createMaxExclusive(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxInclusive.
		public MaxInclusive createMaxInclusive()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxInclusive.
		public MaxInclusive createMaxInclusive(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxLength.
		public MaxLength createMaxLength()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MaxLength.
		public MaxLength createMaxLength(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinExclusive.
		public MinExclusive createMinExclusive()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinExclusive.
		public MinExclusive createMinExclusive(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinInclusive.
		public MinInclusive createMinInclusive()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinInclusive.
		public MinInclusive createMinInclusive(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinLength.
		public MinLength createMinLength()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : MinLength.
		public MinLength createMinLength(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Pattern.
		public Pattern createPattern()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : Pattern.
		public Pattern createPattern(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : TotalDigits.
		public TotalDigits createTotalDigits()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : TotalDigits.
		public TotalDigits createTotalDigits(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : WhiteSpace.
		public WhiteSpace createWhiteSpace()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : WhiteSpace.
		public WhiteSpace createWhiteSpace(string value_Renamed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createArcroleType()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createArcroleType(string arcroleURI, string cyclesAllowed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createArcroleType(string arcroleURI, string usedOn, string cyclesAllowed)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : RoleType.
		public RoleType createRoleType()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : RoleType.
		public RoleType createRoleType(string roleURI)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : RoleType.
		public RoleType createRoleType(string roleURI, string usedOn)
		{
			throw new System.NotSupportedException();
		}
		// create an inner schema object : Definition.
		public Definition createDefinition()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createUsedOn()
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createUsedOn(string namespaceURI, string localName)
		{
			throw new System.NotSupportedException();
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createUsedOn(string expandedName)
		{
			throw new System.NotSupportedException();
		}
		
		/// <summary> Get the target namespace of the schema including the schema.
		/// This method is defined to inner package scope.
		/// 
		/// </summary>
		/// <param name="path"> </param>
		/// <returns> The 'targetNamespace' value.
		/// </returns>
		public string getTargetNamespaceOfIncludingSchema_int(System.Collections.ArrayList path)
		{
			// The path argument is passed unchanged to the original schema.
			return ((XMLSchemaInt) m_orgSchema).getTargetNamespaceOfIncludingSchema_int(path);
		}
		
		/// <summary> add parent schema.</summary>
		public void addParentSchema(XMLSchema parentSchema)
		{
			// This is called by child schema wrappers during their init. Duplicates are not
			// filtered, so a parent that references this schema twice is added twice.
			m_wrpPSchemaList.add(parentSchema);
		}
		
		/// <summary> remove parent schema.</summary>
		public void removeParentSchema(XMLSchema parentSchema)
		{
			m_wrpPSchemaList.remove(parentSchema);
		}

		// whether the id is used in base schemas or included schemas recursively.
		public System.Boolean isIdUsed(string id, bool isRoleType, XMLSchema src, ArrayList path)
		{
            // This is delegated to the original schema with the arguments unchanged. src is not
            // translated here, unlike in checkId with four arguments.
            return ((XMLSchemaInt)m_orgSchema).isIdUsed(id, isRoleType, src, path);
		}
		// check id and value
		public void checkId(string id, bool isRoleType)
		{
            ((XMLSchemaInt)m_orgSchema).checkId(id, isRoleType);
		}
		
		// check id and value
		public void checkId(string id, bool isRoleType, XMLSchema wrpSrc, ArrayList path)
		{
            // A null source stays null. A wrapped source schema is mapped back to its original
            // before the id check is delegated.
            XMLSchema orgSrc = null;
            if (wrpSrc != null)
            {
				orgSrc = m_taxonomySet.getOrgSchema(wrpSrc, m_orgSchema.OwnerTaxonomySet);
				// With no original registered, the wrapper is passed on and a diagnostic line goes
				// to standard error.
				if (orgSrc == null)
				{
					orgSrc = wrpSrc;
					System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#checkId()");//DEBUG
				}
            }
            ((XMLSchemaInt)m_orgSchema).checkId(id, isRoleType, orgSrc, path);
		}
		
		// check the name of element declaration
		public void checkNameOfElemDecl(string name, ArrayList path)
		{
			((XMLSchemaInt)m_orgSchema).checkNameOfElemDecl(name, path);
		}
		
		// check the name of attribute declaration
		public void checkNameOfAttrDecl(string name, ArrayList path)
		{
			((XMLSchemaInt)m_orgSchema).checkNameOfAttrDecl(name, path);
		}
		
		public void checkElementDeclName(ElementDecl elemDecl, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkElementDeclName(elemDecl, name);
		}

		/// <summary> add the element declaration name</summary>
		public void addElementDeclName(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> remove the element declaration name</summary>
		public void removeElementDeclName(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}

		public void checkNameOfType(string name, ArrayList path)
		{
			((XMLSchemaInt)m_orgSchema).checkNameOfType(name, path);
		}

		public void checkNameOfGroupDecl(string name, ArrayList path)
		{
			((XMLSchemaInt)m_orgSchema).checkNameOfGroupDecl(name, path);
		}

		public void checkNameOfAttrGroupDecl(string name, ArrayList path)
		{
			((XMLSchemaInt)m_orgSchema).checkNameOfAttrGroupDecl(name, path);
		}

		/// <summary> check the id of element declaration.</summary>
		public void checkElementDeclId(ElementDecl elemDecl, string id)
		{
			((XMLSchemaInt)m_orgSchema).checkElementDeclId(elemDecl, id);
		}

		/// <summary> add the element declaration id</summary>
		public void addElementDeclId(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> remove the element declaration id</summary>
		public void removeElementDeclId(ElementDecl elemDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> check the id of roletype.</summary>
		public void checkRoleType(RoleType roleType, string id)
		{
			((XMLSchemaInt)m_orgSchema).checkRoleType(roleType, id);
		}

		/// <summary> check the id of arcroletype.</summary>
		public void checkArcroleType(ArcroleType arcroleType, string id)
		{
			((XMLSchemaInt)m_orgSchema).checkArcroleType(arcroleType, id);
		}

		/// <summary> check the name of attribute declaration</summary>
		public void checkAttrDeclName(AttrDecl attrDecl, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkAttrDeclName(attrDecl, name);
		}

		/// <summary> add the attribute declaration name</summary>
		public void addAttrDeclName(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> remove the attribute declaration name</summary>
		public void removeAttrDeclName(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> check the id of attribute declaration.</summary>
		public void checkAttrDeclId(AttrDecl attrDecl, string id)
		{
			((XMLSchemaInt)m_orgSchema).checkAttrDeclId(attrDecl, id);
		}

		/// <summary> add the attribute decalaration id</summary>
		public void addAttrDeclId(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		/// <summary> remove the attribute decalaration id</summary>
		public void removeAttrDeclId(AttrDecl attrDecl)
		{
			throw new System.NotSupportedException();
		}

		public void checkContentType(ContentType type, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkContentType(type, name);
		}

		public void checkSimpleType(SimpleType type, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkSimpleType(type, name);
		}	

		public void checkGroupDecl(GroupDecl group, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkGroupDecl(group, name);
		}

		public void checkAttrGroupDecl(AttrGroupDecl group, string name)
		{
			((XMLSchemaInt)m_orgSchema).checkAttrGroupDecl(group, name);
		}

		/// <summary> check the roletype that has the same 'roleURI'
		/// attribute value.
		/// 
		/// If a parent schmema and one of the children have roletypes
		/// which have the same attribute value (roleURI), the former 
		/// can be overridden by the later.
		/// </summary>
		/// <param name="roleType">
		/// </param>
		public void checkDuplicateRoleType(RoleType roleType)
		{
			((XMLSchemaInt)m_orgSchema).checkDuplicateRoleType(roleType);
		}

		/// <summary> check the arcroletype that has the same 'arcroleURI'
		/// attribute value.
		/// 
		/// If a parent schmema and one of the children have arcroletypes
		/// which have the same attribute value (arcroleURI), the former 
		/// can be overridden by the later.
		/// </summary>
		/// <param name="arcroleType">
		/// </param>
		public void checkDuplicateArcroleType(ArcroleType arcroleType)
		{
			((XMLSchemaInt)m_orgSchema).checkDuplicateArcroleType(arcroleType);
		}

		//------------------------------------------------------------
		// Additions for programming extension
		//------------------------------------------------------------
		
		/// <summary>Updates the information of the schema corpus.</summary>
		public void updateSchemaCorpusIfNeeded()
		{
			// With no validator there is no corpus, and the namespace node is always -1.
			if (m_validator != null)
			{
				// The lock is taken on the validator, which may be shared by other schema
				// wrappers, so corpus count and namespace lookups stay consistent across them.
				lock (m_validator)
				{
					// The namespace node is recomputed only when the validator's corpus count
					// differs from the one last seen. m_corpusCount starts at 0, so while the
					// validator reports 0 the node stays at its initial -1.
					if (m_corpusCount != m_validator.CorpusCount)
					{
						// The namespace comes from the including schema, so an included schema
						// resolves to the namespace node of the schema that includes it.
						System.String targetNamespace = getTargetNamespaceOfIncludingSchema();
						// The namespace string is interned before the validator lookup. A schema
						// without a namespace gets -1.
						m_wrpNamespaceNode = (targetNamespace != null?m_validator.getNamespace(string.Intern(targetNamespace)):- 1);
						m_corpusCount = m_validator.CorpusCount;
					}
				}
			}
			else
			{
				m_wrpNamespaceNode = - 1;
			}
		}
		
		/// <summary>Updates the list of descendant and self schemas.</summary>
		/// <param name="path"> the path of already refered schemas.</param>
		public void updateDescendantAndSelfSchemaList(System.Collections.ArrayList path)
		{
		}
		
		/// <summary>Gets the descendant or self schema.</summary>
		/// <param name="namespace_Renamed"> the namespace.</param>
		/// <returns> The descendant or self schema object if found, otherwise null.</returns>
		public XMLSchema getDescendantOrSelfSchema(string namespace_Renamed)
		{
            // The descendant-and-self list is built first so that those schemas have wrappers
            // registered before the single schema is looked up.
            if (m_wrpDesAndSelfSchemaList == null)
            {
                XBRLDocumentList notUsed = DescendantAndSelfSchemas;
            }
            // Originals returned by the wrapped schema are converted to wrappers. A null result,
            // meaning no schema for that namespace, is returned as null.
            XMLSchema orgSchema = m_orgSchema.getDescendantOrSelfSchema(namespace_Renamed);
            XMLSchema wrpSchema = null;
            if (orgSchema != null)
            {
                wrpSchema = m_taxonomySet.getWrpSchemaPutIfNeeded(orgSchema);
                // If no wrapper can be obtained, the original is returned with a diagnostic line,
                // so the caller may receive an unwrapped schema.
                if (wrpSchema == null)
                {
                    wrpSchema = orgSchema;
                    System.Console.Error.WriteLine("[INTERNAL ERROR] XMLSchemaWrapper#getDescendantOrSelfSchema()");//DEBUG
                }
            }
            return wrpSchema;
		}
		
		/// <summary>Updates the role type map.</summary>
		/// <param name="roleType">the role type object.</param>
		/// <param name="oldName"> the old name of the role type.</param>
		/// <param name="newName"> the new name of the role type.</param>
		public void updateRoleTypeMap(RoleType roleType, System.String oldName, System.String newName)
		{
		}
		
		/// <summary>Updates the arcrole type map.</summary>
		/// <param name="arcroleType">the arcrole type object.</param>
		/// <param name="oldName"> the old name of the arcrole type.</param>
		/// <param name="newName"> the new name of the arcrole type.</param>
		public void updateArcroleTypeMap(ArcroleType arcroleType, System.String oldName, System.String newName)
		{
		}
		
		/// <summary>New element declaration can not be created with this method.</summary>
		public ElementDecl createNewElementDecl()
		{
			// This delegates to createElementDecl, which throws NotSupportedException.
			return createElementDecl();
		}
		

		/// <summary>New element declaration can not be created with this method.</summary>
		public ElementDecl createNewElementDeclWithName(System.String name, System.String id)
		{
			return createElementDecl(name, id);
		}
		
		// create the inner schema object : ElementRef
		public ElementRef createNewElementRef()
		{
			return createElementRef();
		}
		
		// create the inner schema object : ElementRef
		public ElementRef createNewElementRefWithElementDecl(ElementDecl elemDecl)
		{
			return createElementRef(elemDecl);
		}

		// create an inner schema object : Enumeration.
		public Enumeration createNewEnumeration()
		{
			return createEnumeration();
		}
		
		// create an inner schema object : Enumeration.
		public Enumeration createNewEnumerationWithValue(System.String value_Renamed)
		{
			return createEnumeration(value_Renamed);
		}
		
		// create an inner schema object : FractionDigits.
		public FractionDigits createNewFractionDigits()
		{
			return createFractionDigits();
		}
		
		// create an inner schema object : FractionDigits.
		public FractionDigits createNewFractionDigitsWithValue(System.String value_Renamed)
		{
			return createFractionDigits(value_Renamed);
		}
		
		// create an inner schema object : Length.
		public Length createNewLength()
		{
			return createLength();
		}
		
		// create an inner schema object : Length.
		public Length createNewLengthWithValue(System.String value_Renamed)
		{
			return createLength(value_Renamed);
		}
		
		// create an inner schema object : MaxExclusive.
		public MaxExclusive createNewMaxExclusive()
		{
			return createMaxExclusive();
		}
		
		// create an inner schema object : MaxExclusive.
		public MaxExclusive createNewMaxExclusiveWithValue(System.String value_Renamed)
		{
			return createMaxExclusive(value_Renamed);
		}
		
		// create an inner schema object : MaxInclusive.
		public MaxInclusive createNewMaxInclusive()
		{
			return createMaxInclusive();
		}
		
		// create an inner schema object : MaxInclusive.
		public MaxInclusive createNewMaxInclusiveWithValue(System.String value_Renamed)
		{
			return createMaxInclusive(value_Renamed);
		}
		
		// create an inner schema object : MaxLength.
		public MaxLength createNewMaxLength()
		{
			return createMaxLength();
		}
		
		// create an inner schema object : MaxLength.
		public MaxLength createNewMaxLengthWithValue(System.String value_Renamed)
		{
			return createMaxLength(value_Renamed);
		}
		
		// create an inner schema object : MinExclusive.
		public MinExclusive createNewMinExclusive()
		{
			return createMinExclusive();
		}
		
		// create an inner schema object : MinExclusive.
		public MinExclusive createNewMinExclusiveWithValue(System.String value_Renamed)
		{
			return createMinExclusive(value_Renamed);
		}
		
		// create an inner schema object : MinInclusive.
		public MinInclusive createNewMinInclusive()
		{
			return createMinInclusive();
		}
		
		// create an inner schema object : MinInclusive.
		public MinInclusive createNewMinInclusiveWithValue(System.String value_Renamed)
		{
			return createMinInclusive(value_Renamed);
		}
		
		// create an inner schema object : MinLength.
		public MinLength createNewMinLength()
		{
			return createMinLength();
		}
		
		// create an inner schema object : MinLength.
		public MinLength createNewMinLengthWithValue(System.String value_Renamed)
		{
			return createMinLength(value_Renamed);
		}
		
		// create an inner schema object : Pattern.
		public Pattern createNewPattern()
		{
			return createPattern();
		}
		
		// create an inner schema object : Pattern.
		public Pattern createNewPatternWithValue(System.String value_Renamed)
		{
			return createPattern(value_Renamed);
		}
		
		// create an inner schema object : TotalDigits.
		public TotalDigits createNewTotalDigits()
		{
			return createTotalDigits();
		}
		
		// create an inner schema object : TotalDigits.
		public TotalDigits createNewTotalDigitsWithValue(System.String value_Renamed)
		{
			return createTotalDigits(value_Renamed);
		}
		
		// create an inner schema object : WhiteSpace.
		public WhiteSpace createNewWhiteSpace()
		{
			return createWhiteSpace();
		}
		
		// create an inner schema object : WhiteSpace.
		public WhiteSpace createNewWhiteSpaceWithValue(System.String value_Renamed)
		{
			return createWhiteSpace(value_Renamed);
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createNewArcroleType()
		{
			return createArcroleType();
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createNewArcroleTypeWithRoleURI(System.String arcroleURI, System.String cyclesAllowed)
		{
			return createArcroleType(arcroleURI, cyclesAllowed);
		}
		
		// create an inner schema object : ArcroleType.
		public ArcroleType createNewArcroleTypeWithUsedOn(System.String arcroleURI, System.String usedOn, System.String cyclesAllowed)
		{
			return createArcroleType(arcroleURI, usedOn, cyclesAllowed);
		}
		
		// create an inner schema object : RoleType.
		public RoleType createNewRoleType()
		{
			return createRoleType();
		}
		
		// create an inner schema object : RoleType.
		public RoleType createNewRoleTypeWithRoleURI(System.String roleURI)
		{
			return createRoleType(roleURI);
		}
		
		// create an inner schema object : RoleType.
		public RoleType createNewRoleTypeWithUsedOn(System.String roleURI, System.String usedOn)
		{
			return createRoleType(roleURI, usedOn);
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createNewUsedOn()
		{
			return createUsedOn();
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createNewUsedOnWithName(System.String namespaceURI, System.String localName)
		{
			return createUsedOn(namespaceURI, localName);
		}
		
		// create an inner schema object : UsedOn.
		public UsedOn createNewUsedOnWithExpandedName(System.String expandedName)
		{
			return createUsedOn(expandedName);
		}
	}
}
