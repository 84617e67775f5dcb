/*
 * Supplies the operator names "multiply" and "divide" as read-only instance properties; each
 * getter returns the same fixed lowercase string.
 */
using System;
using System.Runtime.InteropServices;

namespace com.pelvitia.xml.xbrl.datamodel.instance
{
	/// <summary>
	/// Summary description for COperator_Fields.
	/// </summary>
	[Guid("81B8E66D-2221-3003-8B5F-1F890C3EA280")]
	public sealed class COperator_Fields
	{
		public COperator_Fields(){}

		public String NAME_MULTIPLY 
		{
			get 
			{
				return "multiply";
			}
		}
			
		public String NAME_DIVIDE 
		{
			get 
			{
				return "divide";
			}
		}
			

	}
}
