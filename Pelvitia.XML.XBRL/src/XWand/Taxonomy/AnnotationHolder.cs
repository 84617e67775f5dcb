namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// A schema component that can carry annotations.
	/// </summary>
	public interface AnnotationHolder
	{
		void addAnnotation(Annotation annotation);
		AnnotationList Annotations {get;}
		void insertAnnotation(Annotation annotation, Annotation ref_Renamed);
		bool removeAnnotation(Annotation annotation);
	}
}
