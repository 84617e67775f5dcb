/*
 * The totalDigits facet: the value must be a positiveInteger, so "0" is refused where the length
 * facets accept it, and the facet fits only base types whose primitive serial is the single entry
 * of AFFILIATES.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// The totalDigits facet: the most digits a decimal value may have.
	/// </summary>
	[Serializable]
	public sealed class TotalDigitsImpl : FacetImpl, TotalDigits, Facet
	{
		private static readonly int[] AFFILIATES = new int[] { 4 };

		public TotalDigitsImpl(XMLSchema schema) : base(schema)
		{
		}

		public override FacetType FacetType
		{
			get { return FacetType.FACET_TYPE_TOTAL_DIGITS; }
		}

		internal protected override int[] AffiliatedPrimitiveTypeIds
		{
			get { return AFFILIATES; }
		}

		internal protected override string validateSyntax(string value_Renamed)
		{
			// The value must be a positiveInteger.
			object typed = validateAsBuiltin(value_Renamed, "positiveInteger");
			// This string may replace the written value when normalization is enabled; it is null
			// if no validator is attached.
			return typed != null ? typed.ToString() : null;
		}

		internal protected override object validateValue(string value_Renamed, DerivedTypeInt derivedType)
		{
			return validateAsBuiltin(value_Renamed, "positiveInteger");
		}
	}
}
