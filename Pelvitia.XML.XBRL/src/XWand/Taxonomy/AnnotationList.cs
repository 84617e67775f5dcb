namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// Read-only list of annotations.
	/// </summary>
	public interface AnnotationList
	{
		Annotation @get(int index);
		int size();
		bool contains(Annotation ld);
		/// <summary>The element at the index, as get gives it.</summary>
		Annotation get_Renamed(int index) => get(index);
		Annotation this[int index] { get { return get(index); } }
	}
}
