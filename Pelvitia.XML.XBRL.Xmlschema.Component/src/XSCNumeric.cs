namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/**
	 * This class is used to represent the numeric facet.
	 * This is a constraining facet.
	 * 
	 * This facet is mandatory.
	 */
	public class XSCNumeric:XSCFundamentalFacet
	{
		/// <summary>
		/// Holds the numeric fundamental facet. It is false until setValue is called.
		/// </summary>
		protected internal bool m_Value;
		
		public virtual bool getValue()
		{
			return m_Value;
		}
		
		virtual internal void  setValue(bool numeric)
		{
			m_Value = numeric;
		}
		
		public override int getFacetType()
		{
			return 4;
		}
	}
}
