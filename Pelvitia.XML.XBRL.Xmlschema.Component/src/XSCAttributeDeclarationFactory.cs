/*
 * Builds schema attribute declarations and attribute uses from an attribute element in an XML
 * Schema being parsed, then handles that element's children as a content handler. createGlobal
 * handles top-level declarations, scoped to the schema root. createLocal handles local ones,
 * scoped to the enclosing complex type. Both sort the start tag's attributes into fields, push
 * this factory onto the reader, and call create to check the name and resolve the type. Child
 * annotation and simpleType elements then arrive through startElement, and poped, run when the
 * factory leaves the handler stack, checks any default or fixed value against the final type. The
 * per-element fields carry state between these calls, and reset clears them before the factory is
 * reused.
 */
using System;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// Handles one attribute element at a time. Every parsed value lives in a field, so reset must
    /// run before the next createGlobal or createLocal call on the same instance.
    /// </summary>
    public class XSCAttributeDeclarationFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
    {
        public XSCAttributeDeclarationFactory()
        {
            InitBlock();
        }
        private void InitBlock()
        {
            // Starts with no value constraint; reset restores the same value.
            m_constraintType = XSCAttributeDeclaration.VC_NONE;
        }
        internal const string USE_ATTR = "use";
        internal const string XMLNS_ATTRVAL = "xmlns";
        internal const string PROHIBITED_ATTRVAL = "prohibited";
        internal const string OPTIONAL_ATTRVAL = "optional";
        internal const string REQUIRE_ATTRVAL = "required";
        /// <summary>
        /// Local codes for the use attribute; USE_NONE also stands for an absent value or one that
        /// was reported and rejected.
        /// </summary>
        private const int USE_ERROR = - 1;
        private const int USE_NONE = 0;
        private const int USE_OPTIONAL = 1;
        private const int USE_REQUIRE = 2;
        private const int USE_PROHIBITED = 3;
        /// <summary>
        /// Error code reported by createLocal when a local attribute has neither a usable name nor
        /// a ref.
        /// </summary>
        private const short NO_NAME_OR_REF_ATTR = 5906;
        private XMLSchemaParsingContext m_context = null;
        /// <summary>
        /// Built from the context locator when the element starts, and used for errors reported
        /// after the start tag has been read, including those in poped.
        /// </summary>
        private Locator m_locator;
        private XSCAttributeDeclaration m_attrDecl = null;
        private XSCAttributeUse m_attrUse = null;
        /// <summary>
        /// Set both by use="prohibited" and by any failure in create. While set, startElement
        /// swallows every schema child, and createLocal returns null.
        /// </summary>
        private bool m_prohibitedExist;
        /// <summary>
        /// Set only in createLocal's ref branch: a nested simpleType is then rejected, and an
        /// annotation is built but not attached.
        /// </summary>
        private bool m_refExist;
        /// <summary>
        /// True once a type attribute reached resolution or a simpleType child was accepted, so a
        /// second type source is rejected.
        /// </summary>
        private bool m_typeExist;
        private int m_constraintType;
        private string m_constraintString;
        /// <summary>
        /// True after any accepted child, so an annotation that is not the first child is rejected.
        /// </summary>
        private bool m_contentExist;
        private XSCSimpleTypeDefinitionFactory m_simpleTypeFactory = null;
        private XSCAnnotationFactory m_annotationFactory = null;
        /// <summary>
        /// Copy of the start tag's attributes, handed to the annotation factory; null when the tag
        /// had none.
        /// </summary>
        private Attributes m_attributes = null;
        private string m_default;
        private string m_fixed;
        private string m_form;
        private string m_id;
        private string m_name;
        private string m_ref;
        private string m_type;
        private string m_use;

        internal XMLSchemaComponent createGlobal(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            // Pushing this factory makes the reader send the element's children to startElement
            // until the factory is popped.
            m_context = context;
            m_locator = new Locator(context.m_locator);
            push(context.m_reader, this);

            int length = atts.getLength();
            string id = null;
            Attributes nonSchemaNsAttrs = null;
            for (int i = 0; i < length; i++)
            {
                string uri = atts.getURI(i);
                // Attributes with a null URI are skipped entirely.
                if (uri == null)
                    continue;
                // name space is "http://www.w3.org/2001/XMLSchema"
                if (uri.Equals(XMLConstants.SCHEMA_NS))
                    m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR, new String[] { atts.getQName(i), "attribute" }, m_context.m_locator);
                // no namespace
                else if (uri.Equals(""))
                {
                    string localName = atts.getLocalName(i);
                    if (localName.Equals("default"))
                    {
                        // Whichever of default and fixed comes first is kept; the second is
                        // reported and dropped, so parseValueConstraint never sees both.
                        if (m_fixed == null)
                            m_default = atts.getValue(i);
                        else
                            m_context.m_parser.OnError(XMLSchemaParser.EXCLUSIVE_ATTR, m_locator);
                    }
                    else if (localName.Equals("fixed"))
                    {
                        if (m_default == null)
                            m_fixed = atts.getValue(i);
                        else
                            m_context.m_parser.OnError(XMLSchemaParser.EXCLUSIVE_ATTR, m_locator);
                    }
                    else if (localName.Equals(XMLConstants.FORM_ATTR))
                        m_context.m_parser.OnError(XMLSchemaParser.EXTRA_ATTR, new String[] { "form" }, m_locator);
                    else if (localName.Equals(XMLConstants.ID_ATTR))
                        id = context.checkIdAttribute(atts.getValue(i), "attribute", context.namespaceNameList.idTypeInstance);
                    else if (localName.Equals(XMLConstants.NAME_ATTR))
                        m_name = atts.getValue(i);
                    else if (localName.Equals(XMLConstants.REF_ATTR))
                        m_context.m_parser.OnError(XMLSchemaParser.EXTRA_ATTR, new String[] { "ref" }, m_locator);
                    else if (localName.Equals(XMLConstants.TYPE_ATTR))
                        m_type = atts.getValue(i);
                    else if (localName.Equals(USE_ATTR))
                        m_context.m_parser.OnError(XMLSchemaParser.EXTRA_ATTR, new String[] { USE_ATTR }, m_locator);
                    else
                        m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR, new String[] { atts.getLocalName(i), "attribute" }, context.m_locator);
                }
                // non schema attribute
                else
                {
                    // Attributes in any other namespace are collected into a list created on first
                    // need and attached to the result.
                    if (nonSchemaNsAttrs == null)
                        nonSchemaNsAttrs = new Attributes();
                    nonSchemaNsAttrs.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
                }
            }

            // On failure, create has already set m_prohibitedExist, so this element's children are
            // swallowed. It has also reported any empty, reserved or malformed name. NO_ATTR is
            // added here only when the name attribute is absent altogether.
            if (create(context, atts, parent) == null)
            {
                if (atts.getValue("", XMLConstants.NAME_ATTR) == null)
                    context.m_parser.OnError(XMLSchemaParser.NO_ATTR, m_locator);
                return null;
            }

            // The copy feeds the annotation factory when an annotation child arrives.
            if (atts.getLength() > 0)
                m_attributes = new Attributes(atts);

            // The default or fixed value is stored with the current namespace prefix map; poped
            // validates it against the type later.
            if (parseValueConstraint())
                m_attrDecl.setValueConstraint(m_constraintType, XSQName.valueOf(m_constraintString, context.NamespacePrefixMap));

            // Declarations in the schema instance namespace are reported and left with no target
            // namespace.
            if (context.m_targetNamespace != null && context.m_targetNamespace.Equals(XMLConstants.SCHEMA_INSTANCE_NS))
            {
                context.m_parser.OnError(XMLSchemaParser.SCHEMA_INSTANCE_ATTR_NS, m_locator);
                m_attrDecl.setTargetNamespace(null);
            }
            else
                m_attrDecl.setTargetNamespace(context.m_targetNamespace);
            m_attrDecl.setScope(context.m_root);
            if (id != null)
                m_attrDecl.setId(id);
            if (nonSchemaNsAttrs != null)
                m_attrDecl.setNonSchemaNsAttributes(nonSchemaNsAttrs);
            return m_attrDecl;
        }

        /// <summary>
        /// Builds the attribute use for an attribute element nested inside another component. With
        /// ref it records the referenced name for later resolution; with name it builds a local
        /// declaration through create. It returns null when the use is prohibited or no declaration
        /// could be built, and in those cases the caller gets nothing to add.
        /// </summary>
        internal XSCAttributeUse createLocal(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_context = context;
            m_locator = new Locator(context.m_locator);
            push(context.m_reader, this);

            int length = atts.getLength();
            string id = null;
            Attributes nonSchemaNsAttrs = null;
            for (int i = 0; i < length; i++)
            {
                string uri = atts.getURI(i);
                if (uri == null)
                    continue;
                // schema attribute
                if (uri.Equals(XMLConstants.SCHEMA_NS))
                    m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR, new String[] { atts.getQName(i), "attribute" }, m_context.m_locator);
                else if (uri.Equals(""))
                {
                    string localName = atts.getLocalName(i);
                    if (localName.Equals("default"))
                    {
                        if (m_fixed == null)
                            m_default = atts.getValue(i);
                        else
                            m_context.m_parser.OnError(XMLSchemaParser.EXCLUSIVE_ATTR, m_locator);
                    }
                    else if (localName.Equals("fixed"))
                    {
                        if (m_default == null)
                            m_fixed = atts.getValue(i);
                        else
                            m_context.m_parser.OnError(XMLSchemaParser.EXCLUSIVE_ATTR, m_locator);
                    }
                    else if (localName.Equals(XMLConstants.FORM_ATTR))
                        m_form = atts.getValue(i);
                    else if (localName.Equals(XMLConstants.ID_ATTR))
                        id = context.checkIdAttribute(atts.getValue(i), "attribute", context.namespaceNameList.idTypeInstance);
                    else if (localName.Equals(XMLConstants.NAME_ATTR))
                    {
                        // name and ref are exclusive: whichever comes first is kept, and the other
                        // is reported.
                        if (m_ref == null)
                            m_name = atts.getValue(i);
                        else
                            context.m_parser.OnError(XMLSchemaParser.INCONSISTENT_ATTR_SET, m_locator);
                    }
                    else if (localName.Equals(XMLConstants.REF_ATTR))
                    {
                        if (m_name == null)
                            m_ref = atts.getValue(i);
                        else
                            context.m_parser.OnError(XMLSchemaParser.INCONSISTENT_ATTR_SET, m_locator);
                    }
                    else if (localName.Equals(XMLConstants.TYPE_ATTR))
                        m_type = atts.getValue(i);
                    else if (localName.Equals(USE_ATTR))
                        m_use = atts.getValue(i);
                    else
                        m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR, new String[] { atts.getLocalName(i), "attribute" }, context.m_locator);
                }
                // non schema attribute
                else
                {
                    if (nonSchemaNsAttrs == null)
                        nonSchemaNsAttrs = new Attributes();
                    nonSchemaNsAttrs.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
                }
            }
            // Example: use=" required " trims to required. With no default, this gives USE_REQUIRE
            // and a required use. With a default, it is reported and treated as if use were
            // absent. Any unknown value is reported and also leaves the use optional.
            int use = USE_NONE;
            bool required = false;
            if (m_use == null)
            {
                required = false;
            }
            else
            {
                m_use = m_use.Trim();

                if (m_use.Equals(OPTIONAL_ATTRVAL))
                {
                    use = USE_OPTIONAL;
                    required = false;
                }
                else if (m_use.Equals(REQUIRE_ATTRVAL))
                {
                    if (m_default == null)
                    {
                        use = USE_REQUIRE;
                        required = true; // required in a schema instance document
                    }
                    else
                    {
                        m_context.m_parser.OnError(XMLSchemaParser.TYPE_3_3_6, m_locator);
                        use = USE_NONE;
                        required = false;
                    }
                }
                else if (m_use.Equals(PROHIBITED_ATTRVAL))
                {
                    // A prohibited use marks the whole element to be dropped: children are
                    // swallowed, and every return path below gives null.
                    if (m_default == null)
                    {
                        use = USE_PROHIBITED;
                        m_prohibitedExist = true;
                    }
                    else
                    {
                        m_context.m_parser.OnError(XMLSchemaParser.TYPE_3_3_6, m_locator);
                        use = USE_NONE;
                    }
                    required = false;
                }
                else // illegal value
                {
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_USE_ATTR, m_locator);
                    use = USE_NONE;
                    required = false;
                }
            }
            // The use is created before its declaration is known; each branch below either
            // attaches one or returns null.
            m_attrUse = new XSCAttributeUse(null, required, context.namespaceNameList);

            if (nonSchemaNsAttrs != null)
                m_attrUse.setNonSchemaNsAttributes(nonSchemaNsAttrs);

            if (m_ref != null)
            {
                m_refExist = true;
                // An empty ref is reported, and an unknown-declaration placeholder with an unknown
                // simple type is attached, so the use still carries a declaration.
                if (m_ref.Length == 0)
                {
                    context.m_parser.OnError(XMLSchemaParser.NO_ATTR_VALUE, new String[] { "attribute", "ref" }, m_locator);
                    XSCAttributeDeclaration unknownDecl = new XSCUnknownAttributeDeclaration(context.m_root, parent);
                    unknownDecl.setName(XMLConstants.UNKNOWNATTRIBUTEDECLARATION);
                    unknownDecl.setTargetNamespace(null);
                    unknownDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    m_attrUse.setAttributeDeclaration(unknownDecl);
                    if (m_prohibitedExist)
                    {
                        m_attrUse = null;
                        return null;
                    }
                    return m_attrUse;
                }

                // form and type are not allowed together with ref; they are reported, and the
                // reference is still processed.
                if (m_form != null || m_type != null)
                    context.m_parser.OnError(XMLSchemaParser.INCONSISTENT_ATTR_SET, m_locator);

                // With ref, the default or fixed value is stored on the use itself, since there is
                // no local declaration to hold it.
                if (parseValueConstraint())
                    m_attrUse.setValueConstraint(m_constraintType, XSQName.valueOf(m_constraintString, context.NamespacePrefixMap));

                try
                {
                    // The ref value is checked as a QName and replaced by the validated qualified
                    // name. A failure yields the same unknown placeholder as an empty ref.
                    m_ref = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(m_ref, context.NamespacePrefixMap).QualifiedName;
                }
                catch (XMLSchemaException excep1)
                {
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_VALUE, new String[] { "attribute", "ref", m_ref }, m_locator);
                    context.m_parser.OnError(excep1.ErrorCode, excep1.Message, m_locator);
                    XSCAttributeDeclaration unknownDecl = new XSCUnknownAttributeDeclaration(context.m_root, parent);
                    unknownDecl.setName(XMLConstants.UNKNOWNATTRIBUTEDECLARATION);
                    unknownDecl.setTargetNamespace(null);
                    unknownDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    m_attrUse.setAttributeDeclaration(unknownDecl);
                    if (m_prohibitedExist)
                    {
                        m_attrUse = null;
                        return null;
                    }
                    return m_attrUse;
                }

                String[] v = null;
                XMLSchemaException excep2 = null;
                try
                {
                    // resolveQName returns the namespace in element 0 and the local name in
                    // element 1, or throws. Both a null result and an exception are handled below.
                    v = context.resolveQName(m_ref);
                }
                catch (XMLSchemaException excep3)
                {
                    excep2 = excep3;
                }
                if (v == null)
                {
                    if (excep2 != null)
                        context.m_parser.OnError(excep2.ErrorCode, m_locator);
                    else
                        context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_VALUE, new String[] { "attribute", "ref", m_ref }, m_locator);

                    XSCAttributeDeclaration unknownDecl = new XSCUnknownAttributeDeclaration(context.m_root, parent);
                    // The placeholder takes the local part of the ref, split by separateQName, as
                    // its name.
                    v = context.separateQName(m_ref);
                    unknownDecl.setName(v[1]);
                    unknownDecl.setTargetNamespace(null);
                    unknownDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    m_attrUse.setAttributeDeclaration(unknownDecl);
                    if (m_prohibitedExist)
                    {
                        m_attrUse = null;
                        return null;
                    }
                    return m_attrUse;
                }

                // Only the referenced name is recorded on the use here. The unsolved entry, which
                // also gets the parent and the enclosing complex type, links the declaration
                // later.
                m_attrUse.setName(v[1]);
                m_attrUse.setTargetNamespace(v[0]);
                if (m_prohibitedExist)
                {
                    m_attrUse = null;
                    return null;
                }
                context.addUnsolved(new UnsolvedAttrDeclRef(parent, m_attrUse, v, context.m_complex, m_locator, m_context.namespaceNameList));
                return m_attrUse;
            }

            if (atts.getLength() > 0)
                m_attributes = new Attributes(atts);
            // The local declaration's parent is the attribute use, not the enclosing component.
            if (create(context, atts, m_attrUse) == null)
            {
                // create reports its own errors for bad names; only the case with neither name nor
                // ref is reported here.
                if (m_name == null)
                    context.m_parser.OnError(NO_NAME_OR_REF_ATTR, m_locator);
                return null;
            }
            m_attrUse.setAttributeDeclaration(m_attrDecl);

            if (atts.getLength() > 0)
                m_attributes = new Attributes(atts);

            // Example: form="qualified" gives the schema's target namespace; form="unqualified"
            // gives none; any other value is reported and also gives none. Without form,
            // attributeFormDefault decides.
            String targetNamespace = null;
            if (m_form != null)
            {
                m_form = m_form.Trim();
                if (m_form.Equals(XMLConstants.QUALIFIED_ENUM))
                    targetNamespace = context.m_targetNamespace;
                else if (!m_form.Equals(XMLConstants.UNQUALIFIED_ENUM))
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_FORM_VALUE, m_locator);
            }
            else if (context.m_attributeFormDefault == XSCSchemaFactory.FORM_QUALIFIED)
                targetNamespace = context.m_targetNamespace;
            else
                targetNamespace = null;

            if (targetNamespace != null && targetNamespace.Equals(XMLConstants.SCHEMA_INSTANCE_NS))
            {
                context.m_parser.OnError(XMLSchemaParser.SCHEMA_INSTANCE_ATTR_NS, m_locator);
                targetNamespace = null;
            }
            m_attrDecl.setTargetNamespace(targetNamespace);

            // A local declaration is scoped to the complex type being parsed, or to nothing
            // outside one.
            if (context.m_complex != null)
                m_attrDecl.setScope(context.m_complex);
            else
                m_attrDecl.setScope(null);

            if (m_default != null && use != USE_OPTIONAL && use != USE_NONE)
            {
                m_context.m_parser.OnError(XMLSchemaParser.TYPE_3_3_6, m_locator);
                use = USE_NONE;
            }
            if (use == USE_ERROR)
            {
                context.m_parser.OnError(XMLSchemaParser.ILLEGAL_USE_ATTR, m_locator);
                use = USE_NONE;
            }

            // For a local declaration, the default or fixed value goes on the use, which is where
            // poped looks for it.
            if (parseValueConstraint())
                m_attrUse.setValueConstraint(m_constraintType, XSQName.valueOf(m_constraintString, context.NamespacePrefixMap));

            // A prohibited local declaration is built and checked but then discarded. Clearing
            // m_attrDecl also makes poped skip validation.
            if (m_prohibitedExist)
            {
                m_attrDecl = null;
                m_attrUse = null;
                return null;
            }

            if (id != null)
                m_attrDecl.setId(id);

            return m_attrUse;
        }

        /// <summary>
        /// Builds the declaration from m_name and m_type, which the attribute loop in createGlobal
        /// or createLocal must fill first. Any name problem sets m_prohibitedExist and returns
        /// null. Type problems are reported but still return the declaration, with an unknown
        /// simple type in place.
        /// </summary>
        public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_attrDecl = new XSCAttributeDeclaration(context.m_root, parent, context.namespaceNameList);

            // A missing name is not reported here; each caller reports it in its own way.
            if (m_name == null)
            {
                m_prohibitedExist = true;
                m_attrDecl = null;
                return null;
            }

            if (m_name.Length == 0)
            {
                context.m_parser.OnError(XMLSchemaParser.NO_ATTR_VALUE, new String[] { "attribute", "name" }, m_locator);
                m_prohibitedExist = true;
                m_attrDecl = null;
                return null;
            }
            // The name xmlns is reserved for namespace declarations and is rejected.
            if (m_name.Equals(XMLNS_ATTRVAL))
            {
                context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_NAME, m_locator);
                m_prohibitedExist = true;
                m_attrDecl = null;
                return null;
            }
            try
            {
                // The name must be an NCName; the validated form replaces the raw value.
                m_name = context.validateNCNameXMLRepresentation(m_name);
            }
            catch (XMLSchemaException excep1)
            {
                context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_VALUE, new String[] { "attribute", "name", m_name }, m_locator);
                context.m_parser.OnError(excep1.ErrorCode, excep1.Message, m_locator);
                m_prohibitedExist = true;
                m_attrDecl = null;
                return null;
            }
            m_attrDecl.setName(m_name);

            if (m_type != null)
            {
                // An empty or malformed type is reported, and the declaration gets an unknown
                // simple type. These returns leave m_typeExist false.
                if (m_type.Length == 0)
                {
                    context.m_parser.OnError(XMLSchemaParser.NO_ATTR_VALUE, new String[] { "attribute", "type" }, m_locator);
                    m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    return m_attrDecl;
                }

                try
                {
                    m_type = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(m_type, context.NamespacePrefixMap).QualifiedName;
                }
                catch (XMLSchemaException excep1)
                {
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_VALUE, new String[] { "attribute", "type", m_type }, m_locator);
                    context.m_parser.OnError(excep1.ErrorCode, excep1.Message, m_locator);
                    m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    return m_attrDecl;
                }
            }

            if (m_type == null)
            {
                // Without a type attribute, anySimpleType is assigned for now; a nested simpleType
                // child may replace it.
                m_attrDecl.setTypeDefinition(context.namespaceNameList.anySimpleTypeInstance);
                return m_attrDecl;
            }

            string[] v = null;
            XMLSchemaException excep2 = null;
            try
            {
                v = context.resolveQName(m_type);
            }
            catch (XMLSchemaException excep3)
            {
                excep2 = excep3;
            }

            // From here on, the type attribute counts as given, so startElement rejects a nested
            // simpleType.
            m_typeExist = true;
            if (v == null)
            {
                if (excep2 != null)
                    context.m_parser.OnError(excep2.ErrorCode, m_locator);
                else
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_VALUE, new String[] { "attribute", "type", m_type }, m_locator);
                m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                return m_attrDecl;
            }

            // Types in the schema namespace are built-in and looked up at once. anyType is not a
            // simple type, so it is rejected for an attribute.
            if (v[0] != null && v[0].Equals(XMLConstants.SCHEMA_NS))
            {
                if (v[1].Equals(XMLConstants.ANYTYPE))
                {
                    context.m_parser.OnError(XMLSchemaParser.ILLEGAL_ATTR_TYPE, m_locator);
                    m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                }
                else
                {
                    XSCDataTypeDefinition declVec = context.m_root.getTypeDefinitionVector(v[0], v[1]);
                    if (declVec != null)
                        m_attrDecl.setTypeDefinition((XSCSimpleTypeDefinition)declVec);
                    else
                    {
                        context.m_parser.OnError(XMLSchemaParser.DATATYPE_NOT_FOUND, new String[] { v[1] }, m_locator);
                        m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
                    }
                }
            }
            else if (context.m_parser.getParseStatus() == XMLSchemaParser.PARSE_SCHEMA)
                context.addUnsolved(new UnsolvedAttrDeclTypeDef(m_attrDecl, v, m_locator));
            else
            {
                XSCDataTypeDefinition declVec = context.m_root.getTypeDefinitionVector(v[0], v[1]);
                if (declVec != null && declVec.isSimpleTypeDefinition())
                    m_attrDecl.setTypeDefinition((XSCSimpleTypeDefinition)declVec);
                else
                    context.addUnsolved(new UnsolvedAttrDeclTypeDef(m_attrDecl, v, m_locator));
            }

            return m_attrDecl;
        }

        /// <summary>
        /// Receives each child start tag of the attribute element. Children outside the schema
        /// namespace return without action. The accepted order is an optional annotation followed
        /// by an optional simpleType, and a rejected child has its subtree swallowed by the null
        /// handler.
        /// </summary>
        public override void startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
        {
            if (!namespaceURI.Equals(XMLConstants.SCHEMA_NS))
                return;

            // Once the element is dropped, each schema child is swallowed without further checks.
            if (m_prohibitedExist)
            {
                setNullContentHandler();
                return;
            }


            if (localName.Equals(XMLConstants.SIMPLETYPE_ELT))
            {
                // A nested simpleType conflicts with ref and with a type attribute that was
                // already resolved.
                if (m_refExist)
                {
                    m_context.m_parser.OnError(XMLSchemaParser.INCONSISTENT_ATTR_SET, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }
                if (m_typeExist)
                {
                    m_context.m_parser.OnError(XMLSchemaParser.SIMPLETYPE_ATTRVAL_DUPLICATED, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }

                // Setting both flags makes a later annotation or a second simpleType be rejected.
                m_contentExist = true;
                m_typeExist = true;

                // Child factories are created once and then reset for each reuse.
                if (m_simpleTypeFactory == null)
                    m_simpleTypeFactory = new XSCSimpleTypeDefinitionFactory();
                else
                    m_simpleTypeFactory.reset();
                m_simpleTypeFactory.create(m_context, atts, m_attrDecl);
            }
            else if (localName.Equals(XMLConstants.ANNOTATION_ELT))
            {
                // An annotation must come before any other content and may appear only once.
                if (m_contentExist)
                {
                    m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_CONTENT, new String[] { "attribute" }, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }

                m_contentExist = true;
                if (m_annotationFactory == null)
                    m_annotationFactory = new XSCAnnotationFactory();
                else
                    m_annotationFactory.reset();

                // The annotation is attached only for a name-based declaration. With ref, it is
                // still parsed, but its result is not kept.
                if (!m_refExist)
                {
                    if (m_attributes == null)
                        m_attrDecl.setAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_attrDecl, null));
                    else
                        m_attrDecl.setAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_attrDecl, m_attributes));
                }
                else
                {
                    if (m_attributes == null)
                        m_annotationFactory.create(m_context, atts, m_attrDecl, null);
                    else
                        m_annotationFactory.create(m_context, atts, m_attrDecl, m_attributes);
                }
            }
            else
            {
                m_context.m_parser.OnError(XMLSchemaParser.IGNORE_ELT, new String[] { localName, "attribute" }, m_context.m_locator);
                setNullContentHandler();
            }
        }

        /// <summary>
        /// Runs when this factory leaves the handler stack, after all children, so the type from
        /// the type attribute or a nested simpleType is final here. It checks the default or fixed
        /// value against that type. The value sits on the use for local declarations and on the
        /// declaration for global ones.
        /// </summary>
        public override void poped()
        {
            // Nothing is checked for a dropped declaration or one with no type attached yet.
            if (m_attrDecl == null)
                return;

            XSCDataTypeDefinition definition = m_attrDecl.getTypeDefinition();
            if (definition == null)
                return;

            // A complex type is reported and replaced by a fresh anySimpleType carrying the same
            // name and namespace. Any value constraint is removed from both the declaration and
            // the use.
            if (definition.isComplexTypeDefinition())
            {
                m_context.m_parser.OnError(XMLSchemaParser.COMPLEXTYPE_IN_ATTR, m_locator);
                XSCAnySimpleType anySimpleType = new XSCAnySimpleType(m_context.namespaceNameList);
                anySimpleType.setName(((XSCAnySimpleType)definition).getName());
                anySimpleType.setTargetNamespace(((XSCAnySimpleType)definition).getTargetNamespace());
                m_attrDecl.setTypeDefinition(anySimpleType);
                if (m_attrDecl.getValueConstraintString() != null)
                    m_attrDecl.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                // m_attrUse is set for local declarations only.
                if (m_attrUse != null && m_attrUse.getValueConstraintString() != null)
                    m_attrUse.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                return;
            }

            if (m_attrUse != null)
            {
                string constraint = m_attrUse.getValueConstraintString();
                if (constraint != null)
                {
                    // A NOTATION-typed attribute may not carry a default or fixed value here, so
                    // the value is reported and removed.
                    if (((XSCSimpleTypeDefinition)definition).getBuiltInType() == XSCSimpleTypeDefinition.XP_NOTATION)
                    {
                        m_context.m_parser.OnError(XMLSchemaParser.NOTATION_AS_ATTR_TYPE, m_locator);
                        m_attrUse.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                        return;
                    }
                    try
                    {
                        // The raw constraint string is replaced by the form returned by the type's
                        // validation.
                        m_attrUse.setValueConstraintString(((XSCSimpleTypeDefinition)definition).validateSimpleTypeXMLRepresentation(constraint, m_context.NamespacePrefixMap));
                    }
                    catch (XMLSchemaException excep1)
                    {
                        // An invalid value is reported with its exception and removed, leaving the
                        // use with no constraint.
                        m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_FIXED_OR_DEFAULT, new String[] { constraint, m_attrDecl.getName() }, m_locator, excep1);
                        m_attrUse.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                        return;
                    }
                }
            }
            else
            {
                // Global declarations keep the value on the declaration itself.
                string constraint = m_attrDecl.getValueConstraintString();
                if (constraint != null)
                {
                    if (((XSCSimpleTypeDefinition)definition).getBuiltInType() == XSCSimpleTypeDefinition.XP_NOTATION)
                    {
                        m_context.m_parser.OnError(XMLSchemaParser.NOTATION_AS_ATTR_TYPE, m_locator);
                        m_attrDecl.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                        return;
                    }
                    try
                    {
                        m_attrDecl.setValueConstraintString(((XSCSimpleTypeDefinition)definition).validateSimpleTypeXMLRepresentation(constraint, m_context.NamespacePrefixMap));
                    }
                    catch (XMLSchemaException excep1)
                    {
                        m_context.m_parser.OnError(XMLSchemaParser.ILLEGAL_FIXED_OR_DEFAULT, new String[] { constraint, m_attrDecl.getName() }, m_locator, excep1);
                        m_attrDecl.setValueConstraint(XSCAttributeDeclaration.VC_NONE, null);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all per-element state for the next attribute element. m_context and m_locator are
        /// replaced by the next create call, and the child factories are kept for reuse.
        /// </summary>
        internal void reset()
        {
            m_prohibitedExist = false;
            m_refExist = false;
            m_typeExist = false;
            m_attrDecl = null;
            m_attrUse = null;
            m_constraintType = XSCAttributeDeclaration.VC_NONE;
            m_constraintString = null;
            m_contentExist = false;
            m_attributes = null;
            m_default = null;
            m_fixed = null;
            m_form = null;
            m_id = null;
            m_name = null;
            m_ref = null;
            m_type = null;
            m_use = null;
        }

        /// <summary>
        /// Pushes the context's null handler, so the current child and its subtree are consumed
        /// without effect.
        /// </summary>
        private void setNullContentHandler()
        {
            push(m_context.m_reader, m_context.m_nullContentHandler);
        }

        /// <summary>
        /// Clearing m_attrDecl also makes poped return without checking anything.
        /// </summary>
        internal void setError()
        {
            m_attrDecl = null;
            setNullContentHandler();
        }

        /// <summary>
        /// Copies the kept default or fixed value into m_constraintType and m_constraintString and
        /// reports whether one exists. Example: default="5" gives VC_DEFAULT and "5" with true;
        /// neither gives VC_NONE and null with false.
        /// </summary>
        private bool parseValueConstraint()
        {
            if (m_default != null)
            {
                m_constraintType = XSCAttributeDeclaration.VC_DEFAULT;
                m_constraintString = m_default;
                return true;
            }

            if (m_fixed != null)
            {
                m_constraintType = XSCAttributeDeclaration.VC_FIXED;
                m_constraintString = m_fixed;
                return true;
            }

            m_constraintType = XSCAttributeDeclaration.VC_NONE;
            m_constraintString = null;
            return false;
        }
    }
}
