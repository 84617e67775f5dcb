namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    
	/// <summary>
	/// <!-
	/// The XSCMaxExclusive component reflects XML Schema Part 2:DataTypes
	/// 7.2.2.2 maxExclusive.
	///  -->
	/// </summary>
	public class XSCDecimalMaxExclusive : XSCMaxExclusive
	{
		/// <summary>
		/// The value to preserve.
		/// </summary>
		protected internal decimal m_value;

		internal XSCDecimalMaxExclusive()
		{
		}

		internal virtual void setValue(decimal value)
		{
			m_value = value;
		}

		public virtual decimal getValue()
		{
			return m_value;
		}

		public override int getValueType()
		{
			// Type code 4 marks this bound as a decimal for readers of getValueType.
			return 4;
		}

		public override decimal getDecimalValue()
		{
			return getValue();
		}
	}

}
