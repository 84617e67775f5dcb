/*
 * Provides six arc role URIs in three opposite-direction pairs: parent-child, element-dimension
 * and stock-flow. Each is a read-only instance property returning a constant string. The
 * properties are not static, so callers create an instance first; the constructor does nothing, so
 * any instance gives the same values.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
	/// <summary>
	/// CRelationArc_Fields 
	/// </summary>
	[Guid("F0490FA7-9C64-3076-BA8A-729F41ABE6E4")]
	public sealed class CRelationArc_Fields
	{
		public CRelationArc_Fields(){}
		public String ARC_ROLE_PARENT_CHILD
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/parent-child";
			}
		}
		
		public String ARC_ROLE_CHILD_PARENT
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/child-parent";
			}
		}
		
		public String ARC_ROLE_ELEMENT_DIMENSION
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/element-dimension";
			}
		}
		
		public String ARC_ROLE_DIMENSION_ELEMENT 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/dimension-element";
			}
		}
		
		public String ARC_ROLE_STOCK_FLOW 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/stock-flow";
			}
		}
		
		public String ARC_ROLE_FLOW_STOCK 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/flow-stock";
			}
		}

	}
}
