namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// States of the sum built while checking a calculation.
	/// </summary>
	public struct Calculation_Fields
	{
		public const short STATUS_NORMAL = 0;
		public const short STATUS_POSITIVE_INFINITY = 1;
		public const short STATUS_NEGATIVE_INFINITY = 2;
		public const short STATUS_NOT_A_NUMBER = 3;
	}

	/// <summary>
	/// The contributing item types of CalculationOption under the names the calculation uses:
	/// SPECIFIED_INCLUDE_ZERO takes the reported value first and the calculated one when there
	/// is none; CALCULATED_EXCLUDE_NONZERO takes the calculated value first.
	/// </summary>
	public struct CalculationOption_Fields
	{
		public const short CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY = CalculationOption.CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY;
		public const short CONTRIBUTING_ITEM_TYPE_SPECIFIED_INCLUDE_ZERO = CalculationOption.CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED;
		public const short CONTRIBUTING_ITEM_TYPE_CALCULATED_EXCLUDE_NONZERO = CalculationOption.CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED;
	}
}
