#define INCLUDE_GUID_ATTRIBS
using System;
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance
{
	/// <summary> The <code>ValueValidator</code> interface is a validator of a Value that corresponds to xbrl non numeric value.
	/// </summary>
	public interface ValueValidator
	{
		/// <summary> Validate a value.
		/// </summary>
		/// <param name="specified">specified text(CDATA) to validate.
		/// </param>
		void  validateValue(System.String specified);
	}
}
