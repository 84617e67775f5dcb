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
	/// XSCElementDeclaration.  Accordingly, it contains the fields defined in {@link Unsolved}.
	/// which are potentially unresolved and hence require disambiguation.  It also contains those
	/// fields which are used to generate an error should this occur.
	/// </summary>
	public class UnsolvedElemDeclTypeDef:Unsolved
	{
		/// <summary>
		/// The XSCElementDeclaration referred to by this holder.
		/// </summary>
		private XSCElementDeclaration m_elemDecl;
		
		/// <summary>
		/// Create a new Unsolved object given an XSCElementDeclaration component and a
		/// set of properties describing how it is being defined.
		/// </summary>
		/// <param name="target">The declaration object of an element in the default namespace</param>
		/// <param name="expandedName">nameds for each component of the type as found in the schema instance</param>
		/// <param name="locator">The current parser locator</param>
		public UnsolvedElemDeclTypeDef(XSCElementDeclaration target, string[] expandedName, Pelvitia.XML.XBRL.Sax.Locator locator):base(target.namespaceNameList)
		{
			this.m_elemDecl = target;
			this.m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			this.m_localName = expandedName[1];
			
			this.m_locator = locator;
		}
		
		/// <summary>
		/// Make a reference to an already parsed type and associate its definition with the
		/// element being resolved.
		/// </summary>
		/// <param name="dummySchema">The Schema in which the type is defined.</param>
		/// <param name="parser">The parser being used.</param>
		/// <returns>true if the component could be resolved; false otherwise.</returns>
		public override bool  resolve(XSCSchema dummySchema, Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser parser)
		{
			String namespaceURI = namespaceNameList[this.m_namespaceURI];
			Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParsingContext parserContext = parser.m_context;
			
			XSCSchema referencedSchema = null;
			
			// Built-in schema types are looked up in this schema rather than through namespace
			// resolution.
			if (!"http://www.w3.org/2001/XMLSchema".Equals(namespaceURI))
			{
				referencedSchema = base.getReferencedSchema();
				
				if (referencedSchema == null)
				{
					if (namespaceURI == null)
						parser.OnError(6170, new System.String[]{this.m_localName}, this.m_locator);
					else
						parser.OnError(6171, new System.String[]{namespaceURI, this.m_localName}, this.m_locator);
					
					// undefined namespace
					// use special type definition 
					setUnknownTypeDefinition();
					
					// An unknown placeholder type is set so that later steps still find a non-null
					// type; true ends resolution.
					return true;
				}
			}
			else
			{
				referencedSchema = this.m_schema;
			}
			
			XSCDataTypeDefinition typeDefinition;
			
			// 
			// In this case, there exists an unparsed image of the type that was being
			// independently defined.  Hence the reference, and its type, are updated.
			// 
			if (this.m_localName == null)
			{
				typeDefinition = this.m_elemDecl.getTypeDefinition();
				
				// The cast assumes an inline type here is always complex.
				if (((XSCComplexTypeDefinition) typeDefinition).getContentModel() == null)
				{
					return false;
				}
			}
			else
			{
				typeDefinition = referencedSchema.getTypeDefinitionVector(namespaceURI, this.m_localName);
				
				if (typeDefinition == null)
				{
					typeDefinition = getTypeDefinition(referencedSchema);
				}
				
				if (typeDefinition == null)
				{
					if (namespaceURI == null)
						parser.OnError(6170, new System.String[]{this.m_localName}, this.m_locator);
					else
						parser.OnError(6171, new System.String[]{namespaceURI, this.m_localName}, this.m_locator);
					
					// Undefined type referenced
					// use special type definition 
					setUnknownTypeDefinition();
					
					return true;
				}
				
				// Set before the checks below, so the element keeps the type even if value
				// validation fails.
				this.m_elemDecl.setTypeDefinition(typeDefinition);
			}
			
			if (typeDefinition.isSimpleTypeDefinition())
			{
				if (((XSCSimpleTypeDefinition) typeDefinition).getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
				{
					parser.OnWarning(4501, this.m_locator);
					if (m_elemDecl.getValueConstraintString() != null)
					{
						parser.OnError(6009, this.m_locator);
					}
				}
			}
			else if (((XSCComplexTypeDefinition) typeDefinition).getContentType() == XSCComplexTypeDefinition.TYPE_SIMPLE)
			{
				// complexType and its content type is simple type
				XSCSimpleTypeDefinition simpleTypeDef = (XSCSimpleTypeDefinition) ((XSCComplexTypeDefinition) typeDefinition).getContentModel();
				// The simple content model may not exist yet while its complex type is unresolved;
				// it is resolved on demand here.
				if (simpleTypeDef == null)
				{
					simpleTypeDef = resolveBaseType(referencedSchema, parser);
					if (simpleTypeDef == null)
					{
						// False defers the element until the complex type can supply its content
						// model.
						return false;
					}
				}
				
				if (simpleTypeDef.getBuiltInType() == XSCBuiltInSimpleTypeDefinition.ID_TYPE)
				{
					parser.OnWarning(4500, this.m_locator);
					if (m_elemDecl.getValueConstraintString() != null)
					{
						parser.OnError(6009, this.m_locator);
					}
				}
			}
			
			String valueStr = this.m_elemDecl.getValueConstraintString();
			
			if (valueStr != null)
			{
				
				if (typeDefinition.isSimpleTypeDefinition())
				{
					try
					{
						this.m_elemDecl.setValueConstraintString(((XSCSimpleTypeDefinition) typeDefinition).validateSimpleTypeXMLRepresentation(valueStr, parser.m_context.NamespacePrefixMap));
					}
					catch (XMLSchemaException)
					{
						parser.OnError(6020, new System.String[]{valueStr, this.m_elemDecl.getName()}, this.m_locator);
						this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
					}
				}
				else if (((XSCComplexTypeDefinition) typeDefinition).getContentType() == XSCComplexTypeDefinition.TYPE_SIMPLE)
				{
					XSCSimpleTypeDefinition simpleTypeDef = (XSCSimpleTypeDefinition) ((XSCComplexTypeDefinition) typeDefinition).getContentModel();
					if (simpleTypeDef == null)
					{
						simpleTypeDef = resolveBaseType(referencedSchema, parser);
						if (simpleTypeDef == null)
						{
							return false;
						}
					}
					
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
				else if (((XSCComplexTypeDefinition) typeDefinition).getContentType() == XSCComplexTypeDefinition.TYPE_MIXED)
				{
					if (this.m_elemDecl.getValueConstraintType() == XSCElementDeclaration.VCTYPE_DEFAULT)
					{
						// A default value on mixed content is only recorded as emptiable
						// here; unlike the substitution group case, no candidate is registered.
						parser.m_context.addEmptiableVec(this.m_elemDecl);
						return true;
					}
					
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
				else
				{
					// Remaining content types allow no value constraint, so it is reported and
					// cleared.
					parser.OnError(6019, this.m_locator);
					this.m_elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Return the main manifestation of this object.
		/// </summary>
		/// <returns>The object this class is defining.</returns>
		internal XSCElementDeclaration getElementDeclaration()
		{
			return this.m_elemDecl;
		}
		
		/// <summary>
		/// Resolve the base type if symple type is not defined.
		/// </summary>
		private XSCSimpleTypeDefinition resolveBaseType(XSCSchema schema, Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser parser)
		{
			String namespaceURI = namespaceNameList[this.m_namespaceURI];
			System.Collections.ArrayList unsolvedComplexTypeDef = parser.m_context.m_unsolvedComplexType;
			
			// The count is taken once; entries added while a nested resolve runs are not visited.
			for (int i = unsolvedComplexTypeDef.Count, j = 0; j < i; j++)
			{
				Unsolved unsolved = (Unsolved) unsolvedComplexTypeDef[j];
				if (unsolved is UnsolvedComplexType && ((UnsolvedComplexType) unsolved).m_complex.getName() != null)
				{
					String baseURI = ((UnsolvedComplexType) unsolved).m_complex.getTargetNamespace();
					String baseName = ((UnsolvedComplexType) unsolved).m_complex.getName();
					// Matches on name and namespace, treating two nulls as equal.
					if ((this.m_localName == null && this.m_localName == baseName || this.m_localName != null && this.m_localName.Equals(baseName)) && (namespaceURI == null && namespaceURI == baseURI || namespaceURI != null && namespaceURI.Equals(baseURI)))
					{
						
						// State 0 resolves the type on the spot, state 2 uses its content model
						// directly, and any other state is reported as 6127 and yields null.
						if (((UnsolvedComplexType) unsolved).m_resolved == 0)
						{
							if (!((UnsolvedComplexType) unsolved).resolve(schema, parser))
							{
								return null;
							}
							return (XSCSimpleTypeDefinition) ((UnsolvedComplexType) unsolved).m_complex.getContentModel();
						}
						else if (((UnsolvedComplexType) unsolved).m_resolved == 2)
						{
							return (XSCSimpleTypeDefinition) ((UnsolvedComplexType) unsolved).m_complex.getContentModel();
						}
						else
						{
							parser.OnError(6127, this.m_locator);
							return null;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Set the type definition to the complex type whose name space is empty string.
		/// </summary>
		private void  setUnknownTypeDefinition()
		{
			// The placeholder takes the referenced name and namespace so that error messages and
			// later lookups can still name the missing type.
			XSCUnknownComplexTypeDefinition complex = new XSCUnknownComplexTypeDefinition(this.m_schema, this.m_schema.namespaceNameList);
			complex.setName(this.m_localName);
			complex.setTargetNamespace(namespaceNameList[this.m_namespaceURI]);
			this.m_elemDecl.setTypeDefinition(complex);
		}
	}
}
