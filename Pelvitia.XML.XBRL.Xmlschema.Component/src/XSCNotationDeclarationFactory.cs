/*
 * Builds an XSCNotationDeclaration from a notation element while the schema is read as a stream of
 * SAX-style events. create reads the element's attributes, reports each problem through the
 * parser's OnError, and returns the declaration or null. It also pushes this factory onto the
 * reader's handler stack, so the element's children arrive at startElement. startElement accepts
 * at most one annotation child and hands it to an XSCAnnotationFactory; any other schema element,
 * or a second annotation, is reported, and the rest of the content is routed to the context's null
 * content handler. create clears m_notation when neither identifier is given, and startElement
 * ignores all children while it is null.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	using System;
	using StackableContentHandlerImpl = Pelvitia.XML.XBRL.Esax.StackableContentHandlerImpl;
	using StackableContentHandler = Pelvitia.XML.XBRL.Esax.StackableContentHandler;
	using Attributes = Pelvitia.XML.XBRL.Sax.Attributes;
	using XMLSchemaException = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	using XMLSchemaParsingContext = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext;
	using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	
	/// <summary> Provides a methods to create XSCNotationDeclaration object. <br>
	/// 
	/// Create a XSCNotationDeclaration object that meet notation definition format directed by attributes
	/// and child elements, and return.
	/// 
	/// </summary>
	public class XSCNotationDeclarationFactory:StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>Value of system attribute to specify system identifier </summary>
		private const System.String SYSTEM_ATTR = "system";
		
		/// <summary>Value of public attribute to specify public identifier </summary>
		private const System.String PUBLIC_ATTR = "public";
		
		/// <summary>
		/// m_contentExist tracks which child content has been seen; the annotation state is its
		/// only non-initial value, which limits a notation to one annotation.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		
		private XSCNotationDeclaration m_notation;
		
        private XMLSchemaParsingContext m_context                = null;
        private int                     m_contentExist;
		private Attributes m_attributes                  = null;
		private XSCAnnotationFactory m_annotationFactory          = null;
		
		/// <summary>
        /// constructor
        /// </summary>
		public XSCNotationDeclarationFactory():base()
		{
            InitBlock();
        }
		
        /// <summary>
        /// Initialized the field variables.
        /// </summary>
        private void InitBlock()
        {
            this.m_contentExist               = CONTENT_NOT_SPECIFIED;
        }
   
        /// <summary>
        /// Create XSCNotationDeclaration object.
        /// </summary>
        /// <param name="context">XMLSchemaParsingContext object</param>
        /// <param name="atts">attributes of the notation element</param>
        /// <param name="parent">parent of the model object</param>
        /// <returns>XMLSchemaComponent object if succeeded, null if failed</returns>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
		    this.m_context = context;
		    
		    // Pushed before any check, so this handler receives the element's children even when
		    // create later returns null.
		    push(context.m_reader, this);
		    
		    // get attributes
		    int length = atts.getLength();
		    
		    System.String name       = null;
		    System.String publicId   = null;
            System.String systemId   = null;
            System.String id         = null;
		    Attributes    attributes = null;
		    int i;
		    for (i = 0; i < length; i++)
		    {
				System.String namespaceuri = atts.getURI(i);
				
		        // Attributes whose URI is null are skipped entirely.
		        if (namespaceuri != null)
		        {
		            if (namespaceuri.Equals("http://www.w3.org/2001/XMLSchema"))
		            {
		                // Attributes in the XML Schema namespace itself are not allowed on
		                // notation and are reported with 5929; unknown unqualified attributes get
		                // the same error below.
		                context.m_parser.OnError(5929, new System.String[]{atts.getQName(i), "notation"}, context.m_locator);
		            }
		            else if (namespaceuri.Equals(""))
		            {
		                System.String attrName = atts.getLocalName(i);

                        if (attrName.Equals("id"))
		                {
                            id = context.checkIdAttribute(atts.getValue(i), "notation", context.namespaceNameList.idTypeInstance);
                        }
		                else if (attrName.Equals("name"))
		                {
		                    name = atts.getValue(i);
		                }
		                else if (attrName.Equals(PUBLIC_ATTR))
		                {
		                    publicId = atts.getValue(i);
		                }
		                else if (attrName.Equals(SYSTEM_ATTR))
		                {
		                    systemId = atts.getValue(i);
		                }
		                else
		                {
		                    context.m_parser.OnError(5929, new System.String[]{atts.getLocalName(i), "notation"}, context.m_locator);
		                }
		            }
		            else
		            {
		                // Attributes from any other namespace are collected in a list created on
		                // first need, and that list is attached to the declaration at the end.
		                if (attributes == null)
		                {
		                    attributes = new Attributes();
		                }
		                attributes.addAttribute(namespaceuri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
		            }
		        }
		    }
		    // A full copy of every attribute is kept for startElement, which passes it to the
		    // annotation factory.
		    if (atts.getLength() > 0)
		    {
		        m_attributes = new Attributes(atts);
		    }
		    
		    // The name is required: a missing name reports 5930, an empty one reports 5932, and a
		    // value that fails NCName validation reports 5931 followed by the underlying error.
		    // Each of these returns null.
		    if (name == null)
		    {
		        context.m_parser.OnError(5930, new System.String[]{"notation", "name"}, context.m_locator);
		        return null;
		    }
		    if (name.Length == 0)
		    {
		        context.m_parser.OnError(5932, new System.String[]{"notation", "name"}, context.m_locator);
		        return null;
		    }
		    try
		    {
		        name       = context.validateNCNameXMLRepresentation(name);
		    }
		    catch (XMLSchemaException schemaexception)
		    {
		        context.m_parser.OnError(5931, new System.String[]{"notation", "name", name}, context.m_locator);
		        context.m_parser.OnError(schemaexception.ErrorCode, schemaexception.Message, context.m_locator);
		        return null;
		    }
		    
		    m_notation = new XSCNotationDeclaration(context.m_root, parent, context.namespaceNameList);
		    
		    m_notation.setName(name);
		    m_notation.setTargetNamespace(context.m_targetNamespace);
            
			// An empty public or system value is reported with 5932 and then treated as absent; a
			// non-empty value is whitespace-collapsed, so "  a   b " becomes "a b".
			if (publicId != null)
			{
				if (publicId.Length == 0)
				{
					context.m_parser.OnError(5932, new System.String[]{"notation", PUBLIC_ATTR}, context.m_locator);
					publicId = null;
				}
				else
				{
					publicId = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(publicId, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
				}
			}
			if (publicId != null)
			{
				m_notation.setPublicIdentifier(publicId);
			}
			if (systemId != null)
			{
				if (systemId.Length == 0)
				{
					context.m_parser.OnError(5932, new System.String[]{"notation", SYSTEM_ATTR}, context.m_locator);
					systemId = null;
				}
				else
				{
					systemId = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(systemId, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
				}
			}
			if (systemId != null)
			{
				m_notation.setSystemIdentifier(systemId);
			}
			
			// At least one identifier must survive the checks above; otherwise error 6090 is
			// reported and m_notation is cleared, so startElement ignores the children.
			if((systemId == null) && (publicId == null))
			{
				context.m_parser.OnError(6090, context.m_locator);
				m_notation = null;
				return null;
			}
			
			if (id != null) 
			{
				m_notation.setId(id);
			}
			if (attributes != null) 
			{
				m_notation.setNonSchemaNsAttributes(attributes);
			}

			return m_notation;
		}
		
		/// <param name="localName">local name of current element
		/// </param>
		/// <param name="atts"> attributes of current element
		/// </param>
		public override void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
		{
			// Elements outside the XML Schema namespace are ignored here.
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
			{
				return ;
			}
			
			if (m_notation == null)
			{
				return ;
			}
			
			if (localName.Equals("annotation"))
			{
				// A second annotation is reported with 5896, and the null content handler takes
				// over the rest of the content.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5896, new System.String[]{"notation"}, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_ANNOTATION;
				// The annotation factory is created once and reset on later uses, so one instance
				// serves every notation this handler reads.
				if (m_annotationFactory == null)
				{
					m_annotationFactory = new XSCAnnotationFactory();
				}
				else
				{
					m_annotationFactory.reset();
				}
				// When the notation element had any attributes, their saved copy is passed along
				// with the annotation's own attributes.
				if (m_attributes == null)
				{
					m_notation.setAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_notation, null));
				}
				else
				{
					m_notation.setAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_notation, m_attributes));
				}
			}
			else
			{
				// Any other schema child is not allowed in notation; it is reported with 6120, and
				// the remaining content goes to the null handler.
				m_context.m_parser.OnError(6120, new System.String[]{localName, "notation"}, m_context.m_locator);
				setNullContentHandler();
			}
		}
		
		/// <summary>
		/// Clears the child-content state and the saved attributes before the factory is reused;
		/// m_notation and the annotation factory are kept.
		/// </summary>
		internal void reset()
		{
			m_contentExist = 0;
		   	m_attributes = null;
		}
		
		private void setNullContentHandler()
		{
			// Pushing the context's null content handler makes it, instead of this factory,
			// receive the events that follow.
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		/// <summary>
		/// Drops the declaration being built and routes the remaining content to the null handler.
		/// </summary>
		internal void setError()
		{
			m_notation = null;
			setNullContentHandler();
		}
	}
}
