using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
namespace Pelvitia.XML.XBRL.XWand.Taxonomy
{
	/// <summary>
	/// A global model group declaration (xs:group).
	/// </summary>
	public interface GroupDecl : AnnotationHolder
	{
		AnnotationList Annotations {get;}
		ModelGroup ModelGroup {get;set;}
		string Name {get;set;}
		string Namespace {get;}
		XMLSchema OwnerXMLSchema {get;}
		string Prefix {get;}
	}
}
