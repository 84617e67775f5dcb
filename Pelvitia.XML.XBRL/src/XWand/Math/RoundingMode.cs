namespace Pelvitia.XML.XBRL.XWand.Math
{
	/// <summary>
	/// How BigDecimal.setScale rounds away the digits it drops.
	/// </summary>
	public enum RoundingMode
	{
		ROUND_UP,
		ROUND_DOWN,
		ROUND_CEILING,
		ROUND_FLOOR,
		ROUND_HALF_DOWN,
		ROUND_HALF_EVEN,
		ROUND_HALF_UP,
		ROUND_UNNECESSARY
	}
}
