using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// Base of the constraining facets: the value as written, the fixed attribute, and the type
	/// that holds the facet. A facet is checked against the base simple type of its type: its
	/// value must be well formed (validateSyntax), the facet must apply to the base type's
	/// primitive type (validateAffinity), and the value must fit the base type (validateValue).
	/// </summary>
	[Serializable]
	public abstract class FacetImpl : FacetInt, Facet, ModificationStatus
	{
		private readonly XMLSchema m_schema;
		private string m_value;
		private bool m_fixed;
		private bool m_fixedSpecified;
		private DerivedTypeInt m_derivedType;
		private bool m_modified;

		protected FacetImpl(XMLSchema schema)
		{
			if (schema == null)
				throw new NullReferenceException();
			m_schema = schema;
		}

		public abstract FacetType FacetType { get; }

		/// <summary>The serials of the primitive types the facet applies to.</summary>
		internal protected abstract int[] AffiliatedPrimitiveTypeIds { get; }

		/// <summary>Checks the form of the value; returns it normalized, or null when not checked.</summary>
		internal protected abstract string validateSyntax(string value_Renamed);

		/// <summary>Checks the value against the type and returns its typed value (or null).</summary>
		internal protected abstract object validateValue(string value_Renamed, DerivedTypeInt derivedType);

		/// <summary>The element name of the facet, such as "minLength".</summary>
		public string FacetName
		{
			get
			{
				switch (FacetType)
				{
					case FacetType.FACET_TYPE_LENGTH: return XBRLWords_Fields.W_LENGTH;
					case FacetType.FACET_TYPE_MIN_LENGTH: return XBRLWords_Fields.W_MIN_LENGTH;
					case FacetType.FACET_TYPE_MAX_LENGTH: return XBRLWords_Fields.W_MAX_LENGTH;
					case FacetType.FACET_TYPE_PATTERN: return XBRLWords_Fields.W_PATTERN;
					case FacetType.FACET_TYPE_ENUMERATION: return XBRLWords_Fields.W_ENUMERATION;
					case FacetType.FACET_TYPE_WHITE_SPACE: return XBRLWords_Fields.W_WHITE_SPACE;
					case FacetType.FACET_TYPE_MAX_INCLUSIVE: return XBRLWords_Fields.W_MAX_INCLUSIVE;
					case FacetType.FACET_TYPE_MAX_EXCLUSIVE: return XBRLWords_Fields.W_MAX_EXCLUSIVE;
					case FacetType.FACET_TYPE_MIN_EXCLUSIVE: return XBRLWords_Fields.W_MIN_EXCLUSIVE;
					case FacetType.FACET_TYPE_MIN_INCLUSIVE: return XBRLWords_Fields.W_MIN_INCLUSIVE;
					case FacetType.FACET_TYPE_TOTAL_DIGITS: return XBRLWords_Fields.W_TOTAL_DIGITS;
					default: return XBRLWords_Fields.W_FRACTION_DIGITS;
				}
			}
		}

		public XMLSchema OwnerXMLSchema
		{
			get { return m_schema; }
		}

		internal protected XBRLValidator Validator
		{
			get { return ((XMLSchemaInt) m_schema).Validator; }
		}

		/// <summary>The type that holds the facet, null while it is not held.</summary>
		public DerivedTypeInt DerivedType
		{
			get { return m_derivedType; }
			set { m_derivedType = value; }
		}

		public string Value
		{
			get { return m_value; }
			set
			{
				if (value != null)
				{
					string norm = validateSyntax(value);
					if (norm != null && ((XMLSchemaInt) m_schema).DataProperties.NormalizeValueEnabled)
						value = norm;
				}
				if (!XBRLUtils.equals(m_value, value))
					setModified(true);
				m_value = value;
			}
		}

		/// <summary>The fixed attribute: derived types may not change the facet.</summary>
		public bool Fixed
		{
			get { return m_fixed; }
			set
			{
				if (m_fixed != value)
					setModified(true);
				m_fixed = value;
				m_fixedSpecified = true;
			}
		}

		public bool FixedSpecified
		{
			get { return m_fixedSpecified; }
			set { m_fixedSpecified = value; }
		}

		/// <summary>
		/// Checks the facet against the type that holds it and returns its typed value.
		/// </summary>
		public object validate(DerivedTypeInt derivedType)
		{
			if (m_value == null || derivedType == null)
				return null;
			validateSyntax(m_value);
			validateAffinity(derivedType);
			return validateValue(m_value, derivedType);
		}

		/// <summary>
		/// Whether the facet applies to the base simple type of the type: to its primitive type
		/// for an atomic base; length, pattern, enumeration and whiteSpace facets to a list;
		/// pattern and enumeration to a union.
		/// </summary>
		internal protected virtual void validateAffinity(DerivedTypeInt derivedType)
		{
			int baseSimpleTypeId = derivedType.BaseSimpleType;
			if (baseSimpleTypeId == -1)
				return;
			SchemaCorpus sc = derivedType.SchemaCorpus;
			FacetType ft = FacetType;
			switch (sc.getVarietyOfSimpleType(baseSimpleTypeId))
			{
				case SchemaCorpus.ATOMIC_SIMPLE_TYPE:
					if (isAffiliatedPrimitiveTypeId(getPrimitiveTypeIdOfAtomic(baseSimpleTypeId, sc)))
						return;
					break;
				case SchemaCorpus.LIST_SIMPLE_TYPE:
					if (ft == FacetType.FACET_TYPE_LENGTH || ft == FacetType.FACET_TYPE_MIN_LENGTH || ft == FacetType.FACET_TYPE_MAX_LENGTH
						|| ft == FacetType.FACET_TYPE_PATTERN || ft == FacetType.FACET_TYPE_ENUMERATION || ft == FacetType.FACET_TYPE_WHITE_SPACE)
						return;
					break;
				case SchemaCorpus.UNION_SIMPLE_TYPE:
					if (ft == FacetType.FACET_TYPE_PATTERN || ft == FacetType.FACET_TYPE_ENUMERATION)
						return;
					break;
			}
			reportFacetTypeAffinityErrorWrtBaseType(derivedType);
		}

		/// <summary>The serial of the primitive type of an atomic simple type.</summary>
		internal protected int getPrimitiveTypeIdOfAtomic(int atomicType, SchemaCorpus sc)
		{
			return sc.getSerialOfType(sc.getPrimitiveTypeOfAtomicSimpleType(atomicType));
		}

		internal protected bool isAffiliatedPrimitiveTypeId(int primitiveTypeId)
		{
			foreach (int id in AffiliatedPrimitiveTypeIds)
				if (id == primitiveTypeId)
					return true;
			return false;
		}

		/// <summary>
		/// Validates the value against the base simple type of the type and returns the typed
		/// value; a value that does not fit is reported.
		/// </summary>
		internal protected object validateValueAgainstBaseType(string value_Renamed, DerivedTypeInt derivedType)
		{
			int baseSimpleTypeId = derivedType.BaseSimpleType;
			if (baseSimpleTypeId == -1)
				return null;
			SimpleTypeValidationInfo info = new SimpleTypeValidationInfo();
			try
			{
				derivedType.SchemaCorpus.SimpleTypeValidator.validate(value_Renamed, baseSimpleTypeId, info, null);
			}
			catch (SchemaValidatorException)
			{
				reportFacetValueErrorWrtBaseType(value_Renamed, derivedType);
			}
			AtomicTypedValue atomic = info.TypedValue as AtomicTypedValue;
			return atomic != null ? atomic.Value : null;
		}

		/// <summary>
		/// Validates the value as a value of the XML Schema built-in type and returns the typed value.
		/// </summary>
		internal protected object validateAsBuiltin(string value_Renamed, string typeLocalName)
		{
			XBRLValidator validator = Validator;
			if (validator == null)
				return null;
			SimpleTypeValidationInfo info = new SimpleTypeValidationInfo();
			try
			{
				validator.validate(value_Renamed, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, typeLocalName, info, null);
			}
			catch (SchemaValidatorException e)
			{
				throw new XBRLIllegalArgumentException(4134, new string[] { e.Message });
			}
			AtomicTypedValue atomic = info.TypedValue as AtomicTypedValue;
			return atomic != null ? atomic.Value : null;
		}

		internal protected void reportFacetTypeAffinityErrorWrtBaseType(DerivedTypeInt derivedType)
		{
			throw new XBRLDataException(XBRLDataException.ERROR_FACET_TYPE_AFFINITY_WRT_BASE_TYPE,
				new string[] { FacetName, derivedType.Name }, new object[] { this, derivedType });
		}

		internal protected void reportFacetValueErrorWrtBaseType(string value_Renamed, DerivedTypeInt derivedType)
		{
			throw new XBRLDataException(XBRLDataException.ERROR_FACET_VALUE_INVALID_WRT_BASE_TYPE,
				new string[] { FacetName, value_Renamed, derivedType.Name }, new object[] { this, derivedType });
		}

		public bool isModified()
		{
			return isModified(null);
		}

		public bool isModified(SetSupport procSet)
		{
			TaxonomySetImpl taxonomySet = (TaxonomySetImpl) m_schema.OwnerTaxonomySet;
			return taxonomySet.isModified(procSet) && m_modified;
		}

		public void setModified(bool modified)
		{
			setModified(modified, null);
		}

		public void setModified(bool modified, SetSupport procSet)
		{
			if (modified == m_modified)
				return;
			TaxonomySetImpl taxonomySet = (TaxonomySetImpl) m_schema.OwnerTaxonomySet;
			if (taxonomySet.isLoading())
				return;
			m_modified = modified;
			if (modified)
				XMLSchemaUtils.setModified(m_schema, true, procSet);
		}

		public override string ToString()
		{
			return FacetName + "=" + m_value;
		}
	}
}
