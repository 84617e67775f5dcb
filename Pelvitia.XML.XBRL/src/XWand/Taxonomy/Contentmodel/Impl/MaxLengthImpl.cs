/*
 * The maxLength facet: its value must be a nonNegativeInteger, and the facet applies to base types
 * whose primitive serial is listed here, or to any list type.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// The maxLength facet.
	/// </summary>
	[Serializable]
	public sealed class MaxLengthImpl : FacetImpl, MaxLength, Facet
	{
		private static readonly int[] AFFILIATES = new int[] { 2, 16, 17, 18, 19, 20 };

		public MaxLengthImpl(XMLSchema schema) : base(schema)
		{
		}

		public override FacetType FacetType
		{
			get { return FacetType.FACET_TYPE_MAX_LENGTH; }
		}

		internal protected override int[] AffiliatedPrimitiveTypeIds
		{
			get { return AFFILIATES; }
		}

		internal protected override string validateSyntax(string value_Renamed)
		{
			// The value must be a nonNegativeInteger.
			object typed = validateAsBuiltin(value_Renamed, "nonNegativeInteger");
			// The string form of the typed value may replace the written text in Value when
			// normalization is enabled; with no validator it is null, so nothing is replaced.
			return typed != null ? typed.ToString() : null;
		}

		internal protected override object validateValue(string value_Renamed, DerivedTypeInt derivedType)
		{
			return validateAsBuiltin(value_Renamed, "nonNegativeInteger");
		}
	}
}
