/*
 * Builds an attribute group definition while an XML Schema document is being read as a stream of
 * element events. There are two entry points. `create` handles the named definition form, and
 * `getRefString` handles the `ref` form, returning a resolved namespace and local name pair. Both
 * push this factory onto the reader's handler stack, so that child elements arrive at
 * `startElement`. `startElement` enforces the order annotation, then attributes and attribute
 * group references, then one anyAttribute. It hands each child to a lazily created child factory
 * and queues group references for later resolution in the parsing context. Inside redefine
 * content, `poped` records the finished group with its base group when the handler leaves the
 * stack, and `reset` clears per-element state so a parent factory can reuse the instance.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	public class XSCAttributeGroupDefinitionFactory:StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// The numeric order of these content kinds encodes the allowed child sequence, since
		/// `startElement` rejects attributes with `m_contentExist &gt; CONTENT_ATTRIBUTE`, so that
		/// annotation (1) &lt; attribute (2) &lt; anyAttribute (3).
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_ATTRIBUTE = 2;
		private const int CONTENT_ANYATTRIBUTE = 3;
		
		/// <summary>
		/// Attributes in this namespace on the attributeGroup tag are reported as errors, while
		/// child elements outside it are silently ignored by `startElement`.
		/// </summary>
		private const System.String XML_SCHEMA_URI = "http://www.w3.org/2001/XMLSchema";
		
		private const short ERROR_INDIVIDUAL_ELEMENT_MISPLACE = 5895;
		private const short ERROR_USE_ATTRIBUTE_NAME_DUPLICATE_NO_NS = 5904;
		private const short ERROR_USE_ATTRIBUTE_NAME_DUPLICATE = 5908;
		private const short ERROR_ATTRIBUTE_GROUP_CIRCULAR_REF = 5917;
		private const short ERROR_ANYATTRIBUTE_MISPLACE = 5918;
		private const short ERROR_CONTENTS_MISPLACE = 5919;
		private const short ERROR_REF_NOT_ALLOWED = 5920;
		private const short ERROR_NAME_NECESSARY = 5921;
		private const short ERROR_REF_NECESSARY = 5922;
		private const short ERROR_NAME_NOT_ALLOWED = 5923;
		private const short ERROR_ELEMENT_CONTENT_REF = 5924;
		private const short ERROR_UNKNOWN_SCHEMA_ALL_DEFINITION_PART = 5929;
		private const short ERROR_ILLEGAL_BUILD_IN_TYPE_VALUE = 5931;
		private const short ERROR_ILLEGAL_ATTRIBUTE_VALUE = 5932;
		private const short ERROR_REDEFINE_BASE_MISMATCH_NOT_EXIST_NO_NS = 6091;
		private const short ERROR_REDEFINE_BASE_MISMATCH_NOT_EXIST = 6092;
		private const short ERROR_ATTRIBUTE_GROUP_CIRCULAR_REDEFINE = 6093;
		private const short ERROR_UNKNOWN_COMPONENT = 6120;
		
		private const int STATUS_SCHEMA_PARSE_SUCCEEDED = 4;
		private const int BUILDING_USING_SCHEMA = 1;
		private const int BUILDING_USING_REDEFINE = 2;
		
		/// <summary>
		/// Stays null when `create` fails or when the factory is used for a reference; together
		/// with `m_refExist` this decides whether `startElement` processes children at all.
		/// </summary>
		private XSCAttributeGroupDefinition m_attrGroup;
		private XMLSchemaParsingContext m_context;
		protected internal XMLSchemaComponent m_parent;
		/// <summary>
		/// Copy of the position of the attributeGroup start tag, so that later errors and redefine
		/// entries point at this element and not at the reader's current position.
		/// </summary>
		private Locator m_locator;
		/// <summary>
		/// Set only after `getRefString` has resolved the reference successfully, which limits
		/// accepted children to an annotation.
		/// </summary>
		private bool m_refExist;
		
		/// <summary>
		/// The same-named group found in the redefined schemas, or null; `poped` reports an error
		/// when it is missing.
		/// </summary>
		private XSCAttributeGroupDefinition m_baseAttrGroup;
		/// <summary>
		/// Records one self-reference inside a redefining group; a second self-reference is
		/// reported as circular.
		/// </summary>
		private bool m_isSelfRefer;
		
		private int m_contentExist;
		private XSCAnnotationFactory m_annotationFactory;
		/// <summary>
		/// Copy of the start tag's attributes, kept only when there were any, and handed to the
		/// annotation factory.
		/// </summary>
		private Attributes m_attributes;
		
		private XSCAttributeDeclarationFactory m_attrDeclFactory;
		private XSCAttributeGroupDefinitionFactory m_attrGroupFactory;
		private XSCWildcardFactory m_wildcardFactory;
		
		public XSCAttributeGroupDefinitionFactory()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			m_contentExist = CONTENT_NOT_SPECIFIED;
		}
		/// <summary>
		/// Returns null on a missing, empty or non-NCName name, but the handler has already been
		/// pushed, so children still arrive and are dropped because `m_attrGroup` stays null.
		/// </summary>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_parent = parent;
			m_locator = new Locator(context.m_locator);
			// change Stack
			push(context.m_reader, this);

            String namespaceURI, localName;
			
			int len = atts.getLength();
			// attribute values
			System.String name = null;
			System.String id = null;
			Attributes nonSchemaAttrs = null;
			
			for (int i = 0; i < len; i++)
			{
				namespaceURI = atts.getURI(i);
				// Attributes whose namespace URI is null are skipped entirely.
				if (namespaceURI != null)
				{
					if (namespaceURI.Equals(XML_SCHEMA_URI))
					{
						// attribute in schema namespace
						m_context.m_parser.OnError(ERROR_UNKNOWN_SCHEMA_ALL_DEFINITION_PART, new String[]{atts.getQName(i), "attributeGroup"}, m_context.m_locator);
					}
					else if (namespaceURI.Equals(""))
					{
						// non Namespace attribute
						localName = atts.getLocalName(i);
						if (localName.Equals("id"))
						{
							id = context.checkIdAttribute(atts.getValue(i), "attributeGroup", context.namespaceNameList.idTypeInstance);
						}
						else if (localName.Equals("name"))
						{
							name = atts.getValue(i);
						}
						else if (localName.Equals("ref"))
						{
							// A `ref` is reported but does not stop the loop, so a valid `name` on
							// the same tag still produces a definition.
							context.m_parser.OnError(ERROR_REF_NOT_ALLOWED, m_locator);
						}
						else
						{
							context.m_parser.OnError(ERROR_UNKNOWN_SCHEMA_ALL_DEFINITION_PART, new String[]{atts.getLocalName(i), "attributeGroup"}, context.m_locator);
						}
					}
					else
					{
						// Attributes from foreign namespaces are gathered lazily and attached to
						// the definition as non-schema attributes.
						if (nonSchemaAttrs == null)
						{
							nonSchemaAttrs = new Attributes();
						}
						nonSchemaAttrs.addAttribute(namespaceURI, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
					}
				}
			}
			
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}
			
			if (name == null)
			{
				context.m_parser.OnError(ERROR_NAME_NECESSARY, m_locator);
				return null;
			}
			if (name.Length == 0)
			{
				context.m_parser.OnError(ERROR_ILLEGAL_ATTRIBUTE_VALUE, new String[]{"attributeGroup", "name"}, m_locator);
				return null;
			}
			
			try
			{
				// The validated value replaces the raw one; on failure both a generic error and
				// the specific schema error are reported.
				name = context.validateNCNameXMLRepresentation(name);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(ERROR_ILLEGAL_BUILD_IN_TYPE_VALUE, new String[]{"attributeGroup", "name", name}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				return null;
			}
			
			m_attrGroup = new XSCAttributeGroupDefinition(context.m_root, parent, context.namespaceNameList);
			m_attrGroup.setName(name);
			m_attrGroup.setTargetNamespace(context.m_targetNamespace);
			// The redefine position set below overrides the schema position when both conditions
			// hold.
			if (context.m_parser.getParseStatus() == STATUS_SCHEMA_PARSE_SUCCEEDED)
			{
				m_attrGroup.setBuildPosition(BUILDING_USING_SCHEMA);
			}
			if (context.m_isRedefineContent)
			{
				// Searches the redefined schemas for a group with the same namespace and name; the
				// result may be null and is checked in `poped`.
				m_baseAttrGroup = getAttributeGroupDefinition(context.m_targetNamespace, name, context.m_root);
				m_attrGroup.setBuildPosition(BUILDING_USING_REDEFINE);
			}
			if (id != null)
			{
				m_attrGroup.setId(id);
			}
			if (nonSchemaAttrs != null)
			{
				m_attrGroup.setNonSchemaNsAttributes(nonSchemaAttrs);
			}
			return m_attrGroup;
		}
		/// <summary>
		/// Reference form: requires `ref` and forbids `name`, and id values are checked but not
		/// kept. It returns `[namespace, localName]`, where the namespace may be null, or null
		/// after reporting an error. `m_refExist` is set only on success.
		/// </summary>
		public System.String[] getRefString(XMLSchemaParsingContext context, Attributes atts)
		{
			
			m_context = context;
			m_locator = new Locator(context.m_locator);
			// change Stack
			push(context.m_reader, this);

            String namespaceURI, localName;
			
			int len = atts.getLength();
			// attribute values
			System.String name = null;
			for (int i = 0; i < len; i++)
			{
				namespaceURI = atts.getURI(i);
				if (namespaceURI != null)
				{
					if (namespaceURI.Equals(XML_SCHEMA_URI))
					{
						// attribute in schema namespace
						m_context.m_parser.OnError(ERROR_UNKNOWN_SCHEMA_ALL_DEFINITION_PART, new String[]{atts.getQName(i), "attributeGroup"}, m_context.m_locator);
					}
					else if (namespaceURI.Equals(""))
					{
						// non Namespace attribute
						localName = atts.getLocalName(i);
						if (localName.Equals("id"))
						{
							context.checkIdAttribute(atts.getValue(i), "attributeGroup", context.namespaceNameList.idTypeInstance);
						}
						else if (localName.Equals("name"))
						{
							context.m_parser.OnError(ERROR_NAME_NOT_ALLOWED, m_locator);
						}
						else if (localName.Equals("ref"))
						{
							name = atts.getValue(i);
						}
						else
						{
							context.m_parser.OnError(ERROR_UNKNOWN_SCHEMA_ALL_DEFINITION_PART, new String[]{atts.getLocalName(i), "attributeGroup"}, context.m_locator);
						}
					}
				}
			}
			
			if (name == null)
			{
				context.m_parser.OnError(ERROR_REF_NECESSARY, m_locator);
				return null;
			}
			if (name.Length == 0)
			{
				context.m_parser.OnError(ERROR_ILLEGAL_ATTRIBUTE_VALUE, new String[]{"attributeGroup", "ref"}, m_locator);
				return null;
			}
			try
			{
				// Checks the value as a QName against the current prefix map and keeps its
				// qualified name string.
				name = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(name, context.NamespacePrefixMap).QualifiedName;
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(ERROR_ILLEGAL_BUILD_IN_TYPE_VALUE, new String[]{"attributeGroup", "ref", name}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				return null;
			}
			System.String[] qname = null;
			try
			{
				// Both a thrown exception and a null result mean the prefix could not be resolved,
				// and both are reported.
				qname = m_context.resolveQName(name);
			}
			catch (XMLSchemaException e)
			{
				m_context.m_parser.OnError(e.ErrorCode, m_context.m_locator);
				return null;
			}
			if (qname == null)
			{
				m_context.m_parser.OnError(ERROR_ILLEGAL_BUILD_IN_TYPE_VALUE, new String[]{"attributeGroup", "ref", name}, m_context.m_locator);
				return null;
			}
			m_refExist = true;
			return qname;
		}
		public override void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
		{
			if (!namespaceURI.Equals(XML_SCHEMA_URI))
			{
				// ANY
				return ;
			}
			// Neither a usable definition nor a resolved reference exists, so the content is
			// ignored without further errors.
			if (m_attrGroup == null && !m_refExist)
			{
				// error in attributeGroup ref
				return ;
			}
			
			if (localName.Equals("annotation"))
			{
				// An annotation is accepted only as the first child.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(ERROR_INDIVIDUAL_ELEMENT_MISPLACE, new System.String[]{"attributeGroup"}, m_context.m_locator);
					setNullContentHandler();
					return ;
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
				
				XSCAnnotation annotation = null;
				// When the start tag carried attributes, the annotation is created with a null
				// parent and those attributes; otherwise it is created with the group as parent.
				if (m_attributes == null)
				{
					annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_attrGroup, null);
				}
				else
				{
					annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, null, m_attributes);
				}
				
				// In the reference form the annotation is parsed but attached to nothing.
				if (!m_refExist)
				{
					m_attrGroup.setAnnotation(annotation);
				}
			}
			else if (m_refExist)
			{
				// error for content in attribute Group ref
				m_context.m_parser.OnError(ERROR_ELEMENT_CONTENT_REF, m_context.m_locator);
				setNullContentHandler();
				return ;
			}
			else if (localName.Equals("attribute"))
			{
				// Attributes may follow the annotation or other attributes and group references,
				// but not an anyAttribute.
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(ERROR_CONTENTS_MISPLACE, m_context.m_locator);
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
				
				XSCAttributeUse attUse = m_attrDeclFactory.createLocal(m_context, atts, m_attrGroup);
				// A null use means the attribute factory already failed, so nothing is added.
				if (attUse == null)
				{
					return ;
				}
				// Uses without a declaration are added without the duplicate check below.
				if (attUse.getAttributeDeclaration() == null)
				{
					m_attrGroup.addAttributeUse(attUse);
					return ;
				}
				System.String[] attDecl = new System.String[]{attUse.getAttributeDeclaration().getTargetNamespace(), attUse.getAttributeDeclaration().getName()};
				
				ArrayList attVector = m_attrGroup.AttributeUse;
				// Scans existing uses backwards for the same name and namespace, where two null
				// namespaces count as equal. For example, a second unqualified `lang` raises the
				// no-namespace duplicate error, is not added, and its factory is put into the
				// error state.
				for (int i = attVector.Count; --i >= 0;)
				{
					XSCAttributeDeclaration attributeDeclaration = ((XSCAttributeUse) attVector[i]).getAttributeDeclaration();
					if (attributeDeclaration != null && attDecl[1].Equals(attributeDeclaration.getName()))
					{
						if ((attDecl[0] == null && attDecl[0] == attributeDeclaration.getTargetNamespace()) || (attDecl[0] != null && attDecl[0].Equals(attributeDeclaration.getTargetNamespace())))
						{
							if (attDecl[0] == null)
							{
								m_context.m_parser.OnError(ERROR_USE_ATTRIBUTE_NAME_DUPLICATE_NO_NS, new System.String[]{attDecl[1]}, m_context.m_locator);
								m_attrDeclFactory.setError();
								return ;
							}
							m_context.m_parser.OnError(ERROR_USE_ATTRIBUTE_NAME_DUPLICATE, attDecl, m_context.m_locator);
							m_attrDeclFactory.setError();
							return ;
						}
					}
				}
				m_attrGroup.addAttributeUse(attUse);
			}
			else if (localName.Equals("attributeGroup"))
			{
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(ERROR_CONTENTS_MISPLACE, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				
				// reference attributeGroup
				m_contentExist = CONTENT_ATTRIBUTE;
				
				if (m_attrGroupFactory == null)
				{
					// A nested instance of this same class parses the reference form, so its
					// handler stack entry sits above this one.
					m_attrGroupFactory = new XSCAttributeGroupDefinitionFactory();
				}
				else
				{
					m_attrGroupFactory.reset();
				}
				
				System.String[] attrGroupName = m_attrGroupFactory.getRefString(m_context, atts);
				if (attrGroupName == null)
				{
					return ;
				}
				// A reference to this group's own name and namespace is circular in ordinary
				// content. Inside redefine content one such reference is allowed, since it refers
				// to the base group, and a second one is an error.
				if (attrGroupName[1].Equals(m_attrGroup.getName()))
				{
					if ((attrGroupName[0] == null && attrGroupName[0] == m_attrGroup.getTargetNamespace()) || (attrGroupName[0] != null && attrGroupName[0].Equals(m_attrGroup.getTargetNamespace())))
					{
						if (!m_context.m_isRedefineContent)
						{
							m_context.m_parser.OnError(ERROR_ATTRIBUTE_GROUP_CIRCULAR_REF, m_locator);
							setNullContentHandler();
							return ;
						}
						if (m_isSelfRefer)
						{
							m_context.m_parser.OnError(ERROR_ATTRIBUTE_GROUP_CIRCULAR_REDEFINE, m_context.m_locator);
							setNullContentHandler();
							return ;
						}
						m_isSelfRefer = true;
					}
				}
				// The reference is queued in the context with the build flags and a copy of the
				// current location, to be resolved after the parse.
				bool schemaBuilding = m_context.m_parser.getParseStatus() == STATUS_SCHEMA_PARSE_SUCCEEDED;
				bool redefineAttr = m_context.m_isRedefineContent;
				m_context.addUnsolved(new UnsolvedAttrGroupRef(m_attrGroup, attrGroupName, schemaBuilding, redefineAttr, new Locator(m_context.m_locator)));
			}
			else if (localName.Equals("anyAttribute"))
			{
				// Only one anyAttribute is allowed; once seen, any later attribute or group
				// reference fails the `> CONTENT_ATTRIBUTE` check.
				if (m_contentExist == CONTENT_ANYATTRIBUTE)
				{
					m_context.m_parser.OnError(ERROR_ANYATTRIBUTE_MISPLACE, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				
				m_contentExist = CONTENT_ANYATTRIBUTE;
				
				if (m_wildcardFactory == null)
				{
					m_wildcardFactory = new XSCWildcardFactory();
				}
				else
				{
					m_wildcardFactory.reset();
				}
				m_attrGroup.setAttributeWildcard((XSCWildcard) m_wildcardFactory.createAnyAttr(m_context, atts, m_attrGroup));
			}
			else
			{
				// not attributeGroup
				m_context.m_parser.OnError(ERROR_UNKNOWN_COMPONENT, new String[]{localName, "attributeGroup"}, m_context.m_locator);
				setNullContentHandler();
			}
		}
		/// <summary>
		/// Acts only for a successfully built group inside redefine content. A self-referencing
		/// group is queued as a two-item entry, and a group with a found base as a four-item entry
		/// flagged false. Otherwise an error is reported and the group is queued with a null base
		/// and the flag true.
		/// </summary>
		public override void  poped()
		{
			if (!m_context.m_isRedefineContent || m_attrGroup == null)
			{
				// normal
				return ;
			}
			
			if (m_isSelfRefer)
			{
				// self Referenced attribute group
				m_context.m_redefineAttrGroup.Add(new object[]{m_attrGroup, m_locator});
				return ;
			}
			if (m_baseAttrGroup != null)
			{
				// Base Attribute Group exist
				m_context.m_redefineAttrGroup.Add(new Object[]{m_attrGroup, m_baseAttrGroup, m_locator, bool.Parse("false")});
				return ;
			}
			// error
			System.String[] qname;
			if (m_attrGroup.getTargetNamespace() == null)
			{
				qname = new System.String[]{m_attrGroup.getName()};
				m_context.m_parser.OnError(ERROR_REDEFINE_BASE_MISMATCH_NOT_EXIST_NO_NS, new System.String[]{qname[0]}, m_locator);
			}
			else
			{
				System.String[] qname2 = new System.String[]{m_attrGroup.getTargetNamespace(), m_attrGroup.getName()};
				m_context.m_parser.OnError(ERROR_REDEFINE_BASE_MISMATCH_NOT_EXIST, qname2, m_locator);
			}
			m_context.m_redefineAttrGroup.Add(new Object[]{m_attrGroup, m_baseAttrGroup, m_locator, bool.Parse("true")});
		}
		/// <summary>
		/// Clears per-element state but keeps the context, locator and child factories; a parent
		/// factory calls this before reusing the instance.
		/// </summary>
		public void  reset()
		{
			m_attrGroup = null;
			m_attributes = null;
			m_refExist = false;
			
			m_baseAttrGroup = null;
			m_isSelfRefer = false;
			
			m_contentExist = CONTENT_NOT_SPECIFIED;
		}
		/// <summary>
		/// Pushes the context's null handler so that the rest of the offending element's subtree is
		/// consumed without reaching this factory.
		/// </summary>
		internal void  setNullContentHandler()
		{
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		/// <summary>
		/// Dropping the group also makes any later children of this element be ignored by
		/// `startElement`.
		/// </summary>
		internal void  setError()
		{
			m_attrGroup = null;
			setNullContentHandler();
		}
		/**
		* getAttributeGroupDefinition for redefined schema document.
		* @param namespaceURI self-namespace uri.
		* @param localName self-local name.
		* @param schema redefined schema component.
		* @return redefined attribute group definition
		* for self-namespce uri and self-local name.
		*/
		private XSCAttributeGroupDefinition getAttributeGroupDefinition(System.String namespaceURI, System.String localName, XSCSchema schema)
		{
			// Depth-first search: each redefined schema is checked directly and then through its
			// own redefined schemas, and the first match wins, so a schema that redefines A, where
			// A redefines B, finds a match in A before B.
			XSCAttributeGroupDefinition redefAttrGroup = null;
			ArrayList redefinedSchemas = schema.getRedefinedSchemas();
			int sizeRedefine = (redefinedSchemas == null)?0:redefinedSchemas.Count;
			for (int index = 0; index < sizeRedefine; index++)
			{
				XSCSchema redefSchema = (XSCSchema) redefinedSchemas[index];
				redefAttrGroup = redefSchema.getAttributeGroupDefinitionVector(namespaceURI, localName);
				if (redefAttrGroup != null)
				{
					break;
				}
				redefAttrGroup = getAttributeGroupDefinition(namespaceURI, localName, redefSchema);
				if (redefAttrGroup != null)
				{
					break;
				}
			}
			return redefAttrGroup;
		}
	}
}
