using Pelvitia.XML.XBRL.XWand.Math;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// An arc of a calculation link.
	/// </summary>
	public interface CalculationArc : Arc
	{
		BigDecimal Weight {get;set;}
		bool WeightSpecified {get;set;}
	}
}
