/*
 * Builds XML Schema named model group definitions and the local `group` references to them, driven
 * by SAX events. createGlobal validates a top-level group's attributes and creates an
 * XSCModelGroupDefinition. createLocal builds an XSCParticle with minOccurs and maxOccurs and
 * queues the reference for later resolution. Both push this factory onto the reader, so
 * startElement then sees the group's children: an optional annotation, then one all, choice or
 * sequence, which is built by XSCModelGroupFactory. poped finishes a definition by registering it
 * with the schema or adding it to the redefine list. m_modelGroupDef, m_refExist and
 * m_contentExist carry state between these calls, and reset clears them before the factory is
 * reused.
 */
#region Using Directives
using System;

using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Esax;
#endregion

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// Factory class to create XSCModelGroupDefinition
    /// </summary>
    public class XSCModelGroupDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
    {
        #region Fields
        /// <summary>
        /// Content states are ordered, so the test "greater than CONTENT_ANNOTATION" finds a second
        /// model group, and an annotation is accepted only while the state is still
        /// CONTENT_NOT_SPECIFIED.
        /// </summary>
        private const int CONTENT_NOT_SPECIFIED = 0;
        private const int CONTENT_ANNOTATION = 1;
        private const int CONTENT_MODELGROUP = 2;

        /// <summary>
        /// The definition being built by createGlobal. It stays null after a failed createGlobal or
        /// after createLocal, and startElement and poped then skip their work unless m_refExist is
        /// set.
        /// </summary>
        private XSCModelGroupDefinition m_modelGroupDef;
        private XMLSchemaParsingContext m_context;
        private XMLSchemaComponent m_parent;
        private Locator m_locator;
        /// <summary>
        /// Set by createLocal once a reference particle has been queued. It limits children to an
        /// annotation and makes poped return at once.
        /// </summary>
        internal bool m_refExist;

        /// <summary>
        /// In redefine content, the same-named definition found in the redefined schemas. If it is
        /// null, poped reports that no base group exists.
        /// </summary>
        private XSCModelGroupDefinition m_baseModelGroup;

        /// <summary>
        /// Records which child kind has been seen so far. startElement uses it to enforce the order
        /// annotation, then model group, and poped uses it to decide whether placeholder content is
        /// needed.
        /// </summary>
        private int m_contentExist = CONTENT_NOT_SPECIFIED;
        /// <summary>
        /// The child factories are created on first use and reset for each later child, so one
        /// instance serves every annotation or model group this factory meets.
        /// </summary>
        private XSCAnnotationFactory m_annotationFactory;
        private XSCModelGroupFactory m_modelGroupFactory;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public XSCModelGroupDefinitionFactory()
            : base()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Create a component from attributes.
        /// </summary>
        /// <param name="context">
        /// XMLSchemaParsingContext
        /// </param>
        /// <param name="atts">
        /// SAX Attributes
        /// </param>
        /// <returns>
        /// schema component
        /// </returns>
        public XMLSchemaComponent create(XMLSchemaParsingContext context,
                                         Attributes atts,
                                         XMLSchemaComponent parent)
        {
            // The scope-less entry point always reports MSG_11954 and returns no component.
            // Components are built only through createGlobal or createLocal.
            context.m_parser.OnError(SchemaMessage.MSG_11954.Cd, new string[] {""}, context.m_locator);
            return null;
        }

        /// <summary>
        /// Create a global element declaration from attributes
        /// </summary>
        /// <param name="context">
        /// XMLSchemaParsingContext
        /// </param>
        /// <param name="atts">
        /// SAX Attributes
        /// </param>
        /// <param name="parent">
        /// Parent component of this component
        /// </param>
        /// <returns>
        /// schema component
        /// </returns>
        public XMLSchemaComponent createGlobal(XMLSchemaParsingContext context,
                                               Attributes atts,
                                               XMLSchemaComponent parent)
        {
            // Context, parent and locator are kept in fields because startElement and poped run
            // later and need them. m_locator is the position used for the reports made in poped.
            this.m_context = context;
            this.m_parent = parent;
            this.m_locator = new Locator(context.m_locator);
            // From here on, this factory receives the group's child element events, and poped runs
            // when it is popped. This happens even if creation fails further down.
            this.push(context.m_reader, this);
            int length = atts.getLength();

            // Attributes
            String name = null;
            String id = null;
            Attributes nonSchemaAttributes = null;

            // Attributes in the schema namespace are rejected, unqualified ones are checked by
            // local name, and those in any other namespace are kept as non-schema attributes. An
            // attribute whose URI is null is skipped.
            for (int i = 0; i < length; i++)
            {
                String uri = atts.getURI(i);

                if (uri != null)
                {
                    if (uri.Equals(SchemaSymbols.SCHEMAFORSCHEMA_NAMESPACE_URI))
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_11994.Cd, new string[] { atts.getQName(i), "group" }, m_context.m_locator);
                    }
                    else if (uri.Equals(SchemaSymbols.EMPTY_STRING))
                    {
                        String localName = atts.getLocalName(i);

                        if (localName.Equals(SchemaSymbols.ATT_ID))
                        {
                            // checkIdAttribute validates the id value, and its result is what gets
                            // stored on the definition.
                            id = context.checkIdAttribute(atts.getValue(i), "group", context.namespaceNameList.idTypeInstance);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_MAXOCCURS))
                        {
                            // minOccurs, maxOccurs and ref are not allowed on a top-level group.
                            // Each is reported, and parsing goes on with the remaining attributes.
                            context.m_parser.OnError(SchemaMessage.MSG_11957.Cd, new string[] { SchemaSymbols.ATT_MAXOCCURS }, context.m_locator);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_MINOCCURS))
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_11957.Cd, new string[] { SchemaSymbols.ATT_MINOCCURS }, context.m_locator);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_NAME))
                        {
                            name = atts.getValue(i);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_REF))
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_11957.Cd, new string[] { SchemaSymbols.ATT_REF }, context.m_locator);
                        }
                        else
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_11994.Cd, new string[] { atts.getLocalName(i), "group" }, context.m_locator);
                        }
                    }
                    else
                    {
                        // The collection is created only when the first foreign attribute appears,
                        // so null later means there were none.
                        if (nonSchemaAttributes == null)
                        {
                            nonSchemaAttributes = new Attributes();
                        }
                        nonSchemaAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i),
                            atts.getType(i), atts.getValue(i));
                    }
                }
            }

            // A missing or empty name ends creation with null. m_modelGroupDef is not assigned, so
            // while it is still null the children are ignored and poped does nothing.
            if (name == null)
            {
                context.m_parser.OnError(SchemaMessage.MSG_11965.Cd, this.m_locator);
                return null;
            }

            if (name.Length == 0)
            {
                m_context.m_parser.OnError(SchemaMessage.MSG_11988.Cd, new string[] { "group", "name" }, m_locator);
                return null;
            }

            try
            {
                // The validator returns the normalized name. On failure, two reports are made, a
                // generic invalid-value message and then the validator's own error.
                name = context.validateNCNameXMLRepresentation(name);
            }
            catch (XMLSchemaException e)
            {
                m_context.m_parser.OnError(SchemaMessage.MSG_11987.Cd, new string[] { "group", "name", name }, m_locator);
                m_context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                return null;
            }

            this.m_modelGroupDef = new XSCModelGroupDefinition(context.m_root, parent, context.namespaceNameList);
            this.m_modelGroupDef.setName(name);
            this.m_modelGroupDef.setTargetNamespace(context.m_targetNamespace);

            // If the parser is already in an internal-error state, the definition's build position
            // records it.
            if (context.m_parser.getParseStatus() == Constants.INTERNAL_ERROR)
            {
                this.m_modelGroupDef.setBuildPosition(XSCModelGroupDefinition.INTERNAL_ERROR);
            }

            // In redefine content, the base group of the same name is looked up in the redefined
            // schemas and the definition is marked REDEFINED. The self-reference flag is cleared
            // so each redefining group starts with no self-reference seen by createLocal.
            if (context.m_isRedefineContent)
            {
                m_baseModelGroup = getModelGroupDefinition(context.m_targetNamespace, name, context.m_root);
                this.m_modelGroupDef.setBuildPosition(XSCModelGroupDefinition.REDEFINED);
                context.m_isModelGroupSelfRefer = false;
            }

            if (id != null)
            {
                // The id is set only when it was present. The same holds for the non-schema
                // attributes below.
                this.m_modelGroupDef.setId(id);
            }

            if (nonSchemaAttributes != null)
            {
                this.m_modelGroupDef.setNonSchemaNsAttributes(nonSchemaAttributes);
            }

            return this.m_modelGroupDef;
        }

        /// <summary>
        /// Create an local element declaration from attributes.
        /// </summary>
        /// <param name="context">
        /// XMLSchemaParsingContext
        /// </param>
        /// <param name="atts">
        /// SAX Attributes
        /// </param>
        /// <param name="parent">
        /// Parent component of this component
        /// </param>
        /// <param name="parentType">
        /// Parent component's type
        /// </param>
        /// <returns>
        /// schema component
        /// </returns>
        public XMLSchemaComponent createLocal(XMLSchemaParsingContext context,
                                              Attributes atts,
                                              XMLSchemaComponent parent,
                                              int parentType)
        {
            this.m_context = context;
            this.m_parent = parent;
            this.m_locator = new Locator(context.m_locator);
            // As in createGlobal, this factory now receives the reference's children. startElement
            // then accepts only an annotation.
            this.push(context.m_reader, this);
            int length = atts.getLength();

            // Attributes
            String maxOccurs = null;
            String minOccurs = null;
            String refValue = null;

            for (int i = 0; i < length; i++)
            {
                String uri = atts.getURI(i);

                if (uri != null)
                {
                    if (uri.Equals(SchemaSymbols.SCHEMAFORSCHEMA_NAMESPACE_URI))
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_11994.Cd, new string[] { atts.getQName(i), "group" }, m_context.m_locator);
                    }
                    else if (uri.Equals(SchemaSymbols.EMPTY_STRING))
                    {
                        String localName = atts.getLocalName(i);

                        if (localName.Equals(SchemaSymbols.ATT_ID))
                        {
                            // The id is validated, but the particle does not record it.
                            context.checkIdAttribute(atts.getValue(i), "group", context.namespaceNameList.idTypeInstance);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_MAXOCCURS))
                        {
                            maxOccurs = atts.getValue(i);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_MINOCCURS))
                        {
                            minOccurs = atts.getValue(i);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_NAME))
                        {
                            // A name is not allowed on a reference. It is reported, and the
                            // remaining attributes are still read.
                            context.m_parser.OnError(SchemaMessage.MSG_11995.Cd, new string[] { SchemaSymbols.ATT_NAME }, context.m_locator);
                        }
                        else if (localName.Equals(SchemaSymbols.ATT_REF))
                        {
                            refValue = atts.getValue(i);
                        }
                        else
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_11994.Cd, new string[] { atts.getLocalName(i), "group" }, context.m_locator);
                        }
                    }
                }
            }

            // The particle is created before ref is checked, so that a group with minOccurs =
            // maxOccurs = 0 can be returned without any ref.
            XSCParticle particle = new XSCParticle(context.m_root, parent, context.namespaceNameList);
            // An absent minOccurs defaults to 1. An empty or invalid one is reported and also
            // falls back to 1.
            int minOccursInt = 1;

            if (minOccurs != null)
            {
                minOccurs = minOccurs.Trim();
                if (minOccurs.Length == 0)
                {
                    context.m_parser.OnError(SchemaMessage.MSG_11988.Cd, new string[] { "group", "minOccurs" }, m_locator);
                }
                else
                {
                    try
                    {
                        // The validator returns the normalized lexical form. If it throws, the
                        // text becomes "1" so the parse below still gets a number.
                        minOccurs = context.validateNonNegativeIntegerXMLRepresentation(minOccurs);
                    }
                    catch (XMLSchemaException e)
                    {
                        context.m_parser.OnError(SchemaMessage.MSG_11987.Cd, new string[] { "group", "minOccurs", minOccurs }, m_locator);
                        context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                        minOccurs = "1";
                    }
                    try
                    {
                        // A value can be a valid nonNegativeInteger yet too large for Int32, for
                        // example "3000000000". That throws OverflowException and falls back to 1.
                        minOccursInt = Int32.Parse(minOccurs);
                    }
                    catch (System.FormatException)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_10055.Cd, new string[] { "group" }, m_locator);
                        minOccursInt = 1;
                    }
                    catch (System.OverflowException)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_10055.Cd, new string[] { "group" }, m_locator);
                        minOccursInt = 1;
                    }
                }
            }

            int maxOccursInt = 1;

            if (maxOccurs != null)
            {
                maxOccurs = maxOccurs.Trim();
                if (maxOccurs.Length == 0)
                {
                    context.m_parser.OnError(SchemaMessage.MSG_11988.Cd, new string[] { "group", "maxOccurs" }, m_locator);
                }
                else if (maxOccurs.Equals(SchemaSymbols.ATTVAL_UNBOUNDED))
                {
                    // "unbounded" maps to Constants.INFINITY. The min/max consistency check below
                    // runs only when maxOccursInt is non-negative.
                    maxOccursInt = Constants.INFINITY;
                }
                else
                {
                    try
                    {
                        maxOccurs = context.validateNonNegativeIntegerXMLRepresentation(maxOccurs);
                    }
                    catch (XMLSchemaException e)
                    {
                        context.m_parser.OnError(SchemaMessage.MSG_11987.Cd, new string[] { "group", "maxOccurs", maxOccurs }, m_locator);
                        context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                        maxOccurs = "1";
                    }

                    try
                    {
                        maxOccursInt = Int32.Parse(maxOccurs);
                    }
                    catch (System.FormatException)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_10054.Cd, new string[] { "group" }, m_locator);
                        maxOccursInt = 1;
                    }
                    catch (System.OverflowException)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_10054.Cd, new string[] { "group" }, m_locator);
                        maxOccursInt = 1;
                    }
                }
            }

            // Outside redefine, minOccurs greater than maxOccurs is repaired according to which
            // attributes were given. Both given as min=1, max=0 sets max to 1. Both given as
            // min=3, max=0 sets both to 1. Both given as min=5, max=2 sets min to 1. Only min=3
            // given (max defaults to 1) sets min to 1. Only max=0 given sets max to 1.
            if (!context.m_isRedefineContent)
            {
                // The 0/0 pair is exempt, because it makes the reference an empty particle.
                if ((minOccursInt != 0 || maxOccursInt != 0))
                {
                    if (maxOccursInt >= 0 && minOccursInt > maxOccursInt)
                    {
                        if (minOccurs != null && maxOccurs != null)
                        {
                            if (minOccursInt == 1)
                            {
                                context.m_parser.OnError(SchemaMessage.MSG_10053.Cd, new string[] { "group" }, m_locator);
                                maxOccursInt = 1;
                            }
                            else if (maxOccursInt == 0 && minOccursInt > 1)
                            {
                                context.m_parser.OnError(SchemaMessage.MSG_10053.Cd, new string[] { "group" }, m_locator);
                                minOccursInt = 1;
                                maxOccursInt = 1;
                            }
                            else
                            {
                                context.m_parser.OnError(SchemaMessage.MSG_10056.Cd, new string[] { "group" }, m_locator);
                                minOccursInt = 1;
                            }
                        }
                        else if (minOccurs != null)
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_10056.Cd, new string[] { "group" }, m_locator);
                            minOccursInt = 1;
                        }
                        else if (maxOccurs != null)
                        {
                            context.m_parser.OnError(SchemaMessage.MSG_10053.Cd, new string[] { "group" }, m_locator);
                            maxOccursInt = 1;
                        }
                    }
                }
            }
            else
            {
                //
                //  Only minOccurs = 1, maxOccurs = 1 is allowed.
                //
                if (minOccursInt != 1 || maxOccursInt != 1)
                {
                    context.m_parser.OnError(SchemaMessage.MSG_10065.Cd, this.m_locator);
                    minOccursInt = 1;
                    maxOccursInt = 1;
                }
            }

            try
            {
                // An error from the particle's setters is reported under the group's name, and the
                // particle is still used.
                particle.setMinOccurs(minOccursInt);
                particle.setMaxOccurs(maxOccursInt);
            }
            catch (XMLSchemaException e)
            {
                context.m_parser.OnError(e.ErrorCode, new string[] { "group" }, m_locator);
            }

            // With both bounds zero, the particle is returned without checking or queuing ref.
            // m_modelGroupDef is null and m_refExist is still false, so startElement ignores the
            // children and poped returns at once.
            if (minOccursInt == 0 && maxOccursInt == 0)
            {
                // ModelGroupDefination would not build. Because don't declare ModelGroupRef in any global context.
                //   This declaration is not nessesary.
                //   This declaration go to missing.
                m_modelGroupDef = null;

                return particle;
            }

            // A non-empty, valid ref is required. Each failure reports and returns null, and
            // nothing is queued.
            if (refValue == null)
            {
                context.m_parser.OnError(SchemaMessage.MSG_11971.Cd, this.m_locator);
                return null;
            }

            if (refValue.Length == 0)
            {
                m_context.m_parser.OnError(SchemaMessage.MSG_11988.Cd, new string[] { "group", "ref" }, m_locator);
                return null;
            }

            try
            {
                refValue = context.validateQNameXMLRepresentation(refValue);
            }
            catch (XMLSchemaException e)
            {
                m_context.m_parser.OnError(SchemaMessage.MSG_11987.Cd, new string[] { "group", "ref", refValue }, m_locator);
                context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                return null;
            }

            String[] resolvedName = null;
            try
            {
                // resolveQName yields the reference as a pair. Element 0 is compared with the
                // namespace below and element 1 with the name. A null result is treated as an
                // invalid ref.
                resolvedName = context.resolveQName(refValue);
            }
            catch (XMLSchemaException se)
            {
                this.m_context.m_parser.OnError(se.ErrorCode, this.m_locator);
                return null;
            }

            if (resolvedName == null)
            {
                m_context.m_parser.OnError(SchemaMessage.MSG_11987.Cd, new string[] { "group", "ref", refValue }, m_locator);
                return null;
            }

            //
            //   Check self-reference.
            //  
            if (context.m_isRedefineContent && parentType == XSCComponent.PT_MODELGROUP)
            {

                // Self-reference check for a ref nested in a redefining group's model group. The
                // walk climbs through particles and model groups to find the enclosing named
                // definition.
                XMLSchemaComponent parentLocalGroup = parent;
                while (true)
                {
                    // The walk stops at a group definition or at any ancestor that is neither a
                    // particle nor a model group. In the second case, definitionName stays null
                    // and no self-reference is found.
                    if (parentLocalGroup is XSCModelGroupDefinition
                        || !(parentLocalGroup is XSCParticle || parentLocalGroup is XSCModelGroup))
                    {
                        break;
                    }
                    // Walks up through particles and model groups until the enclosing named group
                    // definition is reached; any other ancestor, such as a complex type, ends the
                    // walk without a group definition.
                    parentLocalGroup = (parentLocalGroup is XSCParticle ? ((XSCParticle)parentLocalGroup).Parent : ((XSCModelGroup)parentLocalGroup).Parent);
                }

                String definitionName = (parentLocalGroup is XSCModelGroupDefinition ? ((XSCModelGroupDefinition)parentLocalGroup).getName() : null);
                String definitionNamespace = (parentLocalGroup is XSCModelGroupDefinition ? ((XSCModelGroupDefinition)parentLocalGroup).getTargetNamespace() : null);


                // A match needs equal local names and namespaces that are either both null or
                // equal strings.
                if (definitionName != null && definitionName.Equals(resolvedName[1]))
                {
                    if ((definitionNamespace == null && definitionNamespace == resolvedName[0])
                        || (definitionNamespace != null && definitionNamespace.Equals(resolvedName[0])))
                    {
                        // Only one self-reference is accepted per redefining group, since
                        // createGlobal clears the flag for each group. A second one is reported,
                        // and this reference returns null.
                        if (context.m_isModelGroupSelfRefer)
                        {
                            m_context.m_parser.OnError(SchemaMessage.MSG_11992.Cd, m_context.m_locator);
                            return null;
                        }

                        // The flag also tells poped to queue the enclosing definition in the
                        // self-referencing form.
                        context.m_isModelGroupSelfRefer = true;
                    }
                }
            }


            // From here on, startElement and poped treat this factory as holding a reference.
            m_refExist = true;
            // The referenced definition is not looked up here. The unsolved entry keeps the
            // parent, the particle, the resolved name, the parent type, the redefine flag and the
            // locator for resolution later.
            context.addUnsolved(new UnsolvedModelGroupDefRef(parent, particle, resolvedName, parentType,
                m_context.m_isRedefineContent, this.m_locator, m_context.namespaceNameList));

            return particle;
        }

        /// <summary>
        /// Receive notification of the start of an element.
        /// </summary>
        /// <param name="namespaceURI">
        /// Namespace URI
        /// </param>
        /// <param name="localName">
        /// Local name
        /// </param>
        /// <param name="qName">
        /// Qualified name
        /// </param>
        /// <param name="atts">
        /// Attributes
        /// </param>
        public override void startElement(String namespaceURI, String localName, String qName, Attributes atts)
        {

            // Children outside the schema namespace are ignored.
            if (!namespaceURI.Equals(SchemaSymbols.SCHEMAFORSCHEMA_NAMESPACE_URI))
            {
                return;
            }

            // Nothing was created (a failed create, or a 0/0 reference), so every child is
            // ignored.
            if (m_modelGroupDef == null && m_refExist == false)
            {
                return;
            }

            if (localName.Equals(SchemaSymbols.ELT_ANNOTATION))
            {

                // An annotation must be the first child and may appear only once. Otherwise it is
                // reported, and further events go to the context's null content handler.
                if (m_contentExist != CONTENT_NOT_SPECIFIED)
                {
                    m_context.m_parser.OnError(SchemaMessage.MSG_11961.Cd, new string[] { "group" }, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }

                m_contentExist = CONTENT_ANNOTATION;

                if (m_annotationFactory == null)
                {
                    m_annotationFactory = new XSCAnnotationFactory();
                }
                else
                {
                    m_annotationFactory.reset();
                }

                // On a definition, the annotation is attached to it. On a reference, it is built
                // against the parent, and the result is not kept.
                if (m_refExist == false)
                {
                    m_modelGroupDef.setAnnotation((XSCAnnotation)m_annotationFactory.create(m_context, atts, m_modelGroupDef, null));
                }
                else
                {
                    m_annotationFactory.create(m_context, atts, m_parent, null);
                }
            }
            else
            {
                // A reference may contain only an annotation. Any other child is reported and
                // diverted.
                if (m_refExist == true)
                {
                    m_context.m_parser.OnError(SchemaMessage.MSG_TMP01.Cd, m_context.m_locator);
                    setNullContentHandler();
                    return;
                }

                if (localName.Equals(SchemaSymbols.ELT_ALL))
                {

                    // An annotation followed by a model group is allowed, because
                    // CONTENT_ANNOTATION is not greater than itself. A second model group is
                    // rejected.
                    if (m_contentExist > CONTENT_ANNOTATION)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_11968.Cd, m_context.m_locator);
                        setNullContentHandler();
                        return;
                    }

                    m_contentExist = CONTENT_MODELGROUP;

                    if (m_modelGroupFactory == null)
                    {
                        m_modelGroupFactory = new XSCModelGroupFactory();
                    }
                    else
                    {
                        m_modelGroupFactory.reset();
                    }

                    // The factory returns a particle whose term is the model group, and only that
                    // term is stored on the definition. If the particle is null, the model group
                    // is left unset, and poped then registers nothing.
                    XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_modelGroupDef,
                                             XSCParticle.PT_MODELGROUPDEF, XSCModelGroup.COMPOSITOR_ALL);

                    if (particle != null)
                    {
                        m_modelGroupDef.setModelGroup((XSCModelGroup)particle.getTerm());
                    }
                }
                else if (localName.Equals(SchemaSymbols.ELT_CHOICE))
                {

                    if (m_contentExist > CONTENT_ANNOTATION)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_11968.Cd, m_context.m_locator);
                        setNullContentHandler();
                        return;
                    }

                    m_contentExist = CONTENT_MODELGROUP;

                    if (m_modelGroupFactory == null)
                    {
                        m_modelGroupFactory = new XSCModelGroupFactory();
                    }
                    else
                    {
                        m_modelGroupFactory.reset();
                    }

                    XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_modelGroupDef,
                                             XSCParticle.PT_MODELGROUPDEF, XSCModelGroup.COMPOSITOR_CHOICE);

                    if (particle != null)
                    {
                        m_modelGroupDef.setModelGroup((XSCModelGroup)particle.getTerm());
                    }
                }
                else if (localName.Equals(SchemaSymbols.ELT_SEQUENCE))
                {

                    if (m_contentExist > CONTENT_ANNOTATION)
                    {
                        m_context.m_parser.OnError(SchemaMessage.MSG_11968.Cd, m_context.m_locator);
                        setNullContentHandler();
                        return;
                    }

                    m_contentExist = CONTENT_MODELGROUP;

                    if (m_modelGroupFactory == null)
                    {
                        m_modelGroupFactory = new XSCModelGroupFactory();
                    }
                    else
                    {
                        m_modelGroupFactory.reset();
                    }

                    XSCParticle particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_modelGroupDef,
                                             XSCParticle.PT_MODELGROUPDEF, XSCModelGroup.COMPOSITOR_SEQUENCE);

                    if (particle != null)
                    {
                        m_modelGroupDef.setModelGroup((XSCModelGroup)particle.getTerm());
                    }
                }
                else
                {
                    // Any other schema element is not valid inside a group. It is reported, and
                    // events are diverted.
                    m_context.m_parser.OnError(SchemaMessage.MSG_11962.Cd, new string[] { localName, "group" }, m_context.m_locator);
                    setNullContentHandler();
                }
            }
        }

        /// <summary>
        /// This object is pop out from XMLReader.
        /// </summary>
        public override void poped()
        {
            // There is nothing to finish for a reference, or for a definition that was never
            // created or was dropped by setError.
            if (m_refExist == true || m_modelGroupDef == null)
            {
                return;
            }

            // A model group was started but could not be built, so the definition is not
            // registered.
            if (m_contentExist == CONTENT_MODELGROUP)
            {
                if (m_modelGroupDef.getModelGroup() == null)
                {
                    return;
                }
            }
            else
            {
                // With no model group (no children, or only an annotation), MSG_11970 is reported
                // and the definition gets placeholder content. That content is a sequence holding
                // one any-namespace wildcard particle with minOccurs and maxOccurs 0, so the
                // definition always has a model group afterwards.
                m_context.m_parser.OnError(SchemaMessage.MSG_11970.Cd, m_context.m_locator);
                XSCModelGroup m_modelGroup = new XSCModelGroup(m_context.m_root, m_modelGroupDef, m_context.namespaceNameList);
                XSCParticle m_particle = new XSCParticle(m_context.m_root, m_modelGroup, m_context.namespaceNameList);
                XSCWildcard m_wildcard = new XSCWildcard(m_context.m_root, m_particle, m_context.namespaceNameList);
                m_wildcard.setNamespaceConstraintType(XSCWildcard.NS_ANY);
                m_particle.setTerm(m_wildcard);
                try
                {
                    // Errors from these setters are ignored, and the placeholder is used as is.
                    m_particle.setMinOccurs(0);
                    m_particle.setMaxOccurs(0);
                }
                catch(XMLSchemaException)
                {
                    // Nothing
                }
                m_modelGroup.setCompositor(XSCModelGroup.COMPOSITOR_SEQUENCE);
                m_modelGroup.addParticle(m_particle);
                m_modelGroupDef.setModelGroup(m_modelGroup);
            }

            // Outside redefine, the definition is added only when its parent is the schema itself.
            // Any exception from the schema, such as a conflict, is reported instead of thrown.
            if (m_context.m_isRedefineContent == false)
            {
                if (m_parent is XSCSchema)
                {
                    try
                    {
                        ((XSCSchema)m_parent).addModelGroupDefinition(m_modelGroupDef);
                    }
                    catch (XMLSchemaException e)
                    {
                        m_context.m_parser.OnError(e.ErrorCode, e.Message, m_context.m_locator);
                    }
                }
                return;
            }

            // The redefine list takes entries of different shapes. A self-referencing redefinition
            // is queued as a pair: the definition and its locator.
            if (m_context.m_isModelGroupSelfRefer)
            {
                m_context.m_redefineModelGroup.Add(new Object[] { m_modelGroupDef, m_locator });
                return;
            }

            // When a base group was found, the entry is the definition, the base, the locator and
            // false.
            if (m_baseModelGroup != null)
            {
                m_context.m_redefineModelGroup.Add(new Object[] { this.m_modelGroupDef,
                                m_baseModelGroup, m_locator,Boolean.Parse("false")});
                return;
            }
            // When no base group was found, a message is reported whose text depends on whether
            // the target namespace is null. The definition is still queued, with a null base and
            // true.
            if (m_modelGroupDef.getTargetNamespace() == null)
            {
                this.m_context.m_parser.OnError(SchemaMessage.MSG_11998.Cd, new string[] { this.m_modelGroupDef.getName() }, m_locator);
                m_context.m_redefineModelGroup.Add(new Object[] { this.m_modelGroupDef,m_baseModelGroup,
                                m_locator,Boolean.Parse("true")});
                return;
            }
            this.m_context.m_parser.OnError(SchemaMessage.MSG_11999.Cd, new string[] { this.m_modelGroupDef.getTargetNamespace(), 
                            this.m_modelGroupDef.getName() }, m_locator);
            m_context.m_redefineModelGroup.Add(new Object[] { this.m_modelGroupDef,
                            m_baseModelGroup,m_locator,Boolean.Parse("true") });
        }

        /// <summary>
        /// Clears the state that startElement and poped test, so the factory can be reused for the
        /// next group element. Context, parent, locator and m_baseModelGroup are not cleared here.
        /// </summary>
        internal void reset()
        {
            this.m_modelGroupDef = null;
            this.m_refExist = false;

            this.m_contentExist = CONTENT_NOT_SPECIFIED;
        }

        /// <summary>
        /// Routes further events to the context's null content handler, so the rest of the current
        /// content is not processed by this factory.
        /// </summary>
        private void setNullContentHandler()
        {
            this.push(m_context.m_reader, m_context.m_nullContentHandler);
        }

        /// <summary>
        /// Drops the definition and diverts events. Afterwards poped does nothing unless a
        /// reference had been queued.
        /// </summary>
        internal void setError()
        {
            m_modelGroupDef = null;
            setNullContentHandler();
        }


        /// <summary>
        /// Depth-first search through the redefined schemas. Each directly redefined schema is
        /// checked first, then the schemas it redefines in turn, before moving on to the next one,
        /// and the first match wins. A null list counts as empty, and a group found nowhere yields
        /// null.
        /// </summary>
        private XSCModelGroupDefinition getModelGroupDefinition(String namespaceURI, String localName, XSCSchema schema)
        {
            XSCModelGroupDefinition md = null;
            System.Collections.ArrayList list = schema.getRedefinedSchemas();
            int size = (list == null ? 0 : list.Count);
            for (int i = 0; i < size; i++)
            {
                XSCSchema rSchema = (XSCSchema)list[i];
                md = rSchema.getModelGroupDefinitionVector(namespaceURI, localName);
                if (md != null)
                {
                    break;
                }
                md = getModelGroupDefinition(namespaceURI, localName, rSchema);
                if (md != null)
                {
                    break;
                }
            }
            return md;
        }

        #endregion
    }
}
