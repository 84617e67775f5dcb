using System;

using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	using NamespacePrefixMapImpl = Pelvitia.XML.XBRL.XWand.Helper.NamespacePrefixMapImpl;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap;



    /// <summary>
    /// AttrDeclInt interface의 구현 클래스 입니다.
    /// </summary>
	[Serializable]
	public sealed class AttrDeclImpl: AttrDeclInt, AttrDecl, AnnotationHolder, XBRLWords, ModificationStatus
	{
		/// <summary>
		/// Annotations are delegated to this holder. Across the setters, a reference excludes a
		/// name, form, named type and inline type. A named type and an inline type exclude each
		/// other, and so do default and fixed.
		/// </summary>
		private AnnotationHolder m_annHolder;

        /// <summary>
        /// The default value as omitted value
        /// </summary>
		private string def;

        /// <summary>
        /// The value as fixed
        /// </summary>
		private string fixed_Renamed;

        /// <summary>
        /// The attribute requirement
        /// </summary>
		private string use;

		/// <summary>
		/// This stays false until Use is assigned, so it tells an explicit use apart from the
		/// optional value the constructor sets.
		/// </summary>
		private bool m_isUseSpecified;

        /// <summary>
        /// The namespace qualification
        /// </summary>
		private string form;

        /// <summary>
        /// The name
        /// </summary>
		private string name;

        /// <summary>
        /// The ID
        /// </summary>
		private string m_id;

        /// <summary>
        /// The namespace of the attribute declaration that are being referenced
        /// </summary>
		private string refNamespaceURI;

        /// <summary>
        /// The name of the attribute declaration that are being referenced
        /// </summary>
		private string refLocalName;

        /// <summary>
        /// The namespace of the simple type
        /// </summary>
		private string typeNamespaceURI;

        /// <summary>
        /// The name of the sipmle type
        /// </summary>
		private string typeLocalName;

        /// <summary>
        /// The definition of the type
        /// </summary>
		private SimpleType simpleType;

        /// <summary>
        /// The schema that contains this as descendant node
        /// </summary>
		private XMLSchema m_schema;

        /// <summary>
        /// Detected changes of the fixed property, default property etc.
        /// </summary>
		private bool m_modified;


        /// <summary>
        /// Returns all annotation elements.
        /// </summary>
		public AnnotationList Annotations
		{
			get
			{
				return m_annHolder.Annotations;
			}
		}

		/// <summary>
        /// The default value as omitted value
		/// </summary>
		public string Default
		{
            get { return this.def; }
            set
            {
                // Default and fixed are mutually exclusive. Assigning null clears the default
                // without this check.
                if (value != null && this.fixed_Renamed != null)
                {
                    throw new XBRLIllegalStateException(4097, null);
                }
                // A default is allowed only with optional use. use is never null here, because the
                // constructor starts it as optional and the Use setter maps null to optional.
                if (value != null && !use.Equals(AttrDecl_Fields.USE_OPTIONAL))
                {
                    throw new XBRLIllegalStateException(4098, null);
                }

                // Validation runs only when the schema has a validator. The normalized form
                // replaces the value only when normalization is enabled and the validator returned
                // a result. validate consults isModified, so it must run before the modified flag
                // is raised below.
                XBRLValidator validator = this.Validator;
                XBRLDataProperties dataProperties = this.DataProperties;
                if (validator != null)
                {
                    NamespacePrefixMap nsPrefixMap = new NamespacePrefixMapImpl(this.OwnerXMLSchema);
                    string normalized = this.validate(value, nsPrefixMap);
                    if (normalized != null && dataProperties.NormalizeValueEnabled)
                    {
                        value = normalized;
                    }
                }

                // The flag is raised only when the stored value actually changes after
                // normalization.
                if (!XBRLUtils.equals(this.def, value))
                {
                    this.setModified(true);
                }

                this.def = value;
            }
		}

		/// <summary>
        /// The value as fixed
		/// </summary>
		public string Fixed
		{
            get { return this.fixed_Renamed; }
            set
            {
                // This is the reverse of the check in Default: a fixed value cannot be set while a
                // default exists. Unlike Default, no restriction on use applies.
                if (value != null && this.def != null)
                {
                    throw new XBRLIllegalStateException(4099, null);
                }

                XBRLValidator validator = this.Validator;
                XBRLDataProperties dataProperties = this.DataProperties;

                if (validator != null)
                {
                    NamespacePrefixMap nsPrefixMap = new NamespacePrefixMapImpl(this.OwnerXMLSchema);
                    string normalized = this.validate(value, nsPrefixMap);
                    if (normalized != null && dataProperties.NormalizeValueEnabled)
                    {
                        value = normalized;
                    }
                }

                if (!XBRLUtils.equals(this.fixed_Renamed, value))
                {
                    this.setModified(true);
                }

                this.fixed_Renamed = value;
            }
		}

		/// <summary>
        /// The namespace qualification
		/// </summary>
		public string Form
		{
            get { return this.form; }
            set
            {
                // Null clears the form with no checks. A non-null form must pass isFormAttr and is
                // not allowed on a reference.
                if (value != null)
                {
                    if (!XBRLStringManager.isFormAttr(value))
                    {
                        string[] param = { value };
                        throw new XBRLIllegalArgumentException(4113, param);
                    }
                    if (this.refLocalName != null)
                    {
                        throw new XBRLIllegalStateException(4100, null);
                    }
                }

                if (!XBRLUtils.equals(this.form, value))
                {
                    this.setModified(true);
                }

                this.form = value;
            }
		}

		/// <summary>
        /// The name
		/// </summary>
		public string Name
		{
            get { return this.name; }
            set
            {
                // A name and a reference are mutually exclusive; setRef enforces the other
                // direction.
                if (value != null)
                {
                    if (this.refLocalName != null)
                    {
                        throw new XBRLIllegalStateException(4101, null);
                    }
                }

                XBRLValidator validator = this.Validator;
                XBRLDataProperties dataProperties = this.DataProperties;

                if (validator != null)
                {
                    string normalized = validator.validateNCName(value, false);
                    if (normalized != null && dataProperties.NormalizeValueEnabled)
                    {
                        value = normalized;
                    }
                }

                string oldName = this.name;
                bool comp = !XBRLUtils.equals(oldName, value);

                // The schema keeps an index of its attribute declarations by name. A registered
                // declaration is therefore checked first, then removed while the field still holds
                // the old name, then renamed and added again. A rejected name throws from
                // checkAttrDeclName before the index or the field changes.
                if (this.m_schema.AttrDecls.contains(this))
                {
                    XMLSchemaInt schema = (XMLSchemaInt)this.m_schema;
                    schema.checkAttrDeclName(this, value);
                    schema.removeAttrDeclName(this);

                    if (comp)
                    {
                        this.setModified(true);
                    }

                    this.name = value;

                    schema.addAttrDeclName(this);
                }
                else
                {
                    if (comp)
                    {
                        this.setModified(true);
                    }
                    this.name = value;
                }

                // The rename across the taxonomy set uses oldName, captured before assignment. It
                // runs only for declarations registered in their schema, and only when this object
                // reports itself modified.
                if (dataProperties.AutoNSCorrectionEnabled)
                {
                    if (this.isModified() && this.OwnerXMLSchema.AttrDecls.contains(this))
                    {
                        NSChanger.changeAttributeNamesOfTaxonomySet(this.OwnerXMLSchema.OwnerTaxonomySet, this.Namespace, oldName, value);
                    }
                }
            }
		}

		/// <summary>
        /// The namespace of this declaration
		/// </summary>
		public string Namespace
		{
			get
			{
				// The namespace is not stored; it comes from the owner schema's
				// getTargetNamespaceOfIncludingSchema on every call.
				return this.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
			}
		}

		/// <summary>
        /// Returns prefix in the namespace
		/// </summary>
		public string Prefix
		{
			get
			{
				string ns = this.Namespace;
				// Without a namespace, the prefix is null.
				return ns == null ? null : this.OwnerXMLSchema.getNamespacePrefix(ns);
			}
		}

		/// <summary>
        /// The ID
		/// </summary>
		public string Id
		{
            get { return this.m_id; }
            set
            {
                XBRLValidator validator = this.Validator;
                XBRLDataProperties dataProperties = this.DataProperties;

                if (validator != null)
                {
                    string normalized = validator.validateID(value);
                    if (normalized != null && dataProperties.NormalizeValueEnabled)
                    {
                        value = normalized;
                    }
                }

                // Same index order as in Name: check, remove under the old id, assign, then add
                // under the new id.
                if (this.m_schema.AttrDecls.contains(this))
                {
                    XMLSchemaInt schema = (XMLSchemaInt)this.m_schema;
                    schema.checkAttrDeclId(this, value);
                    schema.removeAttrDeclId(this);

                    if (!XBRLUtils.equals(this.m_id, value))
                    {
                        this.setModified(true);
                    }

                    this.m_id = value;

                    schema.addAttrDeclId(this);
                }
                else
                {
                    if (!XBRLUtils.equals(this.m_id, value))
                    {
                        this.setModified(true);
                    }

                    this.m_id = value;
                }
            }
		}

		/// <summary>
        /// The name of the attribute declaration that are being referenced
		/// </summary>
		public string RefLocalName
		{
			get
			{
				return this.refLocalName;
			}
		}

		/// <summary>
        /// The namespace of the attribute declaration that are being referenced
		/// </summary>
		public string RefNamespaceURI
		{
			get
			{
				return this.refNamespaceURI;
			}
		}

		private bool Changing
		{
			get
			{
                // While this flag is true, setRef and setType skip their existence and scope
                // checks.
                return ((TaxonomySetImpl)this.OwnerXMLSchema.OwnerTaxonomySet).Changing;
			}
		}

		/// <summary>
        /// The name of the simple type
		/// </summary>
		public string TypeLocalName
		{
			get
			{
				return this.typeLocalName;
			}
		}

		/// <summary>
        /// The namespace of the simple type
		/// </summary>
		public string TypeNamespaceURI
		{
			get
			{
				return this.typeNamespaceURI;
			}
		}

		/// <summary>
        /// The attribute requirement
		/// </summary>
		public string Use
		{
            get { return this.use; }
            set
            {
                // Null resets use to optional rather than storing null, which keeps the use.Equals
                // call in Default from failing.
                if (value == null)
                {
                    value = AttrDecl_Fields.USE_OPTIONAL;
                }
                else
                {
                    if (XBRLStringManager.isAttrUseAttr(value))
                    {
                        // Leaving optional use is refused while a default exists, mirroring the
                        // check in Default.
                        if (this.def != null && !value.Equals(AttrDecl_Fields.USE_OPTIONAL))
                        {
                            throw new XBRLIllegalStateException(4114, null);
                        }
                    }
                    else
                    {
                        string[] param = { value };
                        throw new XBRLIllegalArgumentException(4104, param);
                    }
                }

                if (!XBRLUtils.equals(this.use, value))
                {
                    this.setModified(true);
                }

                this.use = value;
                // Every assignment, including null, marks use as specified. Only the UseSpecified
                // setter clears the mark.
                m_isUseSpecified = true;
            }
		}

        /// <summary>
        /// The attribute requirement
        /// </summary>
        public bool UseSpecified
        {
            get { return this.m_isUseSpecified; }
            set { this.m_isUseSpecified = value; }
        }

		/// <summary>
        /// The definition of the type
		/// </summary>
		///
		public SimpleType SimpleType
		{
            get { return this.simpleType; }
            set
            {
                if (value != null)
                {
                    // An inline type must belong to the same schema as this declaration and cannot
                    // be combined with a named type or a reference. Null clears it without checks.
                    if (value.OwnerXMLSchema != this.OwnerXMLSchema)
                    {
                        throw new XBRLDataException(4138, null, null);
                    }
                    if (this.typeLocalName != null)
                    {
                        throw new XBRLIllegalStateException(4115, null);
                    }
                    if (this.refLocalName != null)
                    {
                        throw new XBRLIllegalStateException(4116, null);
                    }
                }

                // Compared by reference, so an equal but distinct SimpleType still counts as a
                // change.
                if (!ReferenceEquals(this.simpleType, value))
                {
                    this.setModified(true);
                }

                this.simpleType = value;
            }
		}

		/// <summary>
        /// Returns the xml schema.
		/// </summary>
		///
		public XMLSchema OwnerXMLSchema
		{
			get
			{
				return this.m_schema;
			}
		}

		/// <summary>
		/// Both accessors cast the owner to XMLSchemaInt. A schema that does not implement it
		/// throws InvalidCastException.
		/// </summary>
		internal XBRLValidator Validator
		{
			get
			{
				return ((XMLSchemaInt)this.m_schema).Validator;
			}
		}

		internal XBRLDataProperties DataProperties
		{
			get
			{
				return ((XMLSchemaInt)this.m_schema).DataProperties;
			}
		}

		/// <summary>
        /// Constructor of this class
		/// </summary>
		/// <param name="schema">The schema that contains this as the descendant node</param>
		public AttrDeclImpl(XMLSchema schema)
		{
            // A null schema is rejected up front, because every setter and the modification
            // tracking reach through m_schema.
            if (schema == null)
            {
                throw new NullReferenceException();
            }

            this.m_schema = schema;

            this.use = AttrDecl_Fields.USE_OPTIONAL;

            this.m_modified = false;
            this.m_annHolder = new AnnotationHolderImpl();
		}

		/// <summary>
        /// Adds the specified annotation at the last of the collection of annotations.
		/// </summary>
		/// <param name="annotation"></param>
		///
		public void addAnnotation(Annotation annotation)
		{
			m_annHolder.addAnnotation(annotation);
		}

		/// <summary>
        /// insert an annotation element immediately before the specified annotation
		/// </summary>
		/// <param name="annotation">The annotation to insert.</param>
		/// <param name="ref_Renamed">Added the specified annotation immediately before this annotation.</param>
		public void insertAnnotation(Annotation annotation, Annotation ref_Renamed)
		{
			m_annHolder.insertAnnotation(annotation, ref_Renamed);
		}

		/// <summary>
        /// Removes the specified annotation from the collection of annotation held by this object.
		/// </summary>
		/// <param name="annotation">Annotation element to remove</param>
		/// <returns>
		/// <tt>true</tt> If the specified annotation is the element of the collection, 
		/// <tt>false</tt> if it is not the element of it.
		///</returns>
		public bool removeAnnotation(Annotation annotation)
		{
			return m_annHolder.removeAnnotation(annotation);
		}

		/// <summary>
        /// Set this object by the representation of attribute references.
		/// <para>
        /// Please specify the reference with both namespace and the local name.
		/// </para>
		/// </summary>
		/// <param name="namespaceURI">Namespace of the attribute.</param>
		/// <param name="localName">Local name of the attribute.</param>
		public void setRef(string namespaceURI, string localName)
		{
            if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
            {
                string[] param = { namespaceURI };
                throw new XBRLIllegalArgumentException(4118, param);
            }
            // A null local name clears the reference and skips these exclusion checks.
            if (localName != null)
            {
                if (this.name != null)
                {
                    throw new XBRLIllegalStateException(4102, null);
                }
                if (this.simpleType != null)
                {
                    throw new XBRLIllegalStateException(4103, null);
                }
                if (this.form != null)
                {
                    throw new XBRLIllegalStateException(4104, null);
                }
                if (this.typeLocalName != null)
                {
                    throw new XBRLIllegalStateException(4105, null);
                }
            }


            XBRLValidator validator = this.Validator;
            XBRLDataProperties dataProperties = this.DataProperties;

            if (validator != null)
            {
                string normalized = validator.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (normalized != null && dataProperties.NormalizeValueEnabled)
                {
                    // Normalized parts are interned, so equal references share one string
                    // instance.
                    namespaceURI = string.Intern(normalized);
                }
                normalized = validator.validateNCName(localName);
                if (normalized != null && dataProperties.NormalizeValueEnabled)
                {
                    localName = string.Intern(normalized);
                }

                // Existence and scope checks run only when a validator is present.
                this.checkRefAttribute(namespaceURI, localName);
            }


            // A change in either part counts as a modification.
            if (!XBRLUtils.equals(this.refNamespaceURI, namespaceURI) || !XBRLUtils.equals(this.refLocalName, localName))
            {
                this.setModified(true);
            }

            this.refNamespaceURI = namespaceURI;
            this.refLocalName = localName;
		}

		private void checkRefAttribute(string namespaceURI, string localName)
		{
			// Utils.getNonNullString turns a null namespace into a non-null string before the
			// lookups.
			string nsURI = Utils.getNonNullString(namespaceURI);

            XBRLValidator validator = this.Validator;

			// These checks do not apply while the taxonomy set is changing.
			if (localName != null && !Changing)
			{
                // The target must be a global attribute known either to the validator or to a
                // schema of the taxonomy set. Unless isXbrlStdNsURI accepts its namespace, it must
                // also be in scope of the owner schema. Both failures raise 4179.
                if (!validator.isDefinedAsGlobalAttr(nsURI, localName) && !this.isDefinedAsGlobalAttr(nsURI, localName))
				{
					string[] param = {namespaceURI, localName};
					throw new XBRLDataException(4179, param, null);
				}
                if (!XBRLStringManager.isXbrlStdNsURI(nsURI) && XMLSchemaUtils.isOutOfScope(this.OwnerXMLSchema, nsURI))
                {
                    string[] param = { namespaceURI, localName };
                    throw new XBRLDataException(4179, param, null);
                }
			}
		}

		private bool isDefinedAsGlobalAttr(string nsURI, string localName)
		{
            TaxonomySet txSet = this.OwnerXMLSchema.OwnerTaxonomySet;

            // Only the schema registered for the namespace is searched; when there is none, the
            // result is false.
            XMLSchema schemaMap = (nsURI != null) ? txSet.getXMLSchema(nsURI) : null;
			if (schemaMap != null)
			{
                return localName != null && schemaMap.getAttrDeclByName(localName) != null;
			}

			return false;
		}

		/// <summary>
        /// Sets the representation of simple type description.
		/// <para>
        /// Please specify the reference with both namespace and the local name.
		/// </para>
		/// </summary>
		/// <param name="namespaceURI">Namespace of the attribute</param>
		/// <param name="localName">Local name</param>
		public void setType(string namespaceURI, string localName)
		{
            if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
            {
                string[] param = { namespaceURI };
                throw new XBRLIllegalArgumentException(4118, param);
            }
            // A null local name clears the type without these exclusion checks.
            if (localName != null)
            {
                if (this.simpleType != null)
                {
                    throw new XBRLIllegalStateException(4112, null);
                }
                if (this.refLocalName != null)
                {
                    throw new XBRLIllegalStateException(4113, null);
                }
            }


            XBRLValidator validator = this.Validator;
            XBRLDataProperties dataProperties = this.DataProperties;

            if (validator != null)
            {
                string normalized = validator.validate(namespaceURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (normalized != null && dataProperties.NormalizeValueEnabled)
                {
                    namespaceURI = string.Intern(normalized);
                }
                normalized = validator.validateNCName(localName);
                if (normalized != null && dataProperties.NormalizeValueEnabled)
                {
                    localName = string.Intern(normalized);
                }

                string newNamespaceURI = Utils.getNonNullString(namespaceURI);
                // As with references, type existence and scope are checked only with a validator
                // and not while the taxonomy set is changing. Both failures raise 4180.
                if (localName != null && !Changing && !isDefinedAsType(newNamespaceURI, localName))
                {
                    string[] param = { namespaceURI, localName };
                    throw new XBRLDataException(4180, param, null);
                }
                if (localName != null && !Changing && !XBRLStringManager.isXbrlStdNsURI(newNamespaceURI) && XMLSchemaUtils.isOutOfScope(this.OwnerXMLSchema, newNamespaceURI))
                {
                    string[] param = { namespaceURI, localName };
                    throw new XBRLDataException(4180, param, null);
                }
            }


            if (!XBRLUtils.equals(this.typeNamespaceURI, namespaceURI) || !XBRLUtils.equals(this.typeLocalName, localName))
            {
                this.setModified(true);
            }

            this.typeNamespaceURI = namespaceURI;
            this.typeLocalName = localName;
		}

		private bool isDefinedAsType(string namespace_Renamed, string name)
		{
            // setType always passes a non-null namespace here, so only a null name returns false
            // from that caller.
            if (namespace_Renamed == null || name == null)
            {
                return false;
            }

            XBRLValidator validator = this.Validator;
            if (validator != null)
            {
                // Types known to the validator are tried first, then the schemas of the taxonomy
                // set.
                if (validator.isDefinedAsType(namespace_Renamed, name))
                {
                    return true;
                }
            }

			// search using XMLSchema
            XMLSchema schema = this.OwnerXMLSchema;

            TaxonomySet txSet = schema.OwnerTaxonomySet;

			// local first
            XMLSchema schemaMap = txSet.getXMLSchema(namespace_Renamed);

			if (schemaMap == null)
			{
                // When the owner schema is not part of the set, its own descendant-or-self schemas
                // are searched instead.
                if (!txSet.AllSchemas.contains(schema))
                {
                    schemaMap = schema.getDescendantOrSelfSchema(namespace_Renamed);
                }
			}

			if (schemaMap != null)
			{
                // Both simple and content types satisfy the check, using the merged lookups of
                // XMLSchemaUtils.
                SimpleType simpleTypeObj = XMLSchemaUtils.getMergedSimpleTypeByName(schemaMap, name);
                if (simpleTypeObj != null)
                {
                    return true;
                }

				// content type
                ContentType contentTypeObj = XMLSchemaUtils.getMergedContentTypeByName(schemaMap, name);
                if (contentTypeObj != null)
                {
                    return true;
                }
			}

			return false;
		}

		/// <summary>
        /// Returns the validated string according to the declaration description.
		/// </summary>
		/// <param name="str">The string.</param>
		/// <param name="nsPrefixMap">The specified map with prefix and namespace-URI.</param>
        /// <returns>The validated string</returns>
		///
		public string validate(string str, NamespacePrefixMap nsPrefixMap)
		{
			string normalized = null;

            XBRLValidator validator = this.Validator;
            if (validator != null)
            {
                string tNsURI = this.TypeNamespaceURI;
                string tLocalName = this.TypeLocalName;

                string rNsURI = this.RefNamespaceURI;
                string rLocalName = this.RefLocalName;

                // Every validator call in this method runs under a lock on the validator, so
                // concurrent callers sharing one validator are serialized.
                lock (validator)
                {
                    // The compiled attribute at pos is used only while this declaration is
                    // unmodified. After an edit, validation falls back to the named type, but only
                    // if that type is itself unmodified, and then to the referenced declaration.
                    // getAttr returns -1 when no compiled attribute exists. When no branch
                    // applies, null is returned and the calling setter keeps the value as given.
                    int pos = validator.getAttr(this.Namespace, this.Name);
                    if (pos != -1 && !this.isModified())
                    {
                        normalized = validator.validateAttribute(str, pos, null, nsPrefixMap);
                    }
                    else if (tNsURI != null && tLocalName != null)
                    {
                        if (!XMLSchemaUtils.isTypeModified(this.OwnerXMLSchema.OwnerTaxonomySet, tNsURI, tLocalName))
                        {
                            normalized = validator.validate(str, tNsURI, tLocalName, null, nsPrefixMap);
                        }
                    }
                    else if (rNsURI != null && rLocalName != null)
                    {
                        XMLSchema refSchemaMap = this.OwnerXMLSchema.OwnerTaxonomySet.getXMLSchema(rNsURI);
                        bool validated = false;
                        if (refSchemaMap != null)
                        {
                            AttrDecl refAttrDecl = refSchemaMap.getAttrDeclByName(rLocalName);
                            if (refAttrDecl != null)
                            {
                                // A reference found in the taxonomy set is validated by that
                                // declaration's own rules, recursively. The compiled lookup below
                                // runs only when the set holds no such declaration.
                                normalized = ((AttrDeclInt)refAttrDecl).validate(str, nsPrefixMap);
                                validated = true;
                            }
                        }
                        if (!validated)
                        {
                            int refPos = validator.getAttr(rNsURI, rLocalName);
                            if (refPos != -1)
                            {
                                normalized = validator.validateAttribute(str, refPos, null, nsPrefixMap);
                            }
                        }
                    }
                }
            }

            return normalized;
		}

		/// <summary>
        /// Returns true if this object has been modified.
		/// </summary>
        /// <returns>true If this object has been modified, false otherwise.</returns>
		///
		public bool isModified()
		{
			return this.isModified(null);
		}

		/// <summary>
        /// Returns true if this object has been modified.
		/// <para>
        /// Check comparing impact.
		/// </para>
		/// </summary>
		/// <param name="procSet">Object to save a pair of checked object</param>
        /// <returns>
		/// true if This object has been modified, false otherwise.
		/// </returns>
		public bool isModified(SetSupport procSet)
		{
            XMLSchema xmlSchema = this.OwnerXMLSchema;
            TaxonomySetImpl txSet = (TaxonomySetImpl)xmlSchema.OwnerTaxonomySet;
			// An unmodified taxonomy set overrides everything: false is returned even when
			// m_modified is set.
			if (!txSet.isModified(procSet))
			{
				return false;
			}

			if (m_modified)
            {
                return true;
            }

			// A modified inline simple type makes this declaration modified too, and setModified
			// stores that result in the flag.
			SimpleType st = this.SimpleType;
            if (XMLSchemaUtils.isModified(st, procSet))
            {
                this.setModified(true);
                return true;
            }
			return false;
		}

		/// <summary>
        /// Sets whether this object is modified
		/// </summary>
		/// <param name="modified">true if this document has been modified, false otherwise</param>
		///
		public void setModified(bool modified)
		{
			this.setModified(modified, null);
		}

		/// <summary>
        /// Sets whether this object is modified.
		/// <para>
        /// Notify the modification to owner nodes of this AttrDecl.
		/// </para>
		/// </summary>
		/// <param name="modified">True if this document has been modified, false otherwise.</param>
		/// <param name="procSet">Object to save a pair of checked object</param>
		public void setModified(bool modified, SetSupport procSet)
		{
            // Setting true when the flag is already true does nothing, so repeated edits do not
            // propagate to the schema again. Setting false always goes through.
            if (modified && modified == m_modified)
            {
                return;
            }

            XMLSchema xmlSchema = this.OwnerXMLSchema;
            TaxonomySetImpl txSet = (TaxonomySetImpl)xmlSchema.OwnerTaxonomySet;
            // Changes made while the taxonomy set is loading are not recorded, so building the
            // model leaves it unmodified.
            if (txSet.isLoading())
            {
                return;
            }

			m_modified = modified;
            // Marking modified propagates upward to the owning schema. Clearing propagates
            // downward to the inline simple type only, and the schema keeps its own flag.
            if (modified)
            {
                XMLSchemaUtils.setModified(xmlSchema, true, procSet);
            }
            else
            {
                SimpleType st = this.SimpleType;
                XMLSchemaUtils.setModified(st, false, procSet);
            }
		}

		/// <summary>
        /// Returns a character-string description of this AttrDecl
        /// <para>
        /// A character-string description is a string of the form:
        /// {namespace}name
        /// </para>
		/// </summary>
        /// <returns>A string of the format "{namespace}name".</returns>
		///
		public override string ToString()
		{
            string nsURIStr = Utils.getNonNullString(this.Namespace);
            string nameStr = Utils.getNonNullString(this.Name);

            // Example: namespace "ns" and name "amount" give "{ns}amount". A declaration without a
            // name, such as a reference, falls back to the default object string.
            if (nameStr.Length > 0)
            {
                return "{" + nsURIStr + "}" + nameStr;
            }
            else
            {
                return base.ToString();
            }
		}

	}
}
