namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Kinds of context period.
	/// </summary>
	public enum PeriodType
	{
		PERIOD_TYPE_INSTANT = 0x1,
		PERIOD_TYPE_DURATION = 0x2,
		PERIOD_TYPE_FOREVER = 0x3,
	}
}
