namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Kinds of unit: a product of measures or a fraction.
	/// </summary>
	public enum UnitType
	{
		UNIT_TYPE_MULTIPLY = 0x1,
		UNIT_TYPE_DIVIDE = 0x2,
		MULTIPLY = UNIT_TYPE_MULTIPLY,
		DIVIDE = UNIT_TYPE_DIVIDE,
	}
}
