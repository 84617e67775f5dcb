using System;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// An instant period.
	/// </summary>
	public interface Instant : Period
	{
		String Date {get;set;}
		System.DateTime DateAsDateObject {get;set;}
	}
}
