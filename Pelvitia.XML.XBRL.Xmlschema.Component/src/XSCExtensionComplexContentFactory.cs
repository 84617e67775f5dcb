/*
 * Builds the content of a complex type that extends a base type through complex content, acting as
 * a stacked SAX handler for the extension element. create reads and checks the base and id
 * attributes, resolves the base QName and pushes this handler so that startElement receives the
 * children. startElement enforces child order through m_contentExist and hands each child to a
 * reused sub-factory, collecting a particle, attribute uses, attribute group references, a
 * wildcard and an annotation. When the handler is popped, poped either registers everything with
 * the context as an unsolved extension or, after an error, falls back to anyType; reset clears
 * per-element state so one instance can serve the next extension element.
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
	//* Capsules the knowledge about extension complex content component generation.
	//* 
	
	public class XSCExtensionComplexContentFactory:ContentHandlerImpl, XMLSchemaComponentFactory
	{
		
		/// <summary>
		/// Content states rise in the order children may appear: nothing yet, annotation, one model
		/// group, attributes and attribute groups, then anyAttribute; startElement compares
		/// m_contentExist against them to reject children that come out of order.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;

		private const int CONTENT_ANNOTATION = 1;

		private const int CONTENT_MODELGROUP = 2;

		private const int CONTENT_ATTRIBUTE = 3;

		private const int CONTENT_ANYATTRIBUTE = 4;
		
		internal protected XSCComplexTypeDefinitionFactory m_complexFactory; // complexTypeDef factory

		private XSCComplexTypeDefinition m_complex; // complexTypeDefinition
		private XMLSchemaParsingContext m_context; // context
		private Locator m_locator; // locator
		
		/// <summary>
		/// Written only when create gets as far as resolving the base; on earlier failures it keeps
		/// its old value, but poped then takes the error path and does not read it.
		/// </summary>
		private System.String[] m_resolvedBaseName; // {uri, local}:resolved base name
		
		/// <summary>
		/// Highest content state reached so far among the children of the current extension
		/// element.
		/// </summary>
		private int m_contentExist;
		private XSCAnnotationFactory m_annotationFactory;
		/// <summary>
		/// Holds a copy only when the extension element had at least one attribute; it is passed to
		/// the annotation factory, which otherwise receives null.
		/// </summary>
		private Attributes m_attributes; // 引数に渡された属性
		private XSCAnnotation m_annotation;
		private XSCModelGroupDefinitionFactory m_modelGroupDefFactory;
		private XSCModelGroupFactory m_modelGroupFactory;
		private XSCParticle m_particle;
		private XSCAttributeDeclarationFactory m_attrDeclFactory;
		/// <summary>
		/// Attribute uses are kept in reverse document order, because each new use is inserted at
		/// index 0.
		/// </summary>
		private System.Collections.ArrayList m_attrUseVec; // XSCAttributeUse's vector
		private XSCAttributeGroupDefinitionFactory m_attrGroupFactory;
		private System.Collections.ArrayList m_attrGroupVec; // attribute group {uri, local}'s vector
		private XSCWildcardFactory m_anyAttrFactory;
		private XSCWildcard m_wildcard;
		/// <summary>
		/// Set by any failure in create or by setError; once true, startElement ignores every child
		/// and poped substitutes anyType.
		/// </summary>
		private bool m_isError;
		
		public XSCExtensionComplexContentFactory()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attrUseVec = new System.Collections.ArrayList(10);
			m_attrGroupVec = new System.Collections.ArrayList(10);
		}
		
		/// <summary>
		/// The parent must be an XSCComplexTypeDefinition; it is returned when the base attribute
		/// is valid, otherwise null is returned after an error is reported and m_isError is set.
		/// </summary>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			// Errors raised in create and poped use this locator, built from the context's locator
			// at the start tag; errors about child elements use the context's current locator
			// instead.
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
				// Attributes with a null namespace are skipped, and those in a namespace other
				// than XML Schema or no namespace are accepted without any check.
				if (uri != null)
				{
					if (uri.Equals(XSCConstants.NS_XMLSCHEMA))
					{
						context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE, new String[]{atts.getQName(i), "extension"}, context.m_locator);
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
							context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE, new String[]{atts.getLocalName(i), "extension"}, context.m_locator);
						}
					}
				} // if (uri != null) {
			} // for (int i = 0; i < length; i++) {
			if (atts.getLength()>0){
				m_attributes = new Attributes(atts);
			}
			
			// set complexTypeDefinition in simple content handler
			m_complex = (XSCComplexTypeDefinition) parent;
			// validate base attribute
			if (baseName == null)
			{
				context.m_parser.OnError(XMLSchemaParser.ERR_MANDATORY_ATTRIBUTE_MISSING, new String[]{"extension", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			if (baseName.Length == 0)
			{
				context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_NO_STRING, new String[]{"extension", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			// validate QName, resolve prefix
			try
			{
				// The validated form replaces the raw value; on failure both a generic
				// invalid-QName error and the exception's own error are reported.
				baseName = context.validateQNameXMLRepresentation(baseName);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ATTRIBUTE_QNAME, new String[]{"extension", "base", baseName}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				m_isError = true;
				return null;
			}
			try
			{
				// An unresolvable base can surface either as an exception or as a null result;
				// both are treated as errors.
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
            // A base of xs:anySimpleType is refused for complex content; the namespace entry may
            // be null, so it is tested before comparing.
            if (m_resolvedBaseName[0] != null && m_resolvedBaseName[0].Equals(XSCConstants.NS_XMLSCHEMA))
            {
                if (m_resolvedBaseName[1].Equals("anySimpleType"))
                {
                    context.m_parser.OnError(5982, m_locator);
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
			
			XSCAttributeUse attrUse;
			System.String[] attrGroupRef;
			
			if (localName.Equals(Constants.ELM_GROUP))
			{
				// A model group is allowed only while the state is CONTENT_NOT_SPECIFIED or
				// CONTENT_ANNOTATION, so at most one appears and it must come before attributes;
				// for example a sequence after an attribute (state 3) fails 3 > 1. The null
				// handler then swallows the rejected element and its subtree.
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_PARTICLE_SEQUENCE, new System.String[]{"group"}, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_MODELGROUP;
				// Sub-factories are created on first use and reset on each later use.
				if (m_modelGroupDefFactory == null)
				{
					m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
				}
				else
				{
					m_modelGroupDefFactory.reset();
				}
				m_particle = (XSCParticle) m_modelGroupDefFactory.createLocal(m_context, atts, m_complex, 2);
				return ;
			}
			if (localName.Equals(Constants.ELM_ALL))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_PARTICLE_SEQUENCE, new System.String[]{"all"}, m_context.m_locator);
					setNullContentHandler();
					return ;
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
				m_particle = (XSCParticle) m_modelGroupFactory.create(m_context, atts, m_complex, 2, XSCConstants.COMPOSITOR_ALL);
				return ;
			}
			if (localName.Equals(Constants.ELM_CHOICE))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_PARTICLE_SEQUENCE, new System.String[]{"choice"}, m_context.m_locator);
					setNullContentHandler();
					return ;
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
				m_particle = (XSCParticle) m_modelGroupFactory.create(m_context, atts, m_complex, 2, XSCConstants.COMPOSITOR_CHOICE);
				return ;
			}
			if (localName.Equals(Constants.ELM_SEQUENCE))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_PARTICLE_SEQUENCE, new System.String[]{"sequence"}, m_context.m_locator);
					setNullContentHandler();
					return ;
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
				m_particle = (XSCParticle) m_modelGroupFactory.create(m_context, atts, m_complex, 2, XSCConstants.COMPOSITOR_SEQUENCE);
				return ;
			}
			if (localName.Equals(Constants.ELM_ATTRIBUTE))
			{
				// Attributes and attribute groups may follow an annotation, a model group or each
				// other (states up to 3), but not anyAttribute (state 4).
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
				attrUse = m_attrDeclFactory.createLocal(m_context, atts, m_complex);
				// When the check finds the use already present in m_attrUseVec, it is not added a
				// second time.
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
				attrGroupRef = m_attrGroupFactory.getRefString(m_context, atts);
				if (attrGroupRef != null)
				{
					// Stored as a QNameChameleon built from the {uri, local} pair and the
					// context's namespace list, not as the raw array.
					m_attrGroupVec.Insert(0, new QNameChameleon(attrGroupRef[0], attrGroupRef[1], m_context.namespaceNameList));
				}
				return ;
			}
			else if (localName.Equals(Constants.ELM_ANYATTRIBUTE))
			{
				// anyAttribute is refused only when one was already seen; once it sets state 4,
				// every other child fails its own check, so it must be the last child.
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
                return ;
			}
			// Any other element in the XML Schema namespace is invalid inside extension.
			m_context.m_parser.OnError(XMLSchemaParser.ERR_INVALID_ELEMENT1, new String[]{localName, "extension"}, m_context.m_locator);
			setNullContentHandler();
		}
		/// <summary>
		/// Runs when this handler is popped at the end of the extension element; the repair on
		/// error depends on what contains the complex type.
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
					// Any other parent is reported as an error and the content model is set
					// absent.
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
			m_context.addUnsolved(new UnsolvedExtentedComplexContent(m_complex, 
											m_resolvedBaseName, 
											m_particle, 
											m_attrUseVec, 
											m_attrGroupVec, 
											m_wildcard, 
											m_annotation, 
											isSchemaParsing, 
											isRedefine, 
											m_locator));
		}
		
		/// <summary>
		/// Prepares the instance for another extension element while keeping the sub-factories;
		/// fresh lists are allocated instead of clearing the old ones, so lists already handed to
		/// an unsolved record in poped stay unchanged. m_context and m_locator are overwritten by
		/// the next create.
		/// </summary>
		internal void  reset()
		{
			m_complex = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attributes = null;
			m_annotation = null;
			m_particle = null;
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
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		/// <summary>
		/// Marks the failure and swallows the current element's subtree; poped will then take the
		/// anyType path.
		/// </summary>
		internal void  setError()
		{
			m_isError = true;
			setNullContentHandler();
		}
	}
}
