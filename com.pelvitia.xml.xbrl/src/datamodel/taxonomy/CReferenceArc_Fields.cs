/*
 * Provides four arc role URIs as read-only instance properties, in opposite-direction pairs:
 * element to reference and back, and element to actual and back. Each getter returns the same
 * fixed string every time, so callers need an instance but no setup.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
	/// <summary>
	/// CReferenceArc_Fields 
	/// </summary>
	[Guid("C8BD1FCA-38B6-361C-B40B-C26D5D4313B8")]
	public sealed class CReferenceArc_Fields
	{
		public CReferenceArc_Fields(){}
		public String ARC_ROLE_ELEMENT_REFERENCE
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/element-reference";
			}
		}
		
		public String ARC_ROLE_REFERENCE_ELEMENT 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/reference-element";
			}
		}
		
		public String ARC_ROLE_ELEMENT_ACTUAL 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/element-actual";
			}
		}
			
		public String ARC_ROLE_ACTUAL_ELEMENT 
		{
			get 
			{
				return "http://www.xbrl.org/linkprops/arc/actual-element";
			}
		}
			
	}
}
