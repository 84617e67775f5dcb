using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// An item (fact) of an instance.
	/// </summary>
	public interface Item : UserElement
	{
		bool c_equals(Item item);
		bool c_equals(Item item, IDictionary compCache);
		Context Context {get;set;}
		string SpecifiedValue {get;set;}
		bool v_equals(Item item);
		bool v_equals(Item item, IDictionary compCache);
	}
}
