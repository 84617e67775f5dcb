using System;
using System.Xml;
using System.Collections;
using System.IO;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;


namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// Provides services to generate the <code>XSCSchemaFactory</code>
    /// component of the <code>schema</code> component of the import <code>XML
    /// Schema Representation</code>.This class implements the interfaces of the
    /// <code>XMLSchemaComponentFactory</code> class.
    /// <br>
    /// This class composes export
    /// for XML Schema Document XBRL Library. import named
    /// <code>property XSCSchemaFactory</code> and the unique
    /// parsing control function.
    /// </summary>
    /// <seealso cref="Pelvitia.XML.XBRL.Xmlschema.Component.XSCSchemaFactory">
    /// </seealso>
    public class XSCImportSchemaFactory:XSCSchemaFactory
    {
        virtual internal XMLSchemaParsingContext ParentContext
        {
            get
            {
                return m_parentContext;
            }
        }
        virtual internal bool SchemaContent
        {
            get
            {
                return m_isSchemaContent;
            }

            set
            {
                m_isSchemaContent = value;
            }
        }
        virtual internal Attributes AttributesInclude
        {
            get
            {
                return m_attributesInclude;
            }

        }
        virtual internal ArrayList Annotation
        {
            get
            {
                return m_annotation;
            }

        }
        private XMLSchemaParsingContext m_parentContext;
        private bool m_isSchemaContent;
        private Attributes m_attributesInclude;
        private ArrayList m_annotation;
        private void InitBlock()
        {
            m_annotation = new ArrayList(10);
        }

        /// <summary>
        /// Constructs an import of XML Schema Component factory.
        /// </summary>
        /// <param name="namespaceNames">
        /// A name space name list.
        /// </param>
        internal XSCImportSchemaFactory(NamespaceNameList namespaceNames)
            : base(namespaceNames)
        {
            InitBlock();
            m_elemName = "import";
        }

        /// <summary>
        /// Creates an import schema parser.
        /// </summary>
        /// <param name="namespaceURI">
        /// A name space URI.
        /// </param>
        /// <param name="localName">
        /// A local name.
        /// </param>
        /// <param name="qName">
        /// A qualified name.
        /// </param>
        /// <param name="atts">
        /// The corresponding attributes.
        /// </param>
        /// <param name="context">
        /// An XML Schema Parsing Context.
        /// </param>
        /// <returns>If it is successful, a true is returned, and false is returned if not any good.</returns>
        public bool createParser(System.String namespaceURI, System.String localName, System.String qName, Attributes atts, XMLSchemaParsingContext context)
        {
            // The factory is pushed onto the reader before any attribute is checked, so later SAX
            // events for the import element reach startElement and poped here even when this
            // method returns false.
            push(context.m_reader, this);
            m_parent = context.m_root;
            // The caller's context is kept because create() later replaces m_context with the
            // imported schema's context, and annotations seen outside the schema body must still
            // be reported against the importing document.
            m_parentContext = context;
            int len = atts.getLength();
            System.String schemaLocation = null, namespace_Renamed = null;
            // Only attributes with an empty namespace URI are checked by name; attributes from the
            // schema namespace are reported as errors, and attributes from any other namespace
            // pass through without a check.
            for (int i = 0; i < len; ++i)
            {
                System.String uri = atts.getURI(i);
                if (uri != null)
                {
                    if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
                    {
                        context.m_parser.OnError(MlmXmlMessages.E5929, new System.String[] { atts.getQName(i), "import" }, context.m_locator);
                    }
                    else if (uri.Equals(""))
                    {
                        System.String localname = atts.getLocalName(i);
                        if (localname.Equals("id"))
                        {
                            context.checkIdAttribute(atts.getValue(i), "import", context.namespaceNameList.idTypeInstance);
                        }
                        else if (localname.Equals("namespace"))
                        {
                            namespace_Renamed = atts.getValue(i);
                        }
                        else if (localname.Equals("schemaLocation"))
                        {
                            schemaLocation = atts.getValue(i);
                        }
                        else
                        {
                            context.m_parser.OnError(MlmXmlMessages.E5929, new System.String[] { atts.getLocalName(i), "import" }, context.m_locator);
                        }
                    }
                }
            }
            // The attributes are copied because the SAX parser may reuse the Attributes object
            // once this callback returns. The copy is null when the element has no attributes.
            m_attributesInclude = atts.getLength() > 0 ? new Attributes(atts) : null;

            // If the namespace of the import element is an empty string
            // ("namespace=" '""'), then it is treated as if the attribute
            // was absent. http://www.w3.org/TR/xmlschema-1/#composition-schemaImport)
			// WhiteSpace processing is performed in advance.
            if (namespace_Renamed != null)
            {
                // An empty namespace attribute is reported with a warning and then handled as if
                // it were absent, so the null checks below treat both cases the same.
                if (namespace_Renamed.Length == 0)
                {
                    context.m_parser.OnWarning(MlmXmlMessages.W4498, new System.String[] { m_elemName, "namespace" }, context.m_locator);
                    namespace_Renamed = null;
                }
                else
                {
                    // The argument 4 to applyWhiteSpaceFacet is the same one used for every URI
                    // value in this file, so namespaces compared below are normalised the same
                    // way.
                    namespace_Renamed = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(namespace_Renamed, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
                }
            }

            // If the Available External Schema is in the SchemaPool instance and the namespace
            // of the Available External Schema matches or "namespace" attribute is
            // omitted and the Available External Schema matches,
            // The schemaLocation of the Available External Schema is obtained from
            // SchemaPool instance.
            XMLSchemaPool pool = m_parent.getSchemaPool();
            System.String namespaceExternalSchema = null;

            if (pool.isAvailableExternalSchemaLocation())
            {
                // Acquire - the target namespace of Available the External Schema in the SchemaPool
                namespaceExternalSchema = pool.getExternalSchemaNamespace();
                // A missing or empty external schema namespace becomes null here, so that it
                // compares equal to an import that has no namespace attribute.
                namespaceExternalSchema = (System.Object)namespaceExternalSchema == (System.Object)null || namespaceExternalSchema.Length == 0 ? null : XSCSimpleTypeDefinition.applyWhiteSpaceFacet(namespaceExternalSchema, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);

                // Matches the target namespace of the - import element
                // or matching the target namespace of the Available External Schema
                // is acquired - without considering "namespace" attribute of import element is omitted
                // In schemaLocation attribute of the element - Available External Schema in the SchemaPool
                // If desired, - it is substituted for the schemaLocation attribute of the element.
                if ((((System.Object)namespace_Renamed == (System.Object)null) && (namespace_Renamed == namespaceExternalSchema)) || ((namespace_Renamed != null) && namespace_Renamed.Equals(namespaceExternalSchema)))
                {
                    // The pool's external schema location replaces any schemaLocation written on
                    // the import element, but only when the namespaces match.
                    schemaLocation = pool.getExternalSchemaLocation();
                }
            }

            // A schema may not import its own target namespace. This also covers a no-namespace
            // schema importing with no namespace attribute, because both sides are null in that
            // case.
            if ((((System.Object)namespace_Renamed == (System.Object)null) && (namespace_Renamed == context.m_targetNamespace)) || ((namespace_Renamed != null) && namespace_Renamed.Equals(context.m_targetNamespace)))
            {
                context.m_parser.OnWarning(MlmXmlMessages.W4502, context.m_locator);
                m_schema = null;
                return false;
            }
            else if (schemaLocation != null)
            {
                // An empty schemaLocation gives a warning and the import stops. A missing
                // schemaLocation is allowed to go on, since an entity resolver may still supply
                // the source from the namespace alone.
                if (schemaLocation.Length == 0)
                {
                    context.m_parser.OnWarning(MlmXmlMessages.W4498, new System.String[] { m_elemName, "schemaLocation" }, context.m_locator);
                    m_schema = null;
                    return false;
                }
                else
                {
                    schemaLocation = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(schemaLocation, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
                }
            }
            // Relative locations are resolved against the URI of the document being parsed. For
            // example, "b.xsd" read from ".../dir/a.xsd" resolves to ".../dir/b.xsd".
            System.String currentSchemaLocation = (schemaLocation == null) ? null : Util.FiXmlSystemId
                .GetAbsolutePath(
                        context.m_parser.m_schemaResourceURI, schemaLocation);
            EntityResolver entityResolver = context.m_parser.getEntityResolver();
            InputSource inputSource = null;
            if (entityResolver != null)
            {
                try
                {
                    /* Determination of client.
                     * A client that inherits the Entity Resolver interface and implements the resolveEntity(publicId,uri,namespace,col,row)
                     * method from the derived method resolveEntity(publicId,uri) defined in the SAX. Recommend inheritance.
                     * */
                    if (entityResolver is Pelvitia.XML.XBRL.Xmlschema.Util.XSEntityResolver)
                    {
                        // The extended resolver interface is also given the import namespace, so
                        // it can find a schema even when currentSchemaLocation is null.
                        inputSource = ((Pelvitia.XML.XBRL.Xmlschema.Util.XSEntityResolver)entityResolver).resolveEntity(null, currentSchemaLocation, namespace_Renamed);
                    }
                    else
                    {
                        inputSource = entityResolver.resolveEntity(null, currentSchemaLocation);
                    }
                }
                catch (System.IO.IOException e)
                {
                    throw e;
                }
            }
            if (inputSource == null)
            {
                // With no location and nothing from the resolver, there is nothing to load, so the
                // import is skipped without a warning.
                if (currentSchemaLocation == null)
                {
                    m_schema = null;
                    return false;
                }
                inputSource = new InputSource(currentSchemaLocation);
            }
            else
            {
                // When the resolver supplies the source, its system id is used as the key for the
                // recursion and pool lookups below, in place of the computed path.
                currentSchemaLocation = Util.XSAbsolutePath.toEscapedUri(inputSource.getSystemId());
            }
            // This lookup finds a schema that is still being parsed further up the import chain.
            // Returning it here stops circular imports from recursing forever.
            m_schema = context.m_parser.getRecursiveSchema(namespace_Renamed, currentSchemaLocation);
            if (m_schema != null)
            {
                m_parent.addImportedRecursive(m_schema);
                ArrayList list = m_parent.getImportedSchemas();
                // The list check keeps the same schema from being added twice when several import
                // elements point to one document.
                if (list == null || ((list != null) && !(list.Contains(m_schema))))
                {
                    m_parent.addImportedSchema(m_schema);
                }
                return true;
            }

            // A schema already in the pool is reused only when its target namespace matches the
            // one requested; otherwise the document is parsed again below.
            m_schema = pool.getSchemaByURI(currentSchemaLocation);
            if (m_schema != null)
            {
                if (((namespace_Renamed == null) && (namespace_Renamed == m_schema.getTargetNamespace())) || ((namespace_Renamed != null) && namespace_Renamed.Equals(m_schema.getTargetNamespace())))
                {
                    ArrayList list = m_parent.getImportedSchemas();
                    if (list == null || ((list != null) && !(list.Contains(m_schema))))
                    {
                        m_parent.addImportedSchema(m_schema);
                    }
                    return true;
                }
            }

            if (m_parser == null)
            {
                // One parser instance is kept and reset between imports, so that each import does
                // not allocate a new one.
                m_parser = new XMLSchemaParser(m_namespaceNames);
            }
            else
            {
                m_parser.reset();
            }
            // Mode 3 is passed for import here, where include passes 2. The importing and imported
            // namespaces are both given to the parser.
            m_parser.setParser(XMLSchemaParser.PARSE_STATE_IMPORT, context.m_targetNamespace, namespace_Renamed, this);
            m_parser.setSchemaPool(context.m_schemaPool);
            m_parser.setUserOptionWarning(context.m_bUserOptionWarning);
            // References that are still unresolved are copied into the child context, so the
            // imported schema can resolve them while it is parsed.
            context.copyUnsolved(m_parser.m_context);
            m_parser.setEntityResolver(entityResolver);
            try
            {
                // XML syntax errors are passed to the caller. I/O and network failures only
                // produce a warning and a false return, so an unreachable import does not stop the
                // whole parse.
                m_parser.parse(inputSource, null, context.m_parser.m_errorHandler, context.m_parser);
            }
            catch (XmlException e)
            {
                throw e;
            }
            catch (System.IO.IOException)
            {
                context.m_parser.OnWarning(MlmXmlMessages.W6247, new string[] { inputSource.getSystemId() }, context.m_locator);
                return false;
            }
            catch (System.Net.WebException)
            {
                context.m_parser.OnWarning(MlmXmlMessages.W6247, new string[] { inputSource.getSystemId() }, context.m_locator);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates an import schema component.
        /// </summary>
        /// <param name="context">
        /// An XML Schema Parsing Context.
        /// </param>
        /// <param name="atts">
        /// The corresponding attributes.
        /// </param>
        /// <param name="parent">
        /// A parent schema component.
        /// </param>
        /// <returns>
        /// An XML Schema Component.
        /// </returns>
        override public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_context = context;
            push(context.m_reader, this);
            // While this flag is true, startElement hands children of the schema element to the
            // base factory; poped clears it again.
            m_isSchemaContent = true;
            m_schema = new XSCSchema(context.namespaceNameList);
            m_schema.setSchemaPool(context.m_schemaPool);
            m_schema.setRoot(m_parent.getRoot(), m_parent);
            m_schema.setSystemId(context.m_parser.m_schemaResourceURI);
            // The parsing context's root is moved to the new imported schema, so the components
            // declared next are attached to it and not to the importing schema.
            m_context.m_root = m_schema;
            checkAttributes(atts, "schema", context);
            if (0 < atts.getLength())
                m_attributes = new Attributes(atts);
            int importNamespace = context.m_parser.m_importNamespace;
            // The declared target namespace has to match the namespace the import asked for. The
            // one exception is that code 1 requested with code 3 declared is also accepted.
            if ((importNamespace != m_namespace) && ((importNamespace != 1) || (m_namespace != 3)))
            {
                context.m_parser.OnWarning(MlmXmlMessages.W6057, context.m_locator);
                m_schema = null;
                return null;
            }
            System.String sourceNamespace = m_parent.getTargetNamespace();
            // The target namespace comes from the interned index m_namespace, which the base
            // factory fills from the schema element's targetNamespace.
            System.String targetNamespace = m_namespaceNames[m_namespace];

            // The target namespace of the - imported element and
            // The target namespace of the - schema imported element must be different.
            if ((((System.Object)sourceNamespace == (System.Object)null) && (sourceNamespace == targetNamespace)) || ((sourceNamespace != null) && sourceNamespace.Equals(targetNamespace)))
            {
                context.m_parser.OnWarning(MlmXmlMessages.W4502, context.m_locator);
                m_schema = null;
                return null;
            }
            context.m_targetNamespace = targetNamespace;
            m_schema.setTargetNamespace(targetNamespace);
            // Reference equality with null only tests whether a target namespace was declared at
            // all.
            m_context.m_isTargetNamespaceExist = !((System.Object)targetNamespace == (System.Object)null);

            //If attribute @attributeFormDefault is present,
            //the element must be in the form "(qualified|unqualified)".
            if (m_attrDefault != null)
            {
                checkAttributeFormDefaultAttribute(m_attrDefault);
            }

            //If attribute @blockDefault is present,
            //the element must be in the form "
            //(#all | List of(substitution | extension | restriction))".
            if (m_blockDefault != null)
            {
                checkBlockDefaultAttribute(m_blockDefault);
            }

            //If attribute @elementFormDefault is present,
            //the component must be in the form "(qualified|unqualified)".
            if (m_elemDefault != null)
            {
                checkElementFormDefaultAttribute(m_elemDefault);
            }

            //If attribute @finalDefault is present,
            //the element must be in the form "
            //(#all | List of (extension | restriction | list | union))".
            if (m_finalDefault != null)
            {
                checkFinalDefaultAttribute(m_finalDefault);
            }

            //If attribute @version is present,
            //it must be anyURI.
            if (m_version != null)
                checkVersionAttribute(m_version);

            //Set the additional information into xml:lang attribute.
            //And check whether the attribute value is in the scope.
            System.String xmllang = atts.getValue("http://www.w3.org/XML/1998/namespace", "lang");
            if (xmllang != null)
                checkLangAttribute(xmllang, atts);
            // The imported schema is registered with the parent only after every rejection check
            // has passed; a rejected schema leaves m_schema null.
            m_parent.addImportedSchema(m_schema);
            return m_schema;
        }

        /// <summary>
        /// If the element is annotation element that stores its name space declaration
        /// first, it generates a factory of annotation. And it generates the element
        /// that stores its name space declaration except that
        /// any comparison is carried out starting with the element stored by the name of annotation.
        /// And If it is successful, a true is returned, and -copy commas and false
        /// -for blow after it isn't come from XMLSchema name space.
        /// </summary>
        /// <param name="namespaceURI">
        /// Namespace URI.
        /// </param>
        /// <param name="localName">
        /// Local name.
        /// </param>
        /// <param name="qName">
        /// Qualified name.
        /// </param>
        /// <param name="atts">
        /// Attributes of the component.
        /// </param>
        override public void startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
        {
            // Elements outside the schema namespace are ignored. Elements after a rejected import,
            // where m_schema is null, are ignored as well.
            if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
            {
                return;
            }
            if (m_schema == null)
            {
                return;
            }
            if (localName.Equals("annotation"))
            {
                if (m_annotationFactory == null)
                {
                    m_annotationFactory = new XSCAnnotationFactory();
                }
                else
                {
                    m_annotationFactory.reset();
                }
                // An annotation directly under import uses the importing context; one under the
                // imported schema uses the schema's own context.
                XMLSchemaParsingContext context = (!m_isSchemaContent) ? m_parentContext : m_context;
                XSCAnnotation annotation;
                if (m_attributes == null)
                {
                    annotation = (XSCAnnotation)(System.Object)m_annotationFactory.create(context, atts, (XMLSchemaComponent)m_schema, null);
                }
                else
                {
                    annotation = (XSCAnnotation)(System.Object)m_annotationFactory.create(context, atts, (XMLSchemaComponent)m_schema, (Attributes)m_attributes);
                }
                // Annotations are only collected while inside the schema body. poped attaches them
                // to the schema.
                if (m_isSchemaContent && annotation != null)
                {
                    m_annotation.Add(annotation);
                }
            }
            else if (!m_isSchemaContent)
            {
                // Only annotation may appear inside the import element. Any other child is
                // reported, and its whole subtree is then ignored.
                m_parentContext.m_parser.OnError(MlmXmlMessages.E6120, new System.String[] { localName, m_elemName }, m_parentContext.m_locator);
                setNullContentHandler();
            }
            else
            {
                base.startElement(namespaceURI, localName, qName, atts);
            }
        }

        /// <summary>
        /// It is processing when terminating the operation of the top element of SAX2.
        /// When element terminates the parsing component, it is processing which
        /// gives a parents- reference parsing component in parser, and carries out a revision.
        /// </summary>
        override public void poped()
        {
            if (m_isSchemaContent)
            {
                // Leaving the schema body restores the importing context before the schema is
                // finished, so the work below runs against the parent context.
                m_context = m_parentContext;
                m_isSchemaContent = false;
                if (m_schema != null)
                {
                    // The schema's own imports are resolved before it is added to the pool, so
                    // that any user of the pool sees a complete schema.
                    resolveImportedSchemas(m_schema);
                    for (int i = 0, len = m_annotation.Count; i < len; ++i)
                    {
                        m_schema.addAnnotation((XSCAnnotation)m_annotation[i]);
                    }
                    XMLSchemaPool schemaPool = m_schema.getSchemaPool();

                    // That the promotion when new fixed schema was loaded but
                    // according to the consideration of load order,
                    // and immediate discharge in the right
                    schemaPool.addSchema(new InputSource(m_schema.getSystemId()), m_schema, m_context);
                    NamespaceNameList namespaceNames = schemaPool.getNamespaceNameList();
                    // Interned codes 3 and 4 mark namespaces whose built-in definitions are raised
                    // in priority once a schema for them has been loaded.
                    if (namespaceNames.intern(m_schema.getTargetNamespace()) == 3)
                    {
                        namespaceNames.promoteSchemaForSchemaNamespace();
                    }
                    else if (namespaceNames.intern(m_schema.getTargetNamespace()) == 4)
                    {
                        namespaceNames.promoteXPathDatatypes2005Namespace();
                    }
                }
            }
        }

        /// <summary>
        /// Resets all settings on the parse.
        /// </summary>
        override public void reset()
        {
            base.reset();
            m_parentContext = null;
            m_isSchemaContent = false;
            // A new list is created rather than cleared, because the old list may still be
            // referenced through the Annotation property.
            m_annotation = new ArrayList(10);
        }
    }
}
