/*
 * Builds the key, unique and keyref constraints of an element declaration while a schema is being
 * parsed, using a content handler that is stacked on the reader. The internal create checks the
 * start tag's attributes, builds the definition and pushes the factory so that startElement sees
 * the annotation, selector and field children, which must come in that order. When the factory is
 * popped, poped stores the selector and fields, registers the constraint in the context under
 * namespace plus name, and then either adds it to the element declaration or, for a keyref, queues
 * the reference to be resolved. reset clears the per-constraint state so that one factory can be
 * reused.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// An identity constraint (key, keyref or unique) of an element declaration: its selector
	/// and field paths and, for a keyref, the key it refers to.
	/// </summary>
	public class XSCIdentityConstraintDefinition : XSCAbstractSchemaComponent
	{
		/// <summary>
		/// The factory uses these codes to choose the element name used in messages and to decide
		/// whether the refer attribute is read.
		/// </summary>
		public const int ICTYPE_KEY = 1;
		public const int ICTYPE_UNIQUE = 2;
		public const int ICTYPE_KEYREF = 3;

		private string m_name;
		/// <summary>
		/// An index that namespaceNameList.intern returned; getTargetNamespace looks the string up
		/// again.
		/// </summary>
		private int m_namespaceURI;
		private int m_category;
		private string[] m_selector;
		/// <summary>
		/// One array of path alternatives per field element.
		/// </summary>
		private string[][] m_fields;
		/// <summary>
		/// Null until setReferencedKey is called; the factory never sets it.
		/// </summary>
		private XSCIdentityConstraintDefinition m_referencedKey;
		private XSCAnnotation m_annotation;

		internal XSCIdentityConstraintDefinition(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		public string getName()
		{
			return m_name;
		}

		internal void setName(string name)
		{
			m_name = name;
		}

		public string getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}

		internal void setTargetNamespace(string namespaceURI)
		{
			m_namespaceURI = namespaceNameList.intern(namespaceURI);
		}

		/// <summary>ICTYPE_KEY, ICTYPE_UNIQUE or ICTYPE_KEYREF.</summary>
		public int getIdentityConstraintCategory()
		{
			return m_category;
		}

		internal void setIdentityConstraintCategory(int category)
		{
			m_category = category;
		}

		/// <summary>The alternatives of the selector path.</summary>
		public string[] getSelector()
		{
			return m_selector;
		}

		internal void setSelector(string[] selector)
		{
			m_selector = selector;
		}

		/// <summary>The alternatives of each field path, in field order.</summary>
		public string[][] getFields()
		{
			return m_fields;
		}

		internal void setFields(string[][] fields)
		{
			m_fields = fields;
		}

		public XSCIdentityConstraintDefinition getReferencedKey()
		{
			return m_referencedKey;
		}

		internal void setReferencedKey(XSCIdentityConstraintDefinition key)
		{
			m_referencedKey = key;
		}

		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}

		internal void setAnnotation(XSCAnnotation annotation)
		{
			m_annotation = annotation;
		}
	}

	/// <summary>
	/// Builds an identity constraint from a key, keyref or unique element of an element
	/// declaration. A keyref is attached to its element once the key it refers to is resolved.
	/// </summary>
	public class XSCIdentityConstraintDefinitionFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// Content states in ascending order. startElement compares them with &lt; and &gt;=, so
		/// their order is what lets an annotation come only first, a selector only once, and fields
		/// only after the selector.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_SELECTOR = 2;
		private const int CONTENT_FIELD = 3;

		private XMLSchemaParsingContext m_context;
		private XSCElementDeclaration m_elemDecl;
		private XSCIdentityConstraintDefinition m_identityConstraint;
		private string m_elemName;
		private string[] m_refer;
		private Locator m_locator;
		private Attributes m_attributes;
		private int m_contentExist;
		private string[] m_selector;
		private ArrayList m_fields = new ArrayList(2);
		private XSCAnnotationFactory m_annotationFactory;
		private XSCIdentityConstraintContentFactory m_contentFactory;

		public XSCIdentityConstraintDefinitionFactory()
		{
		}

		/// <summary>
		/// The interface entry point reports 5893 and builds nothing; constraints must be made
		/// through the overload that takes the element declaration and the category.
		/// </summary>
		public XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			context.m_parser.OnError(5893, new string[] { "" }, context.m_locator);
			return null;
		}

		internal XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XSCElementDeclaration elemDecl, int category)
		{
			m_context = context;
			m_elemDecl = elemDecl;
			// A copy of the start-tag position, used for errors raised later, including those from
			// poped.
			m_locator = new Locator(context.m_locator);
			// The factory is pushed before the attributes are checked, so the children of this
			// element come to startElement.
			push(context.m_reader, this);
			m_elemName = category == XSCIdentityConstraintDefinition.ICTYPE_KEY ? "key"
				: category == XSCIdentityConstraintDefinition.ICTYPE_KEYREF ? "keyref" : "unique";

			string name = null;
			string refer = null;
			string id = null;
			Attributes nonSchemaNsAttributes = null;
			// A null URI is skipped. Unqualified name and id are read, and refer is read only for
			// a keyref; any other unqualified attribute, including refer on key or unique, gives
			// 6047. Schema-namespace attributes give 5929, and attributes from other namespaces
			// are collected.
			for (int i = 0; i < atts.getLength(); i++)
			{
				string uri = atts.getURI(i);
				if (uri == null)
				{
					continue;
				}
				if (uri.Length == 0)
				{
					string localName = atts.getLocalName(i);
					if (localName.Equals("name"))
					{
						name = atts.getValue(i);
					}
					else if (localName.Equals("id"))
					{
						id = context.checkIdAttribute(atts.getValue(i), m_elemName, context.namespaceNameList.idTypeInstance);
					}
					else if (localName.Equals("refer") && category == XSCIdentityConstraintDefinition.ICTYPE_KEYREF)
					{
						refer = atts.getValue(i);
					}
					else
					{
						context.m_parser.OnError(6047, new string[] { m_elemName, localName }, context.m_locator);
					}
				}
				else if (uri.Equals(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI))
				{
					context.m_parser.OnError(5929, new string[] { atts.getQName(i), m_elemName }, context.m_locator);
				}
				else
				{
					if (nonSchemaNsAttributes == null)
					{
						nonSchemaNsAttributes = new Attributes();
					}
					nonSchemaNsAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
				}
			}
			// The full attribute list is kept for the annotation factory.
			if (atts.getLength() > 0)
			{
				m_attributes = new Attributes(atts);
			}

			// Without a name no definition is built; setError leaves m_identityConstraint null, so
			// startElement and poped ignore this element.
			if (name == null)
			{
				context.m_parser.OnError(6053, new string[] { m_elemName, "name" }, m_locator);
				setError();
				return null;
			}
			try
			{
				name = context.validateNCNameXMLRepresentation(name);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(5931, new string[] { m_elemName, "name", name }, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				setError();
				return null;
			}
			// A keyref needs refer as a valid QName; the resolved name in m_refer is what the
			// unsolved reference later uses.
			if (category == XSCIdentityConstraintDefinition.ICTYPE_KEYREF)
			{
				if (refer == null)
				{
					context.m_parser.OnError(6053, new string[] { m_elemName, "refer" }, m_locator);
					setError();
					return null;
				}
				try
				{
					m_refer = context.resolveQName(context.validateQNameXMLRepresentation(refer));
				}
				catch (XMLSchemaException e)
				{
					context.m_parser.OnError(5931, new string[] { m_elemName, "refer", refer }, m_locator);
					context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
					setError();
					return null;
				}
			}

			// Built only after every check has passed; a non-null m_identityConstraint is what
			// marks success for the other handlers.
			m_identityConstraint = new XSCIdentityConstraintDefinition(context.namespaceNameList);
			m_identityConstraint.setName(name);
			m_identityConstraint.setTargetNamespace(context.m_targetNamespace);
			m_identityConstraint.setIdentityConstraintCategory(category);
			m_identityConstraint.setId(id);
			m_identityConstraint.setNonSchemaNsAttributes(nonSchemaNsAttributes);
			return m_identityConstraint;
		}

		/// <summary>
		/// Trace for annotation, selector, field, field: the state goes 0→1→2→3→3 and both fields
		/// are kept. Elements outside the schema namespace, and all elements after a failed create,
		/// are ignored.
		/// </summary>
		public override void startElement(string namespaceURI, string localName, string qName, Attributes atts)
		{
			if (!XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI) || m_identityConstraint == null)
			{
				return;
			}
			if (localName.Equals("annotation"))
			{
				// An annotation after any other content gives 5895, and the null handler takes
				// that subtree.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(5895, new string[] { m_elemName }, m_context.m_locator);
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
				m_identityConstraint.setAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_identityConstraint, m_attributes));
			}
			else if (localName.Equals("selector"))
			{
				// A second selector (state 2) gives 6056, and a selector after a field (state 3)
				// gives 6055.
				if (m_contentExist >= CONTENT_SELECTOR)
				{
					m_context.m_parser.OnError(m_contentExist == CONTENT_SELECTOR ? (short) 6056 : (short) 6055, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
					return;
				}
				m_contentExist = CONTENT_SELECTOR;
				m_selector = contentFactory().create(m_context, atts, m_identityConstraint, XSCIdentityConstraintContentFactory.SELECTOR);
			}
			else if (localName.Equals("field"))
			{
				// A field before the selector gives 6049.
				if (m_contentExist < CONTENT_SELECTOR)
				{
					m_context.m_parser.OnError(6049, m_context.m_locator);
					push(m_context.m_reader, m_context.m_nullContentHandler);
					return;
				}
				m_contentExist = CONTENT_FIELD;
				string[] field = contentFactory().create(m_context, atts, m_identityConstraint, XSCIdentityConstraintContentFactory.FIELD);
				// A field for which the content factory returned null is dropped, so there can be
				// fewer fields than field elements.
				if (field != null)
				{
					m_fields.Add(field);
				}
			}
			else
			{
				m_context.m_parser.OnError(6120, new string[] { localName, m_elemName }, m_context.m_locator);
				push(m_context.m_reader, m_context.m_nullContentHandler);
			}
		}

		/// <summary>
		/// The same content factory instance is reused and reset before each selector or field.
		/// </summary>
		private XSCIdentityConstraintContentFactory contentFactory()
		{
			if (m_contentFactory == null)
			{
				m_contentFactory = new XSCIdentityConstraintContentFactory();
			}
			else
			{
				m_contentFactory.reset();
			}
			return m_contentFactory;
		}

		/// <summary>
		/// A constraint with no field or no selector result gives 6049 and is neither registered
		/// nor attached.
		/// </summary>
		public override void poped()
		{
			if (m_identityConstraint == null)
			{
				return;
			}
			if (m_contentExist != CONTENT_FIELD || m_selector == null)
			{
				m_context.m_parser.OnError(6049, m_locator);
				return;
			}
			m_identityConstraint.setSelector(m_selector);
			string[][] fields = new string[m_fields.Count][];
			m_fields.CopyTo(fields);
			m_identityConstraint.setFields(fields);

			string tns = m_identityConstraint.getTargetNamespace();
			// A null namespace concatenates as empty, so the key is the name alone; a namespace
			// "urn:a" with name "k" gives "urn:ak". A duplicate key is reported (6046 without a
			// namespace, 6054 with one) and the constraint is dropped.
			string key = tns + m_identityConstraint.getName();
			if (m_context.m_identityConstraints.ContainsKey(key))
			{
				if (tns == null)
				{
					m_context.m_parser.OnError(6046, new string[] { m_identityConstraint.getName() }, m_locator);
				}
				else
				{
					m_context.m_parser.OnError(6054, new string[] { tns, m_identityConstraint.getName() }, m_locator);
				}
				return;
			}
			m_context.m_identityConstraints.Add(key, m_identityConstraint);

			if (m_identityConstraint.getIdentityConstraintCategory() == XSCIdentityConstraintDefinition.ICTYPE_KEYREF)
			{
				// The keyref joins its element once the key it refers to is found.
				m_context.addUnsolved(new UnsolvedIdentityConstraintRefer(m_identityConstraint, m_refer, m_elemDecl, m_context, m_locator));
			}
			else
			{
				// Key and unique constraints need no lookup and join the element at once.
				m_elemDecl.addIdentityConstraintDefinition(m_identityConstraint);
			}
		}

		/// <summary>
		/// m_context, m_locator and m_elemName are left as they are, because the next create
		/// overwrites them. A fresh list is used, since poped has already copied the old one.
		/// </summary>
		internal void reset()
		{
			m_identityConstraint = null;
			m_elemDecl = null;
			m_refer = null;
			m_attributes = null;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_selector = null;
			m_fields = new ArrayList(2);
		}

		/// <summary>
		/// Drops the definition and pushes the null handler so the rest of this element's content
		/// is skipped.
		/// </summary>
		private void setError()
		{
			m_identityConstraint = null;
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
	}
}
