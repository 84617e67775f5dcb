namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>The xs:documentation annotations of a component, in order.</summary>
	public interface XSDocumentationList
	{
		XSDocumentation get(int index);
		int size();
		bool contains(XSDocumentation ld);
	}
}
