namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary> This class is used to represent the minExclusive facet.
	/// This is a constraining facet.
	/// 
	/// This facet is a permitted facet when the primitive type of the simpleType
	/// is the numeric type.
	/// 
	/// </summary>
	public class XSCNumericMinExclusive:XSCMinExclusive
	{
		
		/// <summary>
		/// Exclusive lower bound stored as a double. Precision beyond a double's range is lost.
		/// </summary>
		protected internal double m_value;
		
		internal XSCNumericMinExclusive()
		{
		}
		
		internal virtual void setValue(double value_Renamed)
		{
			m_value = value_Renamed;
		}
		
		public virtual double getValue()
		{
			return m_value;
		}
	}
}
