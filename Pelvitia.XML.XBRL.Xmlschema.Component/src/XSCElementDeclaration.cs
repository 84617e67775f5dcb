using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// An element declaration: name and target namespace, scope (the schema for a global
	/// declaration, the complex type for a local one), type definition, value constraint,
	/// substitution group and the identity constraints.
	/// </summary>
	public class XSCElementDeclaration : XSCAbstractSchemaComponent
	{
		// kinds of value constraint
		public const int VCTYPE_DEFAULT = 1;
		public const int VCTYPE_FIXED = 2;
		public const int VCTYPE_NONE = 3;

		private XSCSchema m_root;
		private XMLSchemaComponent m_parent;
		private string m_name;
		private int m_namespaceURI;
		private XSCDataTypeDefinition m_typeDefinition;
		private string[] m_typeQName;
		private XMLSchemaComponent m_scope;
		private int m_valueConstraintType = VCTYPE_NONE;
		private XSQName m_valueConstraint;
		private bool m_nillable;
		private bool m_abstract;
		private XSCElementDeclaration m_substitutionGroupAffiliation;
		private int m_substitutionGroupExclusions;
		private int m_disallowedSubstitutions;
		private ArrayList m_identityConstraintVec = new ArrayList(2);
		private XSCIdentityConstraintDefinition[] m_identityConstraints;
		private ArrayList m_substCandidatesVec = new ArrayList(2);
		private XSCAnnotation m_annotation;
		private bool m_changeFlag;

		internal XSCElementDeclaration(NamespaceNameList namespaceNames) : this(null, null, namespaceNames)
		{
		}

		internal XSCElementDeclaration(XSCSchema root, XMLSchemaComponent parent, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			m_root = root;
			m_parent = parent;
		}

		internal XSCSchema Root
		{
			get { return m_root; }
			set { m_root = value; }
		}

		internal XMLSchemaComponent Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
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

		/// <summary>A simple or complex type definition.</summary>
		public XSCDataTypeDefinition getTypeDefinition()
		{
			return m_typeDefinition;
		}

		internal void setTypeDefinition(XSCDataTypeDefinition typeDefinition)
		{
			m_typeDefinition = typeDefinition;
		}

		/// <summary>The name of the type given by the type attribute (namespace, local name).</summary>
		internal void setTypeQName(string namespaceURI, string localName)
		{
			m_typeQName = new string[] { namespaceURI, localName };
		}

		internal string[] getTypeQName()
		{
			return m_typeQName;
		}

		/// <summary>
		/// The type definition; when only the name of the type is known yet, it is looked up in
		/// the schema of the declaration.
		/// </summary>
		internal XSCDataTypeDefinition resolveTypeDefinition()
		{
			if (m_typeDefinition == null && m_typeQName != null && m_root != null)
			{
				m_typeDefinition = m_root.getTypeDefinitionVector(m_typeQName[0], m_typeQName[1]);
			}
			return m_typeDefinition;
		}

		public XMLSchemaComponent getScope()
		{
			return m_scope;
		}

		internal void setScope(XMLSchemaComponent scope)
		{
			m_scope = scope;
		}

		/// <summary>VCTYPE_DEFAULT, VCTYPE_FIXED or VCTYPE_NONE.</summary>
		public int getValueConstraintType()
		{
			return m_valueConstraintType;
		}

		internal void setValueConstraint(int constraintType, XSQName value)
		{
			m_valueConstraintType = constraintType;
			m_valueConstraint = value;
		}

		internal void setValueConstraintString(XSQName value)
		{
			m_valueConstraint = value;
		}

		public string getValueConstraintString()
		{
			return m_valueConstraint == null ? null : m_valueConstraint.QualifiedName;
		}

		/// <summary>
		/// The value constraint read as a value of the element's simple type (or of the simple
		/// content of its complex type); the text itself when it is not a valid value; null when
		/// there is no value constraint.
		/// </summary>
		public BaseTypeDependValue getValueConstraintValue()
		{
			if (m_valueConstraint == null)
			{
				return null;
			}
			XSCSimpleTypeDefinition simpleType = m_typeDefinition as XSCSimpleTypeDefinition;
			if (simpleType == null && m_typeDefinition is XSCComplexTypeDefinition)
			{
				simpleType = ((XSCComplexTypeDefinition) m_typeDefinition).getContentModel() as XSCSimpleTypeDefinition;
			}
			if (simpleType != null)
			{
				try
				{
					return simpleType.evaluateString(m_valueConstraint);
				}
				catch (XMLSchemaException)
				{
				}
			}
			XSCEnumeration enumeration = new XSCEnumeration();
			enumeration.setValue(m_valueConstraint.QualifiedName);
			enumeration.setValueType(BaseTypeDependValue_Fields.STRING_TYPE);
			return enumeration;
		}

		public bool isNillable()
		{
			return m_nillable;
		}

		internal void setNillable(bool nillable)
		{
			m_nillable = nillable;
		}

		public bool isAbstract()
		{
			return m_abstract;
		}

		internal void setAbstract(bool isAbstract)
		{
			m_abstract = isAbstract;
		}

		public XSCElementDeclaration getSubstitutionGroupAffiliation()
		{
			return m_substitutionGroupAffiliation;
		}

		internal void setSubstitutionGroupAffiliation(XSCElementDeclaration head)
		{
			m_substitutionGroupAffiliation = head;
		}

		/// <summary>Bits (2 extension, 4 restriction, ...) of the final attribute.</summary>
		public int getSubstitutionGroupExclusions()
		{
			return m_substitutionGroupExclusions;
		}

		internal void setSubstitutionGroupExclusions(int exclusions)
		{
			m_substitutionGroupExclusions = exclusions;
		}

		/// <summary>Bits (1 substitution, 2 extension, 4 restriction, ...) of the block attribute.</summary>
		public int getDisallowedSubstitutions()
		{
			return m_disallowedSubstitutions;
		}

		internal void setDisallowedSubstitutions(int disallowed)
		{
			m_disallowedSubstitutions = disallowed;
		}

		internal void addIdentityConstraintDefinition(XSCIdentityConstraintDefinition identityConstraint)
		{
			m_identityConstraintVec.Add(identityConstraint);
		}

		/// <summary>The identity constraints collected while the schema is read.</summary>
		internal ArrayList IdentityConstraintDefinitionsVector
		{
			get { return m_identityConstraintVec; }
		}

		/// <summary>The identity constraints once the schema is complete; null when there are none.</summary>
		public XSCIdentityConstraintDefinition[] getIdentityConstraintDefinitions()
		{
			return m_identityConstraints;
		}

		/// <summary>Records an element declaration whose substitution group is this one.</summary>
		internal void addSubstCardidate(XSCElementDeclaration candidate)
		{
			m_substCandidatesVec.Add(candidate);
		}

		internal ArrayList SubstCardidatesVector
		{
			get { return m_substCandidatesVec; }
		}

		public XSCAnnotation getAnnotation()
		{
			return m_annotation;
		}

		internal void setAnnotation(XSCAnnotation annotation)
		{
			m_annotation = annotation;
		}

		/// <summary>Moves the identity constraints to their array once the schema is complete.</summary>
		internal void changeToArray()
		{
			if (m_changeFlag)
			{
				return;
			}
			m_changeFlag = true;
			if (m_identityConstraintVec.Count > 0)
			{
				m_identityConstraints = new XSCIdentityConstraintDefinition[m_identityConstraintVec.Count];
				m_identityConstraintVec.CopyTo(m_identityConstraints);
				m_identityConstraintVec.Clear();
			}
		}

		/// <summary>Copies every property of another declaration; the lists become own copies.</summary>
		internal virtual void Clone(XSCElementDeclaration sc)
		{
			m_root = sc.m_root;
			m_parent = sc.m_parent;
			m_name = sc.m_name;
			m_namespaceURI = sc.m_namespaceURI;
			m_typeDefinition = sc.m_typeDefinition;
			m_typeQName = sc.m_typeQName;
			m_scope = sc.m_scope;
			m_valueConstraintType = sc.m_valueConstraintType;
			m_valueConstraint = sc.m_valueConstraint;
			m_nillable = sc.m_nillable;
			m_abstract = sc.m_abstract;
			m_substitutionGroupAffiliation = sc.m_substitutionGroupAffiliation;
			m_substitutionGroupExclusions = sc.m_substitutionGroupExclusions;
			m_disallowedSubstitutions = sc.m_disallowedSubstitutions;
			m_identityConstraintVec = new ArrayList(sc.m_identityConstraintVec);
			m_identityConstraints = sc.m_identityConstraints;
			m_substCandidatesVec = new ArrayList(sc.m_substCandidatesVec);
			m_annotation = sc.m_annotation;
			setId(sc.getId());
			setNonSchemaNsAttributes(sc.getNonSchemaNsAttributes());
		}

		/// <summary>Declarations are the same when name, target namespace and scope are.</summary>
		public override bool Equals(object obj)
		{
			XSCElementDeclaration other = obj as XSCElementDeclaration;
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return string.Equals(m_name, other.m_name)
				&& string.Equals(getTargetNamespace(), other.getTargetNamespace())
				&& ReferenceEquals(m_scope, other.m_scope);
		}

		public override int GetHashCode()
		{
			return m_name == null ? 0 : m_name.GetHashCode();
		}
	}
}
