/*
 * Builds the union variety of a simple type from an xs:union element, working as a handler on the
 * reader's content-handler stack. create checks the union's attributes, resolves each memberTypes
 * name and collects the members. startElement then adds inline simpleType children, and an
 * optional leading annotation, to the same list. When the handler is popped, poped wraps the
 * collected members, the enclosing type's name and its final value into an
 * UnsolvedUnionedSimpleType for later resolution. The enclosing simple type factory is shared
 * state: it supplies the name and the annotation, and it receives the error flag or the unsolved
 * result, so it must be set before create runs.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    public class XSCUnionSimpleTypeDefinitionFactory:StackableContentHandlerImpl,XMLSchemaComponentFactory
    {
        private const String MEMBERTYPES_ATTR = "memberTypes";

        /// <summary>
        /// Records which kind of child content was seen last; an annotation is accepted only while
        /// this is still CONTENT_NOT_SPECIFIED.
        /// </summary>
        private const int CONTENT_NOT_SPECIFIED = 0,
                          CONTENT_ANNOTATION = 1,
                          CONTENT_SIMPLETYPE = 2;
        private XMLSchemaParsingContext m_context;
        private XMLSchemaComponent m_parent;
        /// <summary>
        /// Enclosing simpleType factory; create reads its m_name, and poped reads its annotation
        /// and final value and writes its m_isError or m_unsolved.
        /// </summary>
        protected internal XSCSimpleTypeDefinitionFactory m_parentFactory;
        /// <summary>
        /// Built from the context's locator at create time; member-type errors and the unsolved
        /// result use it, while attribute and child errors use the context's current locator.
        /// </summary>
        private Locator m_locator;
        private bool m_memberExist;
        protected internal int m_contentExist;
        /// <summary>
        /// Members in document order, mixing XSCSimpleTypeDefinition objects, [namespace, local]
        /// string pairs still to be resolved and, through addSimpleTypeVec, UnsolvedSimpleType
        /// entries.
        /// </summary>
        private ArrayList m_simpleTypeVec;
        private XSCAnnotationFactory m_annotationFactory;
        /// <summary>
        /// Holds the union's own attributes only when there are any, and is handed to the
        /// annotation factory.
        /// </summary>
        private Attributes m_attributes;
        private XSCAnnotation m_annotation;
        private XSCSimpleTypeDefinitionFactory m_simpleFactory;
        private bool m_isError;
		
        public XSCUnionSimpleTypeDefinitionFactory()
        {
			InitBlock();
		}
        private void InitBlock()
        {
            m_contentExist = CONTENT_NOT_SPECIFIED;
            m_simpleTypeVec = new ArrayList(10);
        }

        /// <summary>
        /// Returns null on every path; the component is delivered later from poped.
        /// </summary>
        public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_context = context;
            m_parent = parent;
            m_locator = new Locator(context.m_locator);
            // Pushed before any early return, so child events and the final poped call reach this
            // handler even when memberTypes is missing.
            push(context.m_reader, this);

            int length = atts.getLength();
            String memberTypes = null;
            for (int i = 0; i < length; i++)
            {
                String uri = atts.getURI(i);
                // Attributes without a namespace URI are skipped, and attributes in a foreign
                // namespace are neither checked nor reported.
                if (uri != null)
                {
                    if (uri.Equals(XMLSchemaConstants.XML_SCHEMA_NS))
                    {
                        context.m_parser.OnError(XMLSchemaException.SCERR5929, new String[] { atts.getQName(i), "union" }, context.m_locator);
                    }
                    else if (uri.Equals(XMLSchemaConstants.NS_NULL))
                    {
                        String local = atts.getLocalName(i);
                        if (local.Equals(XMLSchemaConstants.ID))
                        {
                            context.checkIdAttribute(atts.getValue(i), "union", context.namespaceNameList.idTypeInstance);
                        }
                        else if (local.Equals(MEMBERTYPES_ATTR))
                        {
                            memberTypes = atts.getValue(i);
                        }
                        else
                        {
                            context.m_parser.OnError(XMLSchemaException.SCERR5929, new String[] { atts.getLocalName(i), "union" }, context.m_locator);
                        }
                    }
                }
            }

            if (atts.getLength() > 0)
            {
                this.m_attributes = new Attributes(atts);
            }

            // Without memberTypes, m_memberExist stays false, so poped then requires an inline
            // simpleType child.
            if (memberTypes == null) return null;

            m_memberExist = true;
            Tokenizer memberTypesToken = new Tokenizer(memberTypes);
            length = memberTypesToken.Count;
            // A memberTypes value with no tokens counts the same as an absent one.
            if (length == 0)
            {
                m_memberExist = false;
                return null;
            }
            // A do-while is safe because Count is at least one here; each continue jumps to the
            // HasMoreTokens test and moves on to the next token.
            do
            {
                String memberType = memberTypesToken.NextToken();

                try
                {
                    memberType = context.validateQNameXMLRepresentation(memberType);
                }
                catch (XMLSchemaException ex)
                {
                    // Reports two errors: the general bad-member message and the specific cause
                    // carried by the exception.
                    context.m_parser.OnError(XMLSchemaException.SCERR5931, new String[] { "union", MEMBERTYPES_ATTR, memberType }, m_locator);
                    context.m_parser.OnError(ex.ErrorCode, ex.Message, m_locator);
                    continue;
                }

                String[] uri_local = null;
                try
                {
                    uri_local = context.resolveQName(memberType);
                }
                catch (XMLSchemaException ex)
                {
                    m_context.m_parser.OnError(ex.ErrorCode, m_locator);
                    continue;
                }

                // resolveQName gives a [namespace, local] pair; a null result means the name could
                // not be resolved.
                if (uri_local == null)
                {
                    context.m_parser.OnError(XMLSchemaException.SCERR5931, new String[] { "union", MEMBERTYPES_ATTR, memberType }, m_locator);
                    continue;
                }
                else if ((uri_local[0] == null && (Object)uri_local[0]== (Object)context.m_targetNamespace && uri_local[1] != null && uri_local[1].Equals(m_parentFactory.m_name))
                    || (uri_local[0] != null && uri_local[0].Equals(context.m_targetNamespace) && uri_local[1] != null && uri_local[1].Equals(m_parentFactory.m_name)))
                {
                    // Reached when the member is the type being defined: the local name equals
                    // m_parentFactory.m_name and the namespace matches the target namespace. The
                    // first test matches when both namespaces are null, and the second when they
                    // are equal strings.
                    context.m_parser.OnError(XMLSchemaException.SCERR6137, m_locator);
                    continue;
                }

                // A type that is already defined is used as found; an unknown name is kept as a
                // pair so that a later definition in the schema can satisfy it.
                XSCDataTypeDefinition value = context.m_root.getTypeDefinitionVector(uri_local[0], uri_local[1]);

                if (value != null)
                {
                    // Built-in types are stored as objects, except anyType, which is reported
                    // instead of added.
                    if (uri_local[0] != null && uri_local[0].Equals(XMLSchemaConstants.XML_SCHEMA_NS))
                    {
                        if (uri_local[1].Equals(XMLSchemaConstants.ANY_TYPE))
                        {
                            //the memberType other than anySimpleType for the base built-in type "anyType"
                            context.m_parser.OnError(XMLSchemaException.SCERR5984, m_locator);
                        }
                        else
                        {
                            m_simpleTypeVec.Add((XSCSimpleTypeDefinition)value);
                        }
                        continue;
                    }
                    else if (value.isComplexTypeDefinition())
                    {
                        m_context.m_parser.OnError(XMLSchemaException.SCERR6135, m_locator);
                        continue;
                    }
                    else
                    {
                        // Even a found user simple type is stored by its name pair, not as an
                        // object, and is left for the unsolved pass.
                        m_simpleTypeVec.Add(uri_local);
                    }
                }
                else
                {
                    // An unknown name in the XML Schema namespace is reported at once instead of
                    // being kept for later.
                    if (uri_local[0] != null && uri_local[0].Equals(XMLSchemaConstants.XML_SCHEMA_NS))
                    {
                        context.m_parser.OnError(XMLSchemaException.SCERR6136, new String[] { uri_local[1] }, m_locator);
                    }
                    else
                    {
                        m_simpleTypeVec.Add(uri_local);
                    }
                }

            } while (memberTypesToken.HasMoreTokens());

            return null;
        }

        /// <summary>
        /// Handles only children in the XML Schema namespace and ignores all others.
        /// </summary>
        public override void startElement(String namespaceURI, String localName, String qName, Attributes atts)
        {
            if (!namespaceURI.Equals(XMLSchemaConstants.XML_SCHEMA_NS))
                return;

            if (m_isError) return;

            // Each inline simpleType is appended after the memberTypes entries, so attribute
            // members come first, followed by the children in document order.
            if (localName.Equals(XMLSchemaConstants.SIMPLETYPE))
            {
                m_contentExist = CONTENT_SIMPLETYPE;
                if (m_simpleFactory == null)
                {
                    m_simpleFactory = new XSCSimpleTypeDefinitionFactory();
                    // ParentUnionFactory is set only when the nested factory is first created;
                    // later children reuse that factory after a reset.
                    m_simpleFactory.ParentUnionFactory = this;
                }
                else
                {
                    m_simpleFactory.reset();
                }
                m_simpleFactory.create(m_context, atts, null);
                // A failed or empty nested type is left out of the member list, and no further
                // error is reported here.
                if (!m_simpleFactory.m_isError && m_simpleFactory.m_simple != null)
                {
                    m_simpleTypeVec.Add(m_simpleFactory.m_simple);
                }
            }
            else if (localName.Equals(XMLSchemaConstants.ANNOTATION))
            {
                // An annotation must come before any other content and may appear only once; for
                // example, an annotation after a simpleType, or a second annotation, is reported.
                if (m_contentExist != CONTENT_NOT_SPECIFIED)
                {
                    m_context.m_parser.OnError(XMLSchemaException.SCERR5895, new String[] { "union" }, m_context.m_locator);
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
                if (m_attributes == null)
                {
                    m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_parent, null);
                }
                else
                {
                    m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_parent, this.m_attributes);
                }
            }
            else
            {
                // Any other schema element is reported, and the context's null content handler is
                // pushed in place of this handler.
                m_context.m_parser.OnError(XMLSchemaException.SCERR6120, new String[] { localName, "union" }, m_context.m_locator);
                setNullContentHandler();
            }

        }
        /// <summary>
        /// Runs when this handler is taken off the stack, after the union's children have been
        /// handled.
        /// </summary>
        public override void poped()
        {
            if (m_isError)
            {
                m_parentFactory.m_isError = true;
                return;
            }
            // A union needs memberTypes or at least one inline simpleType; a union with neither
            // fails here and marks the parent factory as failed.
            if (!m_memberExist && m_contentExist != CONTENT_SIMPLETYPE)
            {
                m_context.m_parser.OnError(XMLSchemaException.SCERR6166, m_context.m_locator);
                m_parentFactory.m_isError = true;
                return;
            }
            // When the enclosing simpleType has an annotation, it replaces the union's own.
            if (m_parentFactory.m_annotation != null)
            {
                m_annotation = m_parentFactory.m_annotation;
            }
            String[] key = new String[] { m_context.m_targetNamespace, m_parentFactory.m_name };
            // With a parent component, the result is queued on the context; without one, it is
            // stored on the parent factory with the schema root attached.
            if (m_parent != null)
            {
                m_context.addUnsolved(new UnsolvedUnionedSimpleType(m_parent, key, m_simpleTypeVec, m_parentFactory.m_final, m_annotation, m_locator, m_context.namespaceNameList));
            }
            else
            {
                m_parentFactory.m_unsolved = new UnsolvedUnionedSimpleType(null, key, m_simpleTypeVec, m_parentFactory.m_final,
								 m_annotation, m_locator, m_context.namespaceNameList);
								m_parentFactory.m_unsolved.Schema = m_context.m_root;
            }
        }
        /// <summary>
        /// Prepares the instance for reuse by a later union element; the context and parent are
        /// replaced by the next create call.
        /// </summary>
        internal void reset()
        {
            m_memberExist = false;
            m_contentExist = CONTENT_NOT_SPECIFIED;
            // Allocates a new list rather than calling Clear, because the previous list was passed
            // into an UnsolvedUnionedSimpleType that still refers to it.
            m_simpleTypeVec = new ArrayList(10);
            m_attributes = null;
            m_annotation = null;
            m_isError = false;
        }
        private void setNullContentHandler()
        {
            push(m_context.m_reader, m_context.m_nullContentHandler);
        }
        /// <summary>
        /// These overloads let other code append members to the same list that create and
        /// startElement fill.
        /// </summary>
        internal void addSimpleTypeVec(XSCSimpleTypeDefinition simple){
          m_simpleTypeVec.Add(simple);
        }
        internal void addSimpleTypeVec(UnsolvedSimpleType unsolved) {
          m_simpleTypeVec.Add(unsolved);
        }
    }
}
