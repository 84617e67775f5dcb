/*
 * Defers name references found while reading XML Schema documents until all documents are read,
 * then binds each one to a declaration, type or attribute group. Each subclass keeps the component
 * to complete plus a name, stored as an index into the shared NamespaceNameList and a local name.
 * resolve finds the schema for that namespace with getReferencedSchema, looks in its tables and
 * then in its inclusions, and binds what it finds. When nothing is found it reports an error and
 * usually binds an unknown placeholder. Attribute-group and complex-type entries check one another
 * through the lists in parser.m_context, which is how waiting and cycles are detected.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Locator = Pelvitia.XML.XBRL.Sax.Locator;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// A reference by name that can only be bound once the schema documents have been read. It
	/// remembers the schema it was written in, the name it refers to (namespace index and local
	/// name) and the place for error reports. resolve returns false to be tried again later.
	/// </summary>
	public abstract class Unsolved
	{
		// resolution states
		public const int UNSOLVED = 0;
		/// <summary>
		/// Several names share each value: UNSOLVED and UNPROCESSED are 0, the four names below
		/// them are 1, and the last three are 2, so any alias compares equal; the code here tests
		/// only UNSOLVED, TRYING and SOLVED.
		/// </summary>
		public const int UNPROCESSED = 0;
		public const int TRYING = 1;
		public const int DOING = 1;
		public const int NOW_RESOLVING = 1;
		public const int INPROGRESS = 1;
		public const int SOLVED = 2;
		public const int COMPLETE = 2;
		public const int RESOLVED = 2;

		// build positions of a redefining component
		public const int BUILT = 1;
		public const int OUTOFMODEL = 2;

		/// <summary>
		/// Shared interning table; every subclass constructor turns its namespace string into
		/// m_namespaceURI through intern, and indexing the table with that number gives the string
		/// back.
		/// </summary>
		protected internal readonly NamespaceNameList namespaceNameList;
		/// <summary>
		/// The namespace comes back as null for a name in no namespace, which the error paths below
		/// test to choose between their two error codes.
		/// </summary>
		protected internal int m_namespaceURI;
		protected internal string m_localName;
		protected internal Locator m_locator;
		/// <summary>
		/// No constructor here sets this; until Schema is assigned, getReferencedSchema returns
		/// null and every lookup falls through to the not-found path.
		/// </summary>
		protected internal XSCSchema m_schema;

		protected Unsolved(NamespaceNameList namespaceNames)
		{
			namespaceNameList = namespaceNames;
		}

		/// <summary>The schema the reference was written in.</summary>
		public virtual XSCSchema Schema
		{
			get { return m_schema; }
			set { m_schema = value; }
		}

		/// <summary>
		/// The element, attribute and group subclasses ignore the schema argument and start from
		/// m_schema. They return true once the reference is settled, including after an error when
		/// an unknown placeholder is bound.
		/// </summary>
		public abstract bool resolve(XSCSchema schema, XMLSchemaParser parser);

		/// <summary>The schema that holds the components of the referenced namespace, or null.</summary>
		protected internal XSCSchema getReferencedSchema()
		{
			// Turns the stored index back into the namespace string before searching.
			return getReferencedSchema(namespaceNameList[m_namespaceURI]);
		}

		/// <summary>
		/// The schema that holds the components of a namespace: the schema of the reference
		/// itself for its own and the XML Schema namespace, else a schema it (or its root)
		/// imports, else one of the pool.
		/// </summary>
		protected internal XSCSchema getReferencedSchema(string namespaceURI)
		{
			// Without a home schema no search is possible, so null is returned and callers report
			// the name as unknown.
			XSCSchema schema = m_schema;
			if (schema == null)
			{
				return null;
			}
			// string.Equals lets a no-namespace reference (null) match a schema whose target
			// namespace is also null. A reference to an XML Schema built-in type, such as string,
			// is answered by the reference's own schema.
			if (XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI.Equals(namespaceURI) || string.Equals(namespaceURI, schema.getTargetNamespace()))
			{
				return schema;
			}
			// Search order is: the schema's own imports, then the root schema's target namespace
			// and imports, then the pool. The first match wins.
			XSCSchema found = findImported(schema, namespaceURI);
			// Skipped when the schema is its own root, since its imports were just searched.
			if (found == null && schema.getRoot() != null && schema.getRoot() != schema)
			{
				XSCSchema root = schema.getRoot();
				found = string.Equals(namespaceURI, root.getTargetNamespace()) ? root : findImported(root, namespaceURI);
			}
			if (found == null && schema.getSchemaPool() != null)
			{
				// The pool can list several schemas for one namespace; only the first is used.
				ArrayList pooled = schema.getSchemaPool().getSchemaByTargetNamespace(namespaceURI);
				if (pooled != null && pooled.Count > 0)
				{
					found = (XSCSchema) pooled[0];
				}
			}
			return found;
		}

		/// <summary>
		/// Linear scan returning the first imported schema whose target namespace equals the one
		/// asked for; a null import list gives null.
		/// </summary>
		private static XSCSchema findImported(XSCSchema schema, string namespaceURI)
		{
			ArrayList imported = schema.getImportedSchemas();
			if (imported == null)
			{
				return null;
			}
			foreach (XSCSchema candidate in imported)
			{
				if (string.Equals(namespaceURI, candidate.getTargetNamespace()))
				{
					return candidate;
				}
			}
			return null;
		}

		// Lookups through the schemas a schema includes or redefines, for components not yet in
		// its own tables.

		protected internal XSCDataTypeDefinition getTypeDefinition(XSCSchema schema)
		{
			// Lookups by local name only, through the schema's included and redefined documents.
			// Each call passes a new empty Hashtable, so no state carries over from one lookup to
			// the next.
			return getTypeDefinition(namespaceNameList[m_namespaceURI], m_localName, schema);
		}

		protected internal XSCDataTypeDefinition getTypeDefinition(string namespaceURI, string localName, XSCSchema schema)
		{
			return schema == null ? null : schema.getTypeDeclarationFromInclusions(localName, new Hashtable());
		}

		protected internal XSCElementDeclaration getElementDeclaration(XSCSchema schema)
		{
			return schema == null ? null : schema.getElementDeclarationFromInclusions(m_localName, new Hashtable());
		}

		protected internal XSCModelGroupDefinition getModelGroupDefinition(XSCSchema schema)
		{
			return schema == null ? null : schema.getModelGroupDefinitionFromInclusions(m_localName, new Hashtable());
		}

		protected internal XSCAttributeGroupDefinition getAttributeGroupDefinition(string namespaceURI, string localName, XSCSchema schema)
		{
			return schema == null ? null : schema.getAttributeGroupDefinitionFromInclusions(localName, new Hashtable());
		}

		protected internal XSCAttributeDeclaration getAttributeDeclaration(XSCSchema schema)
		{
			return schema == null ? null : schema.getAttributeDeclarationFromInclusions(m_localName, new Hashtable());
		}

		/// <summary>True while an attribute group reference into group is still waiting.</summary>
		protected internal static bool isPendingAttributeGroup(XSCAttributeGroupDefinition group, XMLSchemaParser parser)
		{
			// Scans every pending attribute-group reference. A group counts as pending while any
			// unresolved reference is still filling it; callers then return false and wait.
			foreach (Unsolved unsolved in parser.m_context.m_unsolvedAttrGroupRef)
			{
				UnsolvedAttrGroupRef groupRef = unsolved as UnsolvedAttrGroupRef;
				if (groupRef != null && groupRef.m_attrGroup == group && !groupRef.m_isResolved)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// A complex type whose base type and content are completed once the base is known.
	/// </summary>
	public abstract class UnsolvedComplexType : Unsolved
	{
		protected internal const string ANY_TYPE = XSCAbstractSchemaComponent.ANY_TYPE;
		protected internal const string W3C_2001_SchemaNS = XSCAbstractSchemaComponent.W3C_2001_SchemaNS;

		protected internal XSCComplexTypeDefinition m_complex;
		/// <summary>
		/// Other entries read this through resolveBaseType and checkCompleteComplex to decide
		/// whether to wait, recurse or report a cycle.
		/// </summary>
		protected internal int m_resolved = UNSOLVED;
		/// <summary>
		/// Set for a type inside a redefine; replaceComplexType swaps it in for the old definition
		/// only when this is true.
		/// </summary>
		protected internal bool m_isRedefined;
		protected internal bool m_isRedefineBase;
		protected internal bool m_isSimpleContent;

		protected UnsolvedComplexType(NamespaceNameList namespaceNames) : base(namespaceNames)
		{
		}

		/// <summary>
		/// Resolves first the pending complex type that defines namespaceURI/localName. Returns
		/// false when no such type is pending.
		/// </summary>
		/// <exception cref="XMLSchemaException">the definitions refer to each other in a circle (5934)</exception>
		protected internal bool resolveBaseType(string namespaceURI, string localName, XSCSchema schema, XMLSchemaParser parser)
		{
			// A missing base name gives nothing to wait for.
			if (localName == null)
			{
				return false;
			}
			// Linear scan of pending complex types for one whose definition has this name and
			// namespace. Skipping this entry stops a type from matching itself.
			ArrayList pending = parser.m_context.m_unsolvedComplexType;
			for (int i = 0; i < pending.Count; i++)
			{
				UnsolvedComplexType candidate = pending[i] as UnsolvedComplexType;
				if (candidate == null || candidate == this || candidate.m_complex == null)
				{
					continue;
				}
				if (localName.Equals(candidate.m_complex.getName()) && string.Equals(namespaceURI, candidate.m_complex.getTargetNamespace()))
				{
					// Already completed, so the caller can go on using that base.
					if (candidate.m_resolved == SOLVED)
					{
						return true;
					}
					// A TRYING candidate is still inside its own resolve. Example: resolving A,
					// based on B, reaches B here; B is based on A and reaches A while A is TRYING,
					// so error 5934 is thrown.
					if (candidate.m_resolved == TRYING)
					{
						throw new XMLSchemaException(5934);
					}
					// Resolves the base first, recursively, and passes its result back.
					return candidate.resolve(schema, parser);
				}
			}
			// No pending entry defines that name, so the base is either already complete or not a
			// pending complex type.
			return false;
		}

		/// <summary>True when type is still waiting for its own base, so this one must wait too.</summary>
		protected internal bool checkCompleteComplex(XSCComplexTypeDefinition type, XMLSchemaParser parser)
		{
			// Matches by reference: another pending entry completing the same definition object
			// and not yet SOLVED means the type is unfinished.
			foreach (Unsolved unsolved in parser.m_context.m_unsolvedComplexType)
			{
				UnsolvedComplexType other = unsolved as UnsolvedComplexType;
				if (other != null && other != this && other.m_complex == type && other.m_resolved != SOLVED)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Whether the wildcard admits the namespace of the attribute of attrUse.</summary>
		protected internal bool isAttrIncludeWildcard(XSCAttributeUse attrUse, XSCWildcard wildcard)
		{
			if (wildcard == null || attrUse == null)
			{
				return false;
			}
			// Takes the namespace from the bound declaration when there is one, else from the use
			// itself.
			string namespaceURI = attrUse.getAttributeDeclaration() != null
				? attrUse.getAttributeDeclaration().getTargetNamespace() : attrUse.getTargetNamespace();
			return wildcard.isInclusive(namespaceURI);
		}

		/// <summary>
		/// Gives the type a content model that admits nothing: a sequence holding a wildcard
		/// that may occur 0 times.
		/// </summary>
		protected internal void setDummyParticle(XSCComplexTypeDefinition complex, XSCSchema schema)
		{
			XSCModelGroup group = new XSCModelGroup(schema, complex, namespaceNameList);
			group.setCompositor(XSCModelGroup.SEQUENCE);
			XSCParticle wildcardParticle = new XSCParticle(schema, group, namespaceNameList);
			XSCWildcard wildcard = new XSCWildcard(schema, wildcardParticle, namespaceNameList);
			wildcard.setNamespaceConstraintType(XSCWildcard.ANY);
			wildcardParticle.setTerm(wildcard);
			// With minOccurs and maxOccurs both 0, the wildcard can match nothing, so the content
			// model admits no child elements at all.
			wildcardParticle.setMinOccurs(0);
			wildcardParticle.setMaxOccurs(0);
			group.addParticle(wildcardParticle);
			XSCParticle particle = new XSCParticle(schema, complex, namespaceNameList);
			particle.setTerm(group);
			// Keeps mixed content if the type already had it, so text is still allowed; any other
			// content type becomes element-only.
			int contentType = complex.getContentType() == XSCComplexTypeDefinition.TYPE_MIXED
				? XSCComplexTypeDefinition.TYPE_MIXED : XSCComplexTypeDefinition.TYPE_CHILDELEMENT;
			complex.setContentModel(contentType, particle);
		}

		/// <summary>Makes the type derive from an unknown complex type, with no content.</summary>
		protected internal void setUnknownComplexContent(XSCSchema schema, XMLSchemaParser parser)
		{
			// A null schema falls back to m_schema for the placeholder and the dummy particle.
			m_complex.setBaseTypeDefinition(new XSCUnknownComplexTypeDefinition(schema == null ? m_schema : schema, namespaceNameList));
			setDummyParticle(m_complex, schema == null ? m_schema : schema);
			// Null schema and base skip the redefine replacement; only the build-position step can
			// take effect.
			replaceComplexType(null, null, parser);
		}

		/// <summary>Makes the type derive from an unknown type, with simple content of an unknown type.</summary>
		protected internal void setUnknownSimpleContent(XSCSchema schema, XMLSchemaParser parser)
		{
			XSCSchema root = schema == null ? m_schema : schema;
			m_complex.setBaseTypeDefinition(new XSCUnknownComplexTypeDefinition(root, namespaceNameList));
			m_complex.setContentModel(XSCComplexTypeDefinition.TYPE_SIMPLE, new XSCUnknownSimpleTypeDefinition(root, namespaceNameList));
			replaceComplexType(null, null, parser);
		}

		/// <summary>
		/// Inside a redefine, the completed type takes the place of the type of the same name in
		/// the redefined schema, which becomes anonymous.
		/// </summary>
		protected internal void replaceComplexType(XSCSchema schema, XMLSchemaComponent baseType, XMLSchemaParser parser)
		{
			// Replacement needs all three: a redefined type, a schema and a complex base. The base
			// then loses its name, so lookups by that name find only the new type.
			if (m_isRedefined && schema != null && baseType is XSCComplexTypeDefinition)
			{
				try
				{
					schema.replaceTypeDefinition(m_complex);
					((XSCComplexTypeDefinition) baseType).setName(null);
				}
				catch (XMLSchemaException e)
				{
					// The failure is reported rather than thrown, and the build-position step
					// below still runs.
					parser.OnError(e.ErrorCode, e.Message, m_locator);
				}
			}
			if (m_isRedefineBase)
			{
				m_complex.setBuildPosition(XMLSchemaComponent.BUILD_DIRECTLY);
			}
		}

		/// <summary>Checks the value constraint of an element against the simple content of the type.</summary>
		protected internal void validateElementDecl(XSCElementDeclaration elemDecl, XMLSchemaParser parser)
		{
			string value = elemDecl.getValueConstraintString();
			XSCSimpleTypeDefinition simpleType = m_complex.getContentModel() as XSCSimpleTypeDefinition;
			// No value constraint, or content that is not simple, leaves nothing to check.
			if (value == null || simpleType == null)
			{
				return;
			}
			try
			{
				// The value returned by validation replaces the written string.
				elemDecl.setValueConstraintString(simpleType.validateSimpleTypeXMLRepresentation(value, parser.m_context.NamespacePrefixMap));
			}
			catch (XMLSchemaException)
			{
				// The invalid constraint is removed after error 6020, so the element keeps no
				// default or fixed value.
				parser.OnError(6020, new string[] { value, elemDecl.getName() }, m_locator);
				elemDecl.setValueConstraint(XSCElementDeclaration.VCTYPE_NONE, null);
			}
		}
	}

	/// <summary>A local particle that refers to a global element declaration.</summary>
	public class UnsolvedElemDeclRef : Unsolved
	{
		private readonly XSCParticle m_particle;

		/// <summary>
		/// expandedName holds the namespace (null for none) at index 0 and the local name at index
		/// 1.
		/// </summary>
		public UnsolvedElemDeclRef(XSCParticle particle, string[] expandedName, Locator locator) : base(particle.namespaceNameList)
		{
			m_particle = particle;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_locator = locator;
		}

		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			string namespaceURI = namespaceNameList[m_namespaceURI];
			XSCSchema schema = getReferencedSchema();
			XSCElementDeclaration elemDecl = null;
			if (schema != null)
			{
				// First the referenced schema's own table by full name, then its inclusions by
				// local name.
				elemDecl = schema.getElementDeclarationVector(namespaceURI, m_localName);
				if (elemDecl == null)
				{
					elemDecl = getElementDeclaration(schema);
				}
			}
			if (elemDecl == null)
			{
				if (namespaceURI == null)
				{
					// Error 6007 is for a name in no namespace and 6008 for a namespaced one; the
					// pair is chosen by the null test above.
					parser.OnError(6007, new string[] { m_localName }, m_locator);
				}
				else
				{
					parser.OnError(6008, new string[] { namespaceURI, m_localName }, m_locator);
				}
				// The placeholder carries the written name and an unknown simple type, so the
				// particle still gets a term. Returning true means the reference is not looked at
				// again.
				XSCUnknownElementDeclaration unknown = new XSCUnknownElementDeclaration(m_schema, namespaceNameList);
				unknown.setName(m_localName);
				unknown.setTargetNamespace(namespaceURI);
				unknown.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(m_schema, namespaceNameList));
				elemDecl = unknown;
			}
			m_particle.setTerm(elemDecl);
			return true;
		}
	}

	/// <summary>An attribute use that refers to a global attribute declaration.</summary>
	public class UnsolvedAttrDeclRef : Unsolved
	{
		private readonly XMLSchemaComponent m_parent;
		private readonly XSCAttributeUse m_attrUse;
		private readonly XSCComplexTypeDefinition m_complex;

		public UnsolvedAttrDeclRef(XMLSchemaComponent parent, XSCAttributeUse attrUse, string[] expandedName, XSCComplexTypeDefinition complex, Locator locator, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			m_parent = parent;
			m_attrUse = attrUse;
			m_complex = complex;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_locator = locator;
		}

		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			string namespaceURI = namespaceNameList[m_namespaceURI];
			XSCSchema schema = getReferencedSchema();
			XSCAttributeDeclaration attrDecl = null;
			if (schema != null)
			{
				attrDecl = schema.getAttributeDeclarationVector(namespaceURI, m_localName);
				if (attrDecl == null)
				{
					attrDecl = getAttributeDeclaration(schema);
				}
			}
			if (attrDecl == null)
			{
				if (namespaceURI == null)
				{
					parser.OnError(5911, new string[] { m_localName }, m_locator);
				}
				else
				{
					parser.OnError(5912, new string[] { namespaceURI, m_localName }, m_locator);
				}
				// The placeholder declaration is parented on the component holding the use and
				// given an unknown simple type.
				attrDecl = new XSCUnknownAttributeDeclaration(m_schema, m_parent);
				attrDecl.setName(m_localName);
				attrDecl.setTargetNamespace(namespaceURI);
				attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(m_schema, namespaceNameList));
			}
			else if (attrDecl.getValueConstraintType() == XSCAttributeUse.FIXED
				&& m_attrUse.getValueConstraintType() == XSCAttributeUse.FIXED
				&& !string.Equals(attrDecl.getValueConstraintString(), m_attrUse.getValueConstraintString()))
			{
				// Both sides fixed with different strings gives error 5910. The declaration is
				// still bound below; two null strings count as equal.
				parser.OnError(5910, m_locator);
			}
			m_attrUse.setAttributeDeclaration(attrDecl);
			return true;
		}
	}

	/// <summary>An attribute declaration whose simple type is given by name.</summary>
	public class UnsolvedAttrDeclTypeDef : Unsolved
	{
		private readonly XSCAttributeDeclaration m_attrDecl;

		public UnsolvedAttrDeclTypeDef(XSCAttributeDeclaration target, string[] expandedName, Locator locator) : base(target.namespaceNameList)
		{
			m_attrDecl = target;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_locator = locator;
		}

		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			string namespaceURI = namespaceNameList[m_namespaceURI];
			XSCSchema schema = getReferencedSchema();
			XSCDataTypeDefinition type = null;
			if (schema != null)
			{
				// Type tables are searched the same way: full name first, then inclusions by local
				// name.
				type = schema.getTypeDefinitionVector(namespaceURI, m_localName);
				if (type == null)
				{
					type = getTypeDefinition(schema);
				}
			}
			if (type == null)
			{
				if (namespaceURI == null)
				{
					parser.OnError(6152, new string[] { m_localName }, m_locator);
				}
				else
				{
					parser.OnError(6155, new string[] { namespaceURI, m_localName }, m_locator);
				}
				m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(m_schema, namespaceNameList));
				return true;
			}
			// An attribute cannot have a complex type, so error 5914 is reported and an unknown
			// simple type is used instead.
			if (type.isComplexTypeDefinition())
			{
				parser.OnError(5914, m_locator);
				m_attrDecl.setTypeDefinition(new XSCUnknownSimpleTypeDefinition(m_schema, namespaceNameList));
				return true;
			}
			XSCSimpleTypeDefinition simpleType = (XSCSimpleTypeDefinition) type;
			m_attrDecl.setTypeDefinition(simpleType);
			// The default or fixed value is checked against the new type. On failure, error 5916
			// is reported and, unlike validateElementDecl, the written value is left in place.
			string value = m_attrDecl.getValueConstraintString();
			if (value != null)
			{
				try
				{
					m_attrDecl.setValueConstraintString(simpleType.validateSimpleTypeXMLRepresentation(value, parser.m_context.NamespacePrefixMap));
				}
				catch (XMLSchemaException)
				{
					parser.OnError(5916, new string[] { value, m_attrDecl.getName() }, m_locator);
				}
			}
			return true;
		}
	}

	/// <summary>An attribute group definition that refers to another attribute group.</summary>
	public class UnsolvedAttrGroupRef : Unsolved
	{
		/// <summary>
		/// The group being filled; isPendingAttributeGroup compares against this and m_isResolved
		/// to make other references wait.
		/// </summary>
		internal readonly XSCAttributeGroupDefinition m_attrGroup;
		internal bool m_isResolved;
		private readonly bool m_schemaBuilding;
		private readonly bool m_isRedefined;

		public UnsolvedAttrGroupRef(XSCAttributeGroupDefinition attrGroup, string[] expandedName, bool schemaBuilding, bool isRedefined, Locator locator) : base(attrGroup.namespaceNameList)
		{
			m_attrGroup = attrGroup;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_schemaBuilding = schemaBuilding;
			m_isRedefined = isRedefined;
			m_locator = locator;
		}

		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			// A second call after completion does nothing, so the uses are not added twice.
			if (m_isResolved)
			{
				return true;
			}
			string namespaceURI = namespaceNameList[m_namespaceURI];
			XSCSchema schema = getReferencedSchema();
			XSCAttributeGroupDefinition group = null;
			if (schema != null)
			{
				group = schema.getAttributeGroupDefinitionVector(namespaceURI, m_localName);
				// Inside a redefine, a reference to the group's own name means the older
				// definition in the redefined documents. If that search finds nothing, the group
				// found first is kept.
				if (group == null || (group == m_attrGroup && m_isRedefined))
				{
					// inside a redefine the group refers to the definition it redefines
					XSCAttributeGroupDefinition fromInclusions = getAttributeGroupDefinition(namespaceURI, m_localName, schema);
					group = fromInclusions ?? group;
				}
			}
			// An unknown name, or a group referring to itself, is reported (5925/5926 or 5917).
			// The entry is then marked resolved so that nothing waits on it for ever.
			if (group == null || group == m_attrGroup)
			{
				if (group == null)
				{
					if (namespaceURI == null)
					{
						parser.OnError(5925, new string[] { m_localName }, m_locator);
					}
					else
					{
						parser.OnError(5926, new string[] { namespaceURI, m_localName }, m_locator);
					}
				}
				else
				{
					parser.OnError(5917, m_locator);
				}
				m_isResolved = true;
				return true;
			}
			// Copying waits until the source group is itself complete. Example: if G1 refers to G2
			// and G2 refers to G3, G1 returns false until G2's reference has been resolved.
			if (isPendingAttributeGroup(group, parser))
			{
				return false;
			}
			foreach (XSCAttributeUse attrUse in group.AttributeUse)
			{
				m_attrGroup.addAttributeUse(attrUse);
			}
			XSCWildcard wildcard = group.getAttributeWildcard();
			if (wildcard != null)
			{
				if (m_attrGroup.getAttributeWildcard() == null)
				{
					// A clone is stored, so a later intersection applied to m_attrGroup's wildcard
					// acts on its own object and not on the source group's.
					m_attrGroup.setAttributeWildcard(XSCWildcardFactory.makeClone(wildcard, schema));
				}
				else
				{
					try
					{
						m_attrGroup.getAttributeWildcard().intersection(wildcard);
					}
					catch (XMLSchemaException)
					{
						// An intersection failure is reported as 5927, and the reference still
						// counts as resolved.
						parser.OnError(5927, m_locator);
					}
				}
			}
			m_isResolved = true;
			return true;
		}
	}

	/// <summary>A complex type that refers to an attribute group.</summary>
	public class UnsolvedComplexRefAttrGroup : Unsolved
	{
		private readonly XSCComplexTypeDefinition m_complex;

		public UnsolvedComplexRefAttrGroup(XSCComplexTypeDefinition complex, string[] expandedName, Locator locator) : base(complex.namespaceNameList)
		{
			m_complex = complex;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_locator = locator;
		}

		public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser)
		{
			string namespaceURI = namespaceNameList[m_namespaceURI];
			XSCSchema schema = getReferencedSchema();
			XSCAttributeGroupDefinition group = null;
			if (schema != null)
			{
				group = schema.getAttributeGroupDefinitionVector(namespaceURI, m_localName);
				if (group == null)
				{
					group = getAttributeGroupDefinition(namespaceURI, m_localName, schema);
				}
			}
			if (group == null)
			{
				if (namespaceURI == null)
				{
					parser.OnError(5925, new string[] { m_localName }, m_locator);
				}
				else
				{
					parser.OnError(5926, new string[] { namespaceURI, m_localName }, m_locator);
				}
				// After the not-found error the type gets nothing from the group, and the
				// reference is finished.
				return true;
			}
			if (isPendingAttributeGroup(group, parser))
			{
				return false;
			}
			// The copies go into an array sized to the group's use count. If copying fails, false
			// is returned, the same answer as for a pending group.
			XSCAttributeUse[] attrUses = new XSCAttributeUse[group.AttributeUse.Count];
			if (!XSCComplexTypeDefinitionFactory.copyAttributeUses(m_complex, group.AttributeUse, attrUses, schema))
			{
				return false;
			}
			foreach (XSCAttributeUse attrUse in attrUses)
			{
				// A use is skipped when the context reports its declaration as already among the
				// type's uses, which grow as uses are added, so the first one added wins.
				if (parser.m_context.isMultiDefineAttrDecl(m_complex.getAttributeUse(), attrUse))
				{
					continue;
				}
				m_complex.addAttributeUsePair(attrUse);
			}
			XSCWildcard wildcard = group.getAttributeWildcard();
			if (wildcard != null)
			{
				if (m_complex.getAttributeWildcard() == null)
				{
					// The same cloning rule as in UnsolvedAttrGroupRef, but a failed intersection
					// here is reported as 5968.
					m_complex.setAttributeWildcard(XSCWildcardFactory.makeClone(wildcard, schema));
				}
				else
				{
					try
					{
						m_complex.getAttributeWildcard().intersection(wildcard);
					}
					catch (XMLSchemaException)
					{
						parser.OnError(5968, m_locator);
					}
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The name of an attribute group referred to from a complex content derivation; the
	/// namespace is kept as an index of the namespace name list.
	/// </summary>
	public class QNameChameleon
	{
		private readonly NamespaceNameList m_namespaceNames;
		private readonly int m_namespaceURI;
		private readonly string m_localName;

		public QNameChameleon(string namespaceURI, string localName, NamespaceNameList namespaceNames)
		{
			m_namespaceNames = namespaceNames;
			// Interned into the shared table, like the namespaces of the Unsolved entries;
			// NamespaceURI reads it back by index.
			m_namespaceURI = namespaceNames.intern(namespaceURI);
			m_localName = localName;
		}

		public string NamespaceURI
		{
			get { return m_namespaceNames[m_namespaceURI]; }
		}

		public string LocalName
		{
			get { return m_localName; }
		}

		/// <summary>{namespace, local name}, as used in error messages.</summary>
		public string[] toStringArray()
		{
			// The namespace entry may be null for a name in no namespace.
			return new string[] { NamespaceURI, m_localName };
		}
	}
}
