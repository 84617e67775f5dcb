using System;
using System.Collections;
using System.IO;

using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary> This Factory class is created to create the XSCSchema component
	/// which is represented by a "redefine" element in the schema document.
	/// 
	/// </summary>
	public class XSCRedefineSchemaFactory : XSCSchemaFactory
	{
		private ArrayList m_annotation;
		private XSCComplexTypeDefinition m_complex;
		private XSCAttributeGroupDefinition m_attrGroup;
		private XSCModelGroupDefinition m_modelGroup;
		private XMLSchemaParsingContext m_parentContext;
		private bool m_isSchemaContent;
		private const int CONTENT_NOT_SPECIFIED = 0; //Content Status is Not Specified
		private const int CONTENT_ANNOTATION = 1; //Status of annotation contents only
		private const int CONTENT_COMPONENT = 2; //Status of containing a structure other than the annotation
		/// <summary>
		/// A copy of the redefine element's attributes, kept for building the schema after the
		/// redefined document has been parsed.
		/// </summary>
		private Attributes m_attributesInclude;
		
		private void  InitBlock()
		{
			m_annotation = new ArrayList(10);
		}
		
		internal XSCRedefineSchemaFactory(NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			m_elemName = "redefine";
		}
		
		/// <summary> It is the case of the schema redefinition processing, when carrying out a redefinition handling.
		/// The XMLSchemaPool class is possessed, the referred object is registered and the creating processing is carried out.
		/// 
		/// </summary>
		/// <param name="namespaceURI">It is a namespaceURI which handles an element now. 
		/// </param>
		/// <param name="localName">It is a localName which handles an element now.
		/// </param>
		/// <param name="qName">It is a qName which handles an element now.
		/// </param>
		/// <param name="atts">It is the attribute which the element currently handled retains.
		/// </param>
		/// <param name="context">It is a context for use of the processing of a grammar check.
		/// </param>
		/// <returns> <CODE>true<CODE>. It moves to the Redefine Element processing of the schema document parse.
		/// 
		/// <CODE>false<CODE>. when carrying out the creating processing which referred and made the schema document parse of include.
		/// </returns>
		public bool createParser(System.String namespaceURI, System.String localName, System.String qName, Attributes atts, XMLSchemaParsingContext context)
		{
			// Set the current object.
			push(context.m_reader, this);
			
			// The parent schema and context are saved here, because create() later replaces
			// context.m_root with the redefined schema.
			m_parent = context.m_root;
			m_parentContext = context;
			
			int length = atts.getLength();
			System.String schemaLocation = null;
			
			for (int i = 0; i < length; ++i)
			{
				System.String atURI = atts.getURI(i);
				if (atURI != null)
				{
					// Attributes in the XML Schema namespace are reported as errors. Attributes in
					// any other non-empty namespace are skipped silently.
					if (atURI.Equals("http://www.w3.org/2001/XMLSchema"))
					{
						//error 
						context.m_parser.OnError(5929, new System.String[]{atts.getQName(i), m_elemName}, context.m_locator);
						continue ;
					}
					else if (atURI.Equals(""))
					{
						//Analysis of each attribute
						System.String atLocalName = atts.getLocalName(i);
						
						if (atLocalName.Equals("id"))
						{
							//Processing is continued when analyzing the import element.
							context.checkIdAttribute(atts.getValue(i), "redefine", context.namespaceNameList.idTypeInstance);
					    }
					    else if (atLocalName.Equals("schemaLocation"))
					    {
					        schemaLocation = atts.getValue(i);
					    }
					    else 
					    {
					        //error
					        context.m_parser.OnError(5929, new System.String[]{atts.getLocalName(i), m_elemName}, context.m_locator);
					        continue ;
					    }
					}
				}
			}
			
			// It keeps so that it might use it when carrying out creating processing after
			// quitting the processing of the schema document parse of redefine.
			m_attributesInclude = (atts.getLength() > 0)?new Attributes(atts):null;
			
			// A missing or empty schemaLocation gives only a warning, and false tells the caller
			// to handle the element as something other than a normal redefine.
			if (schemaLocation == null)
			{
				//Warning if schemaLocation does not appear
				context.m_parser.OnWarning(4496, new System.String[]{m_elemName, "schemaLocation"}, context.m_locator);
				return false; // Discuss because it isn't normal redefine.
			}

			if (schemaLocation.Length == 0)
			{
				//Warning if schemaLocation is empty
				context.m_parser.OnWarning(4498, new System.String[]{m_elemName, "schemaLocation"}, context.m_locator);
				return false; // Discuss because it isn't normal redefine.
			}

			// Whitespace is collapsed before the location is resolved against the current schema's
			// URI.
			schemaLocation = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(schemaLocation, XSCSimpleTypeDefinition.WHITESPACE_COLLAPSE);
			System.String systemId = FiXmlSystemId.GetAbsolutePath(context.m_parser.m_schemaResourceURI, schemaLocation);
			
			// Search in the schema pool is carried out when the schema
			EntityResolver entityResolver = context.m_parser.getEntityResolver();
			InputSource inputSource = null;
			if (entityResolver != null)
			{
				try
				{
					if (entityResolver is XSEntityResolver)
					{
						inputSource = ((XSEntityResolver) entityResolver).resolveEntity(null, systemId, context.m_targetNamespace);
					}
					else
					{
						inputSource = entityResolver.resolveEntity(null, systemId);
					}
				}
				catch (IOException ex)
				{
					throw ex;
				}
			}
			
			if (inputSource == null)
			{
				inputSource = new InputSource(systemId);
			}
			else
			{
				// The resolver's system ID replaces the computed one, so the pool lookups and the
				// parse use the resolved location.
				systemId = inputSource.getSystemId();
			}
			
			// Search for the by input of system resource
			m_schema = context.m_parser.getRecursiveSchema(context.m_targetNamespace, systemId);
			// A schema already being parsed higher up the chain for this namespace and location is
			// linked as a recursive redefine, not parsed again. It is added to the redefined list
			// only once.
			if (m_schema != null)
			{
				m_parent.addRedefinedRecursive(m_schema);
				System.Collections.ArrayList redefinedSchemas = m_parent.getRedefinedSchemas();
				if (redefinedSchemas == null || (redefinedSchemas != null && !redefinedSchemas.Contains(m_schema)))
				{
					m_parent.addRedefinedSchema(m_schema);
				}
				m_parentContext.m_isRedefineContent = true;
				return true;
			}
			
			XMLSchemaPool pool = m_parent.getSchemaPool();
			
			// Search for the by input of system resource
			m_schema = pool.getSchemaByURI(systemId);
			if (m_schema != null)
			{
				// targetnamespace check whether it is the same as the targetnamespace of object,
				// when the targetnamespace of definition xml document is defined.
				if ((context.m_targetNamespace == null && context.m_targetNamespace == (System.Object)m_schema.getTargetNamespace()) || (context.m_targetNamespace != null && context.m_targetNamespace.Equals(m_schema.getTargetNamespace())))
				{
					System.Collections.ArrayList includedRecursive = m_schema.getIncludedRecursive();
					if (!includedRecursive.Contains(m_schema))
					{
						m_parent.addIncludedRecursive(m_schema);
					}
					System.Collections.ArrayList redefinedSchemas = m_parent.getRedefinedSchemas();
					if (redefinedSchemas == null || (redefinedSchemas != null && !redefinedSchemas.Contains(m_schema)))
					{
						m_parent.addRedefinedSchema(m_schema);
					}
					m_parentContext.m_isRedefineContent = true;
					return true;
				}
			}
			
			// The sub-parser is created once and reset on later use. It inherits warning options,
			// the pool, unresolved references and the resolver from the outer parse.
			if (m_parser == null)
			{
				m_parser = new XMLSchemaParser(m_namespaceNames);
			}
			else
			{
				m_parser.reset();
			}
			
			m_parser.setParser(XMLSchemaParser.PARSE_STATE_REDEFINE, context.m_targetNamespace, null, this);
			m_parser.setUserOptionWarning(context.m_bUserOptionWarning);
			m_parser.setSchemaPool(context.m_schemaPool);
			context.copyUnsolved(m_parser.m_context);
			m_parser.setEntityResolver(entityResolver);
			
			try
			{
				m_parser.parse(inputSource, (System.Xml.XmlTextReader) null, context.m_parser.m_errorHandler, context.m_parser);
			}
			catch (System.Xml.XmlException ex)
			{
				throw ex;
			}
			catch (IOException)
			{
				// Redefine proper continuation as for the schema which is not a non-existing filed nor a schema document, case of the warning.
				context.m_parser.OnWarning(6247, new System.String[]{inputSource.getSystemId()}, context.m_locator);
				return false;
			}
			catch (System.Net.WebException)
			{
				// Redefine proper continuation as for the schema which is not a non-existing filed nor a schema document, case of the warning.
				context.m_parser.OnWarning(6247, new System.String[]{inputSource.getSystemId()}, context.m_locator);
				return false;
			}
			
			return true;
		}
		
		/// <summary> The creating processing of the XSCSchema component is carried out.
		/// 
		/// </summary>
		/// <param name="context">It is a context for use of the processing of a grammar check.
		/// </param>
		/// <param name="atts">It is the attribute which the schema element which is now handled
		/// retains.
		/// </param>
		/// <param name="parent">It is the parent component of the XSCSchema component which must create.
		/// </param>
		/// <returns> The created XSCSchema component
		/// </returns>
		public override XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			
			// Set the current object.
			push(context.m_reader, this);
			
			m_isSchemaContent = true;
			// The new schema becomes the context root, so components parsed inside the redefined
			// document attach to it.
			m_schema = new XSCSchema(context.namespaceNameList);
			m_schema.setSchemaPool(context.m_schemaPool);
			m_schema.setRoot(m_parent.getRoot(), m_parent);
			m_schema.setSystemId(m_context.m_parser.m_schemaResourceURI);
			m_context.m_root = m_schema;
			
			// Bag of the check of the foundation element of schema check of attribute(Excluding targetNamespace)
			checkAttributes(atts, "schema", context);
			
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}
			
			System.String parentTargetNamespace = m_parent.getTargetNamespace();
			
			//Check the consistency of targetNamespace.
			if (parentTargetNamespace == null)
			{
				//If parentTargetNamespace is null, targetNamespace must also be null.
				if (m_namespace != 0)
				{
					m_context.m_parser.OnWarning(4503, new System.String[]{m_elemName}, m_context.m_locator);
					m_schema = null;
					return null;
				}
			}
			else if (m_namespace != 0)
			{
				//m_namespace holds an index and not an actual namespace name.
				//If a namespace name doesn't agree with parentTargetNamespace, the redefinition is dropped.
				if (!parentTargetNamespace.Equals(m_namespaceNames[m_namespace]))
				{
					m_context.m_parser.OnWarning(4503, new System.String[]{m_elemName}, m_context.m_locator);
					m_schema = null;
					return null;
				}
				context.m_isTargetNamespaceExist = true;
			}
			else
			{
				//If a namespace name doesn't exist, m_namespace inputs the index of parentTargetNamespace.
				m_namespace = m_namespaceNames.intern(parentTargetNamespace);
			}
			
			System.String targetNamespace = m_namespaceNames[m_namespace];
			context.m_targetNamespace = targetNamespace;
			m_schema.setTargetNamespace(targetNamespace);
			
			// Bag of the check of the attribute of rendering of attributeFormDefault
			if (m_attrDefault != null)
			{
				checkAttributeFormDefaultAttribute(m_attrDefault);
			}

			// Bag of the check of the attribute of rendering of blockDefaut
			if (m_blockDefault != null)
			{
				checkBlockDefaultAttribute(m_blockDefault);
			}

			// Bag of the check of the attribute of rendering of elementFormDefault
			if (m_elemDefault != null)
			{
				checkElementFormDefaultAttribute(m_elemDefault);
			}

			// Bag of the check of the attribute of rendering of finalDefault
			if (m_finalDefault != null)
			{
				checkFinalDefaultAttribute(m_finalDefault);
			}
			
			// Check value of form of version attribute
			if (m_version != null)
			{
				checkVersionAttribute(m_version);
			}
			
			// xml:lang attribute check
			System.String lang = atts.getValue("http://www.w3.org/XML/1998/namespace", "lang");
			if (lang != null)
			{
				checkLangAttribute(lang, atts);
			}
			
			// The schema is registered with the parent only after every check has passed. Failures
			// before this point return null without registering it.
			m_parent.addRedefinedSchema(m_schema);
			
			return m_schema;
		}
		
		public override void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
		{
			if (!(namespaceURI.Equals("http://www.w3.org/2001/XMLSchema")))
			{
				return ;
			}
			
			// When m_schema is null, create() rejected the schema, and every child is ignored.
			if (m_schema == null)
			{
				// Processing is omitted when the schema component creating processing was canceled.
				return ;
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
				
				// Annotations inside the redefined document belong to that schema and are
				// collected for poped(). Annotations directly under redefine are parsed in the
				// parent context but not stored.
				XMLSchemaParsingContext pcontext = (!m_isSchemaContent)?m_parentContext:m_context;
				XSCAnnotation annotation;
				if (m_attributes == null)
				{
					annotation = (XSCAnnotation) m_annotationFactory.create(pcontext, atts, m_schema, null);
				}
				else
				{
					annotation = (XSCAnnotation) m_annotationFactory.create(pcontext, atts, m_schema, m_attributes);
				}
				if (m_isSchemaContent && annotation != null)
				{
					m_annotation.Add(annotation);
				}
			}
			else if (m_isSchemaContent)
			{
				base.startElement(namespaceURI, localName, qName, atts);
			}
			else
			{
				// Directly under redefine, only simpleType, complexType, attributeGroup and group
				// are allowed. Each one marks the content as present and is built into the parent
				// schema.
				if (localName.Equals("simpleType"))
				{
					m_contentExist = CONTENT_COMPONENT;
					
					if (m_simpleTypeFactory == null)
					{
						m_simpleTypeFactory = new XSCSimpleTypeDefinitionFactory();
					}
					else
					{
						m_simpleTypeFactory.reset();
					}
					
					m_simpleTypeFactory.create(m_parentContext, atts, m_parent);
				}
				else if (localName.Equals("complexType"))
				{
					m_contentExist = CONTENT_COMPONENT;
					
					if (m_complexTypeFactory == null)
					{
						m_complexTypeFactory = new XSCComplexTypeDefinitionFactory();
					}
					else
					{
						m_complexTypeFactory.reset();
					}
					
					m_complex = (XSCComplexTypeDefinition) m_complexTypeFactory.create(m_parentContext, atts, m_parent);
				}
				else if (localName.Equals("attributeGroup"))
				{
					m_contentExist = CONTENT_COMPONENT;
					
					if (m_attributeGroupFactory == null)
					{
						m_attributeGroupFactory = new XSCAttributeGroupDefinitionFactory();
					}
					else
					{
						m_attributeGroupFactory.reset();
					}
					
					m_attrGroup = (XSCAttributeGroupDefinition) m_attributeGroupFactory.create(m_parentContext, atts, m_parent);
				}
				else if (localName.Equals("group"))
				{
					m_contentExist = CONTENT_COMPONENT;
					
					if (m_modelGroupDefFactory == null)
					{
						m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
					}
					else
					{
						m_modelGroupDefFactory.reset();
					}
					
					m_modelGroup = (XSCModelGroupDefinition) m_modelGroupDefFactory.createGlobal(m_parentContext, atts, m_parent);
				}
				else
				{
					// Since it is not a 'annotation', 'simpleType', 'complexType',
					// 'attributeGroup', 'group' element, it makes it the error.
					m_parentContext.m_parser.OnError(6120, new System.String[]{localName, m_elemName}, m_parentContext.m_locator);
					setNullContentHandler();
				}
			}
		}
		
		public override void  poped()
		{
			// This branch ends the redefine element itself. If no component other than an
			// annotation appeared, error 6099 is reported.
			if (!m_isSchemaContent)
			{
				m_parentContext.m_isRedefineContent = false;
				if (m_schema == null)
				{
					// Processing is omitted when the schema component creating processing was canceled.
					return ;
				}
				if (m_contentExist < CONTENT_COMPONENT)
				{
					m_context.m_parser.OnError(6099, m_context.m_locator);
				}
			}
			else
			{
				//Reset of Context
				m_context = m_parentContext;
				m_parentContext.m_isRedefineContent = true;
				m_isSchemaContent = false;
				if (m_schema == null)
				{
					// Processing is omitted when the schema component creating processing was canceled.
					return ;
				}
				for (int i = 0, n = m_annotation.Count; i < n; i++)
				{
					m_schema.addAnnotation((XSCAnnotation) m_annotation[i]);
				}
				m_schema.getSchemaPool().addSchema(new InputSource(m_schema.getSystemId()), m_schema, m_context);
			}
		}
		
		public override void  reset()
		{
			base.reset();
			
			m_isSchemaContent = false;
			// A new list is created rather than cleared, so a schema that took the old annotations
			// is not affected.
			m_annotation = new ArrayList(10);
			m_complex = null;
			m_attrGroup = null;
			m_modelGroup = null;
		}
	}
}
