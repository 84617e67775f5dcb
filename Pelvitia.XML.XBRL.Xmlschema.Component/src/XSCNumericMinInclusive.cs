namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary> This class is used to represent the minInclusive facet.
	/// This is a constraining facet.
	/// 
	/// This facet is a permitted facet when the primitive type of the simpleType
	/// is the numeric type.
	/// 
	/// </summary>
	public class XSCNumericMinInclusive:XSCMinInclusive
	{
		
		/// <summary>
		/// Inclusive lower bound stored as a double, with the same precision limit as the other
		/// numeric bounds.
		/// </summary>
		protected internal double m_value;
		
		internal XSCNumericMinInclusive()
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
