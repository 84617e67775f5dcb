namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Kinds of annotation.
	/// </summary>
	public enum AnnotationType
	{
		ANNOTATION_TYPE_APPINFO = 0x1,
		ANNOTATION_TYPE_DOCUMENTATION = 0x2,
	}
}
