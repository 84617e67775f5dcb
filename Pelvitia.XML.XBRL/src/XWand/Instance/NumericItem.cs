/*
 * Declares a numeric fact: its value, whether written as a BigDecimal or as a numerator and
 * denominator, its precision or decimals, its unit, and a calculated value of the same
 * NumericValue type.
 */
using Pelvitia.XML.XBRL.XWand.Math;
using System.Collections;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A numeric item.
	/// </summary>
	public interface NumericItem : Item, NumericValue
	{
		NumericValue CalculatedValue {get;}
		bool CalculationCompleted {get;}
		string Decimals {get;set;}
		BigDecimal Denominator {get;set;}
		bool FractionSpecified {get;}
		/// <summary>
		/// The RoundingMode values describe how BigDecimal.setScale drops digits.
		/// </summary>
		BigDecimal getRoundedValue( RoundingMode roundingMode );
		string InferredPrecision {get;}
		BigDecimal Numerator {get;set;}
		string Precision {get;set;}
		bool u_equals( NumericItem nItem );
		bool u_equals( NumericItem nItem, IDictionary compCache );
		Unit Unit {get;set;}
		BigDecimal Value {get;set;}
	}
}
