using System;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A non-numeric item.
	/// </summary>
	public interface NonNumericItem : Item
	{
		String Language {get;set;}
	}
}
