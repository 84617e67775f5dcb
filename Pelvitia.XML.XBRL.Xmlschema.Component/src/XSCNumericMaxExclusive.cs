namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary> This class is used to represent the maxExclusive facet.
	/// This is a constraining facet.
	/// 
	/// This facet is a permitted facet when the primitive type of the simpleType
	/// is the numeric type.
	/// 
	/// </summary>
	public class XSCNumericMaxExclusive:XSCMaxExclusive
	{
		
		/// <summary>
		/// Exclusive upper bound stored as a double. Decimal values that need more precision than a
		/// double can hold lose it here.
		/// </summary>
		protected internal double m_value;
		
		internal XSCNumericMaxExclusive()
		{
		}
		
		internal virtual void  setValue(double value_Renamed)
		{
			m_value = value_Renamed;
		}
		
		public virtual double getValue()
		{
			return m_value;
		}
	}
}
