namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A complex type with complex content.
	/// </summary>
	public interface ComplexContent : ContentType
	{
		GroupRef GroupRef {get;set;}
		bool MixedOfComplexContent {get;set;}
		bool MixedOfComplexType {get;set;}
		ModelGroup ModelGroup {get;set;}
	}
}
