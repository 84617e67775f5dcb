using System;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A unit of an instance.
	/// </summary>
	public interface Unit
	{
		String Id {get;set;}
		Instance OwnerInstance {get;}
		bool s_equals(Unit unit);
		bool s_equals(Unit unit, IDictionary compCache);
		UnitType UnitType {get;}
	}
}
