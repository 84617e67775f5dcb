/*
 * Built-in simple type definitions for string, ID, IDREF, IDREFS, language and base64Binary. Each
 * constructor sets the name, the schema namespace, the base type and, where needed, the primitive
 * type from the shared NamespaceNameList instances. root is null when the one-argument constructor
 * is used. Where a class defines deriveByRestriction, it makes a new instance of the same class,
 * copies the facet state with Clone, and then sets the base to this type and the primitive to the
 * built-in instance, marked as derived by the user. getBuiltInType returns the class's own
 * constant for the built-in instance and otherwise asks the base type, so the answer comes from
 * the first type up the chain for which isBuiltIn() is true.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// The built-in string type: any character sequence, white space preserved. Its restrictions
	/// are XSCStringDerivedTypeDefinition objects, which hold the facets.
	/// </summary>
	internal class XSCStringTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>The whiteSpace facet: 2 preserve, 3 replace, 4 collapse.</summary>
		protected internal int m_whiteSpace = WHITESPACE_PRESERVE;
		/// <summary>
		/// The fixed flag of the whiteSpace facet, reported through getFacets.
		/// </summary>
		protected internal bool m_whiteSpaceFixed;
		/// <summary>True once a whiteSpace facet was set on this type.</summary>
		protected internal bool m_whiteSpaceInfo;
		protected internal XSCAnnotation m_whiteSpaceAnnotation;
		/// <summary>True when a facet changed since the facet list was built.</summary>
		protected internal bool m_facetset;

		internal XSCStringTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("string");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			// Both the base and the primitive type start as anySimpleType here.
			m_basetype = namespaceNames.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNames.anySimpleTypeInstance;
			m_root = root;
		}

		internal XSCStringTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary>A new list holding the whiteSpace facet; subtypes append their own facets.</summary>
		public override FacetCollection getFacets()
		{
			// The facet is built from the fields at call time, so later changes to them are not
			// reflected in a collection already returned.
			FacetCollection facets = new FacetCollection();
			XSCWhiteSpace whiteSpace = new XSCWhiteSpace();
			whiteSpace.setValue(m_whiteSpace);
			whiteSpace.setFixed(m_whiteSpaceFixed);
			whiteSpace.setAnnotation(m_whiteSpaceAnnotation);
			facets.Add(whiteSpace);
			return facets;
		}

		public override string toString(string str)
		{
			return applyWhiteSpaceFacet(str, m_whiteSpace);
		}

		public override XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm)
		{
			return XSQName.valueOf(str, nspm);
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			// Unlike toCanonicalRepresentation, the string is white-space normalised by this
			// type's facet before it is wrapped.
			return XSQName.valueOf(toString(str), nspm);
		}

		public override string[] toStringList(string str)
		{
			return splitList(str);
		}

		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration enumeration = new XSCEnumeration();
			// The enumeration value is stored already normalised and tagged as a string value.
			enumeration.setValue(toString(str.QualifiedName));
			enumeration.setValueType(VALUETYPE_STRING);
			return enumeration;
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCStringDerivedTypeDefinition derived = new XSCStringDerivedTypeDefinition(namespaceNameList);
			// Clone runs first, so the base and primitive set next replace whatever it copied.
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.stringTypeInstance;
			derived.m_derivedByUser = true;
			return derived;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.STRING_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			// Always string, however many restrictions separate this type from the built-in one.
			return XSCBuiltInSimpleTypeDefinition.STRING_TYPE;
		}

		internal override int getEnumerationType()
		{
			return VALUETYPE_STRING;
		}

		internal virtual void Clone(XSCStringTypeDefinition sc)
		{
			// m_facetset is not copied.
			m_whiteSpace = sc.m_whiteSpace;
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			m_whiteSpaceInfo = sc.m_whiteSpaceInfo;
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}
	}

	/// <summary>The built-in ID type: an NCName unique in its document.</summary>
	internal class XSCIDTypeDefinition : XSCNCNameTypeDefinition
	{
		internal XSCIDTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("ID");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNameList.ncnameTypeInstance;
			// ID keeps the primitive type of NCName.
			m_primitiveTypeDefinition = namespaceNameList.ncnameTypeInstance.m_primitiveTypeDefinition;
			m_root = root;
		}

		public XSCIDTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCIDTypeDefinition newDef = new XSCIDTypeDefinition(namespaceNameList);
			newDef.Clone(this);
			newDef.m_basetype = this;
			newDef.m_primitiveTypeDefinition = namespaceNameList.idTypeInstance;
			newDef.m_derivedByUser = true;
			return newDef;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.ID_TYPE : getBaseTypeDefinition().getBuiltInType();
		}
	}

	/// <summary>The built-in IDREF type: an NCName that names an ID of the document.</summary>
	internal class XSCIDREFTypeDefinition : XSCNCNameTypeDefinition
	{
		internal XSCIDREFTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("IDREF");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNameList.ncnameTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.ncnameTypeInstance.m_primitiveTypeDefinition;
			m_root = root;
		}

		public XSCIDREFTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCIDREFTypeDefinition newDef = new XSCIDREFTypeDefinition(namespaceNameList);
			newDef.Clone(this);
			newDef.m_basetype = this;
			newDef.m_primitiveTypeDefinition = namespaceNameList.idrefTypeInstance;
			newDef.m_derivedByUser = true;
			return newDef;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.IDREF_TYPE : getBaseTypeDefinition().getBuiltInType();
		}
	}

	/// <summary>The built-in IDREFS type: a list of IDREF values.</summary>
	internal class XSCIDREFSTypeDefinition : XSCListSimpleTypeDefinition
	{
		internal XSCIDREFSTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("IDREFS");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			// IDREFS has anySimpleType as its base and IDREF as its item type.
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_itemTypeDefinition = namespaceNameList.idrefTypeInstance;
			m_root = root;
		}

		public XSCIDREFSTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.IDREFS_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		internal override int getEnumerationType()
		{
			// Enumerations of IDREFS are compared as strings.
			return VALUETYPE_STRING;
		}
	}

	/// <summary>The built-in language type: a language identifier such as "en" or "en-US".</summary>
	internal class XSCLanguageTypeDefinition : XSCTokenTypeDefinition
	{
		/// <summary>
		/// The value must be a run of 1 to 8 letters, then any number of "-" groups of 1 to 8
		/// letters or digits. The \z anchor also rejects a trailing newline. For example, "en-US"
		/// matches, while "en_US" and a first part of 11 letters do not.
		/// </summary>
		private static readonly Regex LANGUAGE = new Regex(@"^[a-zA-Z]{1,8}(-[a-zA-Z0-9]{1,8})*\z");

		internal XSCLanguageTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("language");
			setTargetNamespace(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			m_basetype = namespaceNameList.tokenTypeInstance;
			m_root = root;
		}

		public XSCLanguageTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		private void checkLanguage(string value)
		{
			if (!LANGUAGE.IsMatch(value))
			{
				// Anonymous types are named in the error by ANONYMOUS_TYPE_NAME.
				throw new XMLSchemaException(6189, new string[] { getName() == null ? ANONYMOUS_TYPE_NAME : getName(), value });
			}
		}

		public override XSQName toCanonicalRepresentation(string str, NamespacePrefixMap nspm)
		{
			// The language check runs on the value that the base type has already processed.
			XSQName value = base.toCanonicalRepresentation(str, nspm);
			checkLanguage(value.QualifiedName);
			return value;
		}

		public override string toString(string str)
		{
			string value = base.toString(str);
			checkLanguage(value);
			return value;
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			// Without a pattern, the value is normalised and then canonicalised, which also runs
			// the language check.
			if (m_pattern == null)
			{
				return toCanonicalRepresentation(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
			// Here toString is called only for its checks, which throw on failure; its result is
			// discarded and the normalised input is returned.
			toString(str);
			return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCLanguageTypeDefinition newDef = new XSCLanguageTypeDefinition(namespaceNameList);
			newDef.Clone(this);
			newDef.m_basetype = this;
			newDef.m_primitiveTypeDefinition = namespaceNameList.languageTypeInstance;
			newDef.m_derivedByUser = true;
			return newDef;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.LANGUAGE_TYPE : getBaseTypeDefinition().getBuiltInType();
		}
	}

	/// <summary>
	/// The built-in base64Binary type. It has the facets of hexBinary; only the lexical form of
	/// the octets differs.
	/// </summary>
	internal class XSCBase64BinaryTypeDefinition : XSCHexBinaryTypeDefinition
	{
		internal XSCBase64BinaryTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(root, namespaceNames)
		{
			setName("base64Binary");
		}

		public XSCBase64BinaryTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		protected internal override sbyte[] toBinaryNoValid(string str)
		{
			byte[] bytes;
			try
			{
				// Spaces are removed before decoding, and any FormatException becomes error 6190.
				bytes = Convert.FromBase64String(str.Replace(" ", ""));
			}
			catch (FormatException)
			{
				throw new XMLSchemaException(6190);
			}
			sbyte[] result = new sbyte[bytes.Length];
			// BlockCopy keeps the bit patterns, so bytes above 127 become negative: 0xFF becomes
			// -1.
			Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
			return result;
		}

		public override string toCanonicalRepresentation(sbyte[] b)
		{
			// the base checks the length and enumeration facets
			base.toCanonicalRepresentation(b);
			// The signed values are copied back to bytes, because Convert works on byte arrays.
			byte[] bytes = new byte[b.Length];
			Buffer.BlockCopy(b, 0, bytes, 0, b.Length);
			return Convert.ToBase64String(bytes);
		}

		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCBase64BinaryTypeDefinition derived = new XSCBase64BinaryTypeDefinition(namespaceNameList);
			derived.Clone(this);
			derived.m_basetype = this;
			derived.m_primitiveTypeDefinition = namespaceNameList.base64BinaryTypeInstance;
			derived.m_derivedByUser = true;
			// The length flag moves to the new type: the derived type gets true and this type is
			// reset to false.
			derived.m_lengthInfo = true;
			m_lengthInfo = false;
			return derived;
		}

		public override int getBuiltInType()
		{
			return isBuiltIn() ? XSCBuiltInSimpleTypeDefinition.BASE64BINARY_TYPE : getBaseTypeDefinition().getBuiltInType();
		}

		public override int getBasePrimitiveType()
		{
			// Always base64Binary, even for user restrictions.
			return XSCBuiltInSimpleTypeDefinition.BASE64BINARY_TYPE;
		}
	}
}
