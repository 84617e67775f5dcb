/*
 * Base for pending simple-type references. It holds the resolved type in m_simple, a three-state
 * flag (0 not resolved, 1 resolving, 2 solved), and the QName that the type will carry.
 * resolveBaseType lets one entry resolve another pending entry whose target QName it needs, and
 * uses the flag to detect cycles. After resolving, subclasses call the validate helpers to check
 * any default or fixed value against the new type, and drop a value that fails. Assigning Schema
 * resets the flag, so the entry is resolved again against the new schema.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	using Locator = Pelvitia.XML.XBRL.Sax.Locator;
	public abstract class UnsolvedSimpleType : Unsolved
	{
		
		protected internal XSCSimpleTypeDefinition m_simple = null;
		/// <summary> record that resolved or not.
		/// 0:not resolved
		/// 1:resolving
		/// 2:solved
		/// </summary>
		protected internal int m_resolved = 0;
		
		/// <summary> for redefine: this is the one of List member class and Union member class.
		/// <br />
		/// subclass may have this field.
		/// </summary>
		protected internal System.String[] m_targetQName;
		
		/// <summary> resolve unsolved structure.
		/// 
		/// </summary>
		/// <returns> return false if the referenced element can't find.
		/// </returns>
		public abstract override bool resolve(XSCSchema schema, XMLSchemaParser parser);
		
	    internal virtual System.String[] TargetQName
	    {
	        get
	        {
	            return m_targetQName;
	        }
			
	    }

	    public override XSCSchema Schema
	    {
	        get
	        {
	            return base.Schema;
	        }
	        set
	        {
	            base.Schema = value;
				// Resetting the flag to 0 makes the next resolve call redo its work instead of
				// returning early with the state 2 result.
				m_resolved = 0;
	        }
	    }
	    protected UnsolvedSimpleType(NamespaceNameList namespaceNameList):base(namespaceNameList){}
		
		/// <summary> resolve referenced base-schema-component definitions.
		/// 
		/// </summary>
		protected internal bool resolveBaseType(System.String namespaceURI, System.String localName, XSCSchema schema, XMLSchemaParser parser)
		{
			// A null local name cannot match any pending entry, so the search returns false at
			// once.
			if (localName == null)
			{
				return false;
			}
			System.Collections.ArrayList unsolved = parser.m_context.m_unsolvedSimpleType;
			int size = unsolved.Count;
			for (int i = 0; i < size; i++)
			{
				UnsolvedSimpleType candidate = (UnsolvedSimpleType) unsolved[i];

				// Anonymous entries, which have no target QName, are skipped, and so is the caller
				// itself. Namespaces match when both are null or when they are equal strings.
				if (candidate != this && candidate.m_targetQName != null)
				{
					if (localName != null && localName.Equals(candidate.m_targetQName[1]))
					{
						if ((namespaceURI == null && (System.Object) namespaceURI == (System.Object) candidate.m_targetQName[0]) || (namespaceURI != null && namespaceURI.Equals(candidate.m_targetQName[0])))
						{
							
							// A match that is already solved counts as success. A match that is
							// still resolving means the chain has looped back, which throws 6137.
							if (candidate.m_resolved == 2)
							{
								// already solved
								return true;
							}
							else if (candidate.m_resolved == 1)
							{
								// circular
								throw new XMLSchemaException(6137);
							}
							// An unresolved match is resolved now against the schema passed in,
							// and its result is returned. If no entry matches, the method returns
							// false.
							if (!candidate.resolve(schema, parser))
							{
								return false;
							}
							return true;
						}
					}
				}
			}
			return false;
		}
		
		protected internal void  validateElementDecl(XSCElementDeclaration parent, XMLSchemaParser parser)
		{
			System.String value = parent.getValueConstraintString();
			// xml element must not have xs:anySimpleType.
			if (m_simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
			{
				// An element whose type is this built-in ID type triggers warning 4501. Having a
				// value constraint as well adds error 6009, but the value is still validated
				// below.
				parser.OnWarning(4501, m_locator);
				if (value != null)
				{
					parser.OnError(6009, m_locator);
				}
			}
			if (value != null)
			{
				try
				{
					// The value is normalised against the resolved type using the current
					// namespace prefix map, and the result is stored back. If validation fails,
					// 6020 is reported and the value constraint is cleared.
					parent.setValueConstraintString(m_simple.validateSimpleTypeXMLRepresentation(value, parser.m_context.NamespacePrefixMap));
				}
				catch (XMLSchemaException)
				{
					parser.OnError(6020, new System.String[]{value, parent.getName()}, m_locator);
					parent.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
				}
			}
		}
		protected internal void  validateAttributeDecl(XSCAttributeDeclaration parent, XMLSchemaParser parser)
		{
			System.String value = parent.getValueConstraintString();
			if (value != null)
			{
				// For attributes, an ID type together with a value constraint is error 5902. The
				// constraint is cleared, and the value is not validated.
				if (m_simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
				{
					parser.OnError(5902, m_locator);
					parent.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
					return ;
				}
				try
				{
					parent.setValueConstraintString(m_simple.validateSimpleTypeXMLRepresentation(value, parser.m_context.NamespacePrefixMap));
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(5916, new System.String[]{value, parent.getName()}, m_locator, e);
					parent.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
				}
			}
		}
		protected internal void  validateAttributeUse(XSCAttributeUse parent, XMLSchemaParser parser)
		{
			System.String value = parent.getValueConstraintString();
			if (value != null)
			{
				// The same check as for attribute declarations, applied to the value constraint
				// held on the attribute use. An invalid value gives 5916 and clears the use's
				// constraint.
				if (m_simple.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
				{
					parser.OnError(5902, m_locator);
					parent.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
					return ;
				}
				try
				{
					parent.setValueConstraintString(m_simple.validateSimpleTypeXMLRepresentation(value, parser.m_context.NamespacePrefixMap));
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(5916, new System.String[]{value, parent.getName()}, m_locator, e);
					parent.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
				}
			}
		}
	}
}
