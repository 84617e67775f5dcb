/*
 * Parses an XML Schema xs:element start tag and its children into schema components. A top-level
 * element becomes an XSCElementDeclaration through createGlobal. A nested element becomes an
 * XSCParticle through createLocal, holding either a local declaration or a reference to a global
 * one. Both entry points push this object onto the reader's handler stack, sort the tag's
 * attributes into string fields, and let create validate those strings and build the declaration.
 * Names that cannot be resolved yet are queued on the parsing context as unsolved entries. Child
 * elements then arrive through startElement, which enforces their order and hands them to
 * sub-factories, and poped checks the value constraint against the element's final type; reset
 * clears the per-element fields before the instance is reused.
 */
using System;
using Attributes = Pelvitia.XML.XBRL.Sax.Attributes;
using Locator = Pelvitia.XML.XBRL.Sax.Locator;
using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
using XMLSchemaParsingContext = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext;
using StackableContentHandlerImpl = Pelvitia.XML.XBRL.Esax.StackableContentHandlerImpl;
using Tokenizer = Pelvitia.XML.XBRL.Support.Tokenizer;
using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Serves as the factory the schema parser calls and as the content handler for the children of
	/// the element being built. All state for that element lives in instance fields, so one
	/// instance handles one xs:element at a time and must be reset before it takes the next.
	/// </summary>
	public class XSCElementDeclarationFactory : StackableContentHandlerImpl, XMLSchemaComponentFactory
	{
		/// <summary>
		/// Validates the attribute strings that createGlobal or createLocal already stored in
		/// fields and fills a new declaration from them; the atts argument is not consulted. It
		/// returns null only when name is absent, empty or not a valid NCName. Every other bad
		/// attribute is reported, treated as absent, and the declaration is still returned.
		/// </summary>
		public virtual XMLSchemaComponent create(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			// m_elemDecl is assigned before the name check, so after a null return the field still
			// holds the partial declaration until the caller clears it.
			m_elemDecl = new XSCElementDeclaration(context.m_root, parent, context.namespaceNameList);
			
			// An absent name is not reported here; each caller reports it with its own error code
			// once it sees null.
			if (m_name == null)
				return null;
			
			// check attribute "name"
			if (m_name.Length == 0)
			{
				context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "name"}, m_locator);
				return null;
			}
			
			try
			{
				// The validated name replaces the raw value. On failure a datatype error and the
				// underlying validation error are both reported before returning null.
				m_name = context.validateNCNameXMLRepresentation(m_name);
			}
			catch (XMLSchemaException e)
			{
				context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "name", m_name}, m_locator);
				context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
				return null;
			}
			m_elemDecl.setName(m_name);
			
			// check attribute "nillable"
			if (m_nillable != null)
			{
				if (m_nillable.Length == 0)
				{
					context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", NILLABLE_ATTR}, m_locator);
					m_nillable = null;
				}
				else
				{
					try
					{
						// The value is replaced by the validated boolean's QualifiedName. Empty or
						// rejected input is reported and cleared, so the declaration then gets
						// nillable false.
						m_nillable = context.namespaceNameList.booleanTypeInstance.validateSimpleTypeXMLRepresentation(m_nillable, context.NamespacePrefixMap).QualifiedName;
					}
					catch (XMLSchemaException e)
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", NILLABLE_ATTR, m_nillable}, m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						m_nillable = null;
					}
				}
			}
			// Either "true" or "1" gives nillable true; an absent or cleared value gives false.
			m_elemDecl.setNillable(m_nillable != null && (m_nillable.Equals("true") || m_nillable.Equals("1")));
			
			// check attribute "type"
			if (m_type != null && m_type.Length == 0)
			{
				// An empty type is reported and treated as absent, so with no substitutionGroup
				// either the element falls through to anyType below.
				context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "type"}, m_locator);
				m_type = null;
			}
			
			if (m_type != null)
			{
				try
				{
					// Only the lexical QName form is checked here; the prefix is resolved later
					// through resolveQName.
					m_type = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(m_type, context.NamespacePrefixMap).QualifiedName;
				}
				catch (XMLSchemaException e)
				{
					context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "type", m_type}, m_locator);
					context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
					m_type = null;
				}
			}
			
			// check attribute "substitutionGroup"
			if (m_substitution != null)
			{
				if (m_substitution.Length == 0)
				{
					// An empty substitutionGroup is reported and dropped, so no affiliation is
					// queued for it.
					context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", SUBSTGRP_ATTR}, m_locator);
					m_substitution = null;
				}
				else
				{
					try
					{
						m_substitution = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(m_substitution, context.NamespacePrefixMap).QualifiedName;
					}
					catch (XMLSchemaException e)
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", SUBSTGRP_ATTR, m_substitution}, m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						m_substitution = null;
					}
				}
			}
			
			// type definition
			if (m_type != null)
			{
				// resolveQName returns a namespace and local-name pair. If it throws or returns
				// null, the type becomes an XSCUnknownSimpleTypeDefinition, so later steps always
				// find some type.
				System.String[] typeQName = null;
				try
				{
					typeQName = context.resolveQName(m_type);
				}
				catch (XMLSchemaException e)
				{
					m_context.m_parser.OnError(e.ErrorCode, m_locator);
					m_elemDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
					// Setting m_typeExist here keeps the null check below from reporting a second
					// error. It also makes startElement reject a nested simpleType or complexType
					// as conflicting with the type attribute.
					m_typeExist = true;
				}
				
				if (typeQName == null)
				{
					if (!m_typeExist)
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "type", m_type}, m_locator);
						m_elemDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
						m_typeExist = true;
					}
				}
				else
				{
					m_elemDecl.setTypeQName(typeQName[0], typeQName[1]);
					
					// Types in the XML Schema namespace are looked up at once in the root schema
					// and bound immediately. Types in any other namespace may not be declared yet,
					// so they are queued on the context together with the declaration.
					if (typeQName[0] != null && typeQName[0].Equals("http://www.w3.org/2001/XMLSchema"))
					{
						XSCDataTypeDefinition builtInType = context.m_root.getTypeDefinitionVector(typeQName[0], typeQName[1]);
						if (builtInType != null)
						{
							m_elemDecl.setTypeDefinition(builtInType);
						}
						else
						{
							// A name in the schema namespace that the root does not hold is
							// reported, and the element gets the unknown placeholder type.
							context.m_parser.OnError(BUILTIN_TYPE_NOT_FOUND, new System.String[]{typeQName[1]}, m_locator);
							m_elemDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
						}
					}
					else
					{
						context.addUnsolved(new UnsolvedElemDeclTypeDef(m_elemDecl, typeQName, m_locator));
					}
					// m_typeExist is set for queued types as well, so an anonymous type child is
					// rejected even when the named type is still unresolved.
					m_typeExist = true;
				}
			}
			else if (m_substitution == null)
			{
				// With neither type nor substitutionGroup the element gets anyType. With
				// substitutionGroup alone, create leaves the type unset.
				m_elemDecl.setTypeDefinition(context.namespaceNameList.anyTypeInstance);
			}
			
			// substitution group affiliation
			if (m_substitution != null)
			{
				System.String[] substQName = null;
				XMLSchemaException exception = null;
				try
				{
					// Resolution follows the same pattern as for type, but nothing is set on
					// failure: the error is reported and no affiliation is queued.
					substQName = context.resolveQName(m_substitution);
				}
				catch (XMLSchemaException e)
				{
					exception = e;
				}
				
				if (substQName == null)
				{
					if (exception != null)
					{
						context.m_parser.OnError(exception.ErrorCode, m_locator);
					}
					else
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", SUBSTGRP_ATTR, m_substitution}, m_locator);
					}
				}
				else
				{
					context.addUnsolved(new UnsolvedElemDeclSubstGroupAffil(m_elemDecl, substQName, m_locator));
				}
			}
			
			// check attribute "block"
			if (m_block != null)
			{
				// An explicit block attribute is parsed against all five derivation bits. Without
				// it the schema-wide default held in the context is used.
				m_elemDecl.setDisallowedSubstitutions(parseDerivationSet(context, m_block, BLOCK_ALL, BLOCK_VALUE_INVALID));
			}
			else
			{
				m_elemDecl.setDisallowedSubstitutions(context.m_blockDefault);
			}
			
			// check attribute "final"
			if (m_final != null)
			{
				// final is parsed against FINAL_ALL (30), which lacks the substitution bit, so
				// "substitution" in final is reported. Without the attribute the schema-wide final
				// default applies.
				m_elemDecl.setSubstitutionGroupExclusions(parseDerivationSet(context, m_final, FINAL_ALL, FINAL_VALUE_INVALID));
			}
			else
			{
				m_elemDecl.setSubstitutionGroupExclusions(context.m_finalDefault);
			}
			
			// check attribute "abstract"
			if (m_abstract != null)
			{
				if (m_abstract.Length == 0)
				{
					context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "abstract"}, m_locator);
					m_abstract = null;
				}
				else
				{
					try
					{
						// Same validation as nillable: empty or rejected values are reported and
						// cleared.
						m_abstract = context.namespaceNameList.booleanTypeInstance.validateSimpleTypeXMLRepresentation(m_abstract, context.NamespacePrefixMap).QualifiedName;
					}
					catch (XMLSchemaException e)
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "abstract", m_abstract}, m_locator);
						context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						m_abstract = null;
					}
				}
			}
			// abstract becomes true only when the validated value equals "true"; an absent or
			// cleared value gives false.
			m_elemDecl.setAbstract(m_abstract != null && m_abstract.Equals("true"));
			
			// value constraint
			if (m_default != null)
			{
				// default and fixed never both reach here, because the attribute scans keep
				// whichever came first. The raw text is stored with the current prefix map, and
				// poped checks it once the element's final type is known.
				m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_DEFAULT, XSQName.valueOf(m_default, context.NamespacePrefixMap));
			}
			if (m_fixed != null)
			{
				m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_FIXED, XSQName.valueOf(m_fixed, context.NamespacePrefixMap));
			}
			
			return m_elemDecl;
		}
		
		/// <summary>
		/// parses a whitespace separated derivation set ("block" or "final") into flags
		/// </summary>
		private int parseDerivationSet(XMLSchemaParsingContext context, System.String value, int all, short errorCode)
		{
			// Turns a space-separated list into OR-ed derivation bits, rejecting any token whose
			// bit is outside the all mask or already set. Example with block: "extension
			// restriction" gives 2|4 = 6. Example with final: "substitution" gives bit 1, 1 & 30 =
			// 0, so FINAL_VALUE_INVALID is reported and the result stays 0. "extension extension"
			// reports the repeat and returns 2.
			Tokenizer tokenizer = new Tokenizer(value);
			int result = 0;
			int count = tokenizer.Count;
			
			for (int i = 0; i < count; i++)
			{
				System.String token = tokenizer.NextToken();
				
				// "#all" sets the full mask. Combined with any other token it is reported and the
				// loop stops, keeping the full mask. For example, "extension #all" returns 31 for
				// block after one error.
				if (token.Equals("#all"))
				{
					result = all;
					if (count > 1)
					{
						context.m_parser.OnError(errorCode, m_locator);
						break;
					}
					continue;
				}
				
				// An unrecognised token keeps flag 0, which fails the mask test below and is
				// reported.
				int flag = 0;
				if (token.Equals("substitution"))
				{
					flag = DERIVATION_SUBSTITUTION;
				}
				else if (token.Equals("extension"))
				{
					flag = DERIVATION_EXTENSION;
				}
				else if (token.Equals("restriction"))
				{
					flag = DERIVATION_RESTRICTION;
				}
				else if (token.Equals("list"))
				{
					flag = DERIVATION_LIST;
				}
				else if (token.Equals("union"))
				{
					flag = DERIVATION_UNION;
				}
				
				// Either condition reports the token without changing the result: the bit is not
				// allowed by the all mask, or it was already added by an earlier token.
				if ((flag & all) == 0 || (result & flag) == flag)
				{
					context.m_parser.OnError(errorCode, m_locator);
				}
				else
				{
					result |= flag;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Receives each child of the xs:element. Children outside the XML Schema namespace are
		/// ignored. The allowed order is at most one annotation first, then at most one simpleType
		/// or complexType, then any number of unique, key or keyref. A violation reports an error
		/// and switches to the null content handler.
		/// </summary>
		override public void  startElement(System.String namespaceURI, System.String localName, System.String qName, Attributes atts)
		{
			
			if (!namespaceURI.Equals("http://www.w3.org/2001/XMLSchema"))
				return ;
			// After a failed create m_elemDecl is null and children are ignored. Reference
			// particles also leave m_elemDecl null, but m_refExist lets them through so their
			// annotation can still be parsed.
			if (m_elemDecl == null && !m_refExist)
				return ;
			if (localName.Equals("annotation"))
			{
				// An annotation is accepted only as the first child; after any other child, or a
				// previous annotation, m_contentExist is no longer CONTENT_NOT_SPECIFIED.
				if (m_contentExist != CONTENT_NOT_SPECIFIED)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_CONTENT_TAG_INCOMPATIBLE, new System.String[]{"element"}, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				m_contentExist = CONTENT_ANNOTATION;
				// Sub-factories are created on first use and afterwards reset and reused for later
				// children handled by this instance.
				if (m_annotationFactory == null)
				{
					m_annotationFactory = new XSCAnnotationFactory();
				}
				else
				{
					m_annotationFactory.reset();
				}
				XSCAnnotation annot = null;
				// m_attributes holds the xs:element's own attributes when it had any and is handed
				// on to the annotation factory.
				if (m_attributes == null)
				{
					annot = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_elemDecl, null);
				}
				else
				{
					annot = (XSCAnnotation) m_annotationFactory.create(m_context, atts, m_elemDecl, m_attributes);
				}
				// For a reference there is no local declaration, so the annotation is parsed but
				// not attached.
				if (!m_refExist && annot != null)
				{
					m_elemDecl.setAnnotation(annot);
				}
			}
			else
			{
				// Apart from annotation, a ref element may have no children, so any other child is
				// reported.
				if (m_refExist)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_INCOMPATIBLE_ATTR_TOGETHER, m_context.m_locator);
					setNullContentHandler();
					return ;
				}
				
				if (localName.Equals("simpleType"))
				{
					if (m_typeExist)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_MUTUALLY_EXCLUSIVE_ATTR_TOGETHER, m_context.m_locator);
						setNullContentHandler();
						return ;
					}
					
					// CONTENT_DATATYPE and CONTENT_IDENTITY are both greater than
					// CONTENT_ANNOTATION. For example, a simpleType after a key (3 > 1) or after
					// another type child (2 > 1) is rejected.
					if (m_contentExist > CONTENT_ANNOTATION)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_MORE_THAN_ONE_CONTENT_SPECIFIED, new System.String[]{"element", "simpleType"}, m_context.m_locator);
						setNullContentHandler();
						return ;
					}
					
					m_typeExist = true;
					m_contentExist = CONTENT_DATATYPE;
					
					if (m_simpleTypeFactory == null)
					{
						m_simpleTypeFactory = new XSCSimpleTypeDefinitionFactory();
					}
					else
					{
						m_simpleTypeFactory.reset();
					}
					m_simpleTypeFactory.create(m_context, atts, m_elemDecl);
					
				}
				else if (localName.Equals("complexType"))
				{
					if (m_typeExist)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_MUTUALLY_EXCLUSIVE_ATTR_TOGETHER, m_context.m_locator);
						setNullContentHandler();
						return ;
					}
					
					if (m_contentExist > CONTENT_ANNOTATION)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_MORE_THAN_ONE_CONTENT_SPECIFIED, new System.String[]{"element", "complexType"}, m_context.m_locator);
						setNullContentHandler();
						return ;
					}
					
					m_typeExist = true;
					m_contentExist = CONTENT_DATATYPE;
					
					if (m_complexTypeFactory == null)
					{
						m_complexTypeFactory = new XSCComplexTypeDefinitionFactory();
					}
					else
					{
						m_complexTypeFactory.reset();
					}
					// The anonymous complex type becomes the declaration's type when its factory
					// returns one. A null result leaves whatever type create had set.
					XSCDataTypeDefinition deftype = (XSCDataTypeDefinition) m_complexTypeFactory.create(m_context, atts, m_elemDecl);
					
					if (deftype != null)
					{
						m_elemDecl.setTypeDefinition(deftype);
					}
					
				}
				else if (localName.Equals("unique"))
				{
					
					// Identity constraints move the state to its last value, which blocks any
					// later annotation or type child; further constraints are still accepted.
					m_contentExist = CONTENT_IDENTITY;
					
					if (m_identityConstraintFactory == null)
					{
						m_identityConstraintFactory = new XSCIdentityConstraintDefinitionFactory();
					}
					else
					{
						m_identityConstraintFactory.reset();
					}
					m_identityConstraintFactory.create(m_context, atts, m_elemDecl, XSCIdentityConstraintDefinition.ICTYPE_UNIQUE);
					
				}
				else if (localName.Equals("key"))
				{
					
					m_contentExist = CONTENT_IDENTITY;
					
					if (m_identityConstraintFactory == null)
					{
						m_identityConstraintFactory = new XSCIdentityConstraintDefinitionFactory();
					}
					else
					{
						m_identityConstraintFactory.reset();
					}
					m_identityConstraintFactory.create(m_context, atts, m_elemDecl, XSCIdentityConstraintDefinition.ICTYPE_KEY);
					
				}
				else if (localName.Equals("keyref"))
				{
					
					m_contentExist = CONTENT_IDENTITY;
					
					if (m_identityConstraintFactory == null)
					{
						m_identityConstraintFactory = new XSCIdentityConstraintDefinitionFactory();
					}
					else
					{
						m_identityConstraintFactory.reset();
					}
					m_identityConstraintFactory.create(m_context, atts, m_elemDecl, XSCIdentityConstraintDefinition.ICTYPE_KEYREF);
					
				}
				else
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ELEMENT_CONTENT_INVALID, new System.String[]{localName, "element"}, m_context.m_locator);
					setNullContentHandler();
				}
			}
		}
		
		/// <summary>
		/// Final check once the element's children are done, based on the type the declaration now
		/// has. It skips failed elements and elements with no type, and may requeue a
		/// simple-content complex type whose content model is not built yet. Otherwise it validates
		/// or rejects the value constraint.
		/// </summary>
		override public void  poped()
		{
			if (m_elemDecl == null)
				return ;
			XSCDataTypeDefinition type = m_elemDecl.getTypeDefinition();
			
			if (type == null)
				return ;
			if (type.isSimpleTypeDefinition())
			{
				
				// A NOTATION-typed element always gets a warning; if it also carries default or
				// fixed, an error is reported as well.
				if (((XSCSimpleTypeDefinition) type).getBuiltInType() == XSCSimpleTypeDefinition.BTYPE_NOTATION)
				{
					m_context.m_parser.OnWarning(XMLSchemaException.XSW_E_TYPE_NOTATION_ELEMENT, m_context.m_locator);
					if (m_elemDecl.getValueConstraintString() != null)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_NOTATION_NOT_ALLOWED, m_context.m_locator);
					}
				}
			}
			else if (((XSCComplexTypeDefinition) type).getContentType() == XSCComplexTypeDefinition.CTYPE_SIMPLE)
			{
				
				// A simple-content complex type without a content model yet is queued again by its
				// namespace and name. The value-constraint check below is skipped for this call.
				if (((XSCComplexTypeDefinition) type).getContentModel() == null)
				{
					System.String[] qname =  new System.String[]{((XSCComplexTypeDefinition) type).getTargetNamespace(), ((XSCComplexTypeDefinition) type).getName()};
					m_context.addUnsolved(new UnsolvedElemDeclTypeDef(m_elemDecl, qname, m_locator));
					return ;
				}
			}
			
			System.String vc = m_elemDecl.getValueConstraintString();
			
			if (vc != null)
			{
				
				if (type.isSimpleTypeDefinition())
				{
					try
					{
						// For a simple type the value is validated and replaced by the validated
						// form. On failure the error names the value and the element, and the
						// constraint is removed.
						m_elemDecl.setValueConstraintString(((XSCSimpleTypeDefinition) type).validateSimpleTypeXMLRepresentation(vc, m_context.NamespacePrefixMap));
					}
					catch (XMLSchemaException)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_INIT_VALUE_CONSTRAINT_VALUE_DATATYPE_INCOMPATIBLE, new System.String[]{vc, m_elemDecl.getName()}, m_context.m_locator);
						m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
					}
				}
				else
				{
					// anyType and simple-content complex types leave the constraint unchecked
					// here.
					if (type is XSCAnyType)
						return ;
					if (((XSCComplexTypeDefinition) type).getContentType() == XSCComplexTypeDefinition.CTYPE_SIMPLE)
						return ;
					
					if (((XSCComplexTypeDefinition) type).getContentType() == XSCComplexTypeDefinition.CTYPE_MIXED)
					{
						// In mixed content a default is handed to the context's emptiable list for
						// a later check, while a fixed value is validated as a string now.
						if (m_elemDecl.getValueConstraintType() == XSCElementDeclaration.VCTYPE_DEFAULT)
						{
							m_context.addEmptiableVec(m_elemDecl);
						}
						else
						{
							try
							{
								m_elemDecl.setValueConstraintString(m_context.namespaceNameList.stringTypeInstance.validateSimpleTypeXMLRepresentation(vc, m_context.NamespacePrefixMap));
							}
							catch (XMLSchemaException)
							{
								m_context.m_parser.OnError(XMLSchemaException.XSE_INIT_VALUE_CONSTRAINT_VALUE_DATATYPE_INCOMPATIBLE, new System.String[]{vc, m_elemDecl.getName()}, m_context.m_locator);
								m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
							}
						}
					}
					else
					{
						// Element-only or empty complex content cannot carry default or fixed, so
						// the constraint is reported and removed.
						m_context.m_parser.OnError(XMLSchemaException.XSE_COMPLEX_CONTENT_INCOMPATIBLE, m_context.m_locator);
						m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
					}
				}
			}
		}
		
		/// <summary>
		/// Entry point for a top-level xs:element. It stores the context and a locator for later
		/// error reports, then pushes this handler so the element's children reach startElement. It
		/// sorts the attributes into fields and calls create, then sets the target namespace,
		/// scope, id and foreign attributes on the result. It returns null when create fails.
		/// </summary>
		internal XMLSchemaComponent createGlobal(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_locator = new Locator(context.m_locator);
			
			// The push happens before validation, so the handler is on the stack even if create
			// fails; in that case its children are ignored because m_elemDecl is cleared.
			push(context.m_reader, this);
			
			int len = atts.getLength();
			System.String id = null;
			Attributes nonSchemaNsAttributes = null;
			
			for (int i = 0; i < len; i++)
			{
				System.String uri = atts.getURI(i);
				
				// Attributes with a null namespace are skipped entirely; only an empty namespace
				// marks the plain schema attributes.
				if (uri != null)
				{
					
					if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_NOT_ALLOWED_ATTR, new System.String[]{atts.getQName(i), "element"}, m_context.m_locator);
					}
					else if (uri.Equals(""))
					{
						System.String localname = atts.getLocalName(i);
						
						// check attribute
						
						if (localname.Equals("abstract"))
						{
							m_abstract = atts.getValue(i);
						}
						else if (localname.Equals("block"))
						{
							m_block = atts.getValue(i);
						}
						else if (localname.Equals("default"))
						{
							// default and fixed exclude each other, and whichever appears first
							// wins. With fixed="a" default="b", fixed is kept and default is
							// reported.
							if (m_fixed == null)
							{
								m_default = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_FIXED_DEFAULT_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals("final"))
						{
							m_final = atts.getValue(i);
						}
						else if (localname.Equals("fixed"))
						{
							if (m_default == null)
							{
								m_fixed = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_FIXED_DEFAULT_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals("form"))
						{
							// form, minOccurs, maxOccurs and ref only make sense on a nested
							// element, so here they are reported and ignored.
							context.m_parser.OnError(ATTR_NOT_ALLOWED_FOR_GLOBAL, new System.String[]{"form"}, context.m_locator);
						}
						else if (localname.Equals("id"))
						{
							// checkIdAttribute returns the id value to store; it is applied only
							// after create succeeds.
							id = context.checkIdAttribute(atts.getValue(i), "element", context.namespaceNameList.idTypeInstance);
						}
						else if (localname.Equals("maxOccurs"))
						{
							context.m_parser.OnError(ATTR_NOT_ALLOWED_FOR_GLOBAL, new System.String[]{"maxOccurs"}, context.m_locator);
						}
						else if (localname.Equals("minOccurs"))
						{
							context.m_parser.OnError(ATTR_NOT_ALLOWED_FOR_GLOBAL, new System.String[]{"minOccurs"}, context.m_locator);
						}
						else if (localname.Equals("name"))
						{
							m_name = atts.getValue(i);
						}
						else if (localname.Equals(NILLABLE_ATTR))
						{
							m_nillable = atts.getValue(i);
						}
						else if (localname.Equals("ref"))
						{
							context.m_parser.OnError(ATTR_NOT_ALLOWED_FOR_GLOBAL, new System.String[]{"ref"}, m_locator);
						}
						else if (localname.Equals(SUBSTGRP_ATTR))
						{
							m_substitution = atts.getValue(i);
						}
						else if (localname.Equals("type"))
						{
							m_type = atts.getValue(i);
						}
						else
						{
							context.m_parser.OnError(XMLSchemaException.XSE_NOT_ALLOWED_ATTR, new System.String[]{atts.getLocalName(i), "element"}, context.m_locator);
						}
					}
					else
					{
						// Attributes in any other namespace are gathered into one collection and
						// attached to the declaration.
						if (nonSchemaNsAttributes == null)
						{
							nonSchemaNsAttributes = new Attributes();
						}
						nonSchemaNsAttributes.addAttribute(uri, atts.getLocalName(i), atts.getQName(i), atts.getType(i), atts.getValue(i));
					}
				}
			}
			// On failure the field is cleared so startElement and poped do nothing for this
			// element. The missing-name case is reported here because create stays silent about
			// it.
			if (create(context, atts, parent) == null)
			{
				m_elemDecl = null;
				
				if (m_name == null)
				{
					context.m_parser.OnError(XMLSchemaException.XSE_ELM_NO_REF_ATTRS_CHILD, m_locator);
				}
				
				return null;
			}
			
			if (atts.getLength() > 0)
			{
				// The attributes are kept only when present, for use as context by a later
				// annotation child.
				m_attributes = new Attributes(atts);
			}
			
			// A global declaration always takes the schema's target namespace and the schema root
			// as its scope.
			m_elemDecl.setTargetNamespace(context.m_targetNamespace);
			m_elemDecl.setScope(context.m_root);
			
			if (id != null)
			{
				m_elemDecl.setId(id);
			}
			
			if (nonSchemaNsAttributes != null)
			{
				m_elemDecl.setNonSchemaNsAttributes(nonSchemaNsAttributes);
			}
			
			return m_elemDecl;
		}
		
		/// <summary>
		/// Entry point for an xs:element inside a model group. It returns a particle carrying the
		/// occurrence bounds, holding either a local declaration built by create or a reference
		/// queued for resolution. name and ref exclude each other, and the first one seen is kept.
		/// It returns null only when a local declaration fails to build; reference errors return a
		/// particle with a placeholder term.
		/// </summary>
		internal XSCParticle createLocal(XMLSchemaParsingContext context, Attributes atts, XMLSchemaComponent parent)
		{
			m_context = context;
			m_locator = new Locator(context.m_locator);
			
			push(context.m_reader, this);
			
			int len = atts.getLength();
			System.String id = null;
			Attributes nonSchemaNsAttributes = null;
			
			for (int i = 0; i < len; i++)
			{
				System.String uri = atts.getURI(i);
				
				if (uri != null)
				{
					
					if (uri.Equals("http://www.w3.org/2001/XMLSchema"))
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_NOT_ALLOWED_ATTR, new System.String[]{atts.getQName(i), "element"}, m_context.m_locator);
					}
					else if (uri.Equals(""))
					{
						System.String localname = atts.getLocalName(i);
						
						// check attribute
						
						if (localname.Equals("abstract"))
						{
							m_abstract = atts.getValue(i);
						}
						else if (localname.Equals("block"))
						{
							m_block = atts.getValue(i);
						}
						else if (localname.Equals("default"))
						{
							if (m_fixed == null)
							{
								m_default = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_FIXED_DEFAULT_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals("final"))
						{
							m_final = atts.getValue(i);
						}
						else if (localname.Equals("fixed"))
						{
							if (m_default == null)
							{
								m_fixed = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_FIXED_DEFAULT_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals("form"))
						{
							m_form = atts.getValue(i);
						}
						else if (localname.Equals("id"))
						{
							id = context.checkIdAttribute(atts.getValue(i), "element", context.namespaceNameList.idTypeInstance);
						}
						else if (localname.Equals("maxOccurs"))
						{
							m_maxOccurs = atts.getValue(i);
						}
						else if (localname.Equals("minOccurs"))
						{
							m_minOccurs = atts.getValue(i);
						}
						else if (localname.Equals("name"))
						{
							// A name after a ref is reported and ignored, and the ref is kept.
							if (m_ref == null)
							{
								m_name = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_INCOMPATIBLE_ATTR_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals(NILLABLE_ATTR))
						{
							m_nillable = atts.getValue(i);
						}
						else if (localname.Equals("ref"))
						{
							// A ref after a name is reported and ignored, and the name is kept.
							if (m_name == null)
							{
								m_ref = atts.getValue(i);
							}
							else
							{
								context.m_parser.OnError(XMLSchemaException.XSE_INCOMPATIBLE_ATTR_TOGETHER, m_locator);
							}
						}
						else if (localname.Equals(SUBSTGRP_ATTR))
						{
							m_substitution = atts.getValue(i);
						}
						else if (localname.Equals("type"))
						{
							m_type = atts.getValue(i);
						}
						else
						{
							context.m_parser.OnError(XMLSchemaException.XSE_NOT_ALLOWED_ATTR, new System.String[]{atts.getLocalName(i), "element"}, context.m_locator);
						}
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
			}
			
			// Particle
			XSCParticle particle = new XSCParticle(context.m_root, parent, context.namespaceNameList);
			
			if (nonSchemaNsAttributes != null)
			{
				particle.setNonSchemaNsAttributes(nonSchemaNsAttributes);
			}
			
			// check attribute "minOccurs"
			int min = 1;
			
			// minOccurs defaults to 1. The value is trimmed and checked as a non-negative integer,
			// and replaced by "1" if the check fails. A valid value larger than Int32.MaxValue
			// makes Parse overflow, which is reported and falls back to 1. An empty value is
			// reported and leaves min at 1.
			if (m_minOccurs != null)
			{
				m_minOccurs = m_minOccurs.Trim();
				
				if (m_minOccurs.Length == 0)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "minOccurs"}, m_locator);
				}
				else
				{
					try
					{
						m_minOccurs = context.validateNonNegativeIntegerXMLRepresentation(m_minOccurs);
					}
					catch (XMLSchemaException e)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "minOccurs", m_minOccurs}, m_locator);
						m_context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						m_minOccurs = "1";
					}
					
					try
					{
						min = System.Int32.Parse(m_minOccurs);
					}
					catch (System.FormatException)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MINOCCURS_ILLEGAL_VALUE, new System.String[]{"element"}, m_locator);
						min = 1;
					}
					catch (System.OverflowException)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MINOCCURS_ILLEGAL_VALUE, new System.String[]{"element"}, m_locator);
						min = 1;
					}
				}
			}

            // check attribute "maxOccurs"
            int max = 1;
			
			if (m_maxOccurs != null)
			{
				m_maxOccurs = m_maxOccurs.Trim();
				
				if (m_maxOccurs.Length == 0)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "maxOccurs"}, m_locator);
				}
				else if (m_maxOccurs.Equals("unbounded"))
				{
					// The literal "unbounded" maps to XSCParticle.UNBOUNDED and skips integer
					// parsing.
					max = XSCParticle.UNBOUNDED;
				}
				else
				{
					try
					{
						// Same handling as minOccurs: an invalid value becomes "1", and overflow
						// or format errors are reported and give max 1.
						m_maxOccurs = context.validateNonNegativeIntegerXMLRepresentation(m_maxOccurs);
					}
					catch (XMLSchemaException e)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "maxOccurs", m_maxOccurs}, m_locator);
						m_context.m_parser.OnError(e.ErrorCode, e.Message, m_locator);
						m_maxOccurs = "1";
					}
					
					try
					{
						max = System.Int32.Parse(m_maxOccurs);
					}
					catch (System.FormatException)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MAXOCCURS_ILLEGAL_VALUE, new System.String[]{"element"}, m_locator);
						max = 1;
					}
					catch (System.OverflowException)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MAXOCCURS_ILLEGAL_VALUE, new System.String[]{"element"}, m_locator);
						max = 1;
					}
				}
			}
			// check min/max curr
			if (min != 0 || max != 0)
			{
				// When min exceeds a non-negative max, the bound that was written is corrected. If
				// both were given: min 1 with max 0 raises max to 1; max 0 with min above 1 resets
				// both to 1; otherwise min drops to 1, so min 5 max 3 becomes 1..3. If only
				// minOccurs was given, min 3 against the default max 1 becomes 1. If only
				// maxOccurs was given, max 0 against the default min 1 becomes 1.
				if (max >= 0 && min > max)
				{
					
					if (m_maxOccurs != null && m_minOccurs != null)
					{
						if (min == 1)
						{
							m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MAXOCCURS_IMPROPER, new System.String[]{"element"}, m_locator);
							max = 1;
						}
						else if (max == 0 && min > 1)
						{
							m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MAXOCCURS_IMPROPER, new System.String[]{"element"}, m_locator);
							min = 1;
							max = 1;
						}
						else
						{
							m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MINOCCURS_IMPROPER, new System.String[]{"element"}, m_locator);
							min = 1;
						}
					}
					else if (m_minOccurs != null)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MINOCCURS_IMPROPER, new System.String[]{"element"}, m_locator);
						min = 1;
					}
					else if (m_maxOccurs != null)
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ELM_MAXOCCURS_IMPROPER, new System.String[]{"element"}, m_locator);
						max = 1;
					}
				}
			}
			
			try
			{
				// Errors thrown by the particle's setters are reported against the element, and
				// parsing continues.
				particle.setMinOccurs(min);
				particle.setMaxOccurs(max);
			}
			catch (XMLSchemaException e)
			{
				m_context.m_parser.OnError(e.ErrorCode, new System.String[]{"element"}, m_locator);
			}
			
			// For minOccurs and maxOccurs both 0 no declaration or reference is built. m_elemDecl
			// is null and m_refExist is still false, so startElement ignores every child.
			if (particle.getMinOccurs() == 0)
			{
				if (particle.getMaxOccurs() == 0)
				{
					// particle will be removed
					m_elemDecl = null;
					return particle;
				}
			}
			else if (m_default != null)
			{
				// A default value on an element with minOccurs other than 0 is reported but kept;
				// fixed is not checked here.
				context.m_parser.OnError(XMLSchemaException.XSE_DEFAULT_ONLY_FOR_ZERO_MINOCURS, m_locator);
			}
			
			if (m_ref == null)
			{
				// ElementDeclaration
				if (atts.getLength() > 0)
				{
					m_attributes = new Attributes(atts);
				}
				
				// The particle is passed as parent, so the local declaration's parent is the
				// particle that will hold it as its term.
				XSCElementDeclaration elemDecl = (XSCElementDeclaration) create(context, atts, particle);
				
				if (elemDecl == null)
				{
					m_elemDecl = null;
					if (m_name == null)
					{
						context.m_parser.OnError(XMLSchemaException.XSE_ELM_NO_REF_ATTRS_CHILD2, m_locator);
					}
					return null;
				}
				particle.setTerm(elemDecl);
				
				// An explicit form overrides the schema's elementFormDefault. "qualified" gives
				// the target namespace; "unqualified", or any other value after an error, gives no
				// namespace.
				if (m_form != null)
				{
					m_form = m_form.Trim();
					
					if (m_form.Equals("qualified"))
					{
						m_elemDecl.setTargetNamespace(context.m_targetNamespace);
					}
					else if (m_form.Equals("unqualified"))
					{
						m_elemDecl.setTargetNamespace(null);
					}
					else
					{
						context.m_parser.OnError(XMLSchemaException.XSE_FORM_INCORRECT, m_locator);
						m_elemDecl.setTargetNamespace(null);
					}
				}
				else if (context.m_elementFormDefault == SchemaSupport.FORM_QUALIFIED)
				{
					m_elemDecl.setTargetNamespace(context.m_targetNamespace);
				}
				else
				{
					m_elemDecl.setTargetNamespace(null);
				}
				
				// A local declaration is scoped to the complex type the context is currently
				// inside, or null when there is none.
				if (context.m_complex != null)
				{
					m_elemDecl.setScope(context.m_complex);
				}
				else
				{
					m_elemDecl.setScope(null);
				}
				
				if (id != null)
				{
					m_elemDecl.setId(id);
				}
			}
			else
			{
				// m_refExist makes startElement accept only an annotation child. The
				// local-declaration attributes are reported as incompatible, but the reference
				// itself is still processed.
				m_refExist = true;
				
				// An empty ref is reported, and the particle gets an unknown element declaration
				// with an unknown simple type, so it always has a term.
				if (m_ref.Length == 0)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_EMPTY, new System.String[]{"element", "ref"}, m_locator);
					XSCUnknownElementDeclaration unknown = new XSCUnknownElementDeclaration(context.m_root, context.namespaceNameList);
					unknown.setName("unknownElementDeclaration");
					unknown.setTargetNamespace(null);
					unknown.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
					particle.setTerm(unknown);
					return particle;
				}
				else if (m_abstract != null || m_block != null || m_default != null || m_final != null || m_fixed != null || m_form != null || m_nillable != null || m_substitution != null || m_type != null)
				{
					context.m_parser.OnError(XMLSchemaException.XSE_INCOMPATIBLE_ATTR_TOGETHER, m_locator);
				}
				
				try
				{
					// Only the lexical QName form is checked here; on failure the same placeholder
					// term is used and the validation error is passed along with the report.
					m_ref = context.namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(m_ref, context.NamespacePrefixMap).QualifiedName;
				}
				catch (XMLSchemaException e)
				{
					m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "ref", m_ref}, m_locator, e);
					XSCUnknownElementDeclaration unknown = new XSCUnknownElementDeclaration(context.m_root, context.namespaceNameList);
					unknown.setName("unknownElementDeclaration");
					unknown.setTargetNamespace(null);
					unknown.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
					particle.setTerm(unknown);
					return particle;
				}
				System.String[] qname = null;
				XMLSchemaException exception = null;
				try
				{
					qname = context.resolveQName(m_ref);
				}
				catch (XMLSchemaException e)
				{
					exception = e;
				}
				
				// A ref that does not resolve gets a placeholder named after the local part from
				// separateQName, so later messages can still name it.
				if (qname == null)
				{
					if (exception != null)
					{
						m_context.m_parser.OnError(exception.ErrorCode, m_locator);
					}
					else
					{
						m_context.m_parser.OnError(XMLSchemaException.XSE_ATTR_VALUE_DATATYPE_UNINCOMPATIBLE, new System.String[]{"element", "ref", m_ref}, m_locator);
					}
					
					XSCUnknownElementDeclaration unknown = new XSCUnknownElementDeclaration(context.m_root, context.namespaceNameList);
					qname = m_context.separateQName(m_ref);
					unknown.setName(qname[1]);
					unknown.setTargetNamespace(null);
					unknown.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(context.m_root, context.namespaceNameList));
					particle.setTerm(unknown);
					return particle;
				}
				
				// The resolved name is queued together with the particle, and no term is set on
				// the particle here.
				context.addUnsolved(new UnsolvedElemDeclRef(particle, qname, m_locator));
			}
			return particle;
		}
		
		
		/// <summary>
		/// Clears every per-element field so the instance can build the next element. The context,
		/// locator and cached sub-factories are kept, and are overwritten or reset when next used.
		/// </summary>
		internal virtual void  reset()
		{
			m_elemDecl = null;
			m_refExist = false;
			m_typeExist = false;
			m_contentExist = CONTENT_NOT_SPECIFIED;
			m_attributes = null;
			
			m_abstract = null;
			m_block = null;
			m_default = null;
			m_final = null;
			m_fixed = null;
			m_form = null;
			m_maxOccurs = null;
			m_minOccurs = null;
			m_name = null;
			m_nillable = null;
			m_substitution = null;
			m_type = null;
			m_ref = null;
		}
		
		/// <summary>
		/// Pushes the context's null content handler, so the rest of a rejected child's content
		/// goes there instead of to this factory.
		/// </summary>
		private void  setNullContentHandler()
		{
			push(m_context.m_reader, m_context.m_nullContentHandler);
		}
		
		/// <summary>
		/// Marks the current element as failed: with m_elemDecl null, poped returns at once, and
		/// the null handler takes the remaining content.
		/// </summary>
		virtual internal void  setError()
		{
			m_elemDecl = null;
			setNullContentHandler();
		}
		
		//----------------------------------------
		// make clone
		//----------------------------------------
		
		internal static bool makeClone(XSCElementDeclaration from, XSCElementDeclaration to, XSCComplexTypeDefinition target, XSCSchema root)
		{
			// Copies a declaration into another complex type's scope. Parts that belong to the
			// declaration alone, its annotation and any anonymous type, are cloned and
			// re-parented, while named types stay shared. Returns false as soon as any nested
			// clone fails, possibly leaving to partly updated.
			to.Clone(from);
			
			// annotation
			if (to.getAnnotation() != null)
			{
				XSCAnnotation annot = XSCAnnotationFactory.makeClone(to.getAnnotation());
				if (annot == null)
					return false;
				annot.m_parent = to;
				to.setAnnotation(annot);
			}
			
			// scope
			to.setScope(target);
			
			// type definition
			XSCDataTypeDefinition type = to.resolveTypeDefinition();
			// If the type cannot be resolved, the clone fails with the scope already changed.
			if (type == null)
				return false;
			
			if (type.isSimpleTypeDefinition())
			{
				// An anonymous simple type (null name) is cloned so the copy owns its own
				// instance, and that type's annotation is cloned and re-parented too.
				if (((XSCSimpleTypeDefinition) type).getName() == null)
				{
					XSCSimpleTypeDefinition stype = null;
					stype = XSCSimpleTypeDefinitionFactory.makeClone((XSCSimpleTypeDefinition) type);
					to.setTypeDefinition(stype);
					if (stype.getAnnotation() != null)
					{
						XSCAnnotation annot = XSCAnnotationFactory.makeClone(stype.getAnnotation());
						if (annot == null)
							return false;
						annot.m_parent = stype;
						stype.setAnnotation(annot);
					}
				}
			}
			else
			{
				// An anonymous complex type is copied field by field with Clone, then deep-copied
				// against root, and the copy is attached to the new declaration as its parent.
				if (((XSCComplexTypeDefinition) type).getName() == null)
				{
					XSCComplexTypeDefinition ctype = new XSCComplexTypeDefinition(from.namespaceNameList);
					ctype.Clone((XSCComplexTypeDefinition) type);
					if (!XSCComplexTypeDefinitionFactory.makeClone((XSCComplexTypeDefinition) type, ctype, root))
					{
						return false;
					}
					ctype.m_parent = to;
					to.setTypeDefinition(ctype);
				}
			}
			
			return true;
		}
		
		/// <summary> attribute name</summary>
		private const string NILLABLE_ATTR = "nillable";
		/// <summary> attribute name</summary>
		private const string SUBSTGRP_ATTR = "substitutionGroup";
		
		/// <summary> content status</summary>
		private const int CONTENT_NOT_SPECIFIED = 0;
		/// <summary> content status</summary>
		private const int CONTENT_ANNOTATION = 1;
		/// <summary> content status</summary>
		private const int CONTENT_DATATYPE = 2;
		/// <summary> content status</summary>
		private const int CONTENT_IDENTITY = 3;
		
		/// <summary> derivation flags</summary>
		private const int DERIVATION_SUBSTITUTION = 1;
		/// <summary> derivation flags</summary>
		private const int DERIVATION_EXTENSION = 2;
		/// <summary> derivation flags</summary>
		private const int DERIVATION_RESTRICTION = 4;
		/// <summary> derivation flags</summary>
		private const int DERIVATION_LIST = 8;
		/// <summary> derivation flags</summary>
		private const int DERIVATION_UNION = 16;
		/// <summary> "#all" for block</summary>
		private const int BLOCK_ALL = 31;
		/// <summary> "#all" for final</summary>
		private const int FINAL_ALL = 30;
		
		/// <summary> error codes</summary>
		private const short ATTR_NOT_ALLOWED_FOR_GLOBAL = 5996;
		/// <summary> error codes</summary>
		private const short BLOCK_VALUE_INVALID = 5997;
		/// <summary> error codes</summary>
		private const short FINAL_VALUE_INVALID = 6001;
		/// <summary> error codes</summary>
		private const short BUILTIN_TYPE_NOT_FOUND = 6136;
		
		/// <summary>
		/// element declaration
		/// </summary>
		private XSCElementDeclaration m_elemDecl = null;
		
		/// <summary>
		/// XMLSchemaParsingContext
		/// </summary>
		private XMLSchemaParsingContext m_context = null;
		
		/// <summary>
		/// Locator
		/// </summary>
		private Locator m_locator = null;
		
		/// <summary>
		/// ref exists or not
		/// </summary>
		private bool m_refExist = false;
		
		/// <summary>
		/// type exists or not
		/// </summary>
		private bool m_typeExist = false;
		
		/// <summary>
		/// contents exist
		/// </summary>
		private int m_contentExist = CONTENT_NOT_SPECIFIED;
		
		/// <summary>
		/// Copy of the xs:element's attributes, made only when there were any. It is passed to the
		/// annotation factory, and is null otherwise.
		/// </summary>
		private Attributes m_attributes = null;
		
		// Component Factories
		/// <summary>
		/// XSCAnnotation Factory
		/// </summary>
		private XSCAnnotationFactory m_annotationFactory = null;
		/// <summary>
		/// XSCSimpleTypeDefinition Factory
		/// </summary>
		private XSCSimpleTypeDefinitionFactory m_simpleTypeFactory = null;
		/// <summary>
		/// XSCComplexTypeDefinition Factory
		/// </summary>
		private XSCComplexTypeDefinitionFactory m_complexTypeFactory = null;
		/// <summary>
		/// XSCIdentityConstraintDefinition Factory
		/// </summary>
		private XSCIdentityConstraintDefinitionFactory m_identityConstraintFactory = null;
		
		// attributes in schema document
		/// <summary>
		/// abstract
		/// </summary>
		private System.String m_abstract = null;
		/// <summary>
		/// block
		/// </summary>
		private System.String m_block = null;
		/// <summary>
		/// default
		/// </summary>
		private System.String m_default = null;
		/// <summary>
		/// final
		/// </summary>
		private System.String m_final = null;
		/// <summary>
		/// fixed
		/// </summary>
		private System.String m_fixed = null;
		/// <summary>
		/// form
		/// </summary>
		private System.String m_form = null;
		/// <summary>
		/// maxOccurs
		/// </summary>
		private System.String m_maxOccurs = null;
		/// <summary>
		/// minOccurs
		/// </summary>
		private System.String m_minOccurs = null;
		/// <summary>
		/// name
		/// </summary>
		private System.String m_name = null;
		/// <summary>
		/// nillable
		/// </summary>
		private System.String m_nillable = null;
		/// <summary>
		/// substitiutionGroup
		/// </summary>
		private System.String m_substitution = null;
		/// <summary>
		/// type
		/// </summary>
		private System.String m_type = null;
		/// <summary>
		/// ref
		/// </summary>
		private System.String m_ref = null;
	}
}
