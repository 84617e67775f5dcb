using System;
using System.Collections;
using System.Xml;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    using Esax;
    using Parser;
    using Sax;

    public class XSCSchemaFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
    {
        /// <summary>
        /// Location used in place of the system id when the pool registers a schema whose target
        /// namespace is the literal urn:w3c:2001-xmlschema, so that schema is keyed under this
        /// address rather than wherever it was read from.
        /// </summary>
        protected internal const string W3C_2001_SCHEMA_FOR_SCHEMA_LOCATION = "http://www.w3.org/2001/XMLSchema.xsd";
        protected internal const int CONTENT_NOT_SPECIFIED = 0;
        /// <summary>attributeFormDefault/elementFormDefault value meaning qualified (2 is unqualified).</summary>
        internal const int FORM_QUALIFIED = 1;
        protected internal const int CONTENT_SCHEMA = 1;
        protected internal const int CONTENT_COMPONENT = 2;
        protected internal XSCSchema m_parent;
        /// <summary>
        /// Schema under construction. It is set by create and cleared by reset; while it is null,
        /// startElement returns at once and poped does nothing, so events that arrive after reset
        /// are dropped.
        /// </summary>
        protected internal XSCSchema m_schema;
        /// <summary>
        /// Parsing context passed to create. Its reader, parser, locator, defaults and queues of
        /// pending references are read and written throughout; reset does not clear it.
        /// </summary>
        protected internal XMLSchemaParsingContext m_context;
        /// <summary>
        /// Element name used in error arguments and in the id check; the constructor sets it to
        /// schema.
        /// </summary>
        protected internal string m_elemName;
        protected internal string m_idValue;
        /// <summary>
        /// Attributes of the schema element whose namespace is neither empty nor the XML Schema
        /// namespace, kept in document order and handed to the schema. It is created on the first
        /// such attribute, so it stays null when there are none. xml:lang lands here too, because
        /// its namespace is the XML namespace.
        /// </summary>
        protected internal Attributes m_nonSchemaNsAttributes;
        /// <summary>
        /// Tracks what the schema element has contained so far: CONTENT_NOT_SPECIFIED before any
        /// child, CONTENT_SCHEMA after include, import or redefine, CONTENT_COMPONENT after any
        /// declaration or definition. A reference seen once the value is above CONTENT_SCHEMA is
        /// rejected, so references must come before components; annotations leave the value
        /// unchanged.
        /// </summary>
        protected internal int m_contentExist;
        protected internal XSCAnnotationFactory m_annotationFactory;
        /// <summary>
        /// Copy of all schema element attributes, made only when there is at least one; it is
        /// passed to the annotation factory for each top-level annotation.
        /// </summary>
        protected internal Attributes m_attributes;
        protected internal XSCAttributeDeclarationFactory m_attributeFactory;
        protected internal XSCAttributeGroupDefinitionFactory m_attributeGroupFactory;
        protected internal XSCComplexTypeDefinitionFactory m_complexTypeFactory;
        protected internal XSCElementDeclarationFactory m_elementFactory;
        protected internal XSCModelGroupDefinitionFactory m_modelGroupDefFactory;
        protected internal XSCNotationDeclarationFactory m_notationFactory;
        protected internal XSCSimpleTypeDefinitionFactory m_simpleTypeFactory;
        protected internal XMLSchemaParser m_parser;
        protected internal XSCIncludeSchemaFactory m_includeFactory;
        protected internal XSCRedefineSchemaFactory m_redefineFactory;
        protected internal XSCImportSchemaFactory m_importFactory;
        /// <summary>
        /// Raw values of attributeFormDefault, blockDefault, elementFormDefault, finalDefault and
        /// version, gathered by checkAttributes and validated afterwards in create; null means the
        /// attribute was absent.
        /// </summary>
        protected internal string m_attrDefault;
        protected internal string m_blockDefault;
        protected internal string m_elemDefault;
        protected internal string m_finalDefault;
        /// <summary>
        /// Interned id of the target namespace in m_namespaceNames. Zero stands for no namespace:
        /// it is the reset value and the value kept for an empty targetNamespace, and create sets a
        /// target namespace only when the id is non-zero.
        /// </summary>
        protected internal int m_namespace;
        protected internal string m_version;
        /// <summary>
        /// Namespace name table given to the constructor and shared with the include, redefine and
        /// import factories; reset keeps it.
        /// </summary>
        internal readonly NamespaceNameList m_namespaceNames;
        private void InitBlock()
        {
            m_contentExist = CONTENT_NOT_SPECIFIED;
        }

        internal XSCSchemaFactory(NamespaceNameList namespaceNames)
        {
            // The constructor leaves every child factory null; startElement creates each one on
            // first use and resets it on each later use.
            InitBlock();
            m_elemName = "schema";
            m_namespaceNames = namespaceNames;
        }

        /// <summary>
        /// Starts a schema. It must be called before any startElement, because startElement and
        /// poped ignore events while m_schema is null. The new schema is its own root with no
        /// parent, and it takes the pool and the system id of the resource being parsed.
        /// </summary>
        public virtual XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_context = context;
            // Registers this factory as the reader's content handler, so the children of the
            // schema element arrive at startElement and the finishing work runs in poped.
            push(context.m_reader, this);
            m_schema = new XSCSchema(context.namespaceNameList);
            m_schema.setSchemaPool(context.m_schemaPool);
            m_schema.setRoot(m_schema, null);
            m_schema.setSystemId(m_context.m_parser.m_schemaResourceURI);
            // checkAttributes fills the raw fields and writes the id and foreign attributes into
            // m_schema, so it has to come after m_context is assigned and m_schema is constructed
            // above.
            checkAttributes(atts, m_elemName, context);
            if (atts.getLength() > 0)
            {
                m_attributes = new Attributes(atts);
            }
            // Only a non-empty targetNamespace produces a non-zero id. The context's target
            // namespace is set as well as the schema's, so the child factories created later read
            // it from the context.
            if (m_namespace != 0)
            {
                context.m_targetNamespace = m_namespaceNames[m_namespace];
                m_schema.setTargetNamespace(m_namespaceNames[m_namespace]);
            }
            // Each default is validated only when present. The checks store their results in
            // m_context, where the child factories read them.
            if (m_attrDefault != null)
            {
                checkAttributeFormDefaultAttribute(m_attrDefault);
            }
            if (m_blockDefault != null)
            {
                checkBlockDefaultAttribute(m_blockDefault);
            }
            if (m_elemDefault != null)
            {
                checkElementFormDefaultAttribute(m_elemDefault);
            }
            if (m_finalDefault != null)
            {
                checkFinalDefaultAttribute(m_finalDefault);
            }
            if (m_version != null)
            {
                checkVersionAttribute(m_version);
            }
            // xml:lang is looked up by namespace and local name, so it is checked here in addition
            // to being kept among the foreign attributes.
            string lang = atts.getValue("http://www.w3.org/XML/1998/namespace", "lang");
            if (lang != null)
            {
                checkLangAttribute(lang, atts);
            }
            // m_context.m_root is the schema against which poped resolves the queued references.
            m_context.m_root = m_schema;
            return m_schema;
        }

        /// <summary>
        /// Sorts the schema element's attributes by namespace. Attributes with a null namespace are
        /// skipped. Attributes in the XML Schema namespace are errors. Unqualified ones are matched
        /// by local name: an unknown unqualified name is an error, and a repeated name overwrites
        /// the earlier value. Attributes in any other namespace are collected as foreign
        /// attributes. After the loop, the id and the foreign attributes are stored in m_schema.
        /// </summary>
        protected internal void checkAttributes(Attributes atts, string elemName, XMLSchemaParsingContext context)
        {
            int n = atts.getLength();
            for (int i = 0; i < n; i++)
            {
                string uri = atts.getURI(i);
                if (uri != null)
                {
                    if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
                    {
                        m_context.m_parser.OnError(5929, new string[] { atts.getQName(i), elemName }, m_context.m_locator);
                    }
                    else if (uri.Equals(""))
                    {
                        string attName = atts.getLocalName(i);
                        if (attName.Equals("attributeFormDefault"))
                        {
                            m_attrDefault = atts.getValue(i);
                        }
                        else if (attName.Equals("blockDefault"))
                        {
                            m_blockDefault = atts.getValue(i);
                        }
                        else if (attName.Equals("elementFormDefault"))
                        {
                            m_elemDefault = atts.getValue(i);
                        }
                        else if (attName.Equals("finalDefault"))
                        {
                            m_finalDefault = atts.getValue(i);
                        }
                        else if (attName.Equals("id"))
                        {
                            // The value is checked by the context against the ID type instance.
                            // Whatever the check returns is kept and, when it is non-null, set on
                            // the schema after the loop.
                            m_idValue = m_context.checkIdAttribute(atts.getValue(i), elemName, m_context.namespaceNameList.idTypeInstance);
                        }
                        else if (attName.Equals("targetNamespace"))
                        {
                            string namespaceValue = atts.getValue(i);
                            if (namespaceValue != null)
                            {
                                // An empty targetNamespace is an error in a schema not read by include, import or redefine,
                                // and only a warning otherwise. Either way, the schema is treated
                                // as having no namespace.
                                if (namespaceValue.Length == 0)
                                {
                                    if (context.m_parser.getParseStatus() == XMLSchemaParser.PARSE_STATE_SCHEMA)
                                    {
                                        context.m_parser.OnError(5932, new string[] { "schema", "targetNamespace" }, context.m_locator);
                                    }
                                    else
                                    {
                                        context.m_parser.OnWarning(4498, new string[] { "schema", "targetNamespace" }, context.m_locator);
                                    }
                                    m_namespace = 0;
                                }
                                else
                                {
                                    // The value is whitespace-collapsed before interning, so "
                                    // urn:a " and "urn:a" give the same id.
                                    m_namespace = m_namespaceNames.intern(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(namespaceValue, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE));
                                }
                            }
                        }
                        else if (attName.Equals("version"))
                        {
                            m_version = atts.getValue(i);
                        }
                        else
                        {
                            m_context.m_parser.OnError(5929, new string[] { atts.getLocalName(i), elemName }, m_context.m_locator);
                        }
                    }
                    else
                    {
                        if (m_nonSchemaNsAttributes == null)
                        {
                            m_nonSchemaNsAttributes = new Attributes();
                        }
                        m_nonSchemaNsAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
                    }
                }
            }
            // Both values are set only after the loop, so with a repeated id attribute the last
            // checked value is the one stored.
            if (m_idValue != null)
            {
                m_schema.setId(m_idValue);
            }
            if (m_nonSchemaNsAttributes != null)
            {
                m_schema.setNonSchemaNsAttributes(m_nonSchemaNsAttributes);
            }
        }

        /// <summary>
        /// Maps the attribute form default onto m_context.m_attributeFormDefault: qualified gives 1
        /// and unqualified gives 2. The value is compared exactly as given, with no trimming, so
        /// surrounding spaces make it invalid. An empty value and any other value are reported with
        /// different codes, and in both cases the context value is left as it was.
        /// </summary>
        protected internal void checkAttributeFormDefaultAttribute(string attributeFormDefaultAttr)
        {
            if (attributeFormDefaultAttr == null)
            {
                return;
            }
            if (attributeFormDefaultAttr.Equals("qualified"))
            {
                m_context.m_attributeFormDefault = 1;
            }
            else if (attributeFormDefaultAttr.Equals("unqualified"))
            {
                m_context.m_attributeFormDefault = 2;
            }
            else if (attributeFormDefaultAttr.Length == 0)
            {
                m_context.m_parser.OnError(5932, new string[] { "schema", "attributeFormDefault" }, m_context.m_locator);
            }
            else
            {
                m_context.m_parser.OnError(6111, m_context.m_locator);
            }
        }

        /// <summary>
        /// Same mapping for the element form default, except that the value is trimmed first. So "
        /// qualified " is accepted, and a value made only of spaces becomes empty and is reported
        /// as an empty attribute.
        /// </summary>
        protected internal void checkElementFormDefaultAttribute(string elementFormDefaultAttr)
        {
            if (elementFormDefaultAttr == null)
            {
                return;
            }
            elementFormDefaultAttr = elementFormDefaultAttr.Trim();
            if (elementFormDefaultAttr.Equals("qualified"))
            {
                m_context.m_elementFormDefault = 1;
            }
            else if (elementFormDefaultAttr.Equals("unqualified"))
            {
                m_context.m_elementFormDefault = 2;
            }
            else if (elementFormDefaultAttr.Length == 0)
            {
                m_context.m_parser.OnError(5932, new string[] { "schema", "elementFormDefault" }, m_context.m_locator);
            }
            else
            {
                m_context.m_parser.OnError(6119, m_context.m_locator);
            }
        }

        /// <summary>
        /// Parses the whitespace-separated blockDefault list into a bit set in
        /// m_context.m_blockDefault: substitution 1, extension 2, restriction 4, list 8, union 16,
        /// and #all 31, the sum of all five. Bits are ORed into whatever the context already holds,
        /// so "extension restriction" gives 2 | 4 = 6 from a zero start. A repeated keyword or an
        /// unknown token is reported and the loop goes on; an empty list changes nothing.
        /// </summary>
        protected internal void checkBlockDefaultAttribute(string blockDefaultAttr)
        {
            if (blockDefaultAttr == null)
            {
                return;
            }
            Support.Tokenizer st = new Support.Tokenizer(blockDefaultAttr);
            int numTokens = st.Count;
            if (numTokens == 0)
            {
                return;
            }
            for (int i = 0; i < numTokens; i++)
            {
                string token = st.NextToken();
                if (token.Equals("#all"))
                {
                    m_context.m_blockDefault = 31;
                    // #all must stand alone. With other tokens present, the value is still set to
                    // 31, the error is reported, and the rest of the list is not read. Tokens read
                    // before #all were already ORed in, but 31 overwrites them.
                    if (numTokens > 1)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                        return;
                    }
                }
                else if (token.Equals("substitution"))
                {
                    if ((m_context.m_blockDefault & 1) == 1)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_blockDefault |= 1;
                    }
                }
                else if (token.Equals("extension"))
                {
                    if ((m_context.m_blockDefault & 2) == 2)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_blockDefault |= 2;
                    }
                }
                else if (token.Equals("restriction"))
                {
                    if ((m_context.m_blockDefault & 4) == 4)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_blockDefault |= 4;
                    }
                }
                else if (token.Equals("list"))
                {
                    if ((m_context.m_blockDefault & 8) == 8)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_blockDefault |= 8;
                    }
                }
                else if (token.Equals("union"))
                {
                    if ((m_context.m_blockDefault & 16) == 16)
                    {
                        m_context.m_parser.OnError(6114, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_blockDefault |= 16;
                    }
                }
                else
                {
                    m_context.m_parser.OnError(6114, m_context.m_locator);
                }
            }
        }

        /// <summary>
        /// Works like blockDefault, with the bits extension 2, restriction 4, list 8 and union 16;
        /// #all gives 30, their sum. substitution is not a keyword here, so it is reported like any
        /// unknown token. For example, "list union" yields 8 | 16 = 24 from a zero start, while
        /// "list list" sets 8 and reports the second list.
        /// </summary>
        protected internal void checkFinalDefaultAttribute(string finalDefaultAttr)
        {
            if (finalDefaultAttr == null)
            {
                return;
            }
            Support.Tokenizer st = new Support.Tokenizer(finalDefaultAttr);
            int numTokens = st.Count;
            if (numTokens == 0)
            {
                return;
            }
            for (int i = 0; i < numTokens; i++)
            {
                string token = st.NextToken();
                if (token.Equals("#all"))
                {
                    m_context.m_finalDefault = 30;
                    if (numTokens > 1)
                    {
                        m_context.m_parser.OnError(6121, m_context.m_locator);
                        return;
                    }
                }
                else if (token.Equals("extension"))
                {
                    if ((m_context.m_finalDefault & 2) == 2)
                    {
                        m_context.m_parser.OnError(6121, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_finalDefault |= 2;
                    }
                }
                else if (token.Equals("restriction"))
                {
                    if ((m_context.m_finalDefault & 4) == 4)
                    {
                        m_context.m_parser.OnError(6121, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_finalDefault |= 4;
                    }
                }
                else if (token.Equals("list"))
                {
                    if ((m_context.m_finalDefault & 8) == 8)
                    {
                        m_context.m_parser.OnError(6121, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_finalDefault |= 8;
                    }
                }
                else if (token.Equals("union"))
                {
                    if ((m_context.m_finalDefault & 16) == 16)
                    {
                        m_context.m_parser.OnError(6121, m_context.m_locator);
                    }
                    else
                    {
                        m_context.m_finalDefault |= 16;
                    }
                }
                else
                {
                    m_context.m_parser.OnError(6121, m_context.m_locator);
                }
            }
        }

        /// <summary>
        /// An empty version is reported as empty. Otherwise the value must pass the context's token
        /// check, and a failure is reported together with the original value. The checked value is
        /// not stored on the schema.
        /// </summary>
        protected internal void checkVersionAttribute(string versionAttr)
        {
            if (versionAttr == null)
            {
                return;
            }
            if (versionAttr.Length == 0)
            {
                m_context.m_parser.OnError(5932, new string[] { "schema", "version" }, m_context.m_locator);
            }
            else
            {
                try
                {
                    versionAttr = m_context.validateTokenXMLRepresentation(versionAttr);
                }
                catch (XMLSchemaException)
                {
                    m_context.m_parser.OnError(5931, new string[] { "schema", "version", versionAttr }, m_context.m_locator);
                }
            }
        }

        /// <summary>
        /// Checks xml:lang in the same way as version: the empty case and token check failures are
        /// reported with their own codes, and the schema is not changed.
        /// </summary>
        protected internal void checkLangAttribute(string langAttr, Attributes atts)
        {
            if (langAttr == null)
            {
                return;
            }
            if (langAttr.Length == 0)
            {
                atts.getQName(atts.getIndex("http://www.w3.org/XML/1998/namespace", "lang"));
                m_context.m_parser.OnError(5932, new string[] { "schema", "lang" }, m_context.m_locator);
            }
            else
            {
                try
                {
                    langAttr = m_context.validateTokenXMLRepresentation(langAttr);
                }
                catch (XMLSchemaException)
                {
                    atts.getQName(atts.getIndex("http://www.w3.org/XML/1998/namespace", "lang"));
                    m_context.m_parser.OnError(5931, new string[] { "schema", "lang", langAttr }, m_context.m_locator);
                }
            }
        }

        /// <summary>
        /// Handles each child element of the schema element. Elements outside the XML Schema
        /// namespace are ignored, and so is every element once m_schema is null. Each component
        /// branch sets m_contentExist to CONTENT_COMPONENT, creates or resets its factory, and lets
        /// the factory build the component from the context and the attributes. The reference
        /// branches check ordering first. Any other child in the schema namespace is reported, and
        /// its content is diverted to the null handler.
        /// </summary>
        public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
        {
            if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
            {
                return;
            }
            if (m_schema == null)
            {
                return;
            }
            if (localName.Equals("attribute"))
            {
                m_contentExist = CONTENT_COMPONENT;
                // The first attribute creates the factory, and each later one resets it before
                // use, so no state from the previous declaration carries over.
                if (m_attributeFactory == null)
                    m_attributeFactory = new XSCAttributeDeclarationFactory();
                else
                    m_attributeFactory.reset();

                XSCAttributeDeclaration attrDecl = (XSCAttributeDeclaration)m_attributeFactory.createGlobal(m_context, atts, m_schema);
                // A null result means the factory built no declaration; nothing is added.
                if (attrDecl == null)
                {
                    return;
                }
                try
                {
                    // If the schema rejects the declaration, the add throws. The error is reported
                    // and the factory is marked with setError instead of stopping the parse. The
                    // other component branches handle their add in the same way.
                    m_schema.addAttributeDeclaration(attrDecl);
                }
                catch (XMLSchemaException e)
                {
                    m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    m_attributeFactory.setError();
                }
                return;
            }
            else if (localName.Equals("attributeGroup"))
            {
                m_contentExist = CONTENT_COMPONENT;

                if (m_attributeGroupFactory == null)
                    m_attributeGroupFactory = new XSCAttributeGroupDefinitionFactory();
                else
                    m_attributeGroupFactory.reset();

                XSCAttributeGroupDefinition attrGroupDef = (XSCAttributeGroupDefinition)m_attributeGroupFactory.create(m_context, atts, m_schema);
                if (attrGroupDef == null)
                {
                    return;
                }
                try
                {
                    m_schema.addAttributeGroupDefinition(attrGroupDef);
                }
                catch (XMLSchemaException e)
                {
                    m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    m_attributeGroupFactory.setError();
                }
                return;
            }
            else if (localName.Equals("element"))
            {
                m_contentExist = CONTENT_COMPONENT;
                if (m_elementFactory == null)
                    m_elementFactory = new XSCElementDeclarationFactory();
                else
                    m_elementFactory.reset();

                XSCElementDeclaration elemDecl = (XSCElementDeclaration)m_elementFactory.createGlobal(m_context, atts, m_schema);
                if (elemDecl == null)
                {
                    return;
                }

                try
                {
                    m_schema.addElementDeclaration(elemDecl);
                }
                catch (XMLSchemaException e)
                {
                    m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    m_elementFactory.setError();
                }
                return;
            }
            else if (localName.Equals("complexType"))
            {
                m_contentExist = CONTENT_COMPONENT;

                if (m_complexTypeFactory == null)
                    m_complexTypeFactory = new XSCComplexTypeDefinitionFactory();
                else
                    m_complexTypeFactory.reset();
                XSCComplexTypeDefinition cmpType = (XSCComplexTypeDefinition)m_complexTypeFactory.create(m_context, atts, m_schema);
                if (cmpType == null)
                {
                    return;
                }
                try
                {
                    m_schema.addTypeDefinition(cmpType);
                }
                catch (XMLSchemaException e)
                {
                    m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    m_complexTypeFactory.setError();
                }
                return;
            }
            else if (localName.Equals("simpleType"))
            {
                m_contentExist = CONTENT_COMPONENT;
                if (m_simpleTypeFactory == null)
                    m_simpleTypeFactory = new XSCSimpleTypeDefinitionFactory();
                else
                    m_simpleTypeFactory.reset();
                // The returned component is not added to m_schema in this method, unlike in the
                // attribute, element and complex type branches.
                m_simpleTypeFactory.create(m_context, atts, m_schema);
                return;
            }
            else if (localName.Equals("group"))
            {
                m_contentExist = CONTENT_COMPONENT;
                if (m_modelGroupDefFactory == null)
                    m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
                else
                    m_modelGroupDefFactory.reset();
                // As with simple types, the result of createGlobal is not added to m_schema here.
                m_modelGroupDefFactory.createGlobal(m_context, atts, m_schema);
                return;
            }
            else if (localName.Equals("notation"))
            {
                m_contentExist = CONTENT_COMPONENT;
                if (m_notationFactory == null)
                {
                    m_notationFactory = new XSCNotationDeclarationFactory();
                }
                else
                {
                    m_notationFactory.reset();
                }
                XSCNotationDeclaration decl = (XSCNotationDeclaration)m_notationFactory.create(m_context, atts, m_schema);
                if (decl == null)
                {
                    return;
                }
                try
                {
                    m_schema.addNotationDeclaration(decl);
                }
                catch (XMLSchemaException e)
                {
                    m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    m_notationFactory.setError();
                }
                return;
            }
            else if (localName.Equals("annotation"))
            {
                // Annotations do not change m_contentExist, so they are accepted before and after
                // include, import and redefine. The copy of the schema element's attributes is
                // passed along with the context.
                if (m_annotationFactory == null)
                    m_annotationFactory = new XSCAnnotationFactory();
                else
                    m_annotationFactory.reset();

                m_schema.addAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_schema, m_attributes));
                return;
            }
            else if (localName.Equals("include"))
            {
                // A reference that comes after a component is reported, and its subtree goes to
                // the null handler, so the referenced document is not read.
                if (m_contentExist > CONTENT_SCHEMA)
                {
                    m_context.m_parser.OnError(6021, new string[] { "schema", "include" }, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }
                m_contentExist = CONTENT_SCHEMA;

                if (m_includeFactory == null)
                    m_includeFactory = new XSCIncludeSchemaFactory(m_namespaceNames);
                else
                    m_includeFactory.reset();
                try
                {
                    // When createParser returns false, no sub-parse has been started, and the
                    // element's content goes to the null handler.
                    if (!m_includeFactory.createParser(namespaceURI, localName, qName, atts, m_context))
                    {
                        setNullContentHandler();
                    }
                }
                catch (XmlException e)
                {
                    // On an XmlException from the nested parse, poped runs the finishing steps on
                    // what has been built so far, and then the exception is passed on to the
                    // caller.
                    poped();
                    throw e;
                }
                return;
            }
            else if (localName.Equals("redefine"))
            {
                if (m_contentExist > CONTENT_SCHEMA)
                {
                    m_context.m_parser.OnError(6021, new string[] { "schema", "redefine" }, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }
                m_contentExist = CONTENT_SCHEMA;

                if (m_redefineFactory == null)
                    m_redefineFactory = new XSCRedefineSchemaFactory(m_namespaceNames);
                else
                    m_redefineFactory.reset();

                try
                {
                    if (!m_redefineFactory.createParser(namespaceURI, localName, qName, atts, m_context))
                    {
                        setNullContentHandler();
                    }
                }
                catch (XmlException e)
                {
                    poped();
                    throw e;
                }
                return;
            }
            else if (localName.Equals("import"))
            {
                if (m_contentExist > CONTENT_SCHEMA)
                {
                    m_context.m_parser.OnError(6021, new string[] { "schema", "import" }, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }
                m_contentExist = CONTENT_SCHEMA;

                if (m_importFactory == null)
                    m_importFactory = new XSCImportSchemaFactory(m_namespaceNames);
                else
                    m_importFactory.reset();

                try
                {
                    if (!m_importFactory.createParser(namespaceURI, localName, qName, atts, m_context))
                    {
                        setNullContentHandler();
                    }
                }
                catch (XmlException e)
                {
                    poped();
                    throw e;
                }
                return;
            }
            else
            {
                // Any other child element in the schema namespace is reported with its local name,
                // and its content is ignored through the null handler.
                m_context.m_parser.OnError(6120, new string[] { localName, "schema" }, m_context.m_locator);
                setNullContentHandler();
                return;
            }
        }

        /// <summary>
        /// Finishes the schema once its element ends. The steps run in a fixed order because each
        /// one uses the results of the earlier ones: the reference lists are flattened, the schema
        /// is registered in the pool, the queued references are resolved, redefinitions replace the
        /// originals, restrictions are checked, and components are merged. After that,
        /// emptiability, base type cycles, duplicate ID attribute uses and element consistency are
        /// checked for each type.
        /// </summary>
        public override void poped()
        {
            if (m_schema == null)
            {
                return;
            }
            // Imports are extended first. The two calls that follow flatten m_schema's own
            // includes and redefines, so the merge at the end can reach every referenced schema.
            resolveImportedSchemas(m_schema);
            resolveIncludedSchemas(m_schema);
            resolveRedefinedSchemas(m_schema);

            XMLSchemaPool schemaPool = m_schema.getSchemaPool();
            if (schemaPool != null)
            {
                string schemaLocation = m_schema.getSystemId();
                // The literal namespace compared here is mapped to the W3C schema location, so the
                // pool keys that schema by this location instead of by where it was read.
                if ("urn:w3c:2001-xmlschema".Equals(m_schema.getTargetNamespace()))
                {
                    schemaLocation = W3C_2001_SCHEMA_FOR_SCHEMA_LOCATION;
                }
                // The schema is added to the pool before any queued reference is resolved.
                schemaPool.addSchema(new InputSource(schemaLocation), m_schema, m_context);
            }

            // Each queue is resolved until a pass makes no progress, and only then does the next
            // queue start. The order is: redefined simple types, simple types, attribute
            // declaration types, declarations, attribute group references. Attribute group
            // redefinitions are applied only after those references have resolved, and model group
            // redefinitions only after the model group queue.
            resolveXMLSchemaComponent(m_context.m_unsolvedRedefSimple);
            resolveXMLSchemaComponent(m_context.m_unsolvedSimpleType);
            resolveXMLSchemaComponent(m_context.m_unsolvedAttrDeclType);
            resolveXMLSchemaComponent(m_context.m_unsolvedDecl);
            resolveXMLSchemaComponent(m_context.m_unsolvedAttrGroupRef);
            replaceAttributeGroupDefinition();
            resolveXMLSchemaComponent(m_context.m_unsolvedModelGroup);
            replaceModelGroupDefinition();
            // The general and complex type queues come last. complexValidateRestriction then reads
            // the base type and content model of each restricted complex type, so it runs after
            // they have been resolved.
            resolveXMLSchemaComponent(m_context.m_unsolved);
            resolveXMLSchemaComponent(m_context.m_unsolvedComplexType);
            complexValidateRestriction();
            // Merging copies the components of included, redefined and imported schemas into their
            // targets. The path list starts empty.
            mergeSchemaComponents(m_schema, new ArrayList(10));

            // Element declarations in m_context.m_isEmptiableElemDecl are checked from last to
            // first. When the type's content model is a particle that is not emptiable, an error
            // is reported and the declaration's value constraint is removed. Simple-typed content
            // is skipped.
            int count = m_context.m_isEmptiableElemDecl.Count;
            if (m_context.m_isEmptiableElemDecl != null && count > 0)
            {
                while ((--count) >= 0)
                {
                    XSCElementDeclaration elemDecl = (XSCElementDeclaration) m_context.m_isEmptiableElemDecl[count];
                    XSCComplexTypeDefinition complexType = (XSCComplexTypeDefinition) elemDecl.getTypeDefinition();
                    XMLSchemaComponent term = complexType.getContentModel();
                    if (!(term is XSCSimpleTypeDefinition) && !((XSCParticle) term).Emptiable)
                    {
                        m_context.m_parser.OnError(6000, m_context.m_locator);
                        elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
                    }
                }
            }
        
            // For each simple type, the base chain is followed until anySimpleType or the ur-type
            // is reached. Returning to the start type means the chain is circular. It is reported,
            // and the type is re-based on anySimpleType to break the cycle. A cycle that does not
            // contain the start type ends the walk; it is reported for its own members.
            XSCDataTypeDefinition[] complexTypes = m_schema.getTypeDefinitions();
            if (complexTypes != null)
            {
                for (int idx = 0; idx < complexTypes.Length; ++idx)
                {
                    if (complexTypes[idx] is XSCSimpleTypeDefinition)
                    {
                        XSCSimpleTypeDefinition baseSType = (XSCSimpleTypeDefinition) complexTypes[idx];
                        bool isCircular = true;
                        Hashtable visitedTypes = new Hashtable();
                        do
                        {
                            baseSType = baseSType.getBaseTypeDefinition();
                            if (baseSType is XSCAnySimpleType || baseSType is XSCUrTypeDefinition)
                            {
                                isCircular = false;
                                break;
                            }
                            if (visitedTypes.ContainsKey(baseSType))
                            {
                                isCircular = false;
                                break;
                            }
                            visitedTypes.Add(baseSType, null);
                        } while (!baseSType.Equals(complexTypes[idx]));
                        if (isCircular)
                        {
                            m_context.m_parser.OnError(6137, m_context.m_locator);
                            ((XSCSimpleTypeDefinition) complexTypes[idx]).setBaseTypeDefinition(m_context.namespaceNameList.anySimpleTypeInstance);
                        }
                        continue;
                    }
            
                    // Complex type base chain: the walk stops at anyType or at a simple type. A
                    // null base ends the walk and gives the start type a new XSCAnyType base.
                    // Getting back to the start type is a cycle: it is reported, and the start
                    // type is re-based on anySimpleType or on a new anyType, depending on its
                    // current base.
                    XSCDataTypeDefinition baseType = ((XSCComplexTypeDefinition) complexTypes[idx]).getBaseTypeDefinition();
                    while (true)
                    {
                        if (baseType == null)
                        {
                            ((XSCComplexTypeDefinition) complexTypes[idx]).setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
                            break;
                        }
                        if (baseType is XSCAnyType || baseType is XSCSimpleTypeDefinition)
                        {
                            break;
                        }
                        else if (baseType.Equals(complexTypes[idx]))
                        {
                            if ((((XSCComplexTypeDefinition) complexTypes[idx]).getBaseTypeDefinition() is XSCSimpleTypeDefinition))
                            {
                                m_context.m_parser.OnError(6127, m_context.m_locator);
                                ((XSCComplexTypeDefinition) complexTypes[idx]).setBaseTypeDefinition(m_context.namespaceNameList.anySimpleTypeInstance);
                            }
                            else
                            {
                                m_context.m_parser.OnError(5934, m_context.m_locator);
                                ((XSCComplexTypeDefinition) complexTypes[idx]).setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
                            }
                            break;
                        }
                        baseType = ((XSCComplexTypeDefinition) baseType).getBaseTypeDefinition();
                    }

                    ArrayList attrVec = ((XSCComplexTypeDefinition) complexTypes[idx]).getAttributeUse();
                    if (attrVec != null)
                    {
                        int idx2 = 0;
                        int counter = 0;
                        for (; idx2 < attrVec.Count; ++idx2)
                        {
                            XSCAttributeDeclaration AD = ((XSCAttributeUse) attrVec[idx2]).getAttributeDeclaration();
                            // More than one attribute use whose type is the ID built-in type is
                            // reported once for each extra use.
                            if (AD != null && AD.getTypeDefinition().getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
                            {
                                // counter counts the ID-typed uses. The first one passes, so three
                                // such uses produce two reports.
                                if (counter++ > 0)
                                {
                                    m_context.m_parser.OnError(5942, m_context.m_locator);
                                }
                            }
                        }
                    }
                    // Only child-element and mixed content have a particle. Its term is cast to a
                    // model group and scanned with a fresh list, so the element consistency check
                    // covers one complex type at a time.
                    if ((((XSCComplexTypeDefinition) complexTypes[idx]).getContentType() == XSCComplexTypeDefinition.TYPE_CHILDELEMENT) || (((XSCComplexTypeDefinition) complexTypes[idx]).getContentType() == XSCComplexTypeDefinition.TYPE_MIXED))
                    {
                        XSCParticle particle = (XSCParticle) (((XSCComplexTypeDefinition) complexTypes[idx]).getContentModel());
                        if (particle != null)
                        {
                            XSCModelGroup modelGrp = (XSCModelGroup) particle.getTerm();
                            checkModelGroup(modelGrp, new ArrayList(10));
                        }
                    }
                }
            }

            // The target namespace is interned into the pool's name list, and depending on the id
            // returned, one of two promote calls is made on that list.
            NamespaceNameList nsNameList = schemaPool.getNamespaceNameList();
            int nsID = nsNameList.intern(m_schema.getTargetNamespace());
            if (nsID == 3)
            {
                nsNameList.promoteSchemaForSchemaNamespace();
            }
            else if (nsID == 4)
            {
                nsNameList.promoteXPathDatatypes2005Namespace();
            }
        }

        /// <summary>
        /// Clears the per-document fields so the instance can build another schema. The context,
        /// the name table and the child factories that have been created are kept. create must run
        /// again before startElement does anything.
        /// </summary>
        public virtual void reset()
        {
            m_parent = null;
            m_schema = null;
            m_contentExist = CONTENT_NOT_SPECIFIED;
            m_attributes = null;
            m_attrDefault = null;
            m_blockDefault = null;
            m_elemDefault = null;
            m_finalDefault = null;
            m_namespace = 0;
            m_version = null;
            m_idValue = null;
            m_nonSchemaNsAttributes = null;
        }

        /// <summary>
        /// Diverts the rest of the current element's content to the context's null handler by
        /// pushing that handler on the reader.
        /// </summary>
        protected internal void setNullContentHandler()
        {
            push(m_context.m_reader, m_context.m_nullContentHandler);
        }

        /// <summary>
        /// Resolves a queue of pending references against m_context.m_root until a pass makes no
        /// progress. Each pass visits every entry once and removes it on success. n counts the
        /// failures and is also the index of the next entry, since a removal shifts the rest left.
        /// For example, with A, B, C where B resolves at once and A only after B: pass one leaves
        /// A, C; pass two resolves A and leaves C; pass three resolves nothing and stops. One error
        /// is reported if anything remains.
        /// </summary>
        private void resolveXMLSchemaComponent(ArrayList unsolvedVec)
        {
            if (unsolvedVec == null || unsolvedVec.Count == 0)
            {
                return;
            }
            int m, n;
            bool isSuccess = false;
            // excludedUns holds the entries already resolved. If the same entry appears again
            // later in the queue, that later copy is removed without being resolved a second time.
            Hashtable excludedUns = new Hashtable();
            do
            {
                m = unsolvedVec.Count;
                n = 0;
                for (int i = 0; i < m; ++i)
                {
                    Unsolved un = (Unsolved) unsolvedVec[n];
                    if (excludedUns.ContainsKey(un))
                    {
                        unsolvedVec.RemoveAt(n);
                        continue;
                    }
                    isSuccess = un.resolve(m_context.m_root, m_context.m_parser);
                    if (isSuccess)
                    {
                        unsolvedVec.RemoveAt(n);
                        excludedUns.Add(un, null);
                    }
                    else
                    {
                        n++;
                    }
                }
            } while (m > 0 && n != m);
            if (unsolvedVec.Count > 0)
            {
                m_context.m_parser.OnError(5893, new string[]{""}, m_context.m_locator);
            }
        }

        /// <summary>
        /// Checks that element declarations sharing a name and namespace within one content model
        /// agree on their type. elemDeclVec collects the distinct declarations seen so far and is
        /// shared through nested groups. A new declaration is compared with the collected ones from
        /// newest to oldest, and the first match decides. The same named type passes, the same
        /// anonymous type is reported, and a different type object is reported. A null name or
        /// namespace matches only another null.
        /// </summary>
        private void checkModelGroup(XSCModelGroup modelGroup, ArrayList elemDeclVec)
        {
            if (modelGroup == null)
            {
                return;
            }
            XSCParticle[] particles = modelGroup.getParticles();
            if (particles == null)
            {
                return;
            }
            for (int idx = 0; idx < particles.Length; ++idx)
            {
                XMLSchemaComponent term = particles[idx].getTerm();
                if (term is XSCModelGroup)
                {
                    checkModelGroup((XSCModelGroup) term, elemDeclVec);
                }
                else if (term is XSCElementDeclaration)
                {
                    if (elemDeclVec.Count == 0)
                    {
                        elemDeclVec.Add((XSCElementDeclaration) term);
                    }
                    else
                    {
                        string nameSpace = ((XSCElementDeclaration) term).getTargetNamespace();
                        string elemName = ((XSCElementDeclaration) term).getName();
                        int cnt = elemDeclVec.Count;
                        while ((--cnt) >= 0)
                        {
                            XSCElementDeclaration elemDecl = (XSCElementDeclaration) elemDeclVec[cnt];
                            if ((nameSpace == null && nameSpace == elemDecl.getTargetNamespace() || (nameSpace != null && nameSpace.Equals(elemDecl.getTargetNamespace()))))
                            {
                                if ((elemName == null && elemName == elemDecl.getName() || (elemName != null && elemName.Equals(elemDecl.getName()))))
                                {
                                    XSCDataTypeDefinition insertElemDeclType = ((XSCElementDeclaration) term).getTypeDefinition();
                                    XSCDataTypeDefinition vecElemDeclType = elemDecl.getTypeDefinition();
                                    if (insertElemDeclType.Equals(vecElemDeclType))
                                    {
                                        if (insertElemDeclType.isComplexTypeDefinition())
                                        {
                                            if (((XSCComplexTypeDefinition)insertElemDeclType).getName() != null)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                m_context.m_parser.OnError(5958, m_context.m_locator);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (((XSCSimpleTypeDefinition)insertElemDeclType).getName() != null)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                m_context.m_parser.OnError(5958, m_context.m_locator);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        m_context.m_parser.OnError(5959, m_context.m_locator);
                                        break;
                                    }
                                }
                            }
                        }
                        // cnt below zero means the whole list was searched with no name and
                        // namespace match, so the declaration is recorded for later comparisons.
                        if (cnt < 0)
                        {
                            elemDeclVec.Add((XSCElementDeclaration) term);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the schemas that schema redefines for an attribute group with the given name
        /// and namespace, depth first and in list order. Each redefined schema is looked up
        /// directly before its own redefined schemas are searched, and the first hit is returned.
        /// schema itself is not searched, and null means there was no match.
        /// </summary>
        private XSCAttributeGroupDefinition getAttributeGroupDefinition(string namespaceURI, string localName, XSCSchema schema)
        {
            XSCAttributeGroupDefinition attrGroup = null;
            ArrayList redefVec = schema.getRedefinedSchemas();
            int numRedefined = redefVec == null ? 0 : redefVec.Count;
            for (int j = 0; j < numRedefined; ++j)
            {
                XSCSchema redefSchema = (XSCSchema) redefVec[j];
                attrGroup = redefSchema.getAttributeGroupDefinitionVector(namespaceURI, localName);
                if (attrGroup != null)
                {
                    break;
                }
                attrGroup = getAttributeGroupDefinition(namespaceURI, localName, redefSchema);
                if (attrGroup != null)
                {
                    break;
                }
            }
            return attrGroup;
        }

        /// <summary>
        /// Applies the queued attribute group redefinitions. An entry with two elements holds the
        /// new definition and its locator. Any other entry holds the new definition, the definition
        /// it restricts, the locator and the boolean referenceTheSame. The original with the same
        /// name is looked up in the redefined schemas: root is the schema that holds it, and parent
        /// is root's parent, where the new definition is added.
        /// </summary>
        private void replaceAttributeGroupDefinition()
        {
            int idx1 = 0;
            for (int counter = m_context.m_redefineAttrGroup.Count; idx1 < counter; ++idx1)
            {
                object[] array = (object[]) m_context.m_redefineAttrGroup[idx1];
                XSCAttributeGroupDefinition targetAttrGroup = getAttributeGroupDefinition(((XSCAttributeGroupDefinition) array[0]).getTargetNamespace(), ((XSCAttributeGroupDefinition) array[0]).getName(), m_schema);
                XSCSchema root = null;
                XSCSchema parent = m_schema;
                // When there is no original, parent stays m_schema and root stays null, so the new
                // definition is added to m_schema and nothing is replaced.
                if (targetAttrGroup != null)
                {
                    root = targetAttrGroup.Root;
                    parent = (XSCSchema) root.getParent();
                }
                if (array.Length == 2)
                {
                    // A root without a parent is reported with the name alone when the group has
                    // no namespace, and with namespace and name otherwise.
                    if (parent == null)
                    {
                        string ns = targetAttrGroup.getTargetNamespace();
                        string name = targetAttrGroup.getName();
                        if (ns == null)
                        {
                            m_context.m_parser.OnError(6112, new string[]{name}, (Locator)array[1]);
                        }
                        else
                        {
                            m_context.m_parser.OnError(6113, new string[]{ns, name}, (Locator)array[1]);
                        }
                    }
                    else
                    {
                        try
                        {
                            // Build position 2 marks the definition as a redefinition.
                            // mergeSchemaComponents skips add conflicts for definitions with this
                            // mark, so the replacement and the original do not produce a duplicate
                            // error.
                            parent.addAttributeGroupDefinition((XSCAttributeGroupDefinition) array[0]);
                            ((XSCAttributeGroupDefinition) array[0]).setBuildPosition(2);
                        }
                        catch (XMLSchemaException e)
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, (Locator) array[1]);
                        }
                        if (root != null)
                        {
                            // The entry in the schema that holds the original is also replaced by
                            // the new definition.
                            root.replaceAttributeGroupDefinition((XSCAttributeGroupDefinition) array[0]);
                        }
                    }
                }
                else
                {
                    if (parent == null)
                    {
                        string ns = targetAttrGroup.getTargetNamespace();
                        string name = targetAttrGroup.getName();
                        if (ns == null)
                        {
                            m_context.m_parser.OnError(6112, new string[]{name}, (Locator)array[2]);
                        }
                        else
                        {
                            m_context.m_parser.OnError(6113, new string[]{ns, name}, (Locator)array[2]);
                        }
                    }
                    else
                    {
                        // isRestriction collects the restriction failures. It is read only after
                        // the new group has been registered.
                        bool isRestriction = true;
                        bool referenceTheSame = (bool) array[3];
                        // When referenceTheSame is set, the new definition is added to parent only
                        // if m_schema has no group of that name. Add errors are ignored here, and
                        // root's entry is not replaced.
                        if (referenceTheSame)
                        {
                            string origAttrGroupName = ((XSCAttributeGroupDefinition) array[0]).getName();
                            string origAttrGroupNameSpace = ((XSCAttributeGroupDefinition) array[0]).getTargetNamespace();
                            XSCAttributeGroupDefinition vecAttr = m_schema.getAttributeGroupDefinitionVector(origAttrGroupNameSpace, origAttrGroupName);
                            if (vecAttr == null)
                            {
                                try
                                {
                                    parent.addAttributeGroupDefinition((XSCAttributeGroupDefinition) array[0]);
                                    ((XSCAttributeGroupDefinition) array[0]).setBuildPosition(2);
                                }
                                catch (XMLSchemaException)
                                {
                                }
                            }
                        }
                        else
                        {
                            // Otherwise the new group must be a valid restriction of the second
                            // entry. Each derived attribute use is matched by name and namespace
                            // to a base use, and the pair is checked by the context. A derived
                            // attribute with no base match has to fall within the base wildcard's
                            // namespaces.
                            ArrayList baseAttrVec = ((XSCAttributeGroupDefinition) array[1]).AttributeUse;
                            Locator locator = (Locator) array[2];
                            int count = baseAttrVec.Count;
                            ArrayList attrVec = ((XSCAttributeGroupDefinition) array[0]).AttributeUse;
                            XSCWildcard wildcard = ((XSCAttributeGroupDefinition) array[1]).getAttributeWildcard();
                            count = attrVec.Count;
                            while ((--count) >= 0)
                            {
                                XSCAttributeUse derAttrUse = (XSCAttributeUse) attrVec[count];
                                XSCAttributeDeclaration derAttrDecl = derAttrUse.getAttributeDeclaration();
                                string derAttrName = derAttrDecl.getName();
                                string derAttrURI = derAttrDecl.getTargetNamespace();
                                int idx2 = baseAttrVec.Count;
                                int idx3 = 0;
                                for (; idx3 < idx2; ++idx3)
                                {
                                    XSCAttributeUse baseAttrUse = (XSCAttributeUse) baseAttrVec[idx3];
                                    XSCAttributeDeclaration baseAttrDecl = baseAttrUse.getAttributeDeclaration();
                                    if (derAttrName.Equals(baseAttrDecl.getName()))
                                    {
                                        if ((derAttrURI == null && derAttrURI == baseAttrDecl.getTargetNamespace() || (derAttrURI != null && derAttrURI.Equals(baseAttrDecl.getTargetNamespace()))))
                                        {
                                            m_context.checkRestrictedAttrDecl(derAttrUse, baseAttrUse, locator);
                                            break;
                                        }
                                    }
                                }
                                // idx3 equal to idx2 means no base use has this name and
                                // namespace.
                                if (idx3 == idx2)
                                {
                                    if (!(wildcard != null && wildcard.isInclusive(derAttrDecl.getTargetNamespace())))
                                    {
                                        isRestriction = false;
                                    }
                                }
                            }
                            // Every required base attribute must also appear in the derived group,
                            // matched by name and namespace, or the group is not a restriction.
                            count = baseAttrVec.Count;
                            while ((--count) >= 0)
                            {
                                XSCAttributeUse baseAttrUse = (XSCAttributeUse) baseAttrVec[count];
                                if (baseAttrUse.isRequired())
                                {
                                    string baseAttrName = baseAttrUse.getAttributeDeclaration().getName();
                                    string baseAttrURI = baseAttrUse.getAttributeDeclaration().getTargetNamespace();
                                    int idx4 = attrVec.Count;
                                    while ((--idx4) >= 0)
                                    {
                                        XSCAttributeDeclaration ad = ((XSCAttributeUse) attrVec[idx4]).getAttributeDeclaration();
                                        if (baseAttrName.Equals(ad.getName()) && (baseAttrURI == null && baseAttrURI == ad.getTargetNamespace() || (baseAttrURI != null && baseAttrURI.Equals(ad.getTargetNamespace()))))
                                        {
                                            break;
                                        }
                                    }
                                    if (idx4 < 0)
                                    {
                                        isRestriction = false;
                                    }
                                }
                            }
                            XSCWildcard derWildcard = ((XSCAttributeGroupDefinition) array[0]).getAttributeWildcard();
                            // Wildcard rules. A derived wildcard without a base wildcard means the
                            // group is not a restriction, and the derived wildcard is dropped.
                            // With no derived wildcard, the base wildcard is copied over. With
                            // both, wildcard.isSubset(derWildcard) must hold, and the derived
                            // wildcard is then intersected with the base one.
                            if (wildcard == null)
                            {
                                if (derWildcard != null)
                                {
                                    isRestriction = false;
                                    ((XSCAttributeGroupDefinition) array[0]).setAttributeWildcard(null);
                                }
                            }
                            else if (derWildcard == null)
                            {
                                ((XSCAttributeGroupDefinition) array[0]).setAttributeWildcard(wildcard);
                            }
                            else
                            {
                                try
                                {
                                    if (!wildcard.isSubset(derWildcard))
                                    {
                                        isRestriction = false;
                                    }
                                    derWildcard.intersection(wildcard);
                                }
                                catch (XMLSchemaException e)
                                {
                                    // An exception from the subset test or the intersection is
                                    // reported, but the group is still added below.
                                    m_context.m_parser.OnError(e.ErrorCode, e.Message, locator);
                                }
                            }
                            // The new group is added and replaces the original even when
                            // isRestriction is false. The restriction error is reported only after
                            // that.
                            try
                            {
                                parent.addAttributeGroupDefinition((XSCAttributeGroupDefinition) array[0]);
                                ((XSCAttributeGroupDefinition) array[0]).setBuildPosition(2);
                            }
                            catch (XMLSchemaException e)
                            {
                                m_context.m_parser.OnError(e.ErrorCode, e.Message, locator);
                            }
                            if (root != null)
                            {
                                root.replaceAttributeGroupDefinition((XSCAttributeGroupDefinition) array[0]);
                            }
                            if (!isRestriction)
                            {
                                m_context.m_parser.OnError(6094, locator);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same depth-first search through redefined schemas as getAttributeGroupDefinition, but
        /// for model group definitions.
        /// </summary>
        private XSCModelGroupDefinition getModelGroupDefinition(string namespaceURI, string localName, XSCSchema schema)
        {
            XSCModelGroupDefinition modelGroup = null;
            ArrayList redefVec = schema.getRedefinedSchemas();
            int numRedefined = redefVec == null ? 0 : redefVec.Count;
            for (int j = 0; j < numRedefined; ++j)
            {
                XSCSchema redefSchema = (XSCSchema) redefVec[j];
                modelGroup = redefSchema.getModelGroupDefinitionVector(namespaceURI, localName);
                if (modelGroup != null)
                {
                    break;
                }
                modelGroup = getModelGroupDefinition(namespaceURI, localName, redefSchema);
                if (modelGroup != null)
                {
                    break;
                }
            }
            return modelGroup;
        }

        /// <summary>
        /// Applies the queued model group redefinitions. Entries have the same layout, and the
        /// original is found and its root and parent derived in the same way as for attribute
        /// groups. A root without a parent is reported with this method's own error codes.
        /// </summary>
        private void replaceModelGroupDefinition()
        {
            int idx1 = 0;
            for (int counter = m_context.m_redefineModelGroup.Count; idx1 < counter; ++idx1)
            {
                object[] array = (object[]) m_context.m_redefineModelGroup[idx1];
                XSCModelGroupDefinition targetModelGroup = getModelGroupDefinition(((XSCModelGroupDefinition) array[0]).getTargetNamespace(), ((XSCModelGroupDefinition) array[0]).getName(), m_schema);
                XSCSchema root = null;
                XSCSchema parent = m_schema;
                if (targetModelGroup != null)
                {
                    root = targetModelGroup.Root;
                    parent = (XSCSchema) root.getParent();
                }
                if (array.Length == 2)
                {
                    if (parent == null)
                    {
                        string ns = targetModelGroup.getTargetNamespace();
                        string name = targetModelGroup.getName();
                        if (ns == null)
                        {
                            m_context.m_parser.OnError(6122, new string[]{name}, (Locator)array[1]);
                        }
                        else
                        {
                            m_context.m_parser.OnError(6123, new string[]{ns, name}, (Locator)array[1]);
                        }
                    }
                    else
                    {
                        try
                        {
                            parent.addModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                            ((XSCModelGroupDefinition) array[0]).setBuildPosition(2);
                        }
                        catch (XMLSchemaException e)
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, (Locator) array[1]);
                        }
                        if (root != null)
                        {
                            root.replaceModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                        }
                    }
                }
                else
                {
                    if (parent == null)
                    {
                        string ns = targetModelGroup.getTargetNamespace();
                        string name = targetModelGroup.getName();
                        if (ns == null)
                        {
                            m_context.m_parser.OnError(6122, new string[]{name}, (Locator)array[2]);
                        }
                        else
                        {
                            m_context.m_parser.OnError(6123, new string[]{ns, name}, (Locator)array[2]);
                        }
                    }
                    else
                    {
                        bool referenceTheSame = (bool) array[3];
                        if (referenceTheSame)
                        {
                            string origModelGroupName = ((XSCModelGroupDefinition) array[0]).getName();
                            string origModelGroupNameSpace = ((XSCModelGroupDefinition) array[0]).getTargetNamespace();
                            XSCModelGroupDefinition vecModel = m_schema.getModelGroupDefinitionVector(origModelGroupNameSpace, origModelGroupName);
                            if (vecModel == null)
                            {
                                try
                                {
                                    parent.addModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                    ((XSCModelGroupDefinition) array[0]).setBuildPosition(2);
                                }
                                catch (XMLSchemaException)
                                {
                                }
                            }
                        }
                        else
                        {
                            // For a restriction, both groups are wrapped in temporary particles on
                            // m_schema so they can be simplified and compared. The simplification
                            // writes flattened particle lists back into the groups it visits, so
                            // both definitions' groups are changed. Only the first particle of
                            // each simplified result is used.
                            XSCModelGroup derGroup = ((XSCModelGroupDefinition) array[0]).getModelGroup();
                            XSCModelGroup baseGroup = ((XSCModelGroupDefinition) array[1]).getModelGroup();
                            Locator locator = (Locator) array[2];
                            XSCParticle derParticle = new XSCParticle(m_schema, m_schema, m_context.namespaceNameList);
                            derParticle.setTerm(derGroup);
                            XSCParticle baseParticle = new XSCParticle(m_schema, m_schema, m_context.namespaceNameList);
                            baseParticle.setTerm(baseGroup);
                            XSCParticle[] derParticles = ignoredPointlessness(derParticle);
                            XSCParticle[] baseParticles = ignoredPointlessness(baseParticle);
                            derParticle = derParticles == null ? null : derParticles[0];
                            baseParticle = baseParticles == null ? null : baseParticles[0];
                            // A derived group that simplifies to nothing is still registered. An
                            // error is reported only if the base still has content that is not
                            // emptiable.
                            if (derParticle == null)
                            {
                                if (baseParticle != null && !baseParticle.Emptiable)
                                {
                                    m_context.m_parser.OnError(6104, locator);
                                }
                                getModelGroupDefinition(((XSCModelGroupDefinition) array[0]).getTargetNamespace(), ((XSCModelGroupDefinition) array[0]).getName(), m_schema);
                                try
                                {
                                    parent.addModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                    ((XSCModelGroupDefinition) array[0]).setBuildPosition(2);
                                }
                                catch (XMLSchemaException e)
                                {
                                    m_context.m_parser.OnError(e.ErrorCode, e.Message, locator);
                                }
                                if (root != null)
                                {
                                    root.replaceModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                }
                                continue;
                            }
                            // A base that simplifies to nothing means the new definition is
                            // registered without any check.
                            if (baseParticle == null)
                            {
                                try
                                {
                                    parent.addModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                    ((XSCModelGroupDefinition) array[0]).setBuildPosition(2);
                                }
                                catch (XMLSchemaException e)
                                {
                                    m_context.m_parser.OnError(e.ErrorCode, e.Message, locator);
                                }
                                if (root != null)
                                {
                                    root.replaceModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                }
                                continue;
                            }
                            bool isRestricted = isValidationRestrictedParticle(baseParticle, derParticle, locator);
                            if (!isRestricted)
                            {
                                // Unlike attribute groups, a failed model group restriction is
                                // reported, and the new definition is neither added nor put in
                                // place of the original.
                                m_context.m_parser.OnError(6104, locator);
                                continue;
                            }
                            try
                            {
                                parent.addModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                                ((XSCModelGroupDefinition) array[0]).setBuildPosition(2);
                            }
                            catch (XMLSchemaException e)
                            {
                                m_context.m_parser.OnError(e.ErrorCode, e.Message, locator);
                            }
                            if (root != null)
                            {
                                root.replaceModelGroupDefinition((XSCModelGroupDefinition) array[0]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks each complex type in m_context.m_restrictedComplex, whose entries hold the
        /// derived type and its locator. Bases with empty or simple content are skipped. Both
        /// content models are simplified and rebuilt by getParticle. A derived type left with no
        /// content passes if the base is absent or emptiable; otherwise the derived particle must
        /// restrict the base particle. A base with no content under a derived type with content is
        /// not reported.
        /// </summary>
        private void complexValidateRestriction()
        {
            int numCompTypes = m_context.m_restrictedComplex.Count;
            if (numCompTypes == 0)
            {
                return;
            }
            for (int i = 0; i < numCompTypes; ++i)
            {
                object[] objAry = (object[]) m_context.m_restrictedComplex[i];
                XSCComplexTypeDefinition derCompType = (XSCComplexTypeDefinition) objAry[0];
                XSCComplexTypeDefinition baseCompType = (XSCComplexTypeDefinition) derCompType.getBaseTypeDefinition();
                Locator locator = (Locator) objAry[1];
                if ((baseCompType.getContentType() != XSCComplexTypeDefinition.TYPE_EMPTY) && (baseCompType.getContentType() != XSCComplexTypeDefinition.TYPE_SIMPLE))
                {
                    XSCParticle derParticle = (XSCParticle) derCompType.getContentModel();
                    XSCParticle baseParticle = (XSCParticle) baseCompType.getContentModel();
                    // Both sides are simplified before the comparison, so wrapping groups that add
                    // no structure do not affect the result.
                    XSCParticle[] derParticles = ignoredPointlessness(derParticle);
                    XSCParticle[] baseParticles = ignoredPointlessness(baseParticle);
                    derParticle = getParticle(derParticle, derParticles, derCompType);
                    baseParticle = getParticle(baseParticle, baseParticles, baseCompType);
                    if (derParticle == null)
                    {
                        if (baseParticle != null && !baseParticle.Emptiable)
                        {
                            m_context.m_parser.OnError(5966, locator);
                        }
                    }
                    else if (baseParticle != null && !isValidationRestrictedParticle(baseParticle, derParticle, locator))
                    {
                        m_context.m_parser.OnError(6098, locator);
                    }                    
                }
            }
        }

        /// <summary>
        /// Turns a simplification result into the particle to compare. Several particles become a
        /// new group, cloned from the original group and given those particles, inside a clone of
        /// the original particle, so the type keeps its own particle. A single particle is returned
        /// as it is. With none, the type's content is rewritten as shown below, and null is
        /// returned.
        /// </summary>
        private XSCParticle getParticle(XSCParticle particle, XSCParticle[] particles, XSCComplexTypeDefinition type)
        {
            if (particles != null)
            {
                if (particles.Length > 1)
                {
                    XSCModelGroup mg = (XSCModelGroup) particle.getTerm();
                    XSCModelGroup newmg = new XSCModelGroup(m_context.namespaceNameList);
                
                    newmg.Clone(mg);
                    newmg.setParticles(particles);
                    newmg.changeToArrayMySelf();
                    XSCParticle newParticle = new XSCParticle(m_context.namespaceNameList);

                    newParticle.Clone(particle);
                    newParticle.setTerm(newmg);
                    return newParticle;
                }
                return particles[0];
            }
            switch (type.getContentType())
            {
                case XSCComplexTypeDefinition.TYPE_CHILDELEMENT:
                    // With no particles left, child-element content becomes empty content.
                    type.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, (XMLSchemaComponent) null);
                    break;
                case XSCComplexTypeDefinition.TYPE_MIXED:
                    // For mixed content, an empty model is kept as a particle with range 0..0 and
                    // no term. An exception from setting the range is ignored.
                    try
                    {
                        particle.setMinOccurs(0);
                        particle.setMaxOccurs(0);
                    }
                    catch (XMLSchemaException)
                    {
                    }
                    particle.setTerm((XSCModelGroup) null);
                    type.setContentModel(particle);
                    break;
                default :
                    break;
            }
            return null;
        }

        /// <summary>
        /// Checks that the range minOccurs..maxOccurs lies inside the particle's range. For a base
        /// of 1..3, the range 2..3 passes, 0..2 fails on the minimum, and 1..UNBOUNDED fails
        /// because the base is bounded. Against a base of 1..UNBOUNDED, any range whose minimum is
        /// at least 1 passes.
        /// </summary>
        private bool isOccurrenceRangeOK(XSCParticle particle, int minOccurs, int maxOccurs, Locator locator)
        {
            if (minOccurs < particle.getMinOccurs())
            {
                return false;
            }
            if (particle.getMaxOccurs() == XSCParticle.UNBOUNDED)
            {
                return true;
            }
            if (maxOccurs == XSCParticle.UNBOUNDED)
            {
                return false;
            }
            else if (maxOccurs > particle.getMaxOccurs())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Element-against-element restriction. The derived element must keep the base name and
        /// namespace. It may not become nillable when the base is not. Its occurrence range must
        /// fit the base range. A fixed value (VCTYPE_FIXED) must stay fixed and equal. Its
        /// identity constraints must be a subset of the base ones. It must block at least the base
        /// substitutions, and its type must derive from the base type. Only an occurrence failure
        /// returns early; every other failure only clears isRestricted.
        /// </summary>
        private bool isNameAndTypeOK(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCElementDeclaration elemDeclB = (XSCElementDeclaration) particleB.getTerm();
            XSCElementDeclaration elemDeclR = (XSCElementDeclaration) particleR.getTerm();
            string elemName = elemDeclB.getName();
            string elemNS = elemDeclB.getTargetNamespace();

            // The base name must be non-null and equal to the derived name, and the namespaces
            // must both be null or be equal.
            if ((elemName == null || !elemName.Equals(elemDeclR.getName())) || (elemNS == null && elemNS != elemDeclR.getTargetNamespace()) || (elemNS != null && !elemNS.Equals(elemDeclR.getTargetNamespace())))
            {
                isRestricted = false;
            }
            if (!elemDeclB.isNillable() && (elemDeclR.isNillable()))
            {
                isRestricted = false;
            }
            // The occurrence check is the only failure that returns at once.
            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            if (elemDeclB.getValueConstraintType() == XSCElementDeclaration.VCTYPE_FIXED)
            {
                if (elemDeclR.getValueConstraintType() != XSCElementDeclaration.VCTYPE_FIXED)
                {
                    isRestricted = false;
                }
                else if (!elemDeclR.getValueConstraintString().Equals(elemDeclB.getValueConstraintString()))
                {
                    isRestricted = false;
                }
            }

            // Identity constraints are read from the vector when it has entries, and from the
            // array otherwise. The counts come from whichever source is used.
            ArrayList identityDefVec = elemDeclB.IdentityConstraintDefinitionsVector;
            XSCIdentityConstraintDefinition[] identityDefAry = elemDeclB.getIdentityConstraintDefinitions();
            int numID = identityDefVec.Count;
            if (numID == 0)
            {
                numID = identityDefAry == null ? 0 : identityDefAry.Length;
            }
            else
            {
                identityDefAry = new XSCIdentityConstraintDefinition[numID];
                identityDefVec.CopyTo(identityDefAry);
            }
            identityDefVec = elemDeclR.IdentityConstraintDefinitionsVector;
            XSCIdentityConstraintDefinition[] derIdentityDefAry = elemDeclR.getIdentityConstraintDefinitions();
            int numDerID = identityDefVec.Count;
            if (numDerID == 0)
            {
                numDerID = derIdentityDefAry == null ? 0 : derIdentityDefAry.Length;
            }
            else
            {
                derIdentityDefAry = new XSCIdentityConstraintDefinition[numDerID];
                identityDefVec.CopyTo(derIdentityDefAry);
            }
            // A derived element may not add identity constraints to a base that has none, nor have
            // more than the base. Each derived constraint needs a base constraint with the same
            // category, the same first selector, matching fields and the same referenced key. The
            // first derived constraint without such a match ends the search.
            if (numID == 0)
            {
                if (numDerID > 0)
                {
                    isRestricted = false;
                }
            }
            else
            {
                if (numDerID > numID)
                {
                    isRestricted = false;
                }
                for (int j = 0; j < numDerID; ++j)
                {
                    XSCIdentityConstraintDefinition referKeyDerID = derIdentityDefAry[j].getReferencedKey();
                    int k = 0;
                    for (; k < numID; ++k)
                    {
                        if (derIdentityDefAry[j].getIdentityConstraintCategory() == identityDefAry[k].getIdentityConstraintCategory() && derIdentityDefAry[j].getSelector()[0].Equals(identityDefAry[k].getSelector()[0]) && isCheckXPath(derIdentityDefAry[j].getFields(), identityDefAry[k].getFields()))
                        {
                            XSCIdentityConstraintDefinition referKeyID = identityDefAry[k].getReferencedKey();
                            if (referKeyDerID == null && referKeyDerID == referKeyID || referKeyDerID != null && referKeyDerID.Equals(referKeyID))
                            {
                                break;
                            }
                        }
                    }
                    if (k >= numID)
                    {
                        isRestricted = false;
                        break;
                    }
                }                                
            }
            // The derived element must block every substitution that the base blocks. For a base
            // value of 3 and a derived value of 1, 3 & 1 is 1, not 3, so the check fails; a
            // derived value of 7 gives 3 and passes.
            int intersectRes = elemDeclB.getDisallowedSubstitutions();
            if ((intersectRes & elemDeclR.getDisallowedSubstitutions()) != intersectRes)
            {
                isRestricted = false;
            }
            // A type that is still missing after the lookup among pending type references is set
            // to a new XSCAnyType on the declaration itself before the derivation test.
            XSCDataTypeDefinition baseElemDeclType = getTypeDefinition(elemDeclB);
            XSCDataTypeDefinition derElemDeclType = getTypeDefinition(elemDeclR);

            if (baseElemDeclType == null)
            {
                elemDeclB.setTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
            }
            if (derElemDeclType == null)
            {
                elemDeclR.setTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
            }
            if (!XSCComplexTypeDefinitionFactory.isDeriveTypeDefinition(elemDeclB.getTypeDefinition(), elemDeclR.getTypeDefinition()))
            {
                isRestricted = false;
            }
            return isRestricted;
        }

        /// <summary>
        /// Compares identity constraint fields position by position, for the derived fields only; a
        /// base with fewer fields fails. For each field, the base and derived alternative arrays
        /// must agree at some common index k. For example, base {"a","b"} and derived {"x","b"}
        /// agree at index 1 and pass, while base {"a"} and derived {"b"} fail.
        /// </summary>
        private bool isCheckXPath(string[][] fieldsB, string[][] fieldsR)
        {
            bool isTheSame = true;
            int numB = fieldsB.Length;
            // numB is the base length. The loop runs over the derived fields only, and the guard
            // ensures that fieldsB is at least as long as fieldsR.
            if (fieldsB.Length < fieldsR.Length)
            {
                return false;
            }
            for (int j = 0; j < fieldsR.Length; ++j)
            {
                string[] instB = fieldsB[j];
                string[] instR = fieldsR[j];
                int k = 0;
                for (; k < instB.Length; ++k)
                {
                    if (instB[k] == null && instB[k] == instR[k] || (instB[k] != null && instB[k].Equals(instR[k])))
                    {
                        break;
                    }
                }
                if (k >= instB.Length)
                {
                    return false;
                }
            }
            return isTheSame;
        }

        /// <summary>
        /// Returns the declaration's type. If it has none yet, the method looks in
        /// m_context.m_unsolvedComplexType for a pending element type reference to this same
        /// declaration and tries to resolve it against m_schema. An XmlException from that attempt
        /// is ignored. The declaration's type is returned after the attempt and may still be null.
        /// </summary>
        private XSCDataTypeDefinition getTypeDefinition(XSCElementDeclaration elemDecl)
        {
            XSCDataTypeDefinition dataType = elemDecl.getTypeDefinition();
            if (dataType != null)
            {
                return dataType;
            }
            int numUnresolved = m_context.m_unsolvedComplexType.Count;
            if (numUnresolved == 0)
            {
                return null;
            }
            for (int i = 0; i < numUnresolved; ++i)
            {
                Unsolved unsolved = (Unsolved) m_context.m_unsolvedComplexType[i];
                if (unsolved is UnsolvedElemDeclTypeDef)
                {
                    XSCElementDeclaration referElemDecl = ((UnsolvedElemDeclTypeDef)unsolved).getElementDeclaration();
                    if (elemDecl.Equals(referElemDecl))
                    {
                        try
                        {
                            unsolved.resolve(m_schema, m_context.m_parser);
                        }
                        catch (XmlException)
                        {
                        }
                        return elemDecl.getTypeDefinition();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Element restricting a wildcard: the element's namespace must be allowed by the wildcard,
        /// and the element's occurrence range must fit the wildcard particle's range.
        /// </summary>
        private bool isNSCompact(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCWildcard wildcard = (XSCWildcard) particleB.getTerm();
            XSCElementDeclaration elemDecl = (XSCElementDeclaration) particleR.getTerm();

            if (!wildcard.isInclusive(elemDecl.getTargetNamespace()))
            {
                isRestricted = false;
            }
            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            return isRestricted;
        }

        /// <summary>
        /// Element restricting a model group. The element particle is placed alone in a temporary
        /// group that has the base group's compositor, and the two are compared as group against
        /// group. Compositors 1 and 3 use isRecurse, compositor 2 uses isRecurseLax, and any other
        /// compositor passes.
        /// </summary>
        private bool isRecurseAsIfGroup(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCModelGroup group = (XSCModelGroup) particleB.getTerm();
            XSCElementDeclaration elemDecl = (XSCElementDeclaration) particleR.getTerm();
            XSCParticle tmpParticle = new XSCParticle(particleR.Root, particleR.Parent, m_context.namespaceNameList);
            XSCModelGroup tmpGroup = new XSCModelGroup(particleR.Root, tmpParticle, m_context.namespaceNameList);
            tmpParticle.setTerm(tmpGroup);
            int groupCompositor = group.getCompositor();

            tmpGroup.setCompositor(groupCompositor);
            tmpGroup.addParticle(particleR);
            switch (groupCompositor)
            {
                case 1:
                case 3:
                    if (!isRecurse(particleB, tmpParticle, locator))
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (!isRecurseLax(particleB, tmpParticle, locator))
                    {
                        return false;
                    }
                    break;
                default :
                    break;
            }
            return isRestricted;
        }

        /// <summary>
        /// Wildcard restricting a wildcard. The range must fit first; then
        /// wildcardB.isNSSubset(wildcardR) must hold, and an exception from that test counts as a
        /// failure.
        /// </summary>
        private bool isNSSubset(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            XSCWildcard wildcardB = (XSCWildcard) particleB.getTerm();
            XSCWildcard wildcardR = (XSCWildcard) particleR.getTerm();

            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            try
            {
                if (!wildcardB.isNSSubset(wildcardR))
                {
                    return false;
                }
            }
            catch (XMLSchemaException)
            {
                return false;
            }
            return true;
        }
            
        /// <summary>
        /// Model group restricting a wildcard. Every element anywhere in the derived group must
        /// have a namespace that the wildcard allows, and every nested wildcard must pass the
        /// subset test. The derived particle's effective total range, returned as a minimum and
        /// maximum pair, must fit the wildcard particle's range.
        /// </summary>
        private bool isNSRecurseCheckCardinality(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCWildcard wildcard = (XSCWildcard) particleB.getTerm();
            XSCModelGroup group = (XSCModelGroup) particleR.getTerm();
            ArrayList leafElems = new ArrayList(10);
            ArrayList leafAnys = new ArrayList(10);
            getParticleElements(group, leafElems, leafAnys);
            int numElems = leafElems.Count;
            for (int i = 0; i < numElems; i++)
            {
                XSCElementDeclaration elemDecl = (XSCElementDeclaration)leafElems[i];

                if (!wildcard.isInclusive(elemDecl.getTargetNamespace()))
                {
                    isRestricted = false;
                }
            }
            numElems = leafAnys.Count;
            for (int i = 0; i < numElems; i++)
            {
                XSCWildcard wildcardTemp = (XSCWildcard)leafAnys[i];
                try
                {
                    if (!wildcard.isNSSubset(wildcardTemp))
                    {
                        isRestricted = false;
                    }
                }
                catch (XMLSchemaException)
                {
                    isRestricted = false;
                }
            }
            int[] minmax = XSCParticle.getEffectiveTotalRange(particleR);
            if (!isOccurrenceRangeOK(particleB, minmax[0], minmax[1], locator))
            {
                return false;
            }
            return isRestricted;
        }

        /// <summary>
        /// Collects the leaf terms of a model group, descending into nested groups. Element
        /// declarations go to elemVec, and any other term that is not a group goes to anyVec.
        /// Particles are read from the vector when it has entries, and from the array otherwise;
        /// null particles and null terms are skipped.
        /// </summary>
        private void getParticleElements(XSCModelGroup group, ArrayList elemVec, ArrayList anyVec)
        {
            ArrayList particlesVec = group.ParticlesVector;
            int size = particlesVec.Count;
            if (size > 0)
            {
                for (int i = 0; i < size; i++)
                {
                    XSCParticle p = (XSCParticle)particlesVec[i];

                    if (p != null)
                    {
                        XMLSchemaComponent term = p.getTerm();

                        if (term != null)
                        {
                            if (term is XSCElementDeclaration)
                            {
                                elemVec.Add(term);
                                continue;
                            }
                            if (term is XSCModelGroup)
                            {
                                getParticleElements((XSCModelGroup)term, elemVec, anyVec);
                            }
                            else
                            {
                                anyVec.Add(term);
                            }
                        }
                    }
                }
                return;
            }
            XSCParticle[] particles = group.getParticles();
            for (int i = 0; i < particles.Length; i++)
            {
                if (particles[i] != null)
                {
                    XMLSchemaComponent term = particles[i].getTerm();

                    if (term != null)
                    {
                        if (term is XSCElementDeclaration)
                        {
                            elemVec.Add(term);
                            continue;
                        }
                        if (term is XSCModelGroup)
                        {
                            getParticleElements((XSCModelGroup)term, elemVec, anyVec);
                        }
                        else
                        {
                            anyVec.Add(term);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ordered group-to-group restriction. Each derived particle, in order, must restrict a
        /// base particle at or after the base cursor. Every base particle skipped over, and every
        /// base particle left after the last match, must be emptiable. Here idxB walks the derived
        /// particles and idxR is the base cursor. For base (a, b?, c) and derived (a, c): a matches
        /// base 0, and c skips the emptiable b? to match base 2, so the result is true; derived (c,
        /// a) fails.
        /// </summary>
        private bool isRecurse(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            XSCModelGroup groupB = (XSCModelGroup) particleB.getTerm();
            XSCModelGroup groupR = (XSCModelGroup) particleR.getTerm();

            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            ArrayList parVecB = groupB.ParticlesVector;
            XSCParticle[] parAryB = groupB.getParticles();
            int m = parVecB.Count;
            if (m == 0)
            {
                m = parAryB == null ? 0 : parAryB.Length;
            }
            else
            {
                parAryB = new XSCParticle[m];
                parVecB.CopyTo(parAryB);
            }
            ArrayList parVecR = groupR.ParticlesVector;
            XSCParticle[] parAryR = groupR.getParticles();
            int n = parVecR.Count;
            if (n == 0)
            {
                n = parAryR == null ? 0 : parAryR.Length;
            }
            else
            {
                parAryR = new XSCParticle[n];
                parVecR.CopyTo(parAryR);
            }
            // Two empty groups restrict each other.
            if (m == 0 && n == 0)
            {
                return true;
            }
            int idxR = 0;
            int idxB = 0;
            for (; idxB < n; ++idxB)
            {
                XSCParticle particleNew;
                if ((particleNew = parAryR[idxB]) != null)
                {
                    int idx = idxR;
                    for (; idx < m; ++idx)
                    {
                        XSCParticle particleOld;
                        XSCParticle particleTemp = particleOld = parAryB[idx];
                        if (particleTemp != null && isValidationRestrictedParticle(particleOld, particleNew, locator))
                        {
                            break;
                        }
                    }
                    // idx below m means a match was found. The base particles between the cursor
                    // and the match are skipped and must be emptiable, and the cursor moves past
                    // the match.
                    if (idx < m)
                    {
                        for (int p = idxR; p < idx; ++p)
                        {
                            if (!parAryB[p].Emptiable)
                            {
                                return false;
                            }
                        }
                        idxR = idx + 1;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Base particles after the last match must be emptiable as well.
            for (idxB = idxR; idxB < m; ++idxB)
            {
                if (!parAryB[idxB].Emptiable)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each derived particle must restrict at least one base particle, and the search starts
        /// from the beginning of the base list each time. So order and repeated use of a base
        /// particle are not checked, and unmatched base particles do not need to be emptiable. A
        /// failed occurrence check returns false at once; a derived particle without a match only
        /// clears the result.
        /// </summary>
        private bool isRecurseLax(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCModelGroup groupB = (XSCModelGroup) particleB.getTerm();
            XSCModelGroup groupR = (XSCModelGroup) particleR.getTerm();

            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            ArrayList parVecB = groupB.ParticlesVector;
            XSCParticle[] parAryB = groupB.getParticles();
            int m = parVecB.Count;
            if (m == 0)
            {
                m = parAryB == null ? 0 : parAryB.Length;
            }
            else
            {
                parAryB = new XSCParticle[m];
                parVecB.CopyTo(parAryB);
            }
            ArrayList parVecR = groupR.ParticlesVector;
            XSCParticle[] parAryR = groupR.getParticles();
            int n = parVecR.Count;
            if (n == 0)
            {
                n = parAryR == null ? 0 : parAryR.Length;
            }
            else
            {
                parAryR = new XSCParticle[n];
                parVecR.CopyTo(parAryR);
            }
            for (int idxR = 0; idxR < n; ++idxR)
            {
                if (parAryR[idxR] != null)
                {
                    int idxB = 0;
                    for (; idxB < m; ++idxB)
                    {
                        if (parAryB[idxB] != null)
                        {
                            XMLSchemaComponent termB = parAryB[idxB].getTerm();

                            if (termB != null && isValidationRestrictedParticle(parAryB[idxB], parAryR[idxR], locator))
                            {
                                break;
                            }
                        }
                    }
                    if (idxB >= m)
                    {
                        isRestricted = false;
                    }
                }
            }
            return isRestricted;
        }

        /// <summary>
        /// Unordered mapping. Each base particle is tested against every derived particle. A base
        /// particle that matches two or more derived particles clears the result, as does an
        /// unmatched base particle that is not emptiable. At the end, each derived particle must
        /// have been matched by some base particle. For base (a, b?) and derived (a), a maps to a
        /// and b? is unmatched but emptiable, so the result is true.
        /// </summary>
        private bool isRecurseUnordered(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCModelGroup groupB = (XSCModelGroup) particleB.getTerm();
            XSCModelGroup groupR = (XSCModelGroup) particleR.getTerm();

            if (!isOccurrenceRangeOK(particleB, particleR.getMinOccurs(), particleR.getMaxOccurs(), locator))
            {
                return false;
            }
            ArrayList parVecB = groupB.ParticlesVector;
            XSCParticle[] parAryB = groupB.getParticles();
            int m = parVecB.Count;
            if (m == 0)
            {
                m = parAryB == null ? 0 : parAryB.Length;
            }
            else
            {
                parAryB = new XSCParticle[m];
                parVecB.CopyTo(parAryB);
            }
            ArrayList parVecR = groupR.ParticlesVector;
            XSCParticle[] parAryR = groupR.getParticles();
            int p = parVecR.Count;
            if (p == 0)
            {
                p = parAryR == null ? 0 : parAryR.Length;
            }
            else
            {
                parAryR = new XSCParticle[p];
                parVecR.CopyTo(parAryR);
            }
            if (m == 0 && p == 0)
            {
                return true;
            }
            // matchFound records, for each derived particle, whether any base particle matched it.
            bool[] matchFound = new bool[p];
            for (int idxB = 0; idxB < m; ++idxB)
            {
                if (parAryB[idxB] != null)
                {
                    bool[] isValid = new bool[p];
                    int idxR = 0;
                    for (; idxR < p; ++idxR)
                    {
                        if (parAryR[idxR] != null)
                        {
                            XMLSchemaComponent termR = parAryR[idxR].getTerm();
                            if (termR != null)
                            {
                                isValid[idxR] = isValidationRestrictedParticle(parAryB[idxB], parAryR[idxR], locator);
                            }
                        }
                    }
                    bool hasMatched = false;
                    for (int idx1 = 0; idx1 < p; ++idx1)
                    {
                        if (isValid[idx1])
                        {
                            if (hasMatched)
                            {
                                isRestricted = false;
                            }
                            hasMatched = true;
                            matchFound[idx1] = true;
                        }
                    }
                    if (!hasMatched && !parAryB[idxB].Emptiable)
                    {
                        isRestricted = false;
                    }
                }
            }
            for (int idx1 = 0; idx1 < p; ++idx1)
            {
                if (!matchFound[idx1])
                {
                    isRestricted = false;
                }
            }
            return isRestricted;
        }

        /// <summary>
        /// Each derived particle must restrict some base particle. Then, unless particleR.Parent is
        /// an XSCSchema, the derived range is multiplied by the number p of derived particles and
        /// must fit the base range. For a derived 1..2 with three particles, the checked range is
        /// 3..6. If either the base maximum or the derived maximum is UNBOUNDED, the maximum used
        /// is UNBOUNDED.
        /// </summary>
        private bool isMapAndSum(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            bool isRestricted = true;
            XSCModelGroup groupB = (XSCModelGroup) particleB.getTerm();
            XSCModelGroup groupR = (XSCModelGroup) particleR.getTerm();
            ArrayList parVecB = groupB.ParticlesVector;
            XSCParticle[] parAryB = groupB.getParticles();
            int m = parVecB.Count;
            if (m == 0)
            {
                m = parAryB == null ? 0 : parAryB.Length;
            }
            else
            {
                parAryB = new XSCParticle[m];
                parVecB.CopyTo(parAryB);
            }
            ArrayList parVecR = groupR.ParticlesVector;
            XSCParticle[] parAryR = groupR.getParticles();
            int p = parVecR.Count;
            if (p == 0)
            {
                p = parAryR == null ? 0 : parAryR.Length;
            }
            else
            {
                parAryR = new XSCParticle[p];
                parVecR.CopyTo(parAryR);
            }
            if (m == 0 && p == 0)
            {
                return true;
            }
            for (int i = 0; i < p; ++i)
            {
                if (parAryR[i] != null)
                {
                    int j = 0;
                    for (; j < m; ++j)
                    {
                        if (parAryB[j] != null)
                        {
                            XMLSchemaComponent termB = parAryB[j].getTerm();
                            if (termB != null && isValidationRestrictedParticle(parAryB[j], parAryR[i], locator))
                            {
                                break;
                            }
                        }
                    }
                    if (j >= m)
                    {
                        isRestricted = false;
                    }
                }
            }
            if (!(particleR.Parent is XSCSchema))
            {
                int minOccs = particleR.getMinOccurs() * p;
                int maxOccs = particleR.getMaxOccurs();
                maxOccs = particleB.getMaxOccurs() == XSCParticle.UNBOUNDED ? XSCParticle.UNBOUNDED : (maxOccs == XSCParticle.UNBOUNDED ? XSCParticle.UNBOUNDED : (maxOccs * p));
                if (!isOccurrenceRangeOK(particleB, minOccs, maxOccs, locator))
                {
                    isRestricted = false;
                }
            }
            return isRestricted;
        }

        /// <summary>
        /// Picks the derivation check for a base and derived particle pair. An element particle
        /// whose declaration has substitution candidates is first replaced by a choice over the
        /// head and its candidates, base side first, and the check starts again with the
        /// replacement. The head particle inside the replacement is flagged, so it is not expanded
        /// again. After that, the kinds of the two terms select the check.
        /// </summary>
        private bool isValidationRestrictedParticle(XSCParticle particleB, XSCParticle particleR, Locator locator)
        {
            XMLSchemaComponent termB = particleB.getTerm();
            XMLSchemaComponent termR = particleR.getTerm();
            if ((termB is XSCElementDeclaration) && !particleB.MakedSubstitutionParticle)
            {
                ArrayList substCardidatesVec = ((XSCElementDeclaration) termB).SubstCardidatesVector;
                int numSubstCardidates = substCardidatesVec == null ? 0 : substCardidatesVec.Count;
                if (numSubstCardidates > 0)
                {
                    XSCParticle newParticle = makeSubstitutionParticle(particleB);
                    if (newParticle != null)
                    {
                        return isValidationRestrictedParticle(newParticle, particleR, locator);
                    }
                }
            }
            if ((termR is XSCElementDeclaration) && !particleR.MakedSubstitutionParticle)
            {
                ArrayList substCardidatesVec = ((XSCElementDeclaration) termR).SubstCardidatesVector;
                int numSubstCardidates = substCardidatesVec == null ? 0 : substCardidatesVec.Count;
                if (numSubstCardidates > 0)
                {
                    XSCParticle newParticle = makeSubstitutionParticle(particleR);
                    if (newParticle != null)
                    {
                        return isValidationRestrictedParticle(particleB, newParticle, locator);
                    }
                }
            }
            // An element base can be restricted only by an element particle.
            if (termB is XSCElementDeclaration)
            {
                if (termR is XSCElementDeclaration)
                {
                    if (isNameAndTypeOK(particleB, particleR, locator))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            else if (termB is XSCWildcard)
            {
                // A wildcard base accepts an element, a wildcard or a model group, and each has
                // its own check.
                if (termR is XSCElementDeclaration)
                {
                    if (isNSCompact(particleB, particleR, locator))
                    {
                        return true;
                    }
                    return false;
                }
                if (termR is XSCWildcard)
                {
                    if (isNSSubset(particleB, particleR, locator))
                    {
                        return true;
                    }
                    return false;
                }
                else//model group
                {
                    if (isNSRecurseCheckCardinality(particleB, particleR, locator))
                    {
                        return true;
                    }
                    return false;
                }
            }
            else//model group
            {
                // Model group base: the pair of compositors picks the check. Base 1 allows derived
                // 1 with isRecurse and derived 3 with isRecurseUnordered. Base 2 allows 2 with
                // isRecurseLax and 3 with isMapAndSum. Any other base allows only 3, with
                // isRecurse. A derived element uses isRecurseAsIfGroup, a derived wildcard fails,
                // and a pair not listed falls through to true.
                int compositorB = ((XSCModelGroup) termB).getCompositor();
                switch (compositorB)
                {
                    case 1:
                    {
                        if (termR is XSCElementDeclaration)
                        {
                            if (isRecurseAsIfGroup(particleB, particleR, locator))
                            {
                                return true;
                            }
                            return false;
                        }
                        if (termR is XSCWildcard)
                        {
                            return false;
                        }

                        int compositorR = ((XSCModelGroup) termR).getCompositor();
                        switch (compositorR)
                        {
                            case 1:
                            {
                                if (isRecurse(particleB, particleR, locator))
                                {
                                    return true;
                                }
                                return false;
                            }
                            case 2:
                            {
                                return false;
                            }
                            case 3:
                            {
                                if (isRecurseUnordered(particleB, particleR, locator))
                                {
                                    return true;
                                }
                                return false;
                            }
                            default :
                                break;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (termR is XSCElementDeclaration)
                        {
                            if (isRecurseAsIfGroup(particleB, particleR, locator))
                            {
                                return true;
                            }
                            return false;
                        }
                        if (termR is XSCWildcard)
                        {
                            return false;
                        }

                        int compositorR = ((XSCModelGroup) termR).getCompositor();
                        switch (compositorR)
                        {
                            case 1:
                            {
                                return false;
                            }
                            case 2:
                            {
                                if (isRecurseLax(particleB, particleR, locator))
                                {
                                    return true;
                                }
                                return false;
                            }
                            case 3:
                            {
                                if (isMapAndSum(particleB, particleR, locator))
                                {
                                    return true;
                                }
                                return false;
                            }
                            default:
                                break;
                        }
                        break;
                    }
                    default:
                    {
                        if (termR is XSCElementDeclaration)
                        {
                            if (isRecurseAsIfGroup(particleB, particleR, locator))
                            {
                                return true;
                            }
                            return false;
                        }
                        if (termR is XSCWildcard)
                        {
                            return false;
                        }
                        int compositorR = ((XSCModelGroup) termR).getCompositor();
                        switch (compositorR)
                        {
                            case 1:
                            {
                                return false;
                            }
                            case 2:
                            {
                                return false;
                            }
                            case 3:
                            {
                                if (isRecurse(particleB, particleR, locator))
                                {
                                    return true;
                                }
                                return false;
                            }
                            default:
                                break;
                        }
                        break;
                    }
                }// end of switch
            }
            // Reached only when a compositor value matches none of the cases; such pairs count as
            // valid.
            return true;
        }

        /// <summary>
        /// Builds the substitution expansion of an element particle: a clone of the particle whose
        /// term is a new choice group. The group holds a particle for the head element followed by
        /// one particle per candidate, in candidate order. Only the head's particle is marked as
        /// simplified and as a substitution particle; candidate particles carry no mark, so a
        /// candidate that has candidates of its own is expanded when it is checked. Null comes back
        /// for a null particle or one without candidates.
        /// </summary>
        private XSCParticle makeSubstitutionParticle(XSCParticle particle)
        {
            if (particle == null)
            {
                return null;
            }
            XMLSchemaComponent term = (XSCElementDeclaration) particle.getTerm();
            if (!(term is XSCElementDeclaration))
            {
                return null;
            }
            ArrayList substCardidatesVec = ((XSCElementDeclaration) term).SubstCardidatesVector;
            int numSubstCardidates = substCardidatesVec == null ? 0 : substCardidatesVec.Count;
            if (numSubstCardidates <= 0)
            {
                return null;
            }
            XSCParticle newParticle = new XSCParticle(m_context.namespaceNameList);

            newParticle.Clone(particle);
            XSCSchema root = particle.Root;
            XSCModelGroup newModelGroup = new XSCModelGroup(root, newParticle, m_context.namespaceNameList);
            newParticle.setTerm(newModelGroup);
            newModelGroup.setCompositor(XSCModelGroup.COMPOSITOR_CHOICE);
            XSCParticle tempParticle = new XSCParticle(root, newModelGroup, m_context.namespaceNameList);
            tempParticle.changeToArray();
            tempParticle.setTerm((XSCElementDeclaration) term);
            newModelGroup.addParticle(tempParticle);
            for (int i = 0; i < numSubstCardidates; ++i)
            {
                XSCParticle candidateParticle = new XSCParticle(root, newModelGroup, m_context.namespaceNameList);
                candidateParticle.changeToArray();
                candidateParticle.setTerm((XSCElementDeclaration) substCardidatesVec[i]);
                newModelGroup.addParticle(candidateParticle);
            }
            tempParticle.IgnoredPointlessness = true;
            // The new group takes on the array form when the original particle uses it.
            if (particle.ChangeToArray)
            {
                newModelGroup.changeToArrayMySelf();
            }
            tempParticle.MakedSubstitutionParticle = true;
            return newParticle;
        }

        /// <summary>
        /// Simplifies a particle by removing groups that add no structure, and returns the
        /// particles that take its place, or null when nothing remains. Elements, wildcards and
        /// particles already simplified come back alone and are marked. An empty group yields null,
        /// unless it is a choice whose particle has a non-zero minimum. A group's particles are
        /// read from its vector, or copied from its array when it is in array form.
        /// </summary>
        private XSCParticle[] ignoredPointlessness(XSCParticle particle)
        {
            if (particle == null)
            {
                return null;
            }
            XMLSchemaComponent term = particle.getTerm();

            if (particle.IgnoredPointlessness)
            {
                return new XSCParticle[]{particle};
            }
            if (term == null)
            {
                return null;
            }
            if (term is XSCWildcard || term is XSCElementDeclaration)
            {
                particle.IgnoredPointlessness = true;
                return new XSCParticle[]{particle};
            }
            bool isUseArray = ((XSCModelGroup) term).ChangeToArray;
            int compositor = ((XSCModelGroup) term).getCompositor();
            int size = 0;
            ArrayList particlesVec = null;
            if (!isUseArray)
            {
                particlesVec = ((XSCModelGroup) term).ParticlesVector;
                size = particlesVec.Count;
            }
            else
            {
                XSCParticle[] particles = ((XSCModelGroup) term).getParticles();
                if (particles == null)
                {
                    particlesVec = new ArrayList(10);
                }
                else
                {
                    particlesVec = new ArrayList(particles.Length + 1);
                    size = particles.Length;
                }
                for (int i = 0; i < size; ++i)
                {
                    particlesVec.Add(particles[i]);
                }
            }
            if (size == 0)
            {
                // The particle is marked even when it is dropped.
                particle.IgnoredPointlessness = true;
                if (((XSCModelGroup) term).getCompositor() != XSCModelGroup.COMPOSITOR_CHOICE)
                {
                    return null;
                }
                if (particle.getMinOccurs() == 0)
                {
                    return null;
                }
                return new XSCParticle[]{particle};
            }
            // A compositor 1 group with a single child is replaced by its simplified child,
            // whatever the occurrence range of the group's particle.
            if ((size == 1) && (compositor == 1))
            {
                return ignoredPointlessness((XSCParticle) particlesVec[0]);
            }
            // The remaining collapses need a 1..1 particle. A single child replaces the group.
            // With more children, compositor 3 children are spliced in only when particle.Parent
            // is a sequence model group, and compositor 2 children only when it is a choice model
            // group.
            if ((particle.getMinOccurs() == 1) && (particle.getMaxOccurs() == 1))
            {
                XMLSchemaComponent parentParticle = particle.Parent;
                switch (compositor)
                {
                    case 3:
                    {
                        if (size == 1)
                        {
                            return ignoredPointlessness((XSCParticle) particlesVec[0]);
                        }
                        // For a sequence, the children are spliced into the parent only when the
                        // parent group is a sequence too. For example, an inner group of three
                        // elements inside such a parent yields those three particles directly.
                        if ((parentParticle is XSCModelGroup) && (((XSCModelGroup) parentParticle).getCompositor() == XSCModelGroup.COMPOSITOR_SEQUENCE))
                        {
                            ArrayList tempVec = new ArrayList(10);
                            for (int counter = 0; counter < size; ++counter)
                            {
                                XSCParticle[] resultParticle = ignoredPointlessness((XSCParticle) particlesVec[counter]);
                                if (resultParticle != null)
                                {
                                    for (int idx = 0; idx < resultParticle.Length; ++idx)
                                    {
                                        tempVec.Add(resultParticle[idx]);
                                    }
                                }
                            }
                            XSCParticle[] middleTerm = new XSCParticle[tempVec.Count];
                            tempVec.CopyTo(middleTerm);
                            return middleTerm;
                        }
                        break;
                    }
                    case 2:
                    {
                        if (size == 1)
                        {
                            return ignoredPointlessness((XSCParticle) particlesVec[0]);
                        }
                        if ((parentParticle is XSCModelGroup) && (((XSCModelGroup) parentParticle).getCompositor() == XSCModelGroup.COMPOSITOR_CHOICE))
                        {
                            ArrayList tempVec = new ArrayList(10);
                            for (int counter = 0; counter < size; ++counter)
                            {
                                XSCParticle[] resultParticle = ignoredPointlessness((XSCParticle) particlesVec[counter]);
                                if (resultParticle != null)
                                {
                                    for (int idx = 0; idx < resultParticle.Length; ++idx)
                                    {
                                        tempVec.Add(resultParticle[idx]);
                                    }
                                }
                            }
                            XSCParticle[] middleTerm = new XSCParticle[tempVec.Count];
                            tempVec.CopyTo(middleTerm);
                            return middleTerm;
                        }
                        break;
                    }
                }
            }
            // Otherwise each child is simplified, and the flattened results are written back into
            // the group as its particles. The particle is then returned with the rewritten group,
            // and array form is restored if the group used it. If every child disappears, null is
            // returned and the group is left unchanged.
            ArrayList vec = new ArrayList(10);
            for (int counter = 0; counter < size; ++counter)
            {
                XSCParticle[] resultParticle = ignoredPointlessness((XSCParticle) particlesVec[counter]);
                if (resultParticle != null)
                {
                    for (int idx = 0; idx < resultParticle.Length; ++idx)
                    {
                        vec.Add(resultParticle[idx]);
                    }
                }
            }
            if (vec.Count == 0)
            {
                return null;
            }
            XSCParticle[] resultTerm = new XSCParticle[vec.Count];
            vec.CopyTo(resultTerm);
            ((XSCModelGroup) term).setParticles(resultTerm);
            if (isUseArray)
            {
                ((XSCModelGroup) term).changeToArrayMySelf();
            }
            return new XSCParticle[]{particle};
        }

        /////////////////////////////////////////////////////////////////////////
        //Merge Schema Components
        /////////////////////////////////////////////////////////////////////////
        protected ArrayList resolveImportedSchemas(XSCSchema schema)
        {
            // Extends schema's imported list by one level. For a schema other than m_schema, its
            // includes and redefines are flattened first. Each imported schema that is not in
            // schema's imported-recursive list has its own imports appended to the list being
            // iterated, skipping ones already present. The loop bound is fixed beforehand, so
            // entries appended during this call are not visited in it. The same list object is
            // returned.
            if (!m_schema.Equals(schema))
            {
                resolveIncludedSchemas(schema);
                resolveRedefinedSchemas(schema);
            }
            ArrayList imports = schema.getImportedSchemas();
            int numImports = imports == null ? 0 : imports.Count;
            for (int i = 0; i < numImports; ++i)
            {
                XSCSchema importedSchema = (XSCSchema) imports[i];
                ArrayList importedRecursive = schema.getImportedRecursive();//for avoid infinite loop
                if (importedRecursive.Contains(importedSchema))
                {
                    continue;
                }

                ArrayList impRec = importedSchema.getImportedSchemas();
                int numRec = impRec == null ? 0 : impRec.Count;
                for (int k = 0; k < numRec; ++k)
                {
                    XSCSchema impRecSchema = (XSCSchema) impRec[k];
                    if (!imports.Contains(impRecSchema))//for avoid infinite loop
                    {
                        imports.Add(impRecSchema);
                    }
                }
            }
            return imports;
        }

        /// <summary>
        /// Flattens schema's includes transitively and lifts what the included schemas import and
        /// redefine into schema. An included schema whose included-recursive list is empty is
        /// flattened by a recursive call. For one whose list has entries, its own includes are
        /// expanded one more level: members of that list contribute their direct includes, and the
        /// others are flattened recursively. Self-references are skipped, and each add first checks
        /// that the target list does not already hold the schema.
        /// </summary>
        private ArrayList resolveIncludedSchemas(XSCSchema schema)
        {
            ArrayList includes = schema.getIncludedSchemas();
            ArrayList imports = schema.getImportedSchemas();
            ArrayList redefed = schema.getRedefinedSchemas();
            int numIncludes = includes == null ? 0 : includes.Count;
            for (int i = 0; i < numIncludes; ++i)
            {
                ArrayList incRec = null;
                XSCSchema includedSchema = (XSCSchema) includes[i];
                ArrayList includedRecursive = includedSchema.getIncludedRecursive();
                // A schema that lists itself as included is skipped.
                if (schema.Equals(includedSchema))
                {
                    continue;
                }
                if (includedRecursive.Count == 0)
                {
                    incRec = resolveIncludedSchemas(includedSchema);
                }
                else
                {
                    incRec = includedSchema.getIncludedSchemas();
                    int numRec = incRec == null ? 0 : incRec.Count;
                    for (int j = 0; j < numRec; ++j)
                    {
                        XSCSchema recSchema = (XSCSchema) incRec[j];
                        if (includedSchema.Equals(recSchema))
                        {
                            continue;
                        }
                        if (includedRecursive.Contains(recSchema))
                        {
                            ArrayList recSA = recSchema.getIncludedSchemas();
                            int numRecSA = recSA == null ? 0 : recSA.Count;
                            for (int p = 0; p < numRecSA; ++p)
                            {
                                XSCSchema rec2Schema = (XSCSchema) recSA[p];
                                if (!incRec.Contains(rec2Schema))//for avoid infinite loop
                                {
                                    incRec.Add(rec2Schema);
                                }
                            }
                        }
                        else
                        {
                            ArrayList recSA = resolveIncludedSchemas(recSchema);
                            int numRecSA = recSA == null ? 0 : recSA.Count;
                            for (int p = 0; p < numRecSA; ++p)
                            {
                                XSCSchema recSAchema = (XSCSchema) recSA[p];
                                if (recSchema.Equals(recSAchema))
                                {
                                    continue;
                                }
                                if (!incRec.Contains(recSAchema))//for avoid infinite loop
                                {
                                    incRec.Add(recSAchema);
                                }
                            }
                        }
                    }
                }
                // New includes are added through addIncludedSchema. numIncludes was fixed before
                // the loop, so entries added to the list during this call are not visited in it.
                int numIncRec = incRec == null ? 0 : incRec.Count;
                for (int k = 0; k < numIncRec; ++k)
                {
                    XSCSchema incRecSchema = (XSCSchema) incRec[k];
                    if ((!includedSchema.Equals(incRecSchema)) && !includes.Contains(incRecSchema))//for avoid infinite loop
                    {
                        schema.addIncludedSchema(incRecSchema);
                    }
                }

                // Imports and redefines of the included schema are added to schema when not
                // already listed; a null list on schema lets every entry through.
                ArrayList impRec = includedSchema.getImportedSchemas();
                int numImpRec = impRec == null ? 0 : impRec.Count;
                for (int k = 0; k < numImpRec; ++k)
                {
                    XSCSchema impRecSchema = (XSCSchema) impRec[k];
                    if (imports == null || !imports.Contains(impRecSchema))//for avoid infinite loop
                    {
                        schema.addImportedSchema(impRecSchema);
                    }
                }
                ArrayList redRec = includedSchema.getRedefinedSchemas();
                int numRedRec = redRec == null ? 0 : redRec.Count;
                for (int k = 0; k < numRedRec; ++k)
                {
                    XSCSchema redRecSchema = (XSCSchema) redRec[k];
                    if (redefed == null || !redefed.Contains(redRecSchema))//for avoid infinite loop
                    {
                        schema.addRedefinedSchema(redRecSchema);
                    }
                }
            }
            return includes;
        }

        /// <summary>
        /// Mirrors resolveIncludedSchemas for redefined schemas. It flattens them transitively
        /// through the redefined-recursive lists and lifts their imports and includes into schema,
        /// with the same self and containment checks.
        /// </summary>
        private ArrayList resolveRedefinedSchemas(XSCSchema schema)
        {
            ArrayList redefed = schema.getRedefinedSchemas();
            ArrayList imports = schema.getImportedSchemas();
            ArrayList includes = schema.getIncludedSchemas();
            int numRedefed = redefed == null ? 0 : redefed.Count;
            for (int i = 0; i < numRedefed; ++i)
            {
                ArrayList redefRec = null;
                XSCSchema redefedSchema = (XSCSchema) redefed[i];
                ArrayList redefedRecursiveVec = redefedSchema.getRedefinedRecursive();
                if (schema.Equals(redefedSchema))
                {
                    continue;
                }
                if (redefedRecursiveVec.Count == 0)
                {
                    redefRec = resolveRedefinedSchemas(redefedSchema);
                }
                else
                {
                    redefRec = redefedSchema.getRedefinedSchemas();
                    int numRec = redefRec == null ? 0 : redefRec.Count;
                    for (int j = 0; j < numRec; ++j)
                    {
                        XSCSchema recSchema = (XSCSchema) redefRec[j];
                        if (redefedSchema.Equals(recSchema))
                        {
                            continue;
                        }
                        if (redefedRecursiveVec.Contains(recSchema))
                        {
                            ArrayList recSA = recSchema.getRedefinedSchemas();
                            int numRecSA = recSA == null ? 0 : recSA.Count;
                            for (int p = 0; p < numRecSA; ++p)
                            {
                                XSCSchema rec2Schema = (XSCSchema) recSA[p];
                                if (!redefRec.Contains(rec2Schema))//for avoid infinite loop
                                {
                                    redefRec.Add(rec2Schema);
                                }
                            }
                        }
                        else
                        {
                            ArrayList recSA = resolveRedefinedSchemas(recSchema);
                            int numRecSA = recSA == null ? 0 : recSA.Count;
                            for (int p = 0; p < numRecSA; ++p)
                            {
                                XSCSchema recSAchema = (XSCSchema) recSA[p];
                                if (recSchema.Equals(recSAchema))
                                {
                                    continue;
                                }
                                if (!redefRec.Contains(recSAchema))//for avoid infinite loop
                                {
                                    redefRec.Add(recSAchema);
                                }
                            }
                        }
                    }
                }
                int numRedRec = redefRec == null ? 0 : redefRec.Count;
                for (int k = 0; k < numRedRec; ++k)
                {
                    XSCSchema redRecSchema = (XSCSchema) redefRec[k];
                    if (!redefedSchema.Equals(redRecSchema) && !redefed.Contains(redRecSchema))//for avoid infinite loop
                    {
                        schema.addRedefinedSchema(redRecSchema);
                    }
                }

                ArrayList impRec = redefedSchema.getImportedSchemas();
                int numImpRec = impRec == null ? 0 : impRec.Count;
                for (int k = 0; k < numImpRec; ++k)
                {
                    XSCSchema impRecSchema = (XSCSchema) impRec[k];
                    if (imports == null || !imports.Contains(impRecSchema))//for avoid infinite loop
                    {
                        schema.addImportedSchema(impRecSchema);
                    }
                }
                ArrayList incRec = redefedSchema.getIncludedSchemas();
                int numIncRec = incRec == null ? 0 : incRec.Count;
                for (int k = 0; k < numIncRec; ++k)
                {
                    XSCSchema incRecSchema = (XSCSchema) incRec[k];
                    if (includes == null || !includes.Contains(incRecSchema))//for avoid infinite loop
                    {
                        schema.addIncludedSchema(incRecSchema);
                    }
                }
            }
            return redefed;
        }
            
        /// <summary>
        /// Merges components bottom-up. mergesVec holds the schemas on the current recursion path:
        /// a schema is added on entry and removed on exit, and a schema already on the path is not
        /// recursed into again. For each imported schema, its includes and redefines are merged
        /// into it, and each of those is first merged itself, with a fresh path, when it is not on
        /// the current one. Then schema's own includes and redefines are merged into schema.
        /// </summary>
        private void mergeSchemaComponents(XSCSchema schema, ArrayList mergesVec)
        {
            mergesVec.Add(schema);

            ArrayList impSchemas = schema.getImportedSchemas();
            int numImpSchema = impSchemas == null ? 0 : impSchemas.Count;
            for (int i = 0; i < numImpSchema; ++i)
            {
                XSCSchema imp = (XSCSchema) impSchemas[i];
                // A schema that imports itself is skipped.
                if (!imp.Equals(schema))
                {
                    ArrayList incSchemas = imp.getIncludedSchemas();
                    int numIncSchema = incSchemas == null ? 0 : incSchemas.Count;
                    for (int j = 0; j < numIncSchema; ++j)
                    {
                        XSCSchema imp2 = (XSCSchema) incSchemas[j];
                        if (!mergesVec.Contains(imp2))
                        {
                            mergeSchemaComponents(imp2, new ArrayList(10));
                        }
                        // The two-schema overload returns at once when its target is in array
                        // form. So a schema must receive all its merges before changeToArray is
                        // called on it; later merges into it do nothing.
                        imp2.changeToArray();
                        mergeSchemaComponents(imp, imp2);
                    }
                    incSchemas = imp.getRedefinedSchemas();
                    numIncSchema = incSchemas == null ? 0 : incSchemas.Count;
                    for (int j = 0; j < numIncSchema; ++j)
                    {
                        XSCSchema imp2 = (XSCSchema) incSchemas[j];
                        if (!mergesVec.Contains(imp2))
                        {
                            mergeSchemaComponents(imp2, new ArrayList(10));
                        }
                        imp2.changeToArray();
                        mergeSchemaComponents(imp, imp2);
                    }
                    imp.changeToArray();
                }
            }
            ArrayList incSchemas2 = schema.getIncludedSchemas();
            numImpSchema = incSchemas2 == null ? 0 : incSchemas2.Count;
            for (int i = 0; i < numImpSchema; ++i)
            {
                XSCSchema imp = (XSCSchema) incSchemas2[i];
                if (!mergesVec.Contains(imp))
                {
                    mergeSchemaComponents(imp, mergesVec);
                    imp.changeToArray();
                }
                mergeSchemaComponents(schema, imp);
            }
            ArrayList redefdSchemas = schema.getRedefinedSchemas();
            numImpSchema = redefdSchemas == null ? 0 : redefdSchemas.Count;
            for (int i = 0; i < numImpSchema; ++i)
            {
                XSCSchema redefd = (XSCSchema) redefdSchemas[i];
                if (!mergesVec.Contains(redefd))
                {
                    mergeSchemaComponents(redefd, mergesVec);
                    redefd.changeToArray();
                }
                mergeSchemaComponents(schema, redefd);
            }
            // schema switches to array form only after everything has been merged into it, and
            // then it leaves the path.
            schema.changeToArray();
            mergesVec.RemoveAt(mergesVec.IndexOf(schema));
        }

        /// <summary>
        /// Copies merger's global components into target: named type definitions, attribute and
        /// element declarations, named attribute group and model group definitions, and notations.
        /// Anonymous types and groups are not copied. When an add throws, finding the same object
        /// already in target is not an error. Types and groups with build position 2 are skipped
        /// silently, and any other clash is reported with the exception's code and message. Nothing
        /// is copied into a target that is already in array form.
        /// </summary>
        private void mergeSchemaComponents(XSCSchema target, XSCSchema merger)
        {
            if (target.ChangeToArray)
            {
                return;
            }
            XSCDataTypeDefinition[] typeDef = merger.getTypeDefinitions();
            if (typeDef != null)
            {
                for (int j = 0; j < typeDef.Length; ++j)
                {
                    bool isCType = typeDef[j].isComplexTypeDefinition();
                    try
                    {
                        // Complex and simple types are cast separately for the name test, so an
                        // unnamed type of either kind is skipped without an add.
                        if (isCType && (((XSCComplexTypeDefinition) typeDef[j]).getName() != null) || (!isCType && (((XSCSimpleTypeDefinition) typeDef[j]).getName() != null)))
                        {
                            target.addTypeDefinition(typeDef[j]);
                        }
                    }
                    catch (XMLSchemaException e)
                    {
                        if ((isCType && (((XSCComplexTypeDefinition) typeDef[j]).getBuildPosition() == 2)) || (!isCType && (((XSCSimpleTypeDefinition) typeDef[j]).getBuildPosition() == 2)))
                        {
                            continue;
                        }
                        XSCDataTypeDefinition otherType = null;
                        if (!isCType)
                        {
                            otherType = target.getTypeDefinitionVector(((XSCSimpleTypeDefinition) typeDef[j]).getTargetNamespace(), ((XSCSimpleTypeDefinition) typeDef[j]).getName());
                        }
                        else
                        {
                            otherType = target.getTypeDefinitionVector(((XSCComplexTypeDefinition) typeDef[j]).getTargetNamespace(), ((XSCComplexTypeDefinition) typeDef[j]).getName());
                        }
                        // The incoming type is compared with the one registered under its name and
                        // namespace; nothing is reported when they are equal.
                        if (!typeDef[j].Equals(otherType))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
            XSCAttributeDeclaration[] attrDecls = merger.getAttributeDeclarations();
            if (attrDecls != null)
            {
                for (int j = 0; j < attrDecls.Length; ++j)
                {
                    try
                    {
                        target.addAttributeDeclaration(attrDecls[j]);
                    }
                    catch (XMLSchemaException e)
                    {
                        XSCAttributeDeclaration otherDecl = target.getAttributeDeclarationVector(attrDecls[j].getTargetNamespace(), attrDecls[j].getName());
                        if (!attrDecls[j].Equals(otherDecl))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
            XSCElementDeclaration[] elemDecls = merger.getElementDeclarations();
            if (elemDecls != null)
            {
                for (int j = 0; j < elemDecls.Length; ++j)
                {
                    try
                    {
                        target.addElementDeclaration(elemDecls[j]);
                    }
                    catch (XMLSchemaException e)
                    {
                        XSCElementDeclaration otherDecl = target.getElementDeclarationVector(elemDecls[j].getTargetNamespace(), elemDecls[j].getName());
                        if (!elemDecls[j].Equals(otherDecl))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
            XSCAttributeGroupDefinition[] attrGrouopDef = merger.getAttributeGroupDefinitions();
            if (attrGrouopDef != null)
            {
                for (int j = 0; j < attrGrouopDef.Length; ++j)
                {
                    try
                    {
                        if (attrGrouopDef[j].getName() != null)
                        {
                            target.addAttributeGroupDefinition(attrGrouopDef[j]);
                        }
                    }
                    catch (XMLSchemaException e)
                    {
                        if (attrGrouopDef[j].getBuildPosition() == 2)
                        {
                            continue;
                        }
                        XSCAttributeGroupDefinition otherGroupDef = target.getAttributeGroupDefinitionVector(attrGrouopDef[j].getTargetNamespace(), attrGrouopDef[j].getName());
                        if (!attrGrouopDef[j].Equals(otherGroupDef))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
            XSCModelGroupDefinition[] modelGroupDef = merger.getModelGroupDefinitions();
            if (modelGroupDef != null)
            {
                for (int j = 0; j < modelGroupDef.Length; ++j)
                {
                    try
                    {
                        if (modelGroupDef[j].getName() != null)
                        {
                            target.addModelGroupDefinition(modelGroupDef[j]);
                        }
                    }
                    catch (XMLSchemaException e)
                    {
                        if (modelGroupDef[j].getBuildPosition() == 2)
                        {
                            continue;
                        }
                        XSCModelGroupDefinition otherModelGroup = target.getModelGroupDefinitionVector(modelGroupDef[j].getTargetNamespace(), modelGroupDef[j].getName());
                        if (!modelGroupDef[j].Equals(otherModelGroup))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
            XSCNotationDeclaration[] notations = merger.getNotationDeclarations();
            if (notations != null)
            {
                for (int j = 0; j < notations.Length; ++j)
                {
                    try
                    {
                        target.addNotationDeclaration(notations[j]);
                    }
                    catch (XMLSchemaException e)
                    {
                        XSCNotationDeclaration otherDecl = target.getNotationDeclarationVector(notations[j].getTargetNamespace(), notations[j].getName());
                        if (!notations[j].Equals(otherDecl))
                        {
                            m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                        }
                    }
                }
            }
        }
    }
}
