namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of annotations.
	/// </summary>
	public interface AnnotationList
	{
		Annotation @get(int index);
		int size();
	}
}
