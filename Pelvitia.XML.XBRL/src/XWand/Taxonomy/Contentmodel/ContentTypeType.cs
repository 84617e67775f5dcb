namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// Kinds of content of a complex type.
	/// </summary>
	public enum ContentTypeType
	{
		CONTENT_TYPE_SIMPLE = 0x1,
		CONTENT_TYPE_COMPLEX = 0x2,
		SIMPLE = CONTENT_TYPE_SIMPLE,
		COMPLEX = CONTENT_TYPE_COMPLEX,
	}
}
