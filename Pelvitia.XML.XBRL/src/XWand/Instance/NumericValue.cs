/*
 * Declares the value that a numeric item and its CalculatedValue share: the BigDecimal, its
 * precision or decimals, a rounded form, and flags for infinity, negative infinity and NaN, which
 * mirror the sum states in Calculation_Fields.
 */
using Pelvitia.XML.XBRL.XWand.Math;
using System;
namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// The value of a numeric item.
	/// </summary>
	public interface NumericValue
	{
		System.String Decimals {set;get;}
		BigDecimal getRoundedValue(RoundingMode roundingMode);
		String InferredPrecision {get;}
		bool Infinity {set;get;}
		bool NaN {set;get;}
		bool NegativeInfinity {set;get;}
		System.String Precision {set;get;}
		BigDecimal RoundedValue {get;}
		BigDecimal Value {set;get;}
		bool ValueSpecified {get;}
	}
}
