/*
 * Reads the list and complexContent elements of schema type definitions as stackable SAX-style
 * handlers. Each create() records the context, pushes the handler so later child events reach its
 * startElement, and checks the attributes. When the element ends, poped() finishes the work. The
 * list handler does not return its result; it writes an UnsolvedListedSimpleType or an error flag
 * into m_parentFactory. The complexContent handler writes straight into the complex type held by
 * m_complexFactory, so both links must be set before create(). Children that are not allowed are
 * reported and skipped by pushing the context's null content handler, and reset() lets one factory
 * instance serve many elements.
 */
using System;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Reads the list element of a simple type: the item type, given by the itemType attribute
	/// or an inner simpleType. The list type is built when the item type is resolved
	/// (UnsolvedListedSimpleType).
	/// </summary>
	public class XSCListSimpleTypeDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// m_contentExist holds the last kind of child seen, and an annotation is accepted only
		/// while it is still CONTENT_NOT_SPECIFIED.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_SIMPLETYPE = 2;

		/// <summary>
		/// Set by the enclosing simpleType factory before create; poped reads its name, final value
		/// and annotation, and stores the result or an error flag back into it.
		/// </summary>
		protected internal XSCSimpleTypeDefinitionFactory m_parentFactory;
		private XMLSchemaParsingContext m_context;
		private XMLSchemaComponent m_parent;
		private Locator m_locator;
		/// <summary>
		/// The itemType QName as resolveQName returns it; it stays null when the attribute is
		/// absent or could not be resolved.
		/// </summary>
		private string[] m_itemTypeName;
		private int m_contentExist;
		/// <summary>
		/// Once set, startElement ignores every child and poped only passes the error up.
		/// </summary>
		private bool m_isError;
		/// <summary>
		/// Copy of the list element's attributes, handed to the annotation factory; null when the
		/// element had none.
		/// </summary>
		private Attributes m_attributes;
		private XSCAnnotation m_annotation;
		private XSCAnnotationFactory m_annotationFactory;
		private XSCSimpleTypeDefinitionFactory m_simpleFactory;

		public XSCListSimpleTypeDefinitionFactory()
		{
		}

		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_parent = parent;
			// Copied so that poped can report errors at the list element's start, since the
			// context's locator keeps moving while children are read.
			m_locator = new Locator(context.m_locator);
			// Pushed before the attributes are read, so every event up to the end of the list
			// element goes to this handler.
			push(context.m_reader, this);
			string itemType = null;
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				// Attributes whose namespace URI is null are skipped without any error.
				if (uri == null)
				{
					continue;
				}
				// Attributes in the schema namespace are rejected, and unqualified ones other than
				// itemType and id are reported. Attributes in any other namespace fall through
				// both branches and are accepted silently.
				if (uri.Equals(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI))
				{
					context.m_parser.OnError(5929, new string[] { atts.getQName(i), "list" }, context.m_locator);
				}
				else if (uri.Length == 0)
				{
					string localName = atts.getLocalName(i);
					if (localName.Equals("itemType"))
					{
						itemType = atts.getValue(i);
					}
					else if (localName.Equals("id"))
					{
						// The result of the id check is not kept here.
						context.checkIdAttribute(atts.getValue(i), "list", context.namespaceNameList.idTypeInstance);
					}
					else
					{
						context.m_parser.OnError(5929, new string[] { localName, "list" }, context.m_locator);
					}
				}
			}
			// Copied only when there are attributes, so m_attributes stays null for a bare list
			// element.
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}
			if (itemType != null)
			{
				try
				{
					// The value is first checked as a lexical QName and then resolved through the
					// in-scope prefixes, and either step may throw.
					itemType = context.validateQNameXMLRepresentation(itemType);
					m_itemTypeName = context.resolveQName(itemType);
				}
				catch (XMLSchemaException e)
				{
					// Two errors are logged: one that ties the failure to the list element, then
					// the one the exception carries.
					context.m_parser.OnError(6146, m_locator);
					context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
					m_isError = true;
				}
			}
			// Always null; the caller gets the type through m_parentFactory.m_unsolved once poped
			// runs.
			return null;
		}

		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			// Elements from other namespaces are only ignored, not skipped, so their own
			// schema-namespace children still arrive here.
			if (!XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI) || m_isError)
			{
				return;
			}
			if (localName.Equals("annotation"))
			{
				// An annotation after any other child, including a second annotation, is reported
				// and its subtree skipped.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5895, new string[] { "list" }, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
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
				m_annotation = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_parent, m_attributes);
			}
			else if (localName.Equals("simpleType"))
			{
				// itemType and an inner simpleType exclude each other. A failed itemType never
				// gets this far, because m_isError already returned above.
				if (m_itemTypeName != null)
				{
					m_context.m_parser.OnError(6145, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
					return;
				}
				// Only one inner simpleType is allowed.
				if (m_contentExist == CONTENT_SIMPLETYPE)
				{
					m_context.m_parser.OnError(6148, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
					return;
				}
				m_contentExist = CONTENT_SIMPLETYPE;
				if (m_simpleFactory == null)
				{
					m_simpleFactory = new XSCSimpleTypeDefinitionFactory();
				}
				else
				{
					m_simpleFactory.reset();
				}
				// The inner factory handles that element; its result is read from
				// m_simpleFactory.m_unsolved in poped.
				m_simpleFactory.create(m_context, atts, null);
			}
			else
			{
				// Any other schema element is reported and its whole subtree is skipped.
				m_context.m_parser.OnError(6120, new string[] { localName, "list" }, m_context.m_locator);
				push(m_context.m_reader, m_context.m_nullContentHandler);
			}
		}

		/// <summary>Queues the list type, like the restriction factory does.</summary>
		public override void poped()
		{
			// No type is queued; the enclosing factory just sees the error.
			if (m_isError)
			{
				m_parentFactory.m_isError = true;
				return;
			}
			UnsolvedSimpleType inner = null;
			if (m_contentExist == CONTENT_SIMPLETYPE)
			{
				// A failed inner simpleType, or one that produced no unsolved type, makes the list
				// fail too.
				if (m_simpleFactory.m_isError || m_simpleFactory.m_unsolved == null)
				{
					m_parentFactory.m_isError = true;
					return;
				}
				inner = m_simpleFactory.m_unsolved;
			}
			else if (m_itemTypeName == null)
			{
				// Neither an itemType nor a usable simpleType was given, so the list has no item
				// type.
				m_context.m_parser.OnError(6147, m_locator);
				m_parentFactory.m_isError = true;
				return;
			}
			// A named type gets the pair {target namespace, name}, and an anonymous one gets null.
			string[] targetQName = m_parentFactory.m_name == null ? null : new string[] { m_context.m_targetNamespace, m_parentFactory.m_name };
			// The annotation of the enclosing simpleType takes precedence over the list's own.
			XSCAnnotation annotation = m_parentFactory.m_annotation != null ? m_parentFactory.m_annotation : m_annotation;
			UnsolvedListedSimpleType unsolved = new UnsolvedListedSimpleType(m_parent, targetQName, m_itemTypeName, inner,
				m_parentFactory.m_final, annotation, m_locator, m_context.namespaceNameList);
			m_parentFactory.m_unsolved = unsolved;
			// Only a type with a parent component is queued on the context for later resolution; a
			// parentless one just gets the schema root.
			if (m_parent != null)
			{
				m_context.addUnsolved(unsolved);
			}
			else
			{
				unsolved.Schema = m_context.m_root;
			}
		}

		/// <summary>
		/// Clears the per-element state so the factory can be reused. The context, parent, locator
		/// and m_parentFactory are left as they are and are replaced by the next create or by the
		/// caller.
		/// </summary>
		internal void reset()
		{
			m_itemTypeName = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_isError = false;
			m_attributes = null;
			m_annotation = null;
		}
	}

	/// <summary>
	/// Reads the complexContent element of a complex type and hands its restriction or
	/// extension child to the matching factory.
	/// </summary>
	public class XSCComplexContentFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// The states are ordered, and a derivation child moves the state to its highest value.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_DERIVE = 2;

		/// <summary>
		/// Set by the complexType factory before create, which dereferences it at once to get the
		/// complex type.
		/// </summary>
		internal XSCComplexTypeDefinitionFactory m_complexFactory;
		private XMLSchemaParsingContext m_context;
		private XSCComplexTypeDefinition m_complex;
		private Attributes m_attributes;
		private int m_contentExist;
		private XSCAnnotationFactory m_annotationFactory;
		private XSCRestrictionComplexContentFactory m_restrictFactory;
		private XSCExtensionComplexContentFactory m_extentFactory;

		public XSCComplexContentFactory()
		{
		}

		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			// Everything this handler learns is written directly into this shared complex type.
			m_complex = m_complexFactory.m_complex;
			push(context.m_reader, this);
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				if (uri == null)
				{
					continue;
				}
				if (uri.Equals(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI))
				{
					context.m_parser.OnError(5929, new string[] { atts.getQName(i), "complexContent" }, context.m_locator);
				}
				else if (uri.Length == 0)
				{
					string localName = atts.getLocalName(i);
					if (localName.Equals("id"))
					{
						context.checkIdAttribute(atts.getValue(i), "complexContent", context.namespaceNameList.idTypeInstance);
					}
					else if (localName.Equals("mixed"))
					{
						// mixed here overrides the mixed attribute of the complexType
						try
						{
							// For example, "true" gives TYPE_MIXED and "false" gives
							// TYPE_CHILDELEMENT, and the factory's m_mixed flag follows. An
							// invalid value is reported and leaves both unchanged.
							bool mixed = context.namespaceNameList.booleanTypeInstance.toBoolean(atts.getValue(i));
							m_complexFactory.m_mixed = mixed;
							m_complex.setContentType(mixed ? XSCComplexTypeDefinition.TYPE_MIXED : XSCComplexTypeDefinition.TYPE_CHILDELEMENT);
						}
						catch (XMLSchemaException)
						{
							context.m_parser.OnError(5931, new string[] { "complexContent", "mixed", atts.getValue(i) }, context.m_locator);
						}
					}
					else
					{
						context.m_parser.OnError(5929, new string[] { localName, "complexContent" }, context.m_locator);
					}
				}
			}
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}
			return null;
		}

		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			if (!XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI))
			{
				return;
			}
			if (localName.Equals("restriction") || localName.Equals("extension"))
			{
				// Only one restriction or extension may appear; a second one is reported and
				// skipped.
				if (m_contentExist >= CONTENT_DERIVE)
				{
					m_context.m_parser.OnError(5949, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
					return;
				}
				m_contentExist = CONTENT_DERIVE;
				if (localName.Equals("restriction"))
				{
					if (m_restrictFactory == null)
					{
						m_restrictFactory = new XSCRestrictionComplexContentFactory();
					}
					else
					{
						m_restrictFactory.reset();
					}
					// The child factory needs the same complexType factory link that this one
					// needs, and it must be set before its create.
					m_restrictFactory.m_complexFactory = m_complexFactory;
					// The derivation method is recorded on the complex type before the child
					// factory starts reading.
					m_complex.setDerivationMethod(DerivationMethod.RESTRICTION);
					m_restrictFactory.create(m_context, atts, m_complex);
				}
				else
				{
					if (m_extentFactory == null)
					{
						m_extentFactory = new XSCExtensionComplexContentFactory();
					}
					else
					{
						m_extentFactory.reset();
					}
					m_extentFactory.m_complexFactory = m_complexFactory;
					m_complex.setDerivationMethod(DerivationMethod.EXTENSION);
					m_extentFactory.create(m_context, atts, m_complex);
				}
			}
			else if (localName.Equals("annotation"))
			{
				// An annotation is accepted only as the first child.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5895, new string[] { "complexContent" }, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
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
				// The annotation goes straight onto the complex type, with the complexContent
				// attributes passed along.
				m_complex.addAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_complex, m_attributes));
			}
			else
			{
				m_context.m_parser.OnError(6120, new string[] { localName, "complexContent" }, m_context.m_locator);
				push(m_context.m_reader, m_context.m_nullContentHandler);
			}
		}

		/// <summary>
		/// Without restriction or extension the type falls back to anyType, as for simple
		/// content.
		/// </summary>
		public override void poped()
		{
			// A restriction or extension was read, so nothing more is needed.
			if (m_contentExist >= CONTENT_DERIVE)
			{
				return;
			}
			m_context.m_parser.OnError(5941, m_context.m_locator);
			XMLSchemaComponent parent = m_complex.Parent;
			// For the local type of an element declaration, the element's type is replaced by a
			// new anyType that carries the complex type's name and namespace. Otherwise the
			// complex type gets anyType as its base and an empty content model.
			if (parent is XSCElementDeclaration)
			{
				XSCAnyType anyType = new XSCAnyType(m_context.namespaceNameList);
				anyType.setName(m_complex.getName());
				anyType.setTargetNamespace(m_complex.getTargetNamespace());
				((XSCElementDeclaration) parent).setTypeDefinition(anyType);
			}
			else
			{
				m_complex.setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
				m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, null);
			}
		}

		/// <summary>
		/// m_complexFactory is kept; the caller sets it again before the next create.
		/// </summary>
		internal void reset()
		{
			m_complex = null;
			m_attributes = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
		}
	}
}
