using System;
using System.Xml;
using System.Collections;
using System.IO;
using Pelvitia.XML.XBRL.Sax;


using Pelvitia.XML.XBRL.Xmlschema.Parser;


using Locator = Pelvitia.XML.XBRL.Sax.Locator;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// Provides services to generate the <code>XSCSchemaFactory</code>
    /// component of the <code>schema</code> component of the include <code>XML
    /// Schema Representation</code>.This class implements the interfaces of the
    /// <code>XMLSchemaComponentFactory</code> class.
    /// <br>
    /// This class composes export
    /// for XML Schema Document XBRL Library. include named
    /// <code>property XSCSchemaFactory</code> and the unique
    /// parsing control function.
    /// </summary>
    /// <seealso cref="Pelvitia.XML.XBRL.Xmlschema.Component.XSCSchemaFactory">
    /// </seealso>
    public class XSCIncludeSchemaFactory:XSCSchemaFactory
    {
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
        private bool m_isSchemaContent;
        private Attributes m_attributesInclude;
        private ArrayList m_annotation;
        private XMLSchemaParsingContext m_parentContext;
        private void InitBlock()
        {
            m_annotation = new ArrayList(10);
        }

        /// <summary>
        /// Constructs an include of XML Schema Component factory.
        /// </summary>
        /// <param name="namespaceNames">
        /// A name space name list.
        /// </param>
        internal XSCIncludeSchemaFactory(NamespaceNameList namespaceNames)
            : base(namespaceNames)
        {
            InitBlock();
            m_elemName = "include";
        }

        /// <summary>
        /// Creates an include schema parser.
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
            // The factory is pushed before any attribute is checked, so the element's later SAX
            // events reach this factory even when loading stops early.
            push(context.m_reader, this);
            m_parent = context.m_root;
            m_parentContext = context;
            int len = atts.getLength();
            System.String schemaLocation = null;
            // Only the id and schemaLocation attributes are accepted without a namespace.
            // Attributes in the schema namespace are reported as errors, and attributes in other
            // namespaces are ignored.
            for (int i = 0; i < len; ++i)
            {
                System.String uri = atts.getURI(i);
                if (uri != null)
                {
                    if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
                    {
                        context.m_parser.OnError(MlmXmlMessages.E5929, new System.String[] { atts.getQName(i), "include" }, context.m_locator);
                    }
                    else if (uri.Equals(""))
                    {
                        System.String localname = atts.getLocalName(i);
                        if (localname.Equals("id"))
                        {
                            context.checkIdAttribute(atts.getValue(i), "include", context.namespaceNameList.idTypeInstance);
                        }
                        else if (localname.Equals("schemaLocation"))
                        {
                            schemaLocation = atts.getValue(i);
                        }
                        else
                        {
                            context.m_parser.OnError(MlmXmlMessages.E5929, new System.String[] { atts.getLocalName(i), "include" }, context.m_locator);
                        }
                    }
                }
            }
            m_attributesInclude = atts.getLength() > 0 ? new Attributes(atts) : null;

            // An include must name a location. A missing value and an empty value give different
            // warnings, and both stop the include.
            if (schemaLocation == null)
            {
                context.m_parser.OnWarning(MlmXmlMessages.W4496, new System.String[] { m_elemName, "schemaLocation" }, context.m_locator);
                m_schema = null;
                return false;
            }
            else if (schemaLocation.Length == 0)
            {
                context.m_parser.OnWarning(MlmXmlMessages.W4498, new System.String[] { m_elemName, "schemaLocation" }, context.m_locator);
                m_schema = null;
                return false;
            }
            schemaLocation = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(schemaLocation, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
            // The location is resolved against the URI of the including document. For example,
            // "c.xsd" read from ".../x/a.xsd" becomes ".../x/c.xsd".
            System.String currentSchemaLocation = Util.FiXmlSystemId
                .GetAbsolutePath(context.m_parser.m_schemaResourceURI,
                        schemaLocation);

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
                        // The extended resolver is given the including schema's target namespace,
                        // because an include shares that namespace.
                        inputSource = ((Pelvitia.XML.XBRL.Xmlschema.Util.XSEntityResolver)entityResolver).resolveEntity(null, currentSchemaLocation, context.m_targetNamespace);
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
                inputSource = new InputSource(currentSchemaLocation);
            }
            else
            {
                // A resolver-supplied system id becomes the key for the lookups below. Unlike in
                // import, this value is not escaped.
                currentSchemaLocation = inputSource.getSystemId();
            }
            try
            {
                // A schema that is still being parsed higher up the include chain is reused here,
                // which stops cycles.
                m_schema = context.m_parser.getRecursiveSchema(context.m_targetNamespace, currentSchemaLocation);
                if (m_schema != null)
                {
                    m_parent.addIncludedRecursive(m_schema);
                    ArrayList list = m_parent.getIncludedSchemas();
                    if (list == null || ((list != null) && !(list.Contains(m_schema))))
                    {
                        m_parent.addIncludedSchema(m_schema);
                    }
                    return true;
                }
                XSCSchema builtSchema = context.m_schemaPool.getSchemaByURI(currentSchemaLocation);
                if (builtSchema != null)
                {
                    System.String builtNamespace = builtSchema.getTargetNamespace();
                    // A pooled schema is reused only when its namespace equals the includer's;
                    // null is equal only to null.
                    if (context.m_targetNamespace == null && context.m_targetNamespace == builtNamespace ||
                        context.m_targetNamespace != null && context.m_targetNamespace.Equals(builtNamespace))
                    {
                        XMLSchemaParsingContext builtContext = builtSchema.getSchemaPool().getParsingContext(builtSchema);
                        // A schema that belongs to another pool is copied into this pool, so this
                        // pool never shares component ownership with the other one.
                        if (builtSchema.getSchemaPool() != context.m_schemaPool)
                        {
                            m_schema = new XSCSchema(builtSchema, m_parent, context.m_schemaPool);
                            context.m_schemaPool.addSchema(new InputSource(m_schema.getSystemId()), m_schema, builtContext);
                        }
                        else
                        {
                            m_schema = builtSchema;
                        }
                        ArrayList list = m_parent.getIncludedSchemas();
                        if (list == null || ((list != null) && !(list.Contains(m_schema))))
                        {
                            m_parent.addIncludedSchema(m_schema);
                            // Unresolved references are only brought in the first time a schema is
                            // added. Passing null means the schema was reused as it is and was not
                            // copied.
                            m_parentContext.importUnsolved(builtContext, (((System.Object)m_schema == (System.Object)builtSchema) ? null : m_schema));
                        }
                        return true;
                    }
                }
                // A new parser is created for every include, unlike import, which reuses one;
                // poped later reads this parser's context.
                m_parser = new XMLSchemaParser(m_namespaceNames);
                // Mode 2 stands for include. No separate namespace is passed, because an included
                // schema takes the includer's namespace.
                m_parser.setParser(XMLSchemaParser.PARSE_STATE_INCLUDE, context.m_targetNamespace, null, this);
                m_parser.setSchemaPool(context.m_schemaPool);
                m_parser.setUserOptionWarning(context.m_bUserOptionWarning);
                m_parser.setEntityResolver(entityResolver);
                try
                {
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

            }
            finally
            {
                // The including parent is recorded on every path where a schema was found,
                // including the early returns above, because this runs in the finally block.
                if (m_schema != null)
                {
                    m_schema.addIncludingSchema(m_parent);
                }
            }
            return true;
        }

        /// <summary>
        /// Creates an include schema component.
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
            m_isSchemaContent = true;
            m_schema = new XSCSchema(context.namespaceNameList);
            m_schema.setSchemaPool(context.m_schemaPool);
            m_schema.setRoot(m_parent.getRoot(), m_parent);
            m_schema.setSystemId(m_context.m_parser.m_schemaResourceURI);
            // The context root becomes the included schema, so the components that follow are
            // attached to it.
            m_context.m_root = m_schema;
            checkAttributes(atts, "schema", context);
            if (0 < atts.getLength())
                m_attributes = new Attributes(atts);
            System.String sourceNamespace = m_parent.getTargetNamespace();

            // Even if taking in another attribute where there is not target namespace
            // in the time of include.
            if (sourceNamespace == null)
            {
                // A schema with no namespace can only include documents that also have no target
                // namespace; code 0 stands for none.
                if (m_namespace != 0)
                {
                    context.m_parser.OnWarning(MlmXmlMessages.W4503, new System.String[] { m_elemName }, context.m_locator);
                    m_schema = null;
                    return null;
                }
            }
            else
            {
                if (m_namespace != 0)
                {
                    if (sourceNamespace.Equals(m_namespaceNames[m_namespace]))
                    {
                        context.m_isTargetNamespaceExist = true;
                    }
                    else
                    {
                        context.m_parser.OnWarning(MlmXmlMessages.W4503, new System.String[] { m_elemName }, context.m_locator);
                        m_schema = null;
                        return null;
                    }
                }
                else
                {
                    // A document without a target namespace, included into one that has a
                    // namespace, takes on the includer's namespace (chameleon include).
                    m_namespace = m_namespaceNames.intern(sourceNamespace);
                }
            }
            System.String targetNamespace = m_namespaceNames[m_namespace];
            context.m_targetNamespace = targetNamespace;
            m_schema.setTargetNamespace(targetNamespace);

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
            // The included schema is registered only after the namespace checks pass; a rejected
            // one leaves m_schema null.
            m_parent.addIncludedSchema(m_schema);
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
            // Elements outside the schema namespace are ignored, as are elements after a rejected
            // include.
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
                if (m_isSchemaContent && annotation != null)
                {
                    m_annotation.Add(annotation);
                }
            }
            else if (!m_isSchemaContent)
            {
                // Only annotation may appear directly inside include. Any other child is reported,
                // and its subtree is then ignored.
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
            if (!m_isSchemaContent)
            {
                if (m_schema == null)
                {
                    return;
                }
            }
            else
            {
                m_isSchemaContent = false;
                if (m_schema == null)
                {
                    return;
                }
                else
                {
                    for (int i = 0, len = m_annotation.Count; i < len; ++i)
                    {
                        m_schema.addAnnotation((XSCAnnotation)m_annotation[i]);
                    }
                    // The schema is added to the pool only once its annotations are attached, so
                    // anyone reading the pool sees them.
                    m_schema.getSchemaPool().addSchema(new InputSource(m_schema.getSystemId()), m_schema, m_context);
                    // References left open by the child parser are moved to the includer's
                    // context, to be resolved there.
                    m_parentContext.importUnsolved(m_parser.m_context);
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
            // A new list is created because the old one may still be held by a caller of the
            // Annotation property.
            m_annotation = new ArrayList(10);
        }
    }
}
