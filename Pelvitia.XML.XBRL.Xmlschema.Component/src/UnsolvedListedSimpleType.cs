/*
 * Resolves the item type of a list simple type once the schemas are loaded, derives a list type
 * from it, and attaches that list type to the element or attribute declaration in m_target. The
 * item type comes either from a nested UnsolvedSimpleType for an anonymous item type, which is
 * resolved first, or from a lookup by QName, retried after resolving a pending redefined type of
 * the same name. Every failure reports an error and installs a fallback list type, built over an
 * unknown type or over anySimpleType, so the target still ends up with a type. Every path of
 * resolve returns true and leaves m_resolved at 2.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	
	using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	using Locator = Pelvitia.XML.XBRL.Sax.Locator;
	
	public class UnsolvedListedSimpleType : UnsolvedSimpleType
	{
		
		/// <summary> record that referencing if this object.</summary>
		private XMLSchemaComponent m_target;
		
		/// <summary> record that referencing item type name.
		/// the SchemaDOM class change to the XSSimpleTypeDefinitionImpl class.
		/// when this unsolved already solved.
		/// if the itemType is null, then the anonymous simpleType found.
		/// </summary>
		private UnsolvedSimpleType m_unsolved;
		
		/// <summary> record that final will be asign
		/// already asigned error in static function.
		/// </summary>
		private int m_final = 0;
		
		/// <summary> record that annotation of referenced object.</summary>
		private XSCAnnotation m_annotation;
		
		/// <summary>
		/// expandedName is the item type's QName. When it is null, only the namespace is taken from
		/// targetqName[0], and the local name is not assigned here.
		/// </summary>
		public UnsolvedListedSimpleType(XMLSchemaComponent target, System.String[] targetqName, System.String[] expandedName, UnsolvedSimpleType unsolved, int Final, XSCAnnotation annotation, Locator locator, NamespaceNameList namespaceNameList):base(namespaceNameList)
		{
			m_target = target;
			m_targetQName = targetqName;
			if (expandedName != null)
			{
				m_namespaceURI = namespaceNameList.intern(expandedName[0]);
				m_localName = expandedName[1];
			}
			else if (m_targetQName != null && m_targetQName.Length > 0 )
			{
				m_namespaceURI = namespaceNameList.intern(m_targetQName[0]);
			}
			m_unsolved = unsolved;
			m_final = Final;
			m_annotation = annotation;
			m_locator = locator;
		}
		
		/// <summary> resolve unsolved structure.
		/// 
		/// </summary>
		/// <returns> return false if the referenced element can't find.
		/// </returns>
		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			// for output error
			System.String tns = namespaceNameList[m_namespaceURI];
			
			
			// already set up -> return true
			if (m_resolved == 2)
			{
				return true;
			}
			m_resolved = 1;
			
			// get referenced Schema
			XSCSchema referSchema = null;
			
			// Item types in the XML Schema namespace are looked up in m_schema, not in a schema
			// reached through getReferencedSchema.
			if (!"http://www.w3.org/2001/XMLSchema".Equals(tns))
			{
				referSchema = base.getReferencedSchema();
				if (referSchema == null)
				{
					// ERROR:
					if (tns == null)
					{
						parser.OnError(6152, new System.String[]{m_localName}, m_locator);
					}
					else
					{
						parser.OnError(6155, new System.String[]{tns, m_localName}, m_locator);
					}
					try
					{
						m_simple = setUnknownSimpleTypeByListing(m_schema, parser);
					}
					catch (XMLSchemaException e)
					{
						parser.OnError(e.ErrorCode, e.Message, m_locator);
					}
					m_resolved = 2;
					return true;
				}
			}
			else
			{
				referSchema = m_schema;
			}
			
			// get type definition
			XSCDataTypeDefinition typeDef = null;
			
			// A non-null m_unsolved stands for an anonymous item type. It is resolved against the
			// same schema, and its m_simple becomes the item type.
			if (m_unsolved == null)
			{
				typeDef = referSchema.getTypeDefinitionVector(tns, m_localName);
			}
			else
			{
				if (m_unsolved.resolve(referSchema, parser))
				{
					typeDef = m_unsolved.m_simple; // XSSimpleTypeDefinition
				}
				else
				{
					try
					{
						m_simple = setUnknownSimpleTypeByListing(referSchema, parser);
					}
					catch (XMLSchemaException e)
					{
						parser.OnError(e.ErrorCode, e.Message, m_locator);
					}
					m_resolved = 2;
					return true;
				}
			}
			
			if (typeDef == null)
			{
				// case by redefines
				try
				{
					// Resolves another pending simple-type entry whose target QName matches the
					// item type, so that the lookup below can find it. A circular chain surfaces
					// here as an XMLSchemaException.
					resolveBaseType(tns, m_localName, referSchema, parser);
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
					try
					{
						m_simple = setUnknownSimpleTypeByListing(referSchema, parser);
					}
					catch (XMLSchemaException ex)
					{
						parser.OnError(ex.ErrorCode, ex.Message, m_locator);
					}
					m_resolved = 2;
					return true;
				}
				typeDef = referSchema.getTypeDefinitionVector(tns, m_localName);
				if (typeDef == null)
				{
					// getTypeDefinition is the last lookup tried before the item type is treated
					// as missing.
					typeDef = getTypeDefinition(referSchema);
				}
			}
			
			// check variry
			if (typeDef == null)
			{
				if (tns == null)
				{
					parser.OnError(6152, new System.String[]{m_localName}, m_locator);
				}
				else
				{
					parser.OnError(6155, new System.String[]{tns, m_localName}, m_locator);
				}
				try
				{
					m_simple = setUnknownSimpleTypeByListing(referSchema, parser);
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
				}
				m_resolved = 2;
				return true;
			}
			// A complex item type is rejected with 6135, and the target gets a list of
			// anySimpleType instead.
			if (typeDef.isComplexTypeDefinition())
			{
				// ERROR
				// set AnySimpleType to referencing element.
				parser.OnError(6135, m_locator);
				try
				{
					m_simple = setAnySimpleTypeByListing(parser);
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
				}
				m_resolved = 2;
				return true;
			}
			// A list cannot be built over another list: 6150 is reported, and the anySimpleType
			// list fallback is used.
			if (((XSCSimpleTypeDefinition) typeDef).getVariety() == XSCSimpleTypeDefinition.VARIETY_LIST)
			{
				// ERROR
				// set AnySimpleType to referencing element.
				parser.OnError(6150, m_locator);
				try
				{
					m_simple = setAnySimpleTypeByListing(parser);
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
				}
				m_resolved = 2;
				return true;
			}
			// Each member of a union item type must be atomic. Error 6151 is reported at most
			// once, at the first member that is not, and processing goes on to build the list
			// anyway.
			if (((XSCSimpleTypeDefinition) typeDef).getVariety() == XSCSimpleTypeDefinition.VARIETY_UNION)
			{
				//t union simpleType.
				//   2 : atomic
				//   3 : list
				//   4 : union
				foreach (XSCSimpleTypeDefinition member in ((XSCUnionSimpleTypeDefinition) typeDef).getMemberTypeDefinitions())
				{
					if (member.getVariety() != XSCSimpleTypeDefinition.VARIETY_ATOMIC)
					{
						parser.OnError(6151, m_locator);
						break;
					}
				}
			}
			// deriveByListing returning null means no list type could be derived, which is
			// reported as 6149.
			m_simple = ((XSCSimpleTypeDefinition) typeDef).deriveByListing();
			if (m_simple == null)
			{
				// ERROR
				System.String typeName = ((XSCSimpleTypeDefinition) typeDef).getName();
				// Anonymous and unknown item types give an empty name argument. For the parser
				// language "ja", the name gets a leading space.
				if (typeName != null && !( typeDef is XSCUnknownSimpleTypeDefinition ))
				{
					if ("ja".Equals(parser.m_langName))
					{
						parser.OnError(6149, new System.String[]{" " + typeName}, m_locator);
					}
					else
					{
						parser.OnError(6149, new System.String[]{typeName}, m_locator);
					}
				}
				else
				{
					parser.OnError(6149, new System.String[]{""}, m_locator);
				}
				try
				{
					m_simple = setAnySimpleTypeByListing(parser);
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
				}
				m_resolved = 2;
				return true;
			}
			// When the item type's final value has the bit with value 2 set, 6140 is reported, but
			// the derived list type is still installed.
			if ((((XSCSimpleTypeDefinition) typeDef).getFinal() & 2) == 2)
			{
				// ERROR
				parser.OnError(6140, m_locator);
			}
			
			// change target namespace
			if (m_targetQName != null)
			{
				m_simple.setTargetNamespace(m_targetQName[0]);
				m_simple.setName(m_targetQName[1]);
			}
			else
			{
				m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
				m_simple.setName(null);
			}
			m_simple.setFinal(m_final);
			m_simple.setAnnotation(m_annotation);
			
			try
			{
				// The attribute's value constraint is checked once the type is set. When the
				// attribute declaration sits inside an XSCAttributeUse, the constraint on the use
				// is checked instead of the one on the declaration.
				XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
				if (m_target is XSCElementDeclaration)
				{
					validateElementDecl((XSCElementDeclaration) m_target, parser);
				}
				else if (m_target is XSCAttributeDeclaration)
				{
					XMLSchemaComponent parent = ((XSCAttributeDeclaration) m_target).Parent;
					if (parent is XSCAttributeUse)
					{
						validateAttributeUse((XSCAttributeUse) parent, parser);
					}
					else
					{
						validateAttributeDecl((XSCAttributeDeclaration) m_target, parser);
					}
				}
			}
			catch (XMLSchemaException e)
			{
				parser.OnError(e.ErrorCode, e.Message, m_locator);
			}
			
			m_resolved = 2;
			return true;
		}
		
		/// <summary>
		/// Fallback used when the item type is unsuitable. It derives a list over the shared
		/// anySimpleType instance, names it from m_targetQName when present, and sets it on
		/// m_target. It throws 5893 if no list can be derived.
		/// </summary>
		private XSCSimpleTypeDefinition setAnySimpleTypeByListing(XMLSchemaParser parser)
		{
			XSCSimpleTypeDefinition anySimpleType = parser.namespaceNameList.anySimpleTypeInstance.deriveByListing();
			if (anySimpleType == null)
			{
				throw new XMLSchemaException(5893, new System.String[]{""});
			}
			anySimpleType.setName(m_targetQName != null?m_targetQName[1]:null);
			anySimpleType.setTargetNamespace(parser.m_context.m_targetNamespace);
			XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, anySimpleType);
			return anySimpleType;
		}
		
		/// <summary> set unknown simpe type
		/// fix listed simpletype't target namespace.
		/// </summary>
		/// <returns> XSSimpleTypeDefinition
		/// </returns>
		private XSCSimpleTypeDefinition setUnknownSimpleTypeByListing(XSCSchema schema, XMLSchemaParser parser)
		{
			// Fallback used when the item type cannot be found. A fresh unknown simple type for
			// the given schema is derived into a list and set on m_target, and 5893 is thrown if
			// that derivation yields null.
			XSCUnknownSimpleTypeDefinition uknType = new XSCUnknownSimpleTypeDefinition(schema, m_schema.namespaceNameList);
			
			XSCSimpleTypeDefinition uknownSimpleType = uknType.deriveByListing();
			if (uknownSimpleType == null)
			{
				throw new XMLSchemaException(5893, new System.String[]{""});
			}
			uknownSimpleType.setName(m_targetQName != null?m_targetQName[1]:null);
			uknownSimpleType.setTargetNamespace(parser.m_context.m_targetNamespace);
			XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, uknownSimpleType);
			return uknownSimpleType;
		}
	}
}
