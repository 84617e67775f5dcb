using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// The maxExclusive facet: values must be lower.
	/// </summary>
	[Serializable]
	public sealed class MaxExclusiveImpl : FacetImpl, MaxExclusive, Facet
	{
		private static readonly int[] AFFILIATES = new int[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

		public MaxExclusiveImpl(XMLSchema schema) : base(schema)
		{
		}

		public override FacetType FacetType
		{
			get { return FacetType.FACET_TYPE_MAX_EXCLUSIVE; }
		}

		internal protected override int[] AffiliatedPrimitiveTypeIds
		{
			get { return AFFILIATES; }
		}

		internal protected override string validateSyntax(string value_Renamed)
		{
			// The value is checked against the base type when the facet is validated.
			return null;
		}

		internal protected override object validateValue(string value_Renamed, DerivedTypeInt derivedType)
		{
			return validateValueAgainstBaseType(value_Renamed, derivedType);
		}
	}
}
