using System;
using System.Collections;

using Attributes = Pelvitia.XML.XBRL.Sax.Attributes;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// A facet of a simple type. getFacetType tells the facet apart: the fundamental facets
	/// number 1 ordered, 2 bounded, 3 cardinality, 4 numeric; the constraining facets are the
	/// FACET_* values of XSCConstraintFacet.
	/// </summary>
	public abstract class XSCFacet : XMLSchemaComponent
	{
		// display codes of the facet classes
		internal const short XSDIntMaxInclusive = 7;
		internal const short XSDIntMaxExclusive = 8;
		internal const short XSDIntMinExclusive = 9;
		internal const short XSDIntMinInclusive = 10;

		private string m_id;
		private Attributes m_nonSchemaNsAttributes;

		public abstract int getFacetType();

		/// <summary>Identifies the facet class; 0 when it has no own code.</summary>
		internal virtual short XSDisplay
		{
			get { return 0; }
		}

		internal virtual void setId(string id)
		{
			m_id = id;
		}

		public virtual string getId()
		{
			return m_id;
		}

		internal virtual void setNonSchemaNsAttributes(Attributes attributes)
		{
			m_nonSchemaNsAttributes = attributes;
		}

		public virtual Attributes getNonSchemaNsAttributes()
		{
			return m_nonSchemaNsAttributes;
		}

		public virtual string getNonSchemaNsAttribute(string namespaceURI, string localName)
		{
			return m_nonSchemaNsAttributes == null ? null : m_nonSchemaNsAttributes.getValue(namespaceURI, localName);
		}
	}

	/// <summary>A fundamental facet (ordered, bounded, cardinality, numeric).</summary>
	public abstract class XSCFundamentalFacet : XSCFacet
	{
	}

	/// <summary>A constraining facet.</summary>
	public abstract class XSCConstraintFacet : XSCFacet
	{
		public const int FACET_LENGTH = 1;
		public const int FACET_MINLENGTH = 2;
		public const int FACET_MAXLENGTH = 3;
		public const int FACET_PATTERN = 4;
		public const int FACET_ENUMERATION = 5;
		public const int FACET_WHITESPACE = 6;
		public const int FACET_MAXINCLUSIVE = 7;
		public const int FACET_MAXEXCLUSIVE = 8;
		public const int FACET_MINEXCLUSIVE = 9;
		public const int FACET_MININCLUSIVE = 10;
		public const int FACET_TOTALDIGITS = 11;
		public const int FACET_FRACTIONDIGITS = 12;
	}

	/// <summary>The length facet: the exact number of characters, octets or list items.</summary>
	public class XSCLength : XSCConstraintFacet
	{
		protected internal int m_value;
		protected internal bool m_fixed;
		protected internal XSCAnnotation m_Annotation;

		internal XSCLength()
		{
		}

		internal virtual void setValue(int value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual int getValue()
		{
			return m_value;
		}

		internal virtual void setFixed(bool fixed_Renamed)
		{
			m_fixed = fixed_Renamed;
		}

		public virtual bool isFixed()
		{
			return m_fixed;
		}

		internal virtual void setAnnotation(XSCAnnotation annotation)
		{
			m_Annotation = annotation;
		}

		public virtual XSCAnnotation getAnnotation()
		{
			return m_Annotation;
		}

		public override int getFacetType()
		{
			return FACET_LENGTH;
		}
	}

	/// <summary>
	/// Base of the four bound facets. The bound is held by the subclass for its value type;
	/// getValueType tells which typed getter returns it.
	/// </summary>
	public abstract class XSCRangeFacet : XSCConstraintFacet
	{
		protected internal bool m_fixed;
		protected internal XSCAnnotation m_Annotation;

		internal virtual void setFixed(bool fixed_Renamed)
		{
			m_fixed = fixed_Renamed;
		}

		public virtual bool isFixed()
		{
			return m_fixed;
		}

		internal virtual void setAnnotation(XSCAnnotation annotation)
		{
			m_Annotation = annotation;
		}

		public virtual XSCAnnotation getAnnotation()
		{
			return m_Annotation;
		}

		/// <summary>The bound as text.</summary>
		protected internal virtual string Value
		{
			get { return null; }
			set { }
		}

		/// <summary>Name of the value type of the bound.</summary>
		public virtual string ValueName
		{
			get { return null; }
		}

		/// <summary>Name of the facet.</summary>
		public abstract string Name
		{
			get;
		}

		/// <summary>A BaseTypeDependValue_Fields code.</summary>
		public virtual int getValueType()
		{
			return BaseTypeDependValue_Fields.ANYSIMPLETYPE;
		}

		public virtual string getStringValue()
		{
			return Value;
		}

		public virtual float getFloatValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual double getDoubleValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual decimal getDecimalValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual int getIntValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual long getLongValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual XSDateTime getDateTimeValue()
		{
			throw new XMLSchemaException(5889);
		}

		public virtual XSDuration getDurationValue()
		{
			throw new XMLSchemaException(5889);
		}
	}

	public abstract class XSCMaxInclusive : XSCRangeFacet
	{
		public override string Name
		{
			get { return XSCConstants.MAXINCLUSIVE; }
		}

		public override int getFacetType()
		{
			return FACET_MAXINCLUSIVE;
		}
	}

	public abstract class XSCMaxExclusive : XSCRangeFacet
	{
		public override string Name
		{
			get { return XSCConstants.MAXEXCLUSIVE; }
		}

		public override int getFacetType()
		{
			return FACET_MAXEXCLUSIVE;
		}
	}

	public abstract class XSCMinInclusive : XSCRangeFacet
	{
		public override string Name
		{
			get { return XSCConstants.MININCLUSIVE; }
		}

		public override int getFacetType()
		{
			return FACET_MININCLUSIVE;
		}
	}

	public abstract class XSCMinExclusive : XSCRangeFacet
	{
		public override string Name
		{
			get { return XSCConstants.MINEXCLUSIVE; }
		}

		public override int getFacetType()
		{
			return FACET_MINEXCLUSIVE;
		}
	}

	/// <summary>A maxInclusive bound of a date/time type.</summary>
	public class XSCDateTimeMaxInclusive : XSCMaxInclusive
	{
		protected internal XSDateTime m_value;

		internal virtual void setValue(XSDateTime value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual XSDateTime getValue()
		{
			return m_value;
		}

		public override int getValueType()
		{
			return BaseTypeDependValue_Fields.DATETIME_TYPE;
		}

		public override XSDateTime getDateTimeValue()
		{
			return getValue();
		}
	}

	/// <summary>A maxExclusive bound of a date/time type.</summary>
	public class XSCDateTimeMaxExclusive : XSCMaxExclusive
	{
		protected internal XSDateTime m_value;

		internal virtual void setValue(XSDateTime value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual XSDateTime getValue()
		{
			return m_value;
		}

		public override int getValueType()
		{
			return BaseTypeDependValue_Fields.DATETIME_TYPE;
		}

		public override XSDateTime getDateTimeValue()
		{
			return getValue();
		}
	}

	/// <summary>A minInclusive bound of a date/time type.</summary>
	public class XSCDateTimeMinInclusive : XSCMinInclusive
	{
		protected internal XSDateTime m_value;

		internal virtual void setValue(XSDateTime value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual XSDateTime getValue()
		{
			return m_value;
		}

		public override int getValueType()
		{
			return BaseTypeDependValue_Fields.DATETIME_TYPE;
		}

		public override XSDateTime getDateTimeValue()
		{
			return getValue();
		}
	}

	/// <summary>A minExclusive bound of a date/time type.</summary>
	public class XSCDateTimeMinExclusive : XSCMinExclusive
	{
		protected internal XSDateTime m_value;

		internal virtual void setValue(XSDateTime value_Renamed)
		{
			m_value = value_Renamed;
		}

		public virtual XSDateTime getValue()
		{
			return m_value;
		}

		public override int getValueType()
		{
			return BaseTypeDependValue_Fields.DATETIME_TYPE;
		}

		public override XSDateTime getDateTimeValue()
		{
			return getValue();
		}
	}

	/// <summary>The facets of a simple type, in the order the type lists them.</summary>
	[Serializable]
	public class FacetCollection : ArrayList
	{
	}

	/// <summary>
	/// Thrown when two values (date/times, durations) have no order relation, so they can be
	/// neither compared nor said to be equal.
	/// </summary>
	[Serializable]
	public class OrderRelationException : Exception
	{
		public OrderRelationException()
		{
		}
	}
}
