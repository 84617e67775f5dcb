using System.Xml;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// An xs:annotation child (appinfo or documentation) of a schema component.
	/// </summary>
	public interface Annotation
	{
		XmlDocumentFragment AnnotationElements {get;set;}
		string AnnotationElementsAsString {get;set;}
		AnnotationType AnnotationType {get;}
		string Source {get;set;}
	}
}
