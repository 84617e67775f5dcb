namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary> This class is used to represent the maxInclusive facet.
	/// This is a constraining facet.
	/// 
	/// This facet is a permitted facet when the primitive type of the simpleType
	/// is the numeric type.
	/// 
	/// </summary>
	public class XSCNumericMaxInclusive:XSCMaxInclusive
	{
		
		/// <summary>
		/// Inclusive upper bound stored as a double, so very large or very precise decimals are
		/// approximated.
		/// </summary>
		protected internal double m_value;
		
		internal XSCNumericMaxInclusive()
		{
		}
		
		internal virtual void  setValue(double value)
		{
			m_value = value;
		}
		
		public virtual double getValue()
		{
			return m_value;
		}
	}
}
