/*
 * Represents an XPath integer as a decimal with no fractional part, under numeric type code 1. An
 * operation with another integer stays integer and passes its result through the private
 * constructor, which rounds it and binds it to the default corpus. Any other operand promotes this
 * value to AtomicDecimalValue and lets that type compute, and division does so for every numeric
 * operand. Text input is checked against the integer type by the shared default validator before
 * it is converted.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to <c>xs:integer</c> type.
	/// </summary>
	public sealed class AtomicIntegerValue : AtomicNumericValue
	{
		private readonly decimal m_value;

		/// <summary>
		/// Shared instances; valueOf(bool) hands back ONE or ZERO, so equal booleans yield the same
		/// object.
		/// </summary>
		public static AtomicIntegerValue ZERO = valueOf(0L);
		internal static AtomicIntegerValue ONE = valueOf(1);
		internal static AtomicIntegerValue TEN = valueOf(10);

		/// <summary>
		/// decimal.Round with no mode rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4;
		/// every valueOf(decimal) and every integer-with-integer result passes through here.
		/// </summary>
		private AtomicIntegerValue(decimal val)
			: this(decimal.Round(val, 0), m_vanillaCorpus, VANILLA_INTEGER_TYPE)
		{
		}

		internal AtomicIntegerValue(decimal val, SchemaCorpus corpus, int type)
			: base(corpus, type, 1)
		{
			if (m_xpathPrimTypeId != 30)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not an integer type.");
			}
			m_value = val;
		}

		/// <summary>
		/// The base receives an XSDecimal made by formatting val and parsing it back, while m_value
		/// keeps val itself.
		/// </summary>
		public AtomicIntegerValue(SchemaCorpus corpus, int type, decimal val)
			: base(corpus, type, 1, new XSDecimal(decimal.Parse(val.ToString())))
		{
			if (m_xpathPrimTypeId != 30)
			{
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not an integer type.");
			}
			m_value = val;
		}

		public static AtomicIntegerValue valueOf(decimal val)
		{
			return new AtomicIntegerValue(val);
		}

		public static AtomicIntegerValue valueOf(long val)
		{
			return valueOf(new decimal(val));
		}

		public static AtomicIntegerValue valueOf(bool val)
		{
			return val ? ONE : ZERO;
		}

		public static AtomicIntegerValue valueOf(string text)
		{
			var stvi = new SimpleTypeValidationInfo();
			try
			{
				// Any schema validation failure becomes a DATATYPE_VALIDATION_ERROR that carries
				// the rejected text, for example "1.5" or "abc".
				m_vanillaValidator.validate(text, VANILLA_INTEGER_TYPE, stvi);
			}
			catch (SchemaValidatorException)
			{
				throw new XPathDataModelException(XPathDataModelException.DATATYPE_VALIDATION_ERROR, new [] { text }, null, null);
			}
			// On success the typed value is an XSDecimal, whose decimal then goes through valueOf
			// and its rounding.
			return valueOf(((XSDecimal)((AtomicTypedValue)stvi.TypedValue).Value).Value);
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			// The XPath2 primitive of the ancestor decides the result: serial 4 turns the value
			// into an AtomicDecimalValue, and any other serial keeps an integer rebound to the
			// ancestor type.
			int xpath2PrimType = corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(ancestorType);
			int serial = corpus.getSerialOfType(xpath2PrimType);
			switch (serial)
			{
				case 4:
					return AtomicDecimalValue.valueOf(decimal.Parse(m_value.ToString()));

				default:
					return new AtomicIntegerValue(m_value, corpus, ancestorType);
			}
		}

		public override int toInt()
		{
			// decimal.ToInt32 throws OverflowException outside the int range, for example for
			// 3000000000.
			return decimal.ToInt32(m_value);
		}

		public override int toRoundedInt()
		{
			return toInt();
		}

		public override AtomicBooleanValue toEBV()
		{
			// decimal equality ignores scale, so any zero gives true, which the negation turns
			// into a false effective boolean value.
			bool b = m_value.Equals(ZERO.m_value);
			return AtomicBooleanValue.valueOf(b).negate();
		}

		public override double toDouble()
		{
			return decimal.ToDouble(m_value);
		}

		public override float toFloat()
		{
			return decimal.ToSingle(m_value);
		}

		public override decimal toDecimal()
		{
			return decimal.Parse(m_value.ToString());
		}

		public override decimal toInteger()
		{
			return m_value;
		}

		public override AtomicNumericValue abs()
		{
			if (Math.Sign(m_value) < 0)
			{
				return valueOf(Math.Abs(m_value));
			}
			return this;
		}

		public override AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			if (numericValue.m_numericType == 1)
			{
				// Both sides are integers here, so the product stays integer; other operand types
				// fall to decimal arithmetic and its own promotion rules.
				return new AtomicIntegerValue(m_value * numericValue.toInteger());
			}
			return AtomicDecimalValue.valueOf(decimal.Parse(m_value.ToString())).multiply(numericValue);
		}

		public override AtomicQuantity divide(AtomicQuantity quantity)
		{
			if (quantity.IsNumeric())
			{
				var numericValue = (AtomicNumericValue)quantity;
				// Division does not stay in integer arithmetic; the result is whatever
				// AtomicDecimalValue.divide returns for this value taken as a decimal.
				return AtomicDecimalValue.valueOf(decimal.Parse(m_value.ToString())).divide(numericValue);
			}
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, new ArrayItemIterator(new Item[] { this, quantity }), null);
		}

		public override AtomicNumericValue _add(AtomicNumericValue numericValue)
		{
			if (numericValue.m_numericType == 1)
			{
				return new AtomicIntegerValue(m_value + numericValue.toInteger());
			}
			return AtomicDecimalValue.valueOf(decimal.Parse(m_value.ToString()))._add(numericValue);
		}

		public override AtomicNumericValue _subtract(AtomicNumericValue numericValue)
		{
			if (numericValue.m_numericType == 1)
			{
				return new AtomicIntegerValue(m_value - numericValue.toInteger());
			}
			return AtomicDecimalValue.valueOf(decimal.Parse(m_value.ToString()))._subtract(numericValue);
		}

		public override AtomicNumericValue negate()
		{
			return valueOf(-m_value);
		}

		public override int compareTo(AtomicNumericValue obj)
		{
			// The argument must be an AtomicIntegerValue or the cast throws; the result follows
			// decimal.CompareTo.
			var val = (AtomicIntegerValue)obj;
			return this.m_value.CompareTo(val.m_value);
		}

		public override bool isZero()
		{
			return m_value == 0;
		}

		public override string StringValue
		{
			get
			{
				return m_value.ToString();
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				// Validation sees a fresh XSDecimal of the value, while Value returns the raw
				// decimal.
				return new XSDecimal(decimal.Parse(m_value.ToString()));
			}
		}

		public override object Value
		{
			get
			{
				return m_value;
			}
		}
	}
}
