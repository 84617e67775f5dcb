using System;
using System.Collections;
using System.Collections.Generic;
using Pelvitia.XML.XBRL.Esax;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Parser
{
	/// <summary>
	/// State shared by the parser and the component factories while one schema document is read:
	/// the reader and its locator, the schema being built, the defaults of its schema element, and
	/// the references that can only be resolved once the document has been read.
	/// </summary>
	public class XMLSchemaParsingContext
	{
		internal XMLSchemaParser m_parser;
		internal HandlerStackableXMLReader m_reader;
		internal Locator m_locator;
		internal NamespaceNameList namespaceNameList;
		internal XMLSchemaPool m_schemaPool;
		internal XSCSchema m_root;
		internal string m_targetNamespace;
		internal bool m_isTargetNamespaceExist;
		internal bool m_bUserOptionWarning;

		/// <summary>Pushed to skip the rest of an element: it ignores every event.</summary>
		internal readonly StackableContentHandler m_nullContentHandler = new StackableContentHandlerImpl();

		// defaults of the schema element: block/final bits (1 substitution, 2 extension,
		// 4 restriction, 8 list, 16 union), forms 1 qualified / 2 unqualified
		internal int m_blockDefault;
		internal int m_finalDefault;
		internal int m_attributeFormDefault;
		internal int m_elementFormDefault;

		internal bool m_isRedefineContent;
		internal bool m_isModelGroupSelfRefer;

		/// <summary>The complex type whose content is being read (scope of local declarations).</summary>
		internal XSCComplexTypeDefinition m_complex;

		// references resolved when the schema element ends, queue by queue
		internal ArrayList m_unsolvedRedefSimple;
		internal ArrayList m_unsolvedSimpleType;
		internal ArrayList m_unsolvedAttrDeclType;
		internal ArrayList m_unsolvedDecl;
		internal ArrayList m_unsolvedAttrGroupRef;
		internal ArrayList m_unsolvedModelGroup;
		internal ArrayList m_unsolved;
		internal ArrayList m_unsolvedComplexType;

		internal ArrayList m_redefineAttrGroup;
		internal ArrayList m_redefineModelGroup;
		internal ArrayList m_restrictedComplex;
		internal ArrayList m_isEmptiableElemDecl;

		/// <summary>Identity constraints by target namespace + name.</summary>
		internal Hashtable m_identityConstraints;

		/// <summary>The values of id attributes met in this document.</summary>
		private Hashtable m_idValues;

		public XMLSchemaParsingContext()
		{
			reset();
		}

		/// <summary>
		/// Clears all per-document state. The parser, the pool and the namespace name list stay.
		/// </summary>
		internal void reset()
		{
			m_root = null;
			m_targetNamespace = null;
			m_isTargetNamespaceExist = false;
			m_blockDefault = 0;
			m_finalDefault = 0;
			m_attributeFormDefault = 2;
			m_elementFormDefault = 2;
			m_isRedefineContent = false;
			m_isModelGroupSelfRefer = false;
			m_complex = null;
			m_unsolvedRedefSimple = new ArrayList();
			m_unsolvedSimpleType = new ArrayList();
			m_unsolvedAttrDeclType = new ArrayList();
			m_unsolvedDecl = new ArrayList();
			m_unsolvedAttrGroupRef = new ArrayList();
			m_unsolvedModelGroup = new ArrayList();
			m_unsolved = new ArrayList();
			m_unsolvedComplexType = new ArrayList();
			m_redefineAttrGroup = new ArrayList();
			m_redefineModelGroup = new ArrayList();
			m_restrictedComplex = new ArrayList();
			m_isEmptiableElemDecl = new ArrayList();
			m_identityConstraints = new Hashtable();
			m_idValues = new Hashtable();
		}

		/// <summary>
		/// The namespace declarations in scope at the element being read.
		/// </summary>
		internal NamespacePrefixMap NamespacePrefixMap
		{
			get
			{
				NamespacePrefixMap map = new NamespacePrefixMap();
				if (m_reader != null)
				{
					IDictionary<string, string> scope = m_reader.getNamespacesInScope();
					if (scope != null)
					{
						foreach (KeyValuePair<string, string> binding in scope)
						{
							map.put(binding.Key, binding.Value);
						}
					}
				}
				return map;
			}
		}

		/// <summary>
		/// Queues a reference to be resolved at the end of the schema document. The queue follows
		/// the kind of reference, because the queues are resolved in a fixed order.
		/// </summary>
		internal void addUnsolved(Unsolved unsolved)
		{
			if (unsolved.Schema == null)
			{
				unsolved.Schema = m_root;
			}
			getQueue(unsolved).Add(unsolved);
		}

		private ArrayList getQueue(Unsolved unsolved)
		{
			if (unsolved is UnsolvedSimpleType)
			{
				return m_isRedefineContent ? m_unsolvedRedefSimple : m_unsolvedSimpleType;
			}
			if (unsolved is UnsolvedAttrDeclTypeDef)
			{
				return m_unsolvedAttrDeclType;
			}
			if (unsolved is UnsolvedElemDeclRef || unsolved is UnsolvedAttrDeclRef)
			{
				return m_unsolvedDecl;
			}
			if (unsolved is UnsolvedAttrGroupRef || unsolved is UnsolvedComplexRefAttrGroup)
			{
				return m_unsolvedAttrGroupRef;
			}
			if (unsolved is UnsolvedModelGroupDefRef)
			{
				return m_unsolvedModelGroup;
			}
			// The type of an element may be a complex type still to be completed, so element
			// types and substitution groups are resolved together with the complex types.
			if (unsolved is UnsolvedComplexType || unsolved is UnsolvedElemDeclTypeDef || unsolved is UnsolvedElemDeclSubstGroupAffil)
			{
				return m_unsolvedComplexType;
			}
			return m_unsolved;
		}

		/// <summary>
		/// Lets the context of an imported or redefined document share this context's queues, so
		/// that its references are resolved together with these.
		/// </summary>
		internal void copyUnsolved(XMLSchemaParsingContext target)
		{
			target.m_unsolvedRedefSimple = m_unsolvedRedefSimple;
			target.m_unsolvedSimpleType = m_unsolvedSimpleType;
			target.m_unsolvedAttrDeclType = m_unsolvedAttrDeclType;
			target.m_unsolvedDecl = m_unsolvedDecl;
			target.m_unsolvedAttrGroupRef = m_unsolvedAttrGroupRef;
			target.m_unsolvedModelGroup = m_unsolvedModelGroup;
			target.m_unsolved = m_unsolved;
			target.m_unsolvedComplexType = m_unsolvedComplexType;
			target.m_restrictedComplex = m_restrictedComplex;
			target.m_isEmptiableElemDecl = m_isEmptiableElemDecl;
			target.m_identityConstraints = m_identityConstraints;
		}

		/// <summary>Takes over the references an included document left open.</summary>
		internal void importUnsolved(XMLSchemaParsingContext source)
		{
			importUnsolved(source, null);
		}

		/// <summary>
		/// Takes over the references another context left open; when the included schema was
		/// copied, they are moved to the copy.
		/// </summary>
		internal void importUnsolved(XMLSchemaParsingContext source, XSCSchema schema)
		{
			if (source == null || source == this)
			{
				return;
			}
			importQueue(source.m_unsolvedRedefSimple, m_unsolvedRedefSimple, schema);
			importQueue(source.m_unsolvedSimpleType, m_unsolvedSimpleType, schema);
			importQueue(source.m_unsolvedAttrDeclType, m_unsolvedAttrDeclType, schema);
			importQueue(source.m_unsolvedDecl, m_unsolvedDecl, schema);
			importQueue(source.m_unsolvedAttrGroupRef, m_unsolvedAttrGroupRef, schema);
			importQueue(source.m_unsolvedModelGroup, m_unsolvedModelGroup, schema);
			importQueue(source.m_unsolved, m_unsolved, schema);
			importQueue(source.m_unsolvedComplexType, m_unsolvedComplexType, schema);
			if (source.m_restrictedComplex != m_restrictedComplex)
			{
				m_restrictedComplex.AddRange(source.m_restrictedComplex);
			}
			if (source.m_isEmptiableElemDecl != m_isEmptiableElemDecl)
			{
				m_isEmptiableElemDecl.AddRange(source.m_isEmptiableElemDecl);
			}
			if (source.m_identityConstraints != m_identityConstraints)
			{
				foreach (DictionaryEntry entry in source.m_identityConstraints)
				{
					if (!m_identityConstraints.ContainsKey(entry.Key))
					{
						m_identityConstraints.Add(entry.Key, entry.Value);
					}
				}
			}
		}

		private static void importQueue(ArrayList from, ArrayList to, XSCSchema schema)
		{
			if (from == null || from == to)
			{
				return;
			}
			foreach (Unsolved unsolved in from)
			{
				if (schema != null)
				{
					unsolved.Schema = schema;
				}
				if (!to.Contains(unsolved))
				{
					to.Add(unsolved);
				}
			}
		}

		/// <summary>Queues an element declaration whose default or fixed value needs an emptiable content model.</summary>
		internal void addEmptiableVec(XSCElementDeclaration elemDecl)
		{
			m_isEmptiableElemDecl.Add(elemDecl);
		}

		/// <summary>
		/// Checks an id attribute: it must be an ID value and unique in the document. Returns the
		/// value, or null when it is not a valid ID.
		/// </summary>
		internal string checkIdAttribute(string value, string elemName, XSCSimpleTypeDefinition idType)
		{
			string id;
			try
			{
				id = idType.toString(value);
			}
			catch (XMLSchemaException)
			{
				m_parser.OnError(5931, new string[] { elemName, "id", value }, m_locator);
				return null;
			}
			if (m_idValues.ContainsKey(id))
			{
				m_parser.OnError(5928, new string[] { elemName, id }, m_locator);
			}
			else
			{
				m_idValues.Add(id, elemName);
			}
			return id;
		}

		/// <summary>Splits a qualified name into prefix (null when there is none) and local part.</summary>
		internal string[] separateQName(string qname)
		{
			if (qname == null)
			{
				return null;
			}
			int colon = qname.IndexOf(':');
			if (colon < 0)
			{
				return new string[] { null, qname };
			}
			return new string[] { qname.Substring(0, colon), qname.Substring(colon + 1) };
		}

		/// <summary>
		/// Resolves a qualified name against the namespace declarations in scope: returns the
		/// namespace (null for none) and the local part.
		/// </summary>
		/// <exception cref="XMLSchemaException">the prefix is not declared (4804)</exception>
		internal string[] resolveQName(string qname)
		{
			string[] parts = separateQName(qname);
			if (parts == null)
			{
				return null;
			}
			string uri = NamespacePrefixMap.getNamespaceURI(parts[0] == null ? "" : parts[0]);
			if (parts[0] != null && uri == null)
			{
				throw new XMLSchemaException(4804);
			}
			if (uri != null && uri.Length == 0)
			{
				uri = null;
			}
			return new string[] { uri, parts[1] };
		}

		internal string validateNCNameXMLRepresentation(string value)
		{
			return namespaceNameList.ncnameTypeInstance.validateSimpleTypeXMLRepresentation(value, NamespacePrefixMap).QualifiedName;
		}

		internal string validateQNameXMLRepresentation(string value)
		{
			return namespaceNameList.qnameTypeInstance.validateSimpleTypeXMLRepresentation(value, NamespacePrefixMap).QualifiedName;
		}

		internal string validateTokenXMLRepresentation(string value)
		{
			return namespaceNameList.tokenTypeInstance.validateSimpleTypeXMLRepresentation(value, NamespacePrefixMap).QualifiedName;
		}

		internal string validateStringXMLRepresentation(string value)
		{
			return namespaceNameList.stringTypeInstance.validateSimpleTypeXMLRepresentation(value, NamespacePrefixMap).QualifiedName;
		}

		internal string validateNonNegativeIntegerXMLRepresentation(string value)
		{
			return namespaceNameList.nonNegativeIntegerTypeInstance.validateSimpleTypeXMLRepresentation(value, NamespacePrefixMap).QualifiedName;
		}

		/// <summary>
		/// Reports and returns true when attrUse declares an attribute already in attrUseVec.
		/// </summary>
		internal bool isMultiDefineAttrDecl(ArrayList attrUseVec, XSCAttributeUse attrUse)
		{
			if (attrUse == null || attrUseVec == null)
			{
				return false;
			}
			string name = attrUse.getName();
			string uri = attrUse.getTargetNamespace();
			for (int i = 0; i < attrUseVec.Count; i++)
			{
				XSCAttributeUse other = attrUseVec[i] as XSCAttributeUse;
				if (other != null && name != null && name.Equals(other.getName()) && string.Equals(uri, other.getTargetNamespace()))
				{
					if (uri == null)
					{
						m_parser.OnError(5904, new string[] { name }, m_locator);
					}
					else
					{
						m_parser.OnError(5908, new string[] { uri, name }, m_locator);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks an attribute use of a restriction against the same attribute of the base type: a
		/// required base attribute stays required, the type is derived from the base type, and a
		/// fixed base value is kept.
		/// </summary>
		internal void checkRestrictedAttrDecl(XSCAttributeUse derived, XSCAttributeUse baseUse, Locator locator)
		{
			string name = derived.getName();
			if (baseUse.isRequired() && !derived.isRequired())
			{
				m_parser.OnError(5963, new string[] { name }, locator);
			}
			XSCAttributeDeclaration derivedDecl = derived.getAttributeDeclaration();
			XSCAttributeDeclaration baseDecl = baseUse.getAttributeDeclaration();
			if (derivedDecl != null && baseDecl != null)
			{
				XSCSimpleTypeDefinition derivedType = derivedDecl.getTypeDefinition();
				XSCSimpleTypeDefinition baseType = baseDecl.getTypeDefinition();
				if (derivedType != null && baseType != null && !XSCSimpleTypeDefinitionFactory.isDerivedType(baseType, derivedType))
				{
					m_parser.OnError(5964, new string[] { name }, locator);
				}
			}
			if (baseUse.getValueConstraintType() == XSCAttributeUse.FIXED)
			{
				if (derived.getValueConstraintType() != XSCAttributeUse.FIXED
					|| !string.Equals(derived.getValueConstraintString(), baseUse.getValueConstraintString()))
				{
					m_parser.OnError(5965, new string[] { name }, locator);
				}
			}
		}
	}
}
