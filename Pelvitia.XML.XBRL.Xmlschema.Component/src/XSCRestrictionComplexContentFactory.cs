/*
 * Builds the restriction-derived complex content of a complex type from a stream of SAX events.
 * create checks the restriction element's attributes, resolves its base name and pushes this
 * object as the reader's content handler. startElement then takes each child element, enforces
 * schema order through one counter, and collects the annotation, particle, attribute uses,
 * prohibited names, attribute group references and wildcard. When the element closes, poped either
 * installs an anyType fallback after an error or passes everything collected to the context as an
 * unsolved record, so the base and attributes are resolved later. reset readies the same instance
 * for another restriction element.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// This class is the component factory for XMLSchema Component[XSCRestrictionComplexContent].
	/// 
	/// @version Version 3.0
	/// </summary>
	public class XSCRestrictionComplexContentFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// Value of the use attribute that marks an attribute as prohibited; the simple content
		/// factory reads this same constant.
		/// </summary>
		protected internal const string PROHIBITED_ATTRVAL = "prohibited";
		/// <summary>
		/// Order states for the children seen so far. Each child checks the current state and then
		/// advances it, so a larger value means a later position in the content. For example,
		/// annotation, sequence, attribute, anyAttribute moves the state through 1, 2, 3, 4 without
		/// error, while an attribute after anyAttribute fails because 4 is greater than
		/// CONTENT_ATTRIBUTE.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_MODELGROUP = 2;
		private const int CONTENT_ATTRIBUTE = 3;
		private const int CONTENT_ANYATTRIBUTE = 4;

		protected internal XSCComplexTypeDefinitionFactory m_complexFactory;

		/// <summary>
		/// The complex type under construction; it is the parent passed to create and also the
		/// value create returns.
		/// </summary>
		private XSCComplexTypeDefinition m_complex = null;

		private XMLSchemaParsingContext m_context;

		private Locator m_locator;

		/// <summary>
		/// Result of resolveQName: element 0 is the namespace name, which may be null, and element
		/// 1 is the local name.
		/// </summary>
		private string[] m_resolvedBaseName = null;

		private int m_contentExist;

		private XSCAnnotationFactory m_annotationFactory;

		/// <summary>
		/// Copy of the restriction element's own attributes, kept only when it has any, and passed
		/// to the annotation factory when an annotation child is built.
		/// </summary>
		private Attributes m_attributes;

		private XSCAnnotation m_annotation;

		private XSCModelGroupDefinitionFactory m_modelGroupDefFactory;

		private XSCModelGroupFactory m_modelGroupFactory;

		private XSCParticle m_particle;

		private XSCAttributeDeclarationFactory m_attrDeclFactory;

		/// <summary>
		/// Attribute uses in reverse document order, because each new use is inserted at index 0;
		/// duplicates are dropped before insertion.
		/// </summary>
		private ArrayList m_attrUseVec;

		/// <summary>
		/// Prohibited attribute names as two-element arrays holding the namespace name (null for
		/// none) and the name, also newest first.
		/// </summary>
		private ArrayList m_prohibitedQName;

		private XSCAttributeGroupDefinitionFactory m_attrGroupFactory;

		private ArrayList m_attrGroupVec;

		private XSCWildcardFactory m_anyAttrFactory;

		private XSCWildcard m_wildcard;

		/// <summary>
		/// Set when create fails or setError is called; later children are then ignored, and poped
		/// installs a fallback type instead of queuing an unsolved record.
		/// </summary>
		private bool m_isError;

		/// 
		/// <summary>Constructor</summary>
		/// 
		public XSCRestrictionComplexContentFactory()
		{
			InitBlock();
		}
		private void InitBlock()
		{
			m_contentExist = CONTENT_NOT_SPECIFIED;
			// A capacity of 10 only sizes the first buffer; the lists grow past it as needed.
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
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_locator = new Locator(context.m_locator);

			// Set this object as document handler
			push(context.m_reader, this);

			// Attributes in the schema namespace and unknown unqualified attributes are reported,
			// but parsing continues. Attributes whose URI is null or another namespace are passed
			// over here and survive only in the m_attributes copy.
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

			// The cast happens before any error return, so poped can rely on m_complex even when
			// create returns null.
			m_complex = (XSCComplexTypeDefinition)parent;
			// Each failure below reports an error, sets m_isError and returns null. This object
			// stays pushed as the handler, so its children are ignored and poped still runs the
			// fallback.
			if (baseName == null)
			{
				context.m_parser.OnError(5930, new string[]{"restriction", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			// An empty base value is reported separately from a missing one.
			if (baseName.Length == 0)
			{
				context.m_parser.OnError(5932, new string[]{"restriction", "base"}, m_locator);
				m_isError = true;
				return null;
			}
			try
			{
				// The validated form replaces the raw value for resolution; on failure, one error
				// naming the bad base value is reported and then the exception's own error.
				baseName = context.validateQNameXMLRepresentation(baseName);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(5931, new string[]{"restriction", "base", baseName}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				m_isError = true;
				return null;
			}
			m_resolvedBaseName = null;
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
			// A null result without an exception is reported the same way as an invalid base name.
			if (m_resolvedBaseName == null)
			{
				context.m_parser.OnError(5931, new string[]{"restriction", "base", baseName}, m_locator);
				m_isError = true;
				return null;
			}
			// The namespace is tested for null first, because an unprefixed name can resolve to no
			// namespace.
			if (m_resolvedBaseName[0] != null && m_resolvedBaseName[0].Equals("http://www.w3.org/2001/XMLSchema") && m_resolvedBaseName[1].Equals("anySimpleType"))
			{
				context.m_parser.OnError(5982, m_locator);
				m_isError = true;
				return null;
			}

			// No new component is made; the parent complex type is returned and is filled in later
			// through the unsolved record.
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
			// Children outside the schema namespace are ignored, and after a failed create every
			// child is ignored.
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
			{
				return;
			}
			if (m_isError)
			{
				return;
			}

			// The four model group children share one rule: they are accepted only when nothing or
			// just an annotation came before. A second model group, or one placed after
			// attributes, is reported. Each branch resets and reuses its factory once it exists.
			if (localName.Equals("group"))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(5948, new string[]{"group"}, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_MODELGROUP;
				if (m_modelGroupDefFactory == null)
				{
					m_modelGroupDefFactory = new XSCModelGroupDefinitionFactory();
				}
				else
				{
					m_modelGroupDefFactory.reset();
				}
				// The group reference becomes the restriction's particle, owned by m_complex.
				m_particle = (XSCParticle)m_modelGroupDefFactory.createLocal(m_context, atts, m_complex, 2);
			}
			else if (localName.Equals("all"))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(5948, new string[]{"all"}, m_context.m_locator);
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
				m_particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, 2, 1);
			}
			else if (localName.Equals("choice"))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(5948, new string[]{"choice"}, m_context.m_locator);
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
				m_particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, 2, 2);
			}
			else if (localName.Equals("sequence"))
			{
				if (m_contentExist > CONTENT_ANNOTATION)
				{
					m_context.m_parser.OnError(5948, new string[]{"sequence"}, m_context.m_locator);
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
				m_particle = (XSCParticle)m_modelGroupFactory.create(m_context, atts, m_complex, 2, 3);
			}
			else if (localName.Equals("attribute"))
			{
				// Attributes and attribute groups may interleave freely after the model group.
				// They are refused only after anyAttribute, whose state is the only one above
				// CONTENT_ATTRIBUTE.
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(5950, m_context.m_locator);
					setNullContentHandler();
					return;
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
				// A use already present in m_attrUseVec is dropped without further action; this
				// check runs before the null test.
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
					if (attUse != null && attUse.Equals(PROHIBITED_ATTRVAL))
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
						}
						else if (attRef != null)
						{
							prohibitedName[1] = attRef;
							m_prohibitedQName.Insert(0, prohibitedName);
						}
					}
				}
			}
			else if (localName.Equals("attributeGroup"))
			{
				if (m_contentExist > CONTENT_ATTRIBUTE)
				{
					m_context.m_parser.OnError(5950, m_context.m_locator);
					setNullContentHandler();
					return;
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
				// getRefString yields the reference to record or null; a null adds nothing.
				string[] attrGroupDefArray = m_attrGroupFactory.getRefString(m_context, atts);
				if (attrGroupDefArray != null)
				{
					m_attrGroupVec.Insert(0, attrGroupDefArray);
				}
			}
			else if (localName.Equals("anyAttribute"))
			{
				// anyAttribute may follow any other child, but only once; a second one is
				// reported.
				if (m_contentExist == CONTENT_ANYATTRIBUTE)
				{
					m_context.m_parser.OnError(5948, new string[]{"anyAttribute"}, m_context.m_locator);
					setNullContentHandler();
					return;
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
				m_wildcard = (XSCWildcard)m_anyAttrFactory.createAnyAttr(m_context, atts, m_complex);
			}
			else if (localName.Equals("annotation"))
			{
				// An annotation is accepted only as the very first child; any later annotation,
				// including a second one, is reported.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5895, new string[]{"restriction"}, m_context.m_locator);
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
			} // end if
			else
			{
				// Any other schema-namespace child is not allowed here; it is reported and its
				// handling goes to the null handler.
				m_context.m_parser.OnError(6120, new string[]{localName, "restriction"}, m_context.m_locator);
				setNullContentHandler();
				return;
			}
		}

		/// <summary>
		/// Interface method to ContentHandler. Process that should be done
		/// when this component is closed.
		/// </summary>
		public override void poped()
		{
			// After an error, the type still receives a usable definition, chosen by where it is
			// declared. A top-level type gets an anyType base and empty content. A type under an
			// element is replaced on that element by an anyType carrying the type's name and
			// target namespace. Anywhere else, an error is reported and the content is set empty.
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

			// The redefine parse status is forwarded as the solve-again flag; resolution of the base and
			// attributes is deferred until all definitions are known.
			bool solveAgainFlag = (m_context.m_parser.getParseStatus() == XMLSchemaParser.PARSE_STATE_REDEFINE);
			bool redefineFlag = m_context.m_isRedefineContent;

			// The lists are handed over as references; reset assigns new lists instead of clearing
			// these, so the record keeps what this element collected.
			m_context.addUnsolved(new UnsolvedRestrictedComplexContent(m_complex, m_resolvedBaseName, m_particle, m_attrUseVec, m_attrGroupVec, m_prohibitedQName, m_wildcard, m_annotation, solveAgainFlag, redefineFlag, m_locator));
		}

		/// <summary>
		/// Clears the per-element state for reuse. Context, locator and resolved base are
		/// overwritten by the next create, and the child factories are kept and reset when next
		/// used.
		/// </summary>
		internal void reset()
		{
			m_complex = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attributes = null;
			m_annotation = null;
			m_particle = null;
			m_attrUseVec = new ArrayList(10);
			m_prohibitedQName = new ArrayList(10);
			m_attrGroupVec = new ArrayList(10);
			m_wildcard = null;
			m_isError = false;
		}

		/// <summary>
		/// Pushes the context's null content handler onto the reader, so this factory stops
		/// handling what follows.
		/// </summary>
		private void setNullContentHandler()
		{
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}

		/// <summary>
		/// Marks the restriction as failed and pushes the null handler, so poped will take the
		/// fallback path.
		/// </summary>
		internal void setError()
		{
			m_isError = true;
			setNullContentHandler();
		}
	} // end of XSCRestrictionComplexContentFactory

}
