/*
 * Builds the restriction-derived simple content of a complex type, extending the restricted simple
 * type factory it derives from. create checks the restriction element's attributes and base name
 * as the complex content factory does, also refuses xs:anyType, and pushes this object as the
 * reader's content handler. startElement handles a nested simpleType, attributes, attribute
 * groups, anyAttribute and annotation itself, and passes every other schema child to the base
 * class, which fills the inherited facet, pattern and enumeration fields. poped merges both kinds
 * of data into one unsolved record for later resolution, or installs a fallback type after an
 * error.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Component;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

	/// <summary>
	/// This class is the component factory for XMLSchema Component[XSCRestrictionSimpleContent].
	/// 
	/// @version Version 3.0
	/// </summary>
	public class XSCRestrictionSimpleContentFactory:XSCRestrictedSimpleTypeDefinitionFactory
	{
		/// <summary>
		/// The complex type whose content is being restricted; it is set from the parent given to
		/// create.
		/// </summary>
		private XSCComplexTypeDefinition m_complex;

		private XSCAttributeDeclarationFactory m_attrDeclFactory;

		/// <summary>
		/// Attribute uses, newest first; a duplicate is dropped before insertion.
		/// </summary>
		private ArrayList m_attrUseVec;

		/// <summary>
		/// Prohibited names as {namespace name, name} pairs, newest first, built by the same rules
		/// as in the complex content factory.
		/// </summary>
		private ArrayList m_prohibitedQName;

		private XSCAttributeGroupDefinitionFactory m_attrGroupFactory;

		private ArrayList m_attrGroupVec;

		private XSCWildcardFactory m_anyAttrFactory;

		private XSCWildcard m_wildcard;

		public XSCRestrictionSimpleContentFactory():base()
		{
			InitBlock();
		}
		private void InitBlock()
		{
			m_attrUseVec = new ArrayList(10);
			m_prohibitedQName = new ArrayList(10);
			m_attrGroupVec = new ArrayList(10);
		}

		/// <summary>
		/// Create a component of which properties are set according to
		/// information (attribute or sub element) that can be got from
		/// this factory instance. When the information is invalid,this
		/// method returns null.
		/// 
		/// @param context parser context containing information needed to create
		/// components
		/// @param atts attributes of the restriction element
		/// @param parent parent component of the created component
		/// @return A new XMLSchemaComponent instance (XSComplexTypeDefinition).
		/// When the information is invalid,null is returned.
		/// @exception XMLSchemaException is thrown when this operation is
		/// mis-operated or an unrecoverable error comes about in the above
		/// operations.
		/// </summary>
		public override XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_parent = parent;
			m_locator = new Locator(context.m_locator);

			// Set this object as document handler
			push(context.m_reader, this);

			// Unknown and schema-namespace attributes are reported without stopping; attributes
			// with a null URI or another namespace are skipped here but kept in the m_attributes
			// copy.
			int attsLen = atts.getLength();
			string baseName = null;
			for (int i = 0; i < attsLen; i++)
			{
				string uri = atts.getURI(i);
				if (uri != null)
				{
					if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
					{
						context.m_parser.OnError(5929, new string[]{atts.getQName(i), "restriction"}, context.m_locator);
					}
					else if (uri.Equals(""))
					{
						string localName = atts.getLocalName(i);
						if (localName.Equals("base"))
						{
							baseName = atts.getValue(i);
						}
						else if (localName.Equals("id"))
						{
							context.checkIdAttribute(atts.getValue(i), "restriction", context.namespaceNameList.idTypeInstance);
						}
						else
						{
							context.m_parser.OnError(5929, new string[]{atts.getLocalName(i), "restriction"}, context.m_locator);
						}
					}
				}
			}
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}

			// m_complex is assigned before any error return, so poped can use it even when create
			// returns null.
			m_complex = (XSCComplexTypeDefinition)parent;
			// Each failure reports an error, sets m_isError and returns null, while this object
			// stays pushed, so children are ignored and poped takes the fallback path.
			if (baseName == null)
			{
				context.m_parser.OnError(5930, new string[]{"restriction", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			if (baseName.Length == 0)
			{
				context.m_parser.OnError(5932, new string[]{"restriction", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			try
			{
				baseName = context.validateQNameXMLRepresentation(baseName);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(5931, new string[]{"restriction", "base", baseName}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				m_isError = true;
				return null;
			}
			// m_baseExist is set as soon as the name validates, before resolution, so it stays
			// true even when resolution fails below.
			m_baseExist = true;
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
				context.m_parser.OnError(5931, new string[]{"restriction", "base", baseName}, m_locator);
				m_isError = true;
				return null;
			}
			// Both xs:anySimpleType and xs:anyType are refused as the base of restricted simple
			// content, each with its own error.
			if (m_resolvedBaseName[0] != null && m_resolvedBaseName[0].Equals("http://www.w3.org/2001/XMLSchema"))
			{
				if (m_resolvedBaseName[1].Equals("anySimpleType"))
				{
					context.m_parser.OnError(5982, m_locator);
					m_isError = true;
					return null;
				}
				else if (m_resolvedBaseName[1].Equals("anyType"))
				{
					context.m_parser.OnError(5984, m_locator);
					m_isError = true;
					return null;
				}
			}

			return m_complex;
		}

		/// <summary>
		/// Process that should be done this document-handler object
		/// </summary>
		/// <exception cref="XMLSchemaException">
		/// when this component, such as element, attribute,
		/// has fatal error comes up
		/// or system call such as
		/// factory.create or xercesObj.parse
		/// has fatal error
		/// </exception>
		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			// Children outside the schema namespace, and all children after a failed create, are
			// ignored.
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
			{
				return;
			}
			if (m_isError)
			{
				return;
			}

			if (localName.Equals("simpleType"))
			{
				// Only one nested simpleType is allowed. The flag is set after the order check,
				// so a misplaced simpleType, reported and skipped, leaves no nested type to read.
				if (m_simpleExist)
				{
					m_context.m_parser.OnError(6133, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				// The counter here uses 0 for nothing, 1 for annotation, 2 for simpleType, 4 for
				// attributes and 5 for anyAttribute; a simpleType may follow nothing but an
				// annotation.
				if (m_contentExist > 1)
				{
					m_context.m_parser.OnError(6132, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_simpleExist = true;
				m_contentExist = 2;
				if (m_simpleFactory == null)
				{
					m_simpleFactory = new XSCSimpleTypeDefinitionFactory();
				}
				else
				{
					m_simpleFactory.reset();
				}
				// The nested type is created with a null parent; poped reads its result from
				// m_simpleFactory.
				m_simpleFactory.create(m_context, atts, null);
			}
			else if (localName.Equals("attribute"))
			{
				// Attributes are refused only after anyAttribute. For example, annotation,
				// simpleType, attribute moves the counter through 1, 2, 4 and is accepted.
				if (m_contentExist > 4)
				{
					m_context.m_parser.OnError(5950, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = 4;
				if (m_attrDeclFactory == null)
				{
					m_attrDeclFactory = new XSCAttributeDeclarationFactory();
				}
				else
				{
					m_attrDeclFactory.reset();
				}
				XSCAttributeUse attrUse = m_attrDeclFactory.createLocal(m_context, atts, m_complex);
				// Duplicates are dropped first; a null use marked prohibited records its name,
				// with the namespace taken from form or attributeFormDefault.
				if (m_context.isMultiDefineAttrDecl(m_attrUseVec, attrUse))
				{
					// no operation
				}
				else if (attrUse != null)
				{
					m_attrUseVec.Insert(0, attrUse);
				}
				else
				{
					// prohibited qname
					string attUse = atts.getValue("", "use");
					if (attUse != null && attUse.Equals(XSCRestrictionComplexContentFactory.PROHIBITED_ATTRVAL))
					{
						string attName = atts.getValue("", "name");
						string attRef = atts.getValue("", "ref");
						string attForm = atts.getValue("", "form");
						string[] prohibitedName = new string[2];
						if (attForm == null)
						{
							prohibitedName[0] = (m_context.m_attributeFormDefault == 1) ? m_context.m_targetNamespace : null;
						}
						else
						{
							if (attForm.Trim().Equals("qualified"))
							{
								prohibitedName[0] = m_context.m_targetNamespace;
							}
							else if (attForm.Equals("unqualified"))
							{
								prohibitedName[0] = null;
							}
							else
							{
								m_context.m_parser.OnError(5901, m_context.m_locator);
							}
						}
						if (attName != null)
						{
							prohibitedName[1] = attName;
							m_prohibitedQName.Insert(0, prohibitedName);
						}// end if
						else if (attRef != null)
						{
							prohibitedName[1] = attRef;
							m_prohibitedQName.Insert(0, prohibitedName);
						}
					}// end if
				}
			}
			else if (localName.Equals("attributeGroup"))
			{
				if (m_contentExist > 4)
				{
					m_context.m_parser.OnError(5950, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = 4;
				if (m_attrGroupFactory == null)
				{
					m_attrGroupFactory = new XSCAttributeGroupDefinitionFactory();
				}
				else
				{
					m_attrGroupFactory.reset();
				}
				string[] attrGroupDefArray = m_attrGroupFactory.getRefString(m_context, atts);
				if (attrGroupDefArray != null)
				{
					m_attrGroupVec.Insert(0, attrGroupDefArray);
				}
			}
			else if (localName.Equals("anyAttribute"))
			{
				// anyAttribute may follow any child, but only once.
				if (m_contentExist == 5)
				{
					m_context.m_parser.OnError(5948, new string[]{"anyAttribute"}, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = 5;
				if (m_anyAttrFactory == null)
				{
					m_anyAttrFactory = new XSCWildcardFactory();
				}
				else
				{
					m_anyAttrFactory.reset();
				}
				m_wildcard = (XSCWildcard)m_anyAttrFactory.createAnyAttr(m_context, atts, m_complex);
			} // end if
			else if (localName.Equals("annotation"))
			{
				// An annotation is accepted only as the first child.
				if (m_contentExist != 0)
				{
					m_context.m_parser.OnError(5895, new string[]{"restriction"}, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = 1;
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
					// The annotation's parent is m_parent, the same object that create cast into
					// m_complex.
					m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_parent, null);
				}
				else
				{
					m_annotation = (XSCAnnotation)m_annotationFactory.create(m_context, atts, m_parent, m_attributes);
				}
			} // end if
			else
			{
				// Facets and any other schema children go to the base factory, which applies its
				// own checks.
				base.startElement(namespaceURI, localName, qName, atts);
			}// end if
		}

		/// <summary>
		/// Interface method to ContentHandler. Process that should be done
		/// when this component is closed.
		/// </summary>
		public override void poped()
		{
			// The same fallback as in the complex content factory: anyType for a top-level type,
			// an anyType on the enclosing element, or an error with empty content elsewhere.
			if (m_isError)
			{
				XMLSchemaComponent parent = m_complex.Parent;
				if (parent is XSCSchema)
				{
					m_complex.setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
					m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, null);
					return;
				}
				else if (parent is XSCElementDeclaration)
				{
					XSCAnyType xsAnyType = new XSCAnyType(m_context.namespaceNameList);
					xsAnyType.setName(m_complex.getName());
					xsAnyType.setTargetNamespace(m_complex.getTargetNamespace());
					((XSCElementDeclaration)parent).setTypeDefinition(xsAnyType);
					return;
				}
				else
				{
					m_context.m_parser.OnError(5893, new string[]{""}, m_context.m_locator);
					m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, null);
					return;
				}
			}

			bool solveAgainFlag = (m_context.m_parser.getParseStatus() == XMLSchemaParser.PARSE_STATE_REDEFINE);
			bool redefineFlag = m_context.m_isRedefineContent;

			UnsolvedRestrictedSimpleContent urscp;

			// Four outcomes are possible. Without a nested simpleType, the record carries no
			// nested type. If the nested type was built at once, it becomes the content model now
			// and the record is still queued for base, facets and attributes. If the nested type
			// was left unsolved, its record is passed along. If it produced neither, the content
			// model becomes anySimpleType and nothing is queued.
			if (!m_simpleExist)
			{
				urscp = new UnsolvedRestrictedSimpleContent(m_complex, m_resolvedBaseName, m_attrUseVec, m_attrGroupVec, m_prohibitedQName, m_wildcard, m_annotation, m_fixed, m_facets, m_locates, m_facetAnnotation, m_patterns, m_patternLocates, m_patternAnnotation, m_enums, m_enumLocates, m_enumAnnotation, m_simpleExist, null, solveAgainFlag, redefineFlag, m_locator);
			}
			else if (m_simpleFactory.m_simple != null)
			{
				m_complex.setContentModel(m_simpleFactory.m_simple);
				urscp = new UnsolvedRestrictedSimpleContent(m_complex, m_resolvedBaseName, m_attrUseVec, m_attrGroupVec, m_prohibitedQName, m_wildcard, m_annotation, m_fixed, m_facets, m_locates, m_facetAnnotation, m_patterns, m_patternLocates, m_patternAnnotation, m_enums, m_enumLocates, m_enumAnnotation, m_simpleExist, null, solveAgainFlag, redefineFlag, m_locator);
			}
			else if (m_simpleFactory.m_unsolved != null)
			{
				urscp = new UnsolvedRestrictedSimpleContent(m_complex, m_resolvedBaseName, m_attrUseVec, m_attrGroupVec, m_prohibitedQName, m_wildcard, m_annotation, m_fixed, m_facets, m_locates, m_facetAnnotation, m_patterns, m_patternLocates, m_patternAnnotation, m_enums, m_enumLocates, m_enumAnnotation, m_simpleExist, m_simpleFactory.m_unsolved, solveAgainFlag, redefineFlag, m_locator);
			}
			else
			{
				m_complex.setContentModel(m_context.namespaceNameList.anySimpleTypeInstance);
				return;
			}
			// ID values and foreign-namespace attributes gathered by the base factory for facets,
			// patterns and enumerations are attached before the record is queued.
			urscp.setIdValues(null, m_idValues, m_ptrnIdValues, m_enumIdValues);
			urscp.setNonSchemaNsAttributes(null, m_nonSchemaNsAttributes, m_ptrnNonSchemaNsAttributes, m_enumNonSchemaNsAttributes);
			m_context.addUnsolved(urscp);
		}

		/// <summary>
		/// Resets the base factory's state first, then the fields owned here; child factories are
		/// kept and reset when next used.
		/// </summary>
		protected internal override void reset()
		{
			base.reset();
			m_complex = null;
			m_attrUseVec = new ArrayList(10);
			m_attrGroupVec = new ArrayList(10);
			m_wildcard = null;
			m_annotation = null;
			m_prohibitedQName = new ArrayList(10);
		}
	}
}
