namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// The period of a context.
	/// </summary>
	public interface Period
	{
		PeriodType PeriodType {get;}
		bool s_equals(Period period);
	}
}
