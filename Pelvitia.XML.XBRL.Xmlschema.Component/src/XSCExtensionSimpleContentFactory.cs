/*
 * Builds a complex type that extends a simple base through simple content, acting as a stacked SAX
 * handler for the extension element. create checks the base and id attributes, resolves the base
 * QName and, when the base lies in the XML Schema namespace, checks it at once against the root's
 * type definitions. startElement accepts only an annotation, attributes, attribute groups and
 * anyAttribute, in that order, tracked by m_contentExist. poped either registers the collected
 * parts as an unsolved simple-content extension or, after an error, falls back to anyType; unlike
 * the complex-content factory there is no model group, and attribute group references stay as
 * plain {uri, local} arrays.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using System.Collections;
	using ContentHandlerImpl = Pelvitia.XML.XBRL.Esax.StackableContentHandlerImpl;
	
	using Locator = Pelvitia.XML.XBRL.Sax.Locator;
	using Attributes = Pelvitia.XML.XBRL.Sax.Attributes;
	using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	using XMLSchemaParsingContext = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext;

	//* 
	//* Capsules the knowledge about extension simple content component generation.
	//* 
	
	public class XSCExtensionSimpleContentFactory:ContentHandlerImpl, XMLSchemaComponentFactory
	{
		
		/// <summary>
		/// Content states rise with the allowed child order: nothing yet, annotation, attributes
		/// and attribute groups, then anyAttribute; with no model group, the attribute state is 2
		/// here.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;

		private const int CONTENT_ANNOTATION = 1;

		private const int CONTENT_ATTRIBUTE = 2;

		private const int CONTENT_ANYATTRIBUTE = 3;
		
		private XSCComplexTypeDefinition m_complex; // complexTypeDefinition
		private XMLSchemaParsingContext m_context; // context
		private Locator m_locator; // locator
		
		/// <summary>
		/// Written only when resolution succeeds; earlier failures leave it unread, since poped
		/// then takes the error path.
		/// </summary>
		private System.String[] m_resolvedBaseName; // {uri, local}:resolved base name
		
		private int m_contentExist;
		private XSCAnnotationFactory m_annotationFactory;
		private Attributes m_attributes; // 引数に渡された属性
		private XSCAnnotation m_annotation;
		private XSCAttributeDeclarationFactory m_attrDeclFactory;
		/// <summary>
		/// Attribute uses are kept in reverse document order, because each new use is inserted at
		/// index 0.
		/// </summary>
		private System.Collections.ArrayList m_attrUseVec; // XSCAttributeUse's vector
		private XSCAttributeGroupDefinitionFactory m_attrGroupFactory;
		/// <summary>
		/// Each entry is the String[] returned by getRefString, inserted at index 0, so the list
		/// runs in reverse document order.
		/// </summary>
		private System.Collections.ArrayList m_attrGroupVec; // attribute group ref's vector
		private XSCWildcardFactory m_anyAttrFactory;
		private XSCWildcard m_wildcard;
		/// <summary>
		/// Set by any failure in create or by setError; once true, children are ignored and poped
		/// substitutes anyType.
		/// </summary>
		private bool m_isError;
		
		public XSCExtensionSimpleContentFactory()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attrUseVec = new System.Collections.ArrayList(10);
			m_attrGroupVec = new System.Collections.ArrayList(10);
        }

        public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
        {
            m_context = context;
            // Errors raised in create and poped use this locator taken at the start tag; errors
            // about children use the context's current locator.
            m_locator = new Locator(context.m_locator);

            // register this instance to the context
            push(context.m_reader, this);

            // get attributes and parent
            System.String attName;
            System.String baseName = null;
            int length = atts.getLength();
            for (int i = 0; i < length; i++)
            {
                System.String uri = atts.getURI(i);
                // Attributes with a null namespace are skipped; those in a namespace other than
                // XML Schema or no namespace pass without any check.
                if (uri != null)
                {
                    if (uri.Equals(XSCConstants.NS_XMLSCHEMA))
                    {
                        context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE, new String[] { atts.getQName(i), "extension" }, context.m_locator);
                    }
                    else if (uri.Equals(""))
                    {
                        attName = atts.getLocalName(i);
                        if (attName.Equals(Constants.ATTVAL_BASE))
                        {
                            baseName = atts.getValue(i);
                        }
                        else if (attName.Equals(Constants.ATTVAL_ID))
                        {
                            context.checkIdAttribute(atts.getValue(i),
                                "extension",
                                context.namespaceNameList.idTypeInstance);
                        }
                        else
                        {
                            context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE, new String[] { atts.getLocalName(i), "extension" }, context.m_locator);
                        }
                    }
                } // if (uri != null) {
            } // for (int i = 0; i < length; i++) {
            // Kept only when there was at least one attribute; the annotation factory otherwise
            // receives null.
            if (atts.getLength() > 0)
            {
                m_attributes = new Attributes(atts);
            }


            // set complexTypeDefinition in simple content handler
            m_complex = (XSCComplexTypeDefinition)parent;
            // validate base attribute
            if (baseName == null)
            {
                context.m_parser.OnError(XMLSchemaParser.ERR_MANDATORY_ATTRIBUTE_MISSING, new String[] { "extension", "base" }, m_locator);
                m_isError = true;
                return null;
            }
            if (baseName.Length == 0)
            {
                context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_NO_STRING, new String[] { "extension", "base" }, m_locator);
                m_isError = true;
                return null;
            }
            // validate QName, resolve prefix
            try
            {
                // On failure both a generic invalid-QName error and the exception's own error are
                // reported.
                baseName = context.validateQNameXMLRepresentation(baseName);
            }
            catch (XMLSchemaException e)
            {
                context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_QNAME, new String[] { "extension", "base", baseName }, m_locator);
                context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
                m_isError = true;
                return null;
            }
            try
            {
                m_resolvedBaseName = context.resolveQName(baseName);
            }
            catch (XMLSchemaException e)
            {
                m_context.m_parser.OnError(e.ErrorCode, m_locator);
                m_isError = true;
                return null;
            }
            if (m_resolvedBaseName == null)
			{
				context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_QNAME, new String[]{"extension", "base", baseName}, m_locator);
				m_isError = true;
				return null;
			}
			// Only bases in the XML Schema namespace are checked here; bases in other namespaces
			// pass unchecked, and a null namespace entry is guarded before comparing.
			if (m_resolvedBaseName[0] != null && m_resolvedBaseName[0].Equals(XSCConstants.NS_XMLSCHEMA))
			{
				// xs:anySimpleType is accepted at once, with no lookup in the root's type
				// definitions.
				if (m_resolvedBaseName[1].Equals("anySimpleType"))
				{
					return m_complex;
				}
				// xs:anyType is a complex type, so it is refused as the base of simple content.
				if (m_resolvedBaseName[1].Equals("anyType"))
				{
					context.m_parser.OnError(XMLSchemaParser.ERR_BASE_TYPE_NOT_SIMPLE, m_locator);
					m_isError = true;
					return null;
				}
				// Any other XML Schema name must be found among the root schema's type
				// definitions; an unknown local name in that namespace is reported as type not
				// found.
				XSCDataTypeDefinition typeDef = context.m_root.getTypeDefinitionVector(m_resolvedBaseName[0], m_resolvedBaseName[1]);
				if (typeDef == null)
				{
					context.m_parser.OnError(XMLSchemaParser.ERR_TYPE_NOT_FOUND, new System.String[]{m_resolvedBaseName[1]}, m_locator);
					m_isError = true;
					return null;
				}
			}
			// return the new instance
			return m_complex;
		}
		//*
		//* Implements the startElement method.<br>
		//* Dispatch to local XSParser nested classes. And reply to the context.
		//
		public override void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
		{
			// namespace validation
			if (!namespaceURI.Equals(XSCConstants.NS_XMLSCHEMA))
			{
				return ;
			}
			
			if (m_isError)
			{
				return ;
			}
			
			if (localName.Equals(Constants.ELM_ATTRIBUTE))
			{
				// Attributes and attribute groups are allowed at states up to 2, that is after
				// nothing, an annotation or other attributes; after anyAttribute (state 3) they
				// are refused.
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_SEQUENCE, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_ATTRIBUTE;
				if (m_attrDeclFactory == null)
				{
					m_attrDeclFactory = new XSCAttributeDeclarationFactory();
				}
				else
				{
					m_attrDeclFactory.reset();
				}
				XSCAttributeUse attrUse = m_attrDeclFactory.createLocal(m_context, atts, m_complex);
				// When the check finds the use already present in m_attrUseVec, it is not added
				// again.
				if (m_context.isMultiDefineAttrDecl(m_attrUseVec, attrUse))
				{
					return ;
				}
				if (attrUse != null)
				{
					m_attrUseVec.Insert(0, attrUse);
				}
				return ;
			}
				// attribute group
			else if (localName.Equals(Constants.ELM_ATTRIBUTEGROUP))
			{
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_SEQUENCE, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_ATTRIBUTE;
				if (m_attrGroupFactory == null)
				{
					m_attrGroupFactory = new XSCAttributeGroupDefinitionFactory();
				}
				else
				{
					m_attrGroupFactory.reset();
				}
				System.String[] attGroupRef = m_attrGroupFactory.getRefString(m_context, atts);
				if (attGroupRef != null)
				{
					m_attrGroupVec.Insert(0, attGroupRef);
				}
				return ;
			}
			else if (localName.Equals(Constants.ELM_ANYATTRIBUTE))
			{
				// anyAttribute is refused only when one was already seen; once it sets state 3,
				// every other child fails its own check, so it must come last.
				if (m_contentExist == CONTENT_ANYATTRIBUTE)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_PARTICLE_SEQUENCE, new System.String[]{"anyAttribute"}, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_ANYATTRIBUTE;
				if (m_anyAttrFactory == null)
				{
					m_anyAttrFactory = new XSCWildcardFactory();
				}
				else
				{
					m_anyAttrFactory.reset();
				}
				m_wildcard = (XSCWildcard) m_anyAttrFactory.createAnyAttr(m_context, atts, m_complex);
				return ;
			}
            else if (localName.Equals(Constants.ELM_ANNOTATION))
            {
                // An annotation is accepted only as the first child.
                if (m_contentExist != CONTENT_NOT_SPECIFIED)
                {
                    m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ELEMENT_SEQUENCE, new System.String[] { "extension" }, m_context.m_locator);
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
                    m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_complex, null);
                }
                else
                {
                    m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_complex, m_attributes);
                }
                return;
			}
			// Any other element in the XML Schema namespace is invalid inside extension.
			m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ELEMENT1, new String[]{localName, "extension"}, m_context.m_locator);
			setNullContentHandler();
		}
		/// <summary>
		/// Runs when this handler is popped; the repair on error depends on what contains the
		/// complex type.
		/// </summary>
		public override void  poped()
		{
			if (m_isError)
			{
				// set any type to base type
				System.Object parent = m_complex.Parent;
				// For a type directly under the schema, the base becomes anyType and the content
				// model is set absent.
				if (parent is XSCSchema)
				{
					m_complex.setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
					m_complex.setContentModel(XSCConstants.VARIETY_ABSENT, null);
				}
				else if (parent is XSCElementDeclaration)
				{
					// Under an element declaration, the element's type is replaced by an anyType
					// carrying the complex type's name and target namespace.
					XSCAnyType typeDef = new XSCAnyType(m_context.namespaceNameList);
					typeDef.setName(m_complex.getName());
					typeDef.setTargetNamespace(m_complex.getTargetNamespace());
					((XSCElementDeclaration) parent).setTypeDefinition(typeDef);
				}
				else
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_NOWHERE, new System.String[]{""}, m_locator);
					m_complex.setContentModel(XSCConstants.VARIETY_ABSENT, null);
				}
				return ;
			}
			
			// The parse status and the redefine flag are read now, at pop time, and stored in the
			// unsolved record.
			bool isSchemaParsing = m_context.m_parser.getParseStatus() == XSCConstants.PARSE_STATUS_PARSING;
			bool isRedefine = m_context.m_isRedefineContent;
			// register the unsolved object
			m_context.addUnsolved(new UnsolvedExtentedSimpleContent(m_complex, 
											m_resolvedBaseName, 
											m_attrUseVec, 
											m_attrGroupVec, 
											m_wildcard, 
											m_annotation, 
											isSchemaParsing, 
											isRedefine, 
											m_locator));
		}
		
		/// <summary>
		/// Prepares the instance for reuse while keeping the sub-factories; new lists are allocated
		/// rather than cleared, so lists already handed to an unsolved record stay unchanged.
		/// </summary>
		internal void  reset()
		{
			m_complex = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attributes = null;
			m_annotation = null;
			m_attrUseVec = new System.Collections.ArrayList(10);
			m_attrGroupVec = new System.Collections.ArrayList(10);
			m_wildcard = null;
			m_isError = false;
		}
		
		//
		// Utility Method
		//
		private void  setNullContentHandler()
		{
			// Puts the context's null handler on top so the current element's subtree never
			// reaches startElement.
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		/// <summary>
		/// Marks the failure and swallows the current element's subtree; poped will then fall back
		/// to anyType.
		/// </summary>
		internal void  setError()
		{
			m_isError = true;
			setNullContentHandler();
		}
	}
}
