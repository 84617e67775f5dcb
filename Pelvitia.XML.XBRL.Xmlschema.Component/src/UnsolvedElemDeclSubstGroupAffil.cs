/*
 * Resolves a parsed element's substitution group head, named by namespace and local name, and
 * checks that the element may join that group. resolve finds the head in the referenced schema and
 * records it as the element's affiliation. If the element has no type yet, it takes the head's
 * type and its value constraint is validated against that type. Otherwise the element's type is
 * walked up its derivation chain to the head's type, collecting derivation flags. Those flags are
 * then checked against the head's exclusions, the element's own disallowed substitutions and
 * prohibitions collected from complex types in the chain. Problems are reported through the parser
 * with the stored locator; false is returned only when a needed type definition is still null.
 */
using System;

using XSCComplexTypeDefinition = Pelvitia.XML.XBRL.Xmlschema.Component.XSCComplexTypeDefinition;
using XSCDataTypeDefinition = Pelvitia.XML.XBRL.Xmlschema.Component.XSCDataTypeDefinition;
using XSCElementDeclaration = Pelvitia.XML.XBRL.Xmlschema.Component.XSCElementDeclaration;
using XSCSchema = Pelvitia.XML.XBRL.Xmlschema.Component.XSCSchema;
using XSCSimpleTypeDefinition = Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// This class holds all unresolved information about a particular instance of
	/// XSDElementDeclaration that is a member of a substitution group.  In addition to
	/// those that are avaialble with UnsolvedElemDecl, this object provides description
	/// about the element declaration of a substitution group.
	/// </summary>
	public class UnsolvedElemDeclSubstGroupAffil:Unsolved
	{
		/// <summary>
		/// The XSDElementDeclaration referred to by this holder.
		/// </summary>
		private XSCElementDeclaration m_elemDecl;
		
		/// <summary>
		/// Create a new Unsolved object given an XSDElementDeclaration component
		/// and a set of properties describing how it is being defined.
		/// </summary>
		/// <param name="target">The declaration object of an element in the default namespace</param>
		/// <param name="expandedName">nameds for each component of the type as found in the schema instance</param>
		/// <param name="locator">The current parser locator</param>
		internal UnsolvedElemDeclSubstGroupAffil(XSCElementDeclaration target, string[] expandedName, Pelvitia.XML.XBRL.Sax.Locator locator)
			:base(target.namespaceNameList)
		{
			// The target is kept so resolve can set its affiliation and type; expandedName must
			// hold the namespace at index 0 and the local name at index 1.
			this.m_elemDecl = target;
			// The namespace is stored as the key returned by intern, and resolve turns it back
			// into a string through the namespaceNameList indexer.
			this.m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			this.m_localName = expandedName[1];
			
			// Every error and warning raised later in resolve is reported at this locator.
			this.m_locator = locator;
		}
		
		/// <summary>
		/// Make a reference to an already parsed declaration and associate its definition with
		/// the protoype being resolved.
		/// </summary>
		/// <param name="dummySchema">Not used.</param>
		/// <param name="parser">The parser being used.</param>
		/// <returns>true if the component could be resolved; false otherwise.</returns>
		public override bool  resolve(XSCSchema dummySchema, Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser parser)
		{
			String namespaceURI = namespaceNameList[this.m_namespaceURI];
			Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext parserContext = parser.m_context;
			
			// When no schema is found for the namespace, an error is reported and true is
			// returned, so nothing is linked and no candidate is added.
			XSCSchema referencedSchema = base.getReferencedSchema();
			
			if (referencedSchema == null)
			{
				// A null namespace selects the one-argument message; otherwise the namespace is
				// passed too. The same split is used for every paired error code below.
				if (namespaceURI == null)
					parser.OnError(6012, new System.String[]{this.m_localName}, this.m_locator);
				else
					parser.OnError(6013, new System.String[]{namespaceURI, this.m_localName}, this.m_locator);
				return true;
			}
			
			// A direct lookup by name is tried first, and the base class's
			// getElementDeclaration(referencedSchema) is the fallback.
			XSCElementDeclaration elementDeclaration = referencedSchema.getElementDeclarationVector(namespaceURI, this.m_localName);
			
			if (elementDeclaration == null)
			{
				elementDeclaration = getElementDeclaration(referencedSchema);
			}
			
			if (elementDeclaration == null)
			{
				if (namespaceURI == null)
					parser.OnError(6012, new System.String[]{this.m_localName}, this.m_locator);
				else
					parser.OnError(6013, new System.String[]{namespaceURI, this.m_localName}, this.m_locator);
				return true;
			}
			
			// The low bit of the head's disallowed substitutions only reports an error; processing
			// continues and the affiliation is still recorded.
			if ((elementDeclaration.getDisallowedSubstitutions() & 0x01) == 0x01)
			{
				if (namespaceURI == null)
					parser.OnError(6010, new System.String[]{this.m_localName}, this.m_locator);
				else
					parser.OnError(6011, new System.String[]{namespaceURI, this.m_localName}, this.m_locator);
			}
			
			// The affiliation is set before any type checks, so it stays recorded even when a
			// later step reports an error or returns false.
			this.m_elemDecl.setSubstitutionGroupAffiliation(elementDeclaration);
			
			// 
			// In this case, the type definition for the parsed element has yet to be found, so
			// use the information from the referenced element.
			// 
			if (this.m_elemDecl.getTypeDefinition() == null)
			{
				XSCDataTypeDefinition typeDef = elementDeclaration.getTypeDefinition();
				if (typeDef == null)
				{
					// The head has no type yet, so false is returned with the affiliation already
					// set and the candidate not yet added.
					return false;
				}
				else
				{
					this.m_elemDecl.setTypeDefinition(typeDef);
				}
				
				if (!typeDef.isSimpleTypeDefinition())
				{
					// complexType and its content type is simple type
					if (((XSCComplexTypeDefinition) typeDef).getContentType() == XSCComplexTypeDefinition.TYPE_SIMPLE)
					{
						// Simple content means the content model is a simple type, so the cast
						// holds; the ID built-in type triggers warning 4500 and forbids a value
						// constraint (error 6009).
						if (((XSCSimpleTypeDefinition) ((XSCComplexTypeDefinition) typeDef).getContentModel()).getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
						{
							parser.OnWarning(4500, this.m_locator);
							if (m_elemDecl.getValueConstraintString() != null)
							{
								parser.OnError(6009, this.m_locator);
							}
						}
					}
				}
				else
				{
					// A plain simple type of the ID built-in type gives warning 4501 (simple
					// content gives 4500), and either case with a value constraint also gives
					// 6009.
					if (((XSCSimpleTypeDefinition) typeDef).getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
					{
						parser.OnWarning(4501, this.m_locator);
						if (m_elemDecl.getValueConstraintString() != null)
						{
							parser.OnError(6009, this.m_locator);
						}
					}
				}
				
				// The string is read again because the checks above do not change it. Each branch
				// replaces it with the validated form, or on XMLSchemaException reports 6020 and
				// clears the constraint to VCTYPE_NONE.
				String valueStr = this.m_elemDecl.getValueConstraintString();
				
				if (valueStr != null)
				{
					if (typeDef.isSimpleTypeDefinition())
					{
						try
						{
							this.m_elemDecl.setValueConstraintString(((XSCSimpleTypeDefinition) typeDef).validateSimpleTypeXMLRepresentation(valueStr, parser.m_context.NamespacePrefixMap));
						}
						catch (XMLSchemaException)
						{
							parser.OnError(6020, new System.String[]{valueStr, this.m_elemDecl.getName()}, this.m_locator);
							this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
						}
					}
					else if (((XSCComplexTypeDefinition) typeDef).getContentType() == XSCComplexTypeDefinition.TYPE_SIMPLE)
					{
						XSCSimpleTypeDefinition simpleTypeDef = (XSCSimpleTypeDefinition) ((XSCComplexTypeDefinition) typeDef).getContentModel();
						
						try
						{
							this.m_elemDecl.setValueConstraintString(simpleTypeDef.validateSimpleTypeXMLRepresentation(valueStr, parser.m_context.NamespacePrefixMap));
						}
						catch (XMLSchemaException)
						{
							parser.OnError(6020, new System.String[]{valueStr, this.m_elemDecl.getName()}, this.m_locator);
							this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
						}
					}
					else if (((XSCComplexTypeDefinition) typeDef).getContentType() == XSCComplexTypeDefinition.TYPE_MIXED)
					{
						// A default value on mixed content is recorded as emptiable and left
						// unvalidated; the early return skips the candidate registration at the
						// end of the method, so it is done here instead.
						if (this.m_elemDecl.getValueConstraintType() == XSCElementDeclaration.VCTYPE_DEFAULT)
						{
							parser.m_context.addEmptiableVec(this.m_elemDecl);
							// Add to list to support reformation 2001-Aug-01
							elementDeclaration.addSubstCardidate(this.m_elemDecl);
							return true;
						}
						
						try
						{
							// A fixed value on mixed content is validated as a string and then
							// converted with XSQName.valueOf using the current namespace prefix
							// map.
							this.m_elemDecl.setValueConstraintString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(parserContext.validateStringXMLRepresentation(valueStr), parserContext.NamespacePrefixMap));
						}
						catch (XMLSchemaException)
						{
							parser.OnError(6020, new System.String[]{valueStr, this.m_elemDecl.getName()}, this.m_locator);
							this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
						}
					}
					else
					{
						// For any other complex content type, a default value is rejected with
						// 6019 and cleared, while any other constraint type goes through the same
						// string and QName conversion as mixed content.
						if (this.m_elemDecl.getValueConstraintType() == XSCElementDeclaration.VCTYPE_DEFAULT)
						{
							parser.OnError(6019, this.m_locator);
							this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
						}
						else
						{
							try
							{
								this.m_elemDecl.setValueConstraintString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(parserContext.validateStringXMLRepresentation(valueStr), parserContext.NamespacePrefixMap));
							}
							catch (XMLSchemaException)
							{
								parser.OnError(6020, new System.String[]{valueStr, this.m_elemDecl.getName()}, this.m_locator);
								this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
							}
						}
					}
				}
				
				// The element is registered as a substitution candidate of the head only after its
				// inherited type and value constraint have been handled.
				elementDeclaration.addSubstCardidate(this.m_elemDecl);
				
				return true;
			}
			
			// The element already has its own type, so that type must derive from the head's type.
			XSCDataTypeDefinition derivedTypeDef = this.m_elemDecl.getTypeDefinition();
			XSCDataTypeDefinition baseTypeDef = elementDeclaration.getTypeDefinition();
			
			if (baseTypeDef == null)
			{
				// The head's type is still null, so false is returned before the candidate is
				// registered.
				return false;
			}
			
			// Add to list to support reformation 2001-Aug-01
			elementDeclaration.addSubstCardidate(this.m_elemDecl);
			
			// Identical types need no derivation check; the candidate was already registered just
			// above.
			if (derivedTypeDef.Equals(baseTypeDef))
			{
				return true;
			}
			
			// derivationMethod collects the OR of the flags from every step of the chain, while
			// prohibitedSubstitutions is collected only from complex types.
			int derivationMethod = 0; // = 0b0000
			int prohibitedSubstitutions = 0;
			
			if (derivedTypeDef.isSimpleTypeDefinition())
			{
				XSCSimpleTypeDefinition derivedSimpleType = (XSCSimpleTypeDefinition) derivedTypeDef;
				// The element type's own flag is taken first. For example, if type T1 has base T2
				// and T2 has the head's type H as its base, with neither base being anySimpleType,
				// T1 gives 2, T2 adds 2 in the loop, then H matches and the result is 2.
				derivationMethod = getDerivationSimpleType(derivedSimpleType);
				
				while (true)
				{
					XSCSimpleTypeDefinition baseSimpleType = derivedSimpleType.getBaseTypeDefinition();
					
					if (baseSimpleType.Equals(baseTypeDef))
					{
						break;
					}
					
					// Reaching XSCUrTypeDefinition without meeting the head's type is accepted
					// only when the head's type is XSCAnyType; otherwise 6016 is reported.
					if (baseSimpleType is XSCUrTypeDefinition)
					{
						if (baseTypeDef is XSCAnyType)
							break;
						
						parser.OnError(6016, this.m_locator);
						return true;
					}
					
					derivationMethod |= getDerivationSimpleType(baseSimpleType);
					
					derivedSimpleType = baseSimpleType;
				}
			}
			else
			{
				XSCComplexTypeDefinition derivedComplexType = (XSCComplexTypeDefinition) derivedTypeDef;
				derivationMethod = derivedComplexType.getDerivationMethod();
				prohibitedSubstitutions = derivedComplexType.getProhibitedSubstitutions();
				
				do
				{
					XSCDataTypeDefinition baseType = derivedComplexType.getBaseTypeDefinition();
					
					// A null base means the chain is not yet fully resolved, so false is returned
					// after the candidate was already registered.
					if (baseType == null)
					{
						return false;
					}
					
					if (baseType.Equals(baseTypeDef))
					{
						// When the chain reaches the head's type, only its prohibitions are added,
						// not its derivation method.
						if (baseType.isComplexTypeDefinition())
							prohibitedSubstitutions |= ((XSCComplexTypeDefinition) baseType).getProhibitedSubstitutions();
						break;
					}
					else if (baseType is XSCAnySimpleType)
					{
						if (baseTypeDef is XSCAnyType)
							break;
						
						parser.OnError(6016, this.m_locator);
						return true;
					}
					else if (baseType.isComplexTypeDefinition())
					{
						derivationMethod |= ((XSCComplexTypeDefinition) baseType).getDerivationMethod();
						prohibitedSubstitutions |= ((XSCComplexTypeDefinition) baseType).getProhibitedSubstitutions();
						derivedComplexType = (XSCComplexTypeDefinition) baseType;
						
						// Stepping onto XSCAnyType ends the walk, which succeeds only if the
						// head's type is also XSCAnyType.
						if (derivedComplexType is XSCAnyType)
						{
							if (baseTypeDef is XSCAnyType)
								break;
							else
							{
								parser.OnError(6016, this.m_locator);
								return true;
							}
						}
					}
					else
					{
						// A simple base turns the walk into the simple-type chain walk. The break
						// after that inner loop leaves the outer do-while as well.
						derivationMethod |= getDerivationSimpleType((XSCSimpleTypeDefinition) baseType);
						
						XSCSimpleTypeDefinition derivedSimpleType = (XSCSimpleTypeDefinition) baseType;
						while (true)
						{
							XSCSimpleTypeDefinition baseSimpleType = derivedSimpleType.getBaseTypeDefinition();
							
							if (baseSimpleType.Equals(baseTypeDef))
							{
								break;
							}
							
							if (baseSimpleType is XSCAnySimpleType)
							{
								if (baseTypeDef is XSCAnyType)
									break;
								
								parser.OnError(6016, this.m_locator);
								return true;
							}
							
							derivationMethod |= getDerivationSimpleType(baseSimpleType);
							
							derivedSimpleType = baseSimpleType;
						}
						break;
					}
				}
				while (true);
			}
			
			// Bits 2, 4, 8 and 16 of the head's exclusions are tested against derivationMethod
			// bits 1, 2, 4 and 8 in that order. The first match reports 6018 and stops.
			bool substitutionGroupExclusionRestriction = (elementDeclaration.getSubstitutionGroupExclusions() & 2) == 2;
			
			bool substitutionGroupExclusionExtension = (elementDeclaration.getSubstitutionGroupExclusions() & 4) == 4;
			
			bool substitutionGroupExclusionSubstitution = (elementDeclaration.getSubstitutionGroupExclusions() & 8) == 8;
			
			bool substitutionExclusionList = (elementDeclaration.getSubstitutionGroupExclusions() & 16) == 16;
			
			if (substitutionGroupExclusionRestriction)
			{
				if ((derivationMethod & 1) == 1)
				{
					parser.OnError(6018, this.m_locator);
					return true;
				}
			}
			
			if (substitutionGroupExclusionExtension)
			{
				if ((derivationMethod & 2) == 2)
				{
					parser.OnError(6018, this.m_locator);
					return true;
				}
			}
			
			if (substitutionGroupExclusionSubstitution)
			{
				if ((derivationMethod & 4) == 4)
				{
					parser.OnError(6018, this.m_locator);
					return true;
				}
			}
			
			if (substitutionExclusionList)
			{
				if ((derivationMethod & 8) == 8)
				{
					parser.OnError(6018, this.m_locator);
					return true;
				}
			}
			
			// The same bit pairing is then applied to the element's own disallowed substitutions,
			// with 6015 reported on the first match.
			substitutionGroupExclusionRestriction = (this.m_elemDecl.getDisallowedSubstitutions() & 2) == 2;
			
			substitutionGroupExclusionExtension = (this.m_elemDecl.getDisallowedSubstitutions() & 4) == 4;
			
			substitutionGroupExclusionSubstitution = (this.m_elemDecl.getDisallowedSubstitutions() & 8) == 8;
			
			substitutionExclusionList = (this.m_elemDecl.getDisallowedSubstitutions() & 16) == 16;
			
			if (substitutionGroupExclusionRestriction)
			{
				if ((derivationMethod & 1) == 1)
				{
					parser.OnError(6015, this.m_locator);
					return true;
				}
			}
			
			if (substitutionGroupExclusionExtension)
			{
				if ((derivationMethod & 2) == 2)
				{
					parser.OnError(6015, this.m_locator);
					return true;
				}
			}
			
			if (substitutionGroupExclusionSubstitution)
			{
				if ((derivationMethod & 4) == 4)
				{
					parser.OnError(6015, this.m_locator);
					return true;
				}
			}
			
			if (substitutionExclusionList)
			{
				if ((derivationMethod & 8) == 8)
				{
					parser.OnError(6015, this.m_locator);
					return true;
				}
			}
			
			// Prohibitions gathered from the complex chain are compared bit for bit, 2 with 2 and
			// then 1 with 1, reporting 6017 on a match.
			if ((prohibitedSubstitutions & 2) == 2 && (derivationMethod & 2) == 2)
			{
				parser.OnError(6017, this.m_locator);
				return true;
			}
			
			if ((prohibitedSubstitutions & 1) == 1 && (derivationMethod & 1) == 1)
			{
				parser.OnError(6017, this.m_locator);
				return true;
			}
			
			// Every error path after the candidate registration also returns true, so false means
			// only that a needed type was still null.
			return true;
		}
		
		/// <summary>
		/// Determines the derivation method flag of the given simple type.
		/// </summary>
		/// <returns>the derivation method flag of the simple type; 0 if none applies.</returns>
		private static int getDerivationSimpleType(XSCSimpleTypeDefinition simple)
		{
			// The base is checked first, so any type whose base is not the shared anySimpleType
			// instance gives 2, even if it is a list or union. For example, a list type built on a
			// named list type gives 2 rather than 4.
			XSCSimpleTypeDefinition basesimple = simple.getBaseTypeDefinition();
			
			if (!basesimple.Equals(simple.namespaceNameList.anySimpleTypeInstance))
			{
				return 2;
			}
			else if (simple.getVariety() == XSCSimpleTypeDefinition.VARIETY_LIST)
			{
				return 4;
			}
			else if (simple.getVariety() == XSCSimpleTypeDefinition.VARIETY_UNION)
			{
				return 8;
			}
			// A type that comes straight from anySimpleType and is neither a list nor a union
			// gives 0, which adds nothing to the OR.
			return 0;
		}
	}
}
