namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A reference to a global element declaration inside a content model.
	/// </summary>
	public interface ElementRef : Particle
	{
		Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl ElementDecl {get;set;}
	}
}
