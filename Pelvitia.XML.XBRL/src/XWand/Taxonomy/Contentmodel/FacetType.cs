namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Kinds of constraining facet. The values index per-type tables, so they run from 0 to 11.
	/// </summary>
	public enum FacetType
	{
		FACET_TYPE_LENGTH = 0x0,
		FACET_TYPE_MIN_LENGTH = 0x1,
		FACET_TYPE_MAX_LENGTH = 0x2,
		FACET_TYPE_PATTERN = 0x3,
		FACET_TYPE_ENUMERATION = 0x4,
		FACET_TYPE_WHITE_SPACE = 0x5,
		FACET_TYPE_MAX_INCLUSIVE = 0x6,
		FACET_TYPE_MAX_EXCLUSIVE = 0x7,
		FACET_TYPE_MIN_EXCLUSIVE = 0x8,
		FACET_TYPE_MIN_INCLUSIVE = 0x9,
		FACET_TYPE_TOTAL_DIGITS = 0xa,
		FACET_TYPE_FRACTION_DIGITS = 0xb,
		ENUMERATION = FACET_TYPE_ENUMERATION,
	}
}
