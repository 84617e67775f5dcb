/*
 * Names are interned by appending them to a list, with a hash table mapping each name back to its
 * position, so the same name always gets the same index. The constructor fixes the first five
 * indexes before anything else and then builds the shared built-in type definitions, passing this
 * list to each. The two promote methods later overwrite the names stored at indexes 3 and 4
 * without changing the hash table, so lookups by index and by name then diverge for those entries.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// The namespace names of a schema pool, each kept once under an index (components store the
	/// index, not the string), and the built-in simple type definitions the schemas of the pool
	/// share. Index 0 is "no namespace", 1 the XML Schema namespace, 2 the XPath datatypes
	/// namespace, 3 and 4 the names under which the schemas for these two namespaces are loaded.
	/// </summary>
	public class NamespaceNameList
	{
		/// <summary>
		/// These constants hold only because the constructor interns the five fixed names first and
		/// in this order.
		/// </summary>
		private const int XMLSCHEMA_INDEX = 1;
		private const int XPATH_DATATYPES_INDEX = 2;
		private const int SCHEMA_FOR_SCHEMA_INDEX = 3;
		private const int XPATH_DATATYPES_2005_INDEX = 4;

		/// <summary>
		/// Index to name; index 0 holds null for "no namespace".
		/// </summary>
		private readonly ArrayList m_names = new ArrayList();
		/// <summary>
		/// Name to index; null is stored under DBNull.Value because a Hashtable does not accept a
		/// null key.
		/// </summary>
		private readonly Hashtable m_indexes = new Hashtable();

		/// <summary>
		/// The built-in simple type definitions, one set per list rather than static, so every
		/// schema using this list shares the same instances.
		/// </summary>
		internal readonly XSCAnySimpleType anySimpleTypeInstance;
		internal readonly XSCAnyType anyTypeInstance;
		internal readonly XSCStringTypeDefinition stringTypeInstance;
		internal readonly XSCBooleanTypeDefinition booleanTypeInstance;
		internal readonly XSCDecimalTypeDefinition decimalTypeInstance;
		internal readonly XSCFloatTypeDefinition floatTypeInstance;
		internal readonly XSCDoubleTypeDefinition doubleTypeInstance;
		internal readonly XSCDurationTypeDefinition durationTypeInstance;
		internal readonly XSCDateTimeTypeDefinition dateTimeTypeInstance;
		internal readonly XSCTimeTypeDefinition timeTypeInstance;
		internal readonly XSCDateTypeDefinition dateTypeInstance;
		internal readonly XSCGYearMonthTypeDefinition gYearMonthTypeInstance;
		internal readonly XSCGYearTypeDefinition gYearTypeInstance;
		internal readonly XSCGMonthDayTypeDefinition gMonthDayTypeInstance;
		internal readonly XSCGDayTypeDefinition gDayTypeInstance;
		internal readonly XSCGMonthTypeDefinition gMonthTypeInstance;
		internal readonly XSCHexBinaryTypeDefinition hexBinaryTypeInstance;
		internal readonly XSCBase64BinaryTypeDefinition base64BinaryTypeInstance;
		internal readonly XSCAnyURITypeDefinition anyUriTypeInstance;
		internal readonly XSCQNameTypeDefinition qnameTypeInstance;
		internal readonly XSCNOTATIONTypeDefinition notationTypeInstance;
		internal readonly XSCNormalizedStringTypeDefinition normalizedStringTypeInstance;
		internal readonly XSCTokenTypeDefinition tokenTypeInstance;
		internal readonly XSCLanguageTypeDefinition languageTypeInstance;
		internal readonly XSCNMTOKENTypeDefinition nmtokenTypeInstance;
		internal readonly XSCNMTOKENSTypeDefinition nmtokensTypeInstance;
		internal readonly XSCNameTypeDefinition nameTypeInstance;
		internal readonly XSCNCNameTypeDefinition ncnameTypeInstance;
		internal readonly XSCIDTypeDefinition idTypeInstance;
		internal readonly XSCIDREFTypeDefinition idrefTypeInstance;
		internal readonly XSCIDREFSTypeDefinition idrefsTypeInstance;
		internal readonly XSCENTITYTypeDefinition entityTypeInstance;
		internal readonly XSCENTITIESTypeDefinition entitiesTypeInstance;
		internal readonly XSCIntegerTypeDefinition integerTypeInstance;
		internal readonly XSCNonPositiveIntegerTypeDefinition nonPositiveIntegerTypeInstance;
		internal readonly XSCNegativeIntegerTypeDefinition negativeIntegerTypeInstance;
		internal readonly XSCLongTypeDefinition longTypeInstance;
		internal readonly XSCIntTypeDefinition intTypeInstance;
		internal readonly XSCShortTypeDefinition shortTypeInstance;
		internal readonly XSCByteTypeDefinition byteTypeInstance;
		internal readonly XSCNonNegativeIntegerTypeDefinition nonNegativeIntegerTypeInstance;
		internal readonly XSCUnsignedLongTypeDefinition unsignedLongTypeInstance;
		internal readonly XSCUnsignedIntTypeDefinition unsignedIntTypeInstance;
		internal readonly XSCUnsignedShortTypeDefinition unsignedShortTypeInstance;
		internal readonly XSCUnsignedByteTypeDefinition unsignedByteTypeInstance;
		internal readonly XSCPositiveIntegerTypeDefinition positiveIntegerTypeInstance;

		public NamespaceNameList()
		{
			// On an empty list these calls get indexes 0 to 4, matching the constants; this relies
			// on the five names being distinct, since a repeated name would return its earlier
			// index and shift the rest.
			intern(null);
			intern(XMLSchemaComponent_Fields.XMLSCHEMA_NAMESPACEURI);
			intern("http://www.w3.org/2005/xpath-datatypes");
			intern(XMLSchemaComponent_Fields.XMLSCHEMA_FOR_SCHEMA_NAMESPACEURI);
			intern(XMLSchemaComponent_Fields.XPATH_DATATYPES_2005_NAMESPACEURI);

			// Each built-in type takes its base from the instances made before it, so the order
			// follows the derivation hierarchy.
			anySimpleTypeInstance = new XSCAnySimpleType(this);
			anyTypeInstance = new XSCAnyType(this);
			stringTypeInstance = new XSCStringTypeDefinition(this);
			booleanTypeInstance = new XSCBooleanTypeDefinition(this);
			decimalTypeInstance = new XSCDecimalTypeDefinition(this);
			floatTypeInstance = new XSCFloatTypeDefinition(this);
			doubleTypeInstance = new XSCDoubleTypeDefinition(this);
			durationTypeInstance = new XSCDurationTypeDefinition(this);
			dateTimeTypeInstance = new XSCDateTimeTypeDefinition(this);
			timeTypeInstance = new XSCTimeTypeDefinition(this);
			dateTypeInstance = new XSCDateTypeDefinition(this);
			gYearMonthTypeInstance = new XSCGYearMonthTypeDefinition(this);
			gYearTypeInstance = new XSCGYearTypeDefinition(this);
			gMonthDayTypeInstance = new XSCGMonthDayTypeDefinition(this);
			gDayTypeInstance = new XSCGDayTypeDefinition(this);
			gMonthTypeInstance = new XSCGMonthTypeDefinition(this);
			hexBinaryTypeInstance = new XSCHexBinaryTypeDefinition(this);
			base64BinaryTypeInstance = new XSCBase64BinaryTypeDefinition(this);
			anyUriTypeInstance = new XSCAnyURITypeDefinition(this);
			qnameTypeInstance = new XSCQNameTypeDefinition(this);
			notationTypeInstance = new XSCNOTATIONTypeDefinition(this);
			normalizedStringTypeInstance = new XSCNormalizedStringTypeDefinition(this);
			tokenTypeInstance = new XSCTokenTypeDefinition(this);
			languageTypeInstance = new XSCLanguageTypeDefinition(this);
			nmtokenTypeInstance = new XSCNMTOKENTypeDefinition(this);
			nmtokensTypeInstance = new XSCNMTOKENSTypeDefinition(this);
			nameTypeInstance = new XSCNameTypeDefinition(this);
			ncnameTypeInstance = new XSCNCNameTypeDefinition(this);
			idTypeInstance = new XSCIDTypeDefinition(this);
			idrefTypeInstance = new XSCIDREFTypeDefinition(this);
			idrefsTypeInstance = new XSCIDREFSTypeDefinition(this);
			entityTypeInstance = new XSCENTITYTypeDefinition(this);
			entitiesTypeInstance = new XSCENTITIESTypeDefinition(this);
			integerTypeInstance = new XSCIntegerTypeDefinition(this);
			nonPositiveIntegerTypeInstance = new XSCNonPositiveIntegerTypeDefinition(this);
			negativeIntegerTypeInstance = new XSCNegativeIntegerTypeDefinition(this);
			longTypeInstance = new XSCLongTypeDefinition(this);
			intTypeInstance = new XSCIntTypeDefinition(this);
			shortTypeInstance = new XSCShortTypeDefinition(this);
			byteTypeInstance = new XSCByteTypeDefinition(this);
			nonNegativeIntegerTypeInstance = new XSCNonNegativeIntegerTypeDefinition(this);
			unsignedLongTypeInstance = new XSCUnsignedLongTypeDefinition(this);
			unsignedIntTypeInstance = new XSCUnsignedIntTypeDefinition(this);
			unsignedShortTypeInstance = new XSCUnsignedShortTypeDefinition(this);
			unsignedByteTypeInstance = new XSCUnsignedByteTypeDefinition(this);
			positiveIntegerTypeInstance = new XSCPositiveIntegerTypeDefinition(this);
		}

		/// <summary>Returns the index of a namespace name, adding it when it is new.</summary>
		public int intern(string namespaceName)
		{
			object key = (object) namespaceName ?? DBNull.Value;
			object index = m_indexes[key];
			// A name seen before keeps its first index and is never added twice.
			if (index != null)
			{
				return (int) index;
			}
			// The new index is the count before the add: once the fixed names and any names
			// interned during construction are in place, the next new name gets the next free
			// index.
			int newIndex = m_names.Count;
			m_names.Add(namespaceName);
			// Both collections are updated together so that the index and the name always refer to
			// each other.
			m_indexes.Add(key, newIndex);
			return newIndex;
		}

		/// <summary>The namespace name kept under an index.</summary>
		public string this[int index]
		{
			// An index outside 0 to Count - 1 throws from the underlying ArrayList.
			get { return (string) m_names[index]; }
		}

		public int Count
		{
			get { return m_names.Count; }
		}

		/// <summary>
		/// Once the schema for schemas has been loaded under its own name, its components are
		/// reported in the XML Schema namespace.
		/// </summary>
		public void promoteSchemaForSchemaNamespace()
		{
			// Afterwards index 3 returns the XML Schema namespace name, while interning the
			// schema-for-schema name still returns 3, since the hash table is left unchanged.
			m_names[SCHEMA_FOR_SCHEMA_INDEX] = m_names[XMLSCHEMA_INDEX];
		}

		/// <summary>The same for the schema of the XPath datatypes.</summary>
		public void promoteXPathDatatypes2005Namespace()
		{
			// Afterwards index 4 returns the name kept at index 2; as above, the hash table still
			// maps the old name to 4.
			m_names[XPATH_DATATYPES_2005_INDEX] = m_names[XPATH_DATATYPES_INDEX];
		}
	}
}
