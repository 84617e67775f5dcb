/*
 * Abstract base for text atomic values, covering xs:string and xs:untypedAtomic. Subclasses supply
 * the text through Value, and StringValue, ToString, comparison, the effective boolean value and
 * numeric conversion all read it from there. Each constructor accepts only types whose primitive
 * id is STRING_UNTYPED or STRING_STRING and records that id in m_stringType. The text factories
 * return null for null input and otherwise pick the concrete subclass.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>Corresponding to corresponds to {untyped-atomic,
	/// {string}} types: <c>xs:string</c>, <c>xs:untypedAtomic</c>, etc.
	/// </summary>
	public abstract class AtomicStringValue : AtomicValue
	{
		/// <summary>
		/// Carries text that _makeGeneralized has rebound to an ancestor type.
		/// </summary>
		private class AtomicStringValueImpl : AtomicStringValue
		{
			private readonly string val;

			internal AtomicStringValueImpl(string val, SchemaCorpus corpus, int ancestorType)
				: base(val, corpus, ancestorType)
			{
				this.val = val;
			}

			public override object Value
			{
				get
				{
					return val;
				}
			}
		}

		public const int STRING_UNTYPED = -1;
		public const int STRING_STRING = 2;

		protected internal readonly int m_stringType;

		/// <summary>
		/// STRING_UNTYPED passes -1 as the type itself; any other code uses the default string type
		/// of the default corpus.
		/// </summary>
		protected internal AtomicStringValue(int stringType, string validatable)
			: this(validatable, m_vanillaCorpus, stringType == STRING_UNTYPED ? -1 : VANILLA_STRING_TYPE)
		{
		}

		protected internal AtomicStringValue(SchemaCorpus corpus, int type, string validatable)
			: base(corpus, type, validatable)
		{
			switch (m_xpathPrimTypeId)
			{
				case STRING_UNTYPED:
				case STRING_STRING:
					m_stringType = m_xpathPrimTypeId;
					break;

				default:
					throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a string type.");
			}
		}

		protected internal AtomicStringValue(string validatable, SchemaCorpus corpus, int type)
			: base(corpus, type)
		{
			switch (m_xpathPrimTypeId)
			{
				case STRING_UNTYPED:
				case STRING_STRING:
					m_stringType = m_xpathPrimTypeId;
					break;

				default:
					throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a string type.");
			}
		}

		public static AtomicStringValue valueOf(AtomicValue atomicValue)
		{
			if (atomicValue == null)
			{
				return null;
			}
			// Stringy values are returned as they are, so an untyped value stays untyped; anything
			// else becomes an xs:string of its text.
			if (atomicValue.IsStringy())
			{
				return (AtomicStringValue)atomicValue;
			}
			return stringValueOf(atomicValue.StringValue);
		}

		public static AtomicStringValue stringValueOf(string text)
		{
			if (text == null)
			{
				return null;
			}
			return new AtomicSheerStringValue(text);
		}

		public static AtomicStringValue untypedValueOf(string text)
		{
			if (text == null)
			{
				return null;
			}
			return new AtomicUntypedValue(text);
		}

		public static AtomicStringValue getEmpty(int stringType)
		{
			// Returns the shared empty instance for the given code, or null for any other code.
			switch (stringType)
			{
				case STRING_UNTYPED:
					return AtomicUntypedValue.EMPTY;

				case STRING_STRING:
					return AtomicSheerStringValue.EMPTY;

				default:
					return null;
			}
		}

		public bool equalsIgnoreType(AtomicStringValue other)
		{
			// Only the text counts, so an untyped "a" equals an xs:string "a".
			return StringValue.Equals(other.StringValue);
		}

		public override String ToString()
		{
			return StringValue;
		}

		public override AtomicNumericValue toNumeric()
		{
			string text = StringValue;
			try
			{
				// Tried from narrowest to widest: "42" gives an integer, "4.2" fails integer
				// validation and gives a decimal, and text that neither accepts falls through to
				// double, whose own failure propagates.
				return AtomicIntegerValue.valueOf(text);
			}
			catch (XPathException)
			{
			}
			try
			{
				return AtomicDecimalValue.valueOf(text);
			}
			catch (XPathException)
			{
			}
			return AtomicDoubleValue.valueOf(text);
		}

		public override AtomicBooleanValue toEBV()
		{
			string text = StringValue;
			// True exactly when the text is non-empty, so text made only of whitespace still
			// counts as true.
			return AtomicBooleanValue.valueOf((text.Length > 0));
		}

		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicStringValueImpl(StringValue, corpus, ancestorType);
		}

		public virtual int compareTo(AtomicStringValue val)
		{
			// Ordinal comparison orders by UTF-16 code units, so "B" sorts before "a".
			return string.CompareOrdinal(StringValue, val.StringValue);
		}

		public virtual int StringType
		{
			get
			{
				return m_stringType;
			}
		}

		public override string StringValue
		{
			get
			{
				return (string)Value;
			}
		}

		internal override object ValidatableObject
		{
			get
			{
				return (string)Value;
			}
		}
	}
}
