namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/**
	 * This class is used to represent the ordered facet.
	 * This is a fundamental facet.
	 * 
	 * This facet is mandatory.
	 */
	public class XSCOrdered:XSCFundamentalFacet
	{
		/// <summary>Constant which is used to represent a value "total" of an ordered attribute.</summary>
		public const int TOTAL = 1;
		/// <summary>Constant which is used to represent a value "partial" of an ordered attribute.</summary>
		public const int PARTIAL = 2;
		/// <summary>Constant which is used to represent a value "false" of an ordered attribute.</summary>
		public const int FALSE_Renamed = 3;
		
		/// <summary>
		/// Holds one of TOTAL, PARTIAL or FALSE_Renamed. setValue does not check the value it is
		/// given.
		/// </summary>
		protected internal int m_Value;
		
		public XSCOrdered()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			// The facet defaults to "false" until setValue assigns a value.
			m_Value = FALSE_Renamed;
		}
		
		public virtual int getValue()
		{
			return m_Value;
		}
		
		internal virtual void  setValue(int ordered)
		{
			m_Value = ordered;
		}
		
		public override int getFacetType()
		{
			return 1;
		}
	}
}
