/*
 * Wraps a single-precision value as an XPath float atomic item, with conversions, an effective
 * boolean value and arithmetic. For a numeric operand with type code 1, 2 or 3, arithmetic is done
 * in float through that operand's toFloat; 3 is this class's own code, passed to the base
 * constructors. Code 4 instead promotes this value to AtomicDoubleValue and lets that type finish
 * the operation, and any other code yields null. The shared NaN and negative-zero instances are
 * built in the static constructor through valueOf.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:float</c> type.
	/// </summary>
	public sealed class AtomicFloatValue : AtomicNumericValue
	{
		/// <summary><c>Not a Number</c></summary>
		public static readonly AtomicFloatValue NaN;
		/// <summary>
		/// <c>-0</c>, assigned in the static constructor.
		/// </summary>
		public static readonly AtomicFloatValue NEGATIVE_ZERO;

		private readonly float m_value;

		/// <summary>
		/// Binds the value to the default corpus and its float type; valueOf, and so every
		/// float-typed arithmetic result, comes through here.
		/// </summary>
		private AtomicFloatValue(float val)
			: this(val, m_vanillaCorpus, m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.FLOAT))
		{
		}

		internal AtomicFloatValue(float val, SchemaCorpus corpus, int type)
			: base(corpus, type, 3)
		{
			// The given type must resolve to primitive id 5, so a type from another primitive
			// family is rejected before any value is stored.
			if (m_xpathPrimTypeId != 5)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a float type.");
			}
			m_value = val;
		}

		public AtomicFloatValue(SchemaCorpus corpus, int type, float val)
			: base(corpus, type, 3, val)
		{
			if (m_xpathPrimTypeId != 5)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a float type.");
			}
			m_value = val;
		}

		public static AtomicFloatValue valueOf(float val)
		{
			return new AtomicFloatValue(val);
		}

		/// <summary>
		/// Keeps the same float but rebinds it to the ancestor type in the given corpus; the
		/// constructor check still requires a float primitive.
		/// </summary>
		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicFloatValue(m_value, corpus, ancestorType);
		}

		public override int toInt()
		{
			return (int)m_value;
		}

		public override int toRoundedInt()
		{
			// decimal.Round with no mode rounds halves to even, so 2.5f gives 2 and 3.5f gives 4;
			// NaN or infinity fails first inside toDecimal.
			return decimal.ToInt32(decimal.Round(toDecimal(), 0));
		}

		public override AtomicBooleanValue toEBV()
		{
			float f = m_value;
			// -0 compares equal to 0, so both zeros and NaN give false, while the infinities give
			// true.
			return AtomicBooleanValue.valueOf(f != 0 && !float.IsNaN(f));
		}

		public override double toDouble()
		{
			return m_value;
		}

		public override float toFloat()
		{
			return (float)m_value;
		}

		public override decimal toDecimal()
		{
			try
			{
				// The decimal constructor throws OverflowException for NaN, infinities and
				// magnitudes beyond decimal's range, and this is reported as a data model error.
				return new decimal(m_value);
			}
			catch (OverflowException e)
			{
				throw new XPathDataModelException(XPathDataModelException.INSTANTIATING_DECIMAL_WITH_NaN_OR_INF, new string[0], null, e);
			}
		}

		public override decimal toInteger()
		{
			try
			{
				// Truncates toward zero, so 2.7f gives 2 and -2.7f gives -2.
				return decimal.Truncate(new decimal((double)m_value));
			}
			catch (OverflowException e)
			{
				throw new XPathDataModelException(XPathDataModelException.INSTANTIATING_INTEGER_WITH_NaN_OR_INF, new string[0], null, e);
			}
		}

		public override AtomicNumericValue abs()
		{
			float f;
			// Neither -0 nor NaN is below zero, so both come back unchanged as this same instance.
			if ((f = m_value) < 0)
			{
				return valueOf(Math.Abs(f));
			}
			return this;
		}

		public override bool isInfinity()
		{
			return float.IsInfinity(m_value);
		}

		public override bool isNaN()
		{
			return float.IsNaN(m_value);
		}

		public override AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			switch (numericValue.m_numericType)
			{
				case 1:
				case 2:
				case 3:
					return valueOf(m_value * numericValue.toFloat());

				case 4:
					return AtomicDoubleValue.valueOf(toDouble()).multiply(numericValue);

				default:
					return null;
			}
		}

		public override AtomicQuantity divide(AtomicQuantity quantity)
		{
			if (quantity.IsNumeric())
			{
				var numericValue = (AtomicNumericValue)quantity;
				switch (numericValue.m_numericType)
				{
					case 1:
					case 2:
					case 3:
						return valueOf(m_value / numericValue.toFloat());

					case 4:
						return AtomicDoubleValue.valueOf(toDouble()).divide(numericValue);

					default:
						return null;
				}
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, new ArrayItemIterator(new Item[] { this, quantity }), null);
		}

		public override AtomicNumericValue _add(AtomicNumericValue numericValue)
		{
			switch (numericValue.m_numericType)
			{
				case 1:
				case 2:
				case 3:
					return valueOf(m_value + numericValue.toFloat());

				case 4:
					return AtomicDoubleValue.valueOf(toDouble())._add(numericValue);

				default:
					return null;
			}
		}

		public override AtomicNumericValue _subtract(AtomicNumericValue numericValue)
		{
			switch (numericValue.m_numericType)
			{
				case 1:
				case 2:
				case 3:
					return valueOf(m_value - numericValue.toFloat());

				case 4:
					return AtomicDoubleValue.valueOf(toDouble())._subtract(numericValue);

				default:
					return null;
			}
		}

		public override AtomicNumericValue negate()
		{
			return valueOf(-m_value);
		}

		public override int compareTo(AtomicNumericValue obj)
		{
			// The argument must be an AtomicFloatValue or the cast throws; float.CompareTo orders
			// NaN below every number and equal to itself.
			var val = (AtomicFloatValue)obj;
			return this.m_value.CompareTo(val.m_value);
		}

		public override bool equalsTo(AtomicNumericValue obj)
		{
			var val = (AtomicFloatValue)obj;
			// This test comes first because compareTo would report two NaNs as equal, whereas here
			// NaN equals nothing.
			if (isNaN() || val.isNaN())
			{
				return false;
			}
			return compareTo(val) == 0;
		}

		public override bool isZero()
		{
			return m_value == 0;
		}

		public override string StringValue
		{
			get
			{
				// The invariant culture keeps the decimal separator a period whatever the thread's
				// culture is.
				return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				return m_value;
			}
		}

		public override object Value
		{
			get
			{
				return m_value;
			}
		}

		static AtomicFloatValue()
		{
			// Both shared instances are built through valueOf, so they carry the default corpus
			// and float type.
			NaN = valueOf(float.NaN);
			NEGATIVE_ZERO = valueOf(-0.0f);
		}
	}
}
