/*
 * Handles a simpleContent element inside a complex type definition while the schema is read
 * through SAX callbacks. create takes the complex type from the owning complex-type factory,
 * checks the element's attributes and pushes this factory onto the reader, so that child elements
 * arrive at startElement. startElement accepts at most one annotation, followed by one restriction
 * or extension. It records the derivation method on the complex type and hands the child to a
 * reusable sub-factory. poped reports a missing derivation and gives the complex type, or its
 * parent element, a fallback type.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{	
	public class XSCSimpleContentFactory: XSCSimpleTypeDefinitionFactory 
	{
		/// <summary>
		/// The numeric order matters: m_contentExist only moves upward, and the checks compare with
		/// &gt;= CONTENT_DERIVE and != CONTENT_NOT_SPECIFIED, so an annotation is allowed only
		/// before a derivation.
		/// </summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		private const int CONTENT_ANNOTATION = 1;
		private const int CONTENT_DERIVE = 2;

		private XSCComplexTypeDefinition m_complex;
		/// <summary>
		/// Must be set before create is called, because create reads m_complex from it without a
		/// null check.
		/// </summary>
		internal XSCComplexTypeDefinitionFactory m_complexFactory;

		private int m_contentExist;

		private XSCRestrictionSimpleContentFactory m_restrictFactory;
		private XSCExtensionSimpleContentFactory m_extentFactory;

		private bool m_isError;

		public XSCSimpleContentFactory()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			m_contentExist = CONTENT_NOT_SPECIFIED;
		}

		public override XMLSchemaComponent create (XMLSchemaParsingContext context, Sax.Attributes atts, XMLSchemaComponent parent) 
		{
			// The complex type being built is shared with the parent factory, and the children
			// below fill it in place.
			m_complex = m_complexFactory.m_complex;

			m_context = context;
			m_parent = parent;
			push (context.m_reader, this);

			int length = atts.getLength();
			for (int i = 0; i < length; i++) 
			{
				String nsURI = atts.getURI(i);

				// Attributes with a null namespace, or with a non-empty foreign namespace, fall
				// through and are skipped without an error.
				if (nsURI == null)
					continue;

				if (nsURI.Equals(SchemaSymbols.URI_SCHEMAFORSCHEMA)) 
				{
					context.m_parser.OnError (5929, new String[] {atts.getQName(i), SchemaSymbols.ELT_SIMPLECONTENT}, context.m_locator);
				}
				else if (nsURI.Equals("")) 
				{
					if (atts.getLocalName(i).Equals(SchemaSymbols.ATT_ID)) 
					{
						context.checkIdAttribute(atts.getValue(i), SchemaSymbols.ELT_SIMPLECONTENT, context.namespaceNameList.idTypeInstance);
					}
					else 
					{
						context.m_parser.OnError (5929, new String[] {atts.getLocalName(i), SchemaSymbols.ELT_SIMPLECONTENT}, context.m_locator);
					}
				}
			}

			// m_attributes stays null when the element has no attributes, and the annotation
			// branch relies on that to choose which create overload arguments to pass.
			if (atts.getLength() > 0)
			{
				m_attributes = new Sax.Attributes(atts); 
			}

			// Nothing is returned, because the result is written into m_complex.
			return null;
		}

		public override void startElement (String namespaceURI, String localName, String qName, Sax.Attributes atts) 
		{
			// Children outside the schema namespace are ignored, and so is every child once
			// m_isError is set.
			if (!namespaceURI.Equals( SchemaSymbols.URI_SCHEMAFORSCHEMA)) 
			{
				return;
			}

			if (m_isError) 
			{
				return;
			}

			if (localName.Equals(SchemaSymbols.ELT_RESTRICTION)) 
			{
				// A second derivation child triggers 5949 and stops further handling through
				// setNullContentHandler, for example an extension that follows a restriction.
				if (m_contentExist >= CONTENT_DERIVE) 
				{
					m_context.m_parser.OnError (5949, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_DERIVE;

				// The sub-factory is created once and then reset, so it can be reused for later
				// simpleContent elements.
				if (m_restrictFactory == null) 
				{
					m_restrictFactory = new XSCRestrictionSimpleContentFactory();
				} 
				else 
				{
					m_restrictFactory.reset();
				}

				m_complex.setDerivationMethod(2);

				m_restrictFactory.create(m_context, atts, m_complex);

				return;
			} 
			else if (localName.Equals(SchemaSymbols.ELT_EXTENSION)) 
			{
				if (m_contentExist >= CONTENT_DERIVE) 
				{
					m_context.m_parser.OnError (5949, m_context.m_locator);
					setNullContentHandler();
					return;
				}
				m_contentExist = CONTENT_DERIVE;

				if (m_extentFactory == null) 
				{
					m_extentFactory = new XSCExtensionSimpleContentFactory();
				} 
				else 
				{
					m_extentFactory.reset();
				}

				m_complex.setDerivationMethod(1);

				m_extentFactory.create(m_context, atts, m_complex);

				return;
			} 
			else if (localName.Equals(SchemaSymbols.ELT_ANNOTATION)) 
			{
				// An annotation is accepted only as the first child; after a restriction,
				// m_contentExist is 2, so the annotation raises 5895.
				if (m_contentExist != CONTENT_NOT_SPECIFIED) 
				{
					m_context.m_parser.OnError (5895, new String[] {SchemaSymbols.ELT_SIMPLECONTENT}, m_context.m_locator);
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
					m_complex.addAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_complex, null));
				} 
				else 
				{
					m_complex.addAnnotation((XSCAnnotation) m_annotationFactory.create(m_context, atts, m_complex, m_attributes));
				}
			}
			else 
			{
				// Any other schema-namespace child is reported as 6120 with its local name.
				m_context.m_parser.OnError (6120, new string[] {localName, SchemaSymbols.ELT_SIMPLECONTENT}, m_context.m_locator);
				setNullContentHandler();
			}
		}

		public override void poped () 
		{
			if (m_isError)
				return;

			// True when the element had no children or only an annotation.
			if (m_contentExist < CONTENT_DERIVE) 
			{
				m_context.m_parser.OnError (6130, m_context.m_locator);

				XMLSchemaComponent parent = m_complex.Parent;
				// A top-level complex type falls back to an anyType base with an empty content
				// model.
				if (parent is XSCSchema) 
				{
					m_complex.setBaseTypeDefinition(new XSCAnyType(m_context.namespaceNameList));
					m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, null);
				} 
				else if (parent is XSCElementDeclaration) 
				{
					XSCAnyType anyType = new XSCAnyType(m_context.namespaceNameList);
					anyType.setName(m_complex.getName());
					anyType.setTargetNamespace(m_complex.getTargetNamespace());
					((XSCElementDeclaration)parent).setTypeDefinition(anyType);
				} 
				else 
				{
					m_context.m_parser.OnError (5893, new String[] {""}, m_context.m_locator);
					m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_EMPTY, null);
				}
			}
		}

		protected internal override void  reset ()
		{
			// Clears the child-order state and the error flag so that the factory can handle
			// another simpleContent element.
			base.reset();
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_isError = false;
		}
	}
}
