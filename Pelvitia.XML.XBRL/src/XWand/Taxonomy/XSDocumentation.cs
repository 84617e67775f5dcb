namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>An xs:documentation annotation, with its xml:lang.</summary>
	public interface XSDocumentation : Annotation
	{
		string Language {get;set;}
	}
}
