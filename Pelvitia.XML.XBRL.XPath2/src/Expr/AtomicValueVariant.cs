using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// A variant holding one atomic value, or none (null) for the empty sequence. The value
	/// stays valid, so it is permanent as it is.
	/// </summary>
	public class AtomicValueVariant : VariantBase
	{
		private readonly AtomicValue m_value;

		public AtomicValueVariant(AtomicValue value)
		{
			m_value = value;
		}

		public override bool Boolean
		{
			get
			{
				return m_value is AtomicBooleanValue;
			}
		}

		public override bool Numeric
		{
			get
			{
				return m_value != null && m_value.IsNumeric();
			}
		}

		public override bool String
		{
			get
			{
				return m_value != null && m_value.IsStringy();
			}
		}

		public override ItemIterator convertToItemIterator()
		{
			return m_value != null ? (ItemIterator) m_value.toItemIterator() : NullItemIterator.Instance;
		}

		public override AtomicStringValue convertToString()
		{
			return AtomicStringValue.valueOf(m_value);
		}

		public override AtomicBooleanValue convertToBoolean(ExprContext context)
		{
			return m_value != null ? m_value.toEBV() : AtomicBooleanValue.FALSE;
		}

		public override AtomicNumericValue convertToNumber()
		{
			return m_value != null ? AtomicNumericValue.numericValueOf(m_value) : null;
		}

		public override Variant makePermanent()
		{
			return this;
		}
	}
}
