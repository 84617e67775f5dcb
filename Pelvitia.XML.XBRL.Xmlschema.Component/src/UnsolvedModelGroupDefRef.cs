/*
 * Resolves a reference to a named model group once the schemas are loaded, and installs the group
 * as the term of the referencing particle. With m_parentType 1, the reference sits under a model
 * group definition: it is checked for circular references against the enclosing definition and
 * against other pending group references, and the definition's own model group becomes the term.
 * With m_parentType 2, the group is cloned for a complex type. If the group is missing or an error
 * occurs, the particle instead gets a placeholder sequence holding an unbounded optional wildcard.
 * resolve returns false only when cloning fails, and in that case it resets m_resolved to 0 so
 * that the entry can be resolved again.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	
	using XMLSchemaParser = Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser;
	using Locator = Pelvitia.XML.XBRL.Sax.Locator;
	
	public class UnsolvedModelGroupDefRef : Unsolved
	{
		
		
		/// <summary> record that referencing if this object.</summary>
		private XMLSchemaComponent m_target;
		
		
		/// <summary> record that readMethod(particle.insertAllElements())</summary>
		private XSCParticle m_particle;
		
		/// <summary>
		/// Selects how resolve handles the reference: 1 means under a model group definition, 2
		/// means a clone is made for a complex type, and any other value is reported as error 5893.
		/// </summary>
		private int m_parentType = 0;
		
		/// <summary>
		/// 0:not resolved
		/// 1:resolving
		/// 2:solved
		/// </summary>
		internal int m_resolved;
		
		/// <summary> record that isRedefined or not</summary>
		private bool m_isRedefined;
		
		
		public virtual int ParentType
		{
			get
			{
				return m_parentType;
			}
			
		}
		/// <summary> get parent modelGroup of the XSModelGroup or XSParticle.</summary>
		private XSCModelGroupDefinition ParentModelGroup
		{
			get
			{
				// Walks up through particles and model groups until it reaches a model group
				// definition. It returns null as soon as it meets any other kind of component,
				// such as a complex type.
				XMLSchemaComponent parent = m_target;
				while (true)
				{
					if (parent is XSCModelGroupDefinition)
					{
						return (XSCModelGroupDefinition) parent;
					}
					if (parent is XSCParticle)
					{
						parent = ((XSCParticle) parent).Parent;
						continue;
					}
					if (parent is XSCModelGroup)
					{
						parent = ((XSCModelGroup) parent).Parent;
						continue;
					}
					return null;
				}
			}
			
		}
		/// <summary> get complexTypeDefinition of the XSModelGroup, XSParticle or XSWilecard.</summary>
		private XSCComplexTypeDefinition ParentComplex
		{
			get
			{
				XMLSchemaComponent parent = m_target;
				while (true)
				{
					if (parent is XSCComplexTypeDefinition)
					{
						break;
					}
					if (parent is XSCParticle)
					{
						parent = ((XSCParticle) parent).Parent;
					}
					else
					{
						parent = ((XSCModelGroup) parent).Parent;
					}
				}
				return (XSCComplexTypeDefinition) parent;
			}
			
		}
		
		private void  InitBlock()
		{
			m_parentType = 0;
			m_resolved = 0;
		}
		
		public UnsolvedModelGroupDefRef(XMLSchemaComponent target, XSCParticle particle, System.String[] expandedName, int parentType, bool isRedefined, Locator locator, NamespaceNameList namespaceNameList):base(namespaceNameList)
		{
			// Resets the parent type and the resolution state to 0 before the constructor assigns
			// the real values.
			InitBlock();
			m_target = target;
			m_particle = particle;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_parentType = parentType;
			m_isRedefined = isRedefined;
			m_locator = locator;
		}
		
		/// <summary> resolve unsolved structure.
		/// 
		/// </summary>
		/// <param name="parser">  for output error
		/// </param>
		/// <returns> return false if the referenced node can't find.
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
			XSCSchema referSchema = base.getReferencedSchema();
			if (referSchema == null)
			{
				// ERROR:
				if (tns == null)
				{
					parser.OnError(6070, new System.String[]{m_localName}, m_locator);
				}
				else
				{
					parser.OnError(6074, new System.String[]{tns, m_localName}, m_locator);
				}
				setParticle(m_schema);
				m_resolved = 2;
				return true;
			}
			
			// get modelGroupDefinition
			XSCModelGroupDefinition modelGroupDef = null;
			// For a redefine, the ordinary lookup by name is skipped, and getModelGroupDefinition
			// alone supplies the group.
			if (!m_isRedefined)
			{
				modelGroupDef = referSchema.getModelGroupDefinitionVector(tns, m_localName);
				if (modelGroupDef == null)
				{
					modelGroupDef = getModelGroupDefinition(referSchema);
				}
			}
			else
			{
				modelGroupDef = getModelGroupDefinition(referSchema);
			}
			if (modelGroupDef == null)
			{
				// ERROR:
				if (tns == null)
				{
					parser.OnError(6070, new System.String[]{m_localName}, m_locator);
				}
				else
				{
					parser.OnError(6074, new System.String[]{tns, m_localName}, m_locator);
				}
				setParticle(referSchema);
				m_resolved = 2;
				return true;
			}
			
			// check complexType definition.
			XSCModelGroup parent = null;
			if (m_parentType == 1)
			{
				// compare with parents modelGroupDefinition.
				XSCModelGroupDefinition parentModelGroup = ParentModelGroup;
				// A reference to the very group definition that encloses it is circular (6068)
				// unless it comes from xs:redefine. In a redefine, a build position other than 1
				// is reported as 6100 or 6101, but resolution continues.
				if (m_localName != null && m_localName.Equals(parentModelGroup.getName()))
				{
					if ((tns == null && tns == parentModelGroup.getTargetNamespace()) || (tns != null && tns.Equals(parentModelGroup.getTargetNamespace())))
					{
						// check xs:redefine or not
						if (!m_isRedefined)
						{
							// ERROR : circular rference occured.
							parser.OnError(6068, m_locator);
							setParticle(referSchema);
							m_resolved = 2;
							return true;
						}
						if (modelGroupDef.getBuildPosition() != 1)
						{
							if (tns == null)
							{
								parser.OnError(6100, new System.String[]{m_localName}, m_locator);
							}
							else
							{
								parser.OnError(6101, new System.String[]{tns, m_localName}, m_locator);
							}
						}
					}
				}
				// Other pending references that live inside the referenced definition are resolved
				// first, so that the shared model group is complete before it is used. Meeting one
				// that is still being resolved (state 1) signals a cycle, unless this is a
				// redefine.
				System.Collections.ArrayList unresolvedList = parser.m_context.m_unsolvedModelGroup;
				int len = unresolvedList.Count;
				for (int i = 0; i < len; i++)
				{
					UnsolvedModelGroupDefRef u = (UnsolvedModelGroupDefRef) unresolvedList[i];
					XSCModelGroupDefinition preModelGroup = u.ParentModelGroup;
					
					// if preModelGroup is null, then this Unsolved is particle.
					if (preModelGroup != null)
					{
						System.String preName = preModelGroup.getName();
						System.String preTns = preModelGroup.getTargetNamespace();
						if (m_localName != null && m_localName.Equals(preName))
						{
							if ((tns == null && tns == preTns) || (tns != null && tns.Equals(preTns)))
							{
								if (u.m_resolved != 2)
								{
									if (u.m_resolved == 1)
									{
										// check xs:redefine or not
										if (!m_isRedefined)
										{
											// ERROR : circular rference occured.
											parser.OnError(6068, m_locator);
											setParticle(referSchema);
											m_resolved = 2;
											return true;
										}
									}
									else if (!u.resolve(referSchema, parser))
									{
										if (tns == null)
										{
											parser.OnError(6070, new System.String[]{m_localName}, m_locator);
										}
										else
										{
											parser.OnError(6074, new System.String[]{tns, m_localName}, m_locator);
										}
										setParticle(referSchema);
										m_resolved = 2;
										return true;
									}
								}
							}
						}
					}
				}
				// The definition's model group is set as the term directly, not copied, so every
				// such reference shares the same object.
				parent = modelGroupDef.getModelGroup();
				// The compositor is xs:all, which cannot be nested inside another model
				// group; the particle keeps its old term.
				if (parent.getCompositor() == XSCModelGroup.COMPOSITOR_ALL && m_target is XSCModelGroup)
				{
					parser.OnError(6089, m_locator);
				}
				else
				{
					m_particle.setTerm(modelGroupDef.getModelGroup());
				}
				m_resolved = 2;
				return true;
			}
			if (m_parentType == 2)
			{
				// parent type is complesType
				
				// make clone modelGroup from modelGroupDefinition's modeGroup
				parent = new XSCModelGroup(parser.namespaceNameList);
				try
				{
					XSCComplexTypeDefinition complexType = (m_target is XSCComplexTypeDefinition)?(XSCComplexTypeDefinition) m_target:null;
					
					// The clone is built from the definition's model group, and the complex type
					// is passed along when m_target is one. A false result leaves this entry
					// unresolved so that it can be tried again.
					if (!XSCModelGroupFactory.makeClone(modelGroupDef.getModelGroup(), parent, complexType, referSchema))
					{
						m_resolved = 0;
						return false;
					}
				}
				catch (XMLSchemaException e)
				{
					parser.OnError(e.ErrorCode, e.Message, m_locator);
					setParticle(referSchema);
					m_resolved = 2;
					return true;
				}
				// An xs:all group nested in another model group is reported as 6089. The particle
				// keeps its old term, and both of its occurrence bounds are set to 0.
				if (parent.getCompositor() == XSCModelGroup.COMPOSITOR_ALL && m_target is XSCModelGroup)
				{
					parser.OnError(6089, m_locator);
					
					try
					{
						m_particle.setMinOccurs(0);
						m_particle.setMaxOccurs(0);
					}
					catch (XMLSchemaException)
					{
					}
					m_resolved = 2;
					return true;
				}
				m_particle.setTerm(parent);
			}
			else
			{
				// ERROR
				parser.OnError(5893, new System.String[]{""}, m_locator);
				m_resolved = 2;
				return true;
			}
			m_resolved = 2;
			return true;
		}
		
		/// <summary>
		/// Placeholder content for an unresolved group: a sequence group holding one wildcard
		/// particle with minOccurs 0 and maxOccurs -1, namespace constraint type 1.
		/// </summary>
		private void  setParticle(XSCSchema schema)
		{
			// The placeholder model group is created as a child of m_particle and immediately
			// becomes that particle's term.
			XSCModelGroup modelGroup = new XSCModelGroup(schema, m_particle, schema.namespaceNameList);
			m_particle.setTerm(modelGroup);
			modelGroup.setCompositor(XSCModelGroup.COMPOSITOR_SEQUENCE);
			XSCParticle particle = new XSCParticle(schema, modelGroup, schema.namespaceNameList);
			modelGroup.addParticle(particle);
			// The bounds are fixed values, so any XMLSchemaException from the occurrence setters
			// is ignored.
			try
			{
				particle.setMinOccurs(0);
				particle.setMaxOccurs(XSCParticle.UNBOUNDED);
			}
			catch (XMLSchemaException)
			{
			}
			XSCWildcard xsWildcard = new XSCWildcard(schema.namespaceNameList);
			xsWildcard.setNamespaceConstraintType(1);
			particle.setTerm(xsWildcard);
		}
	}
}
