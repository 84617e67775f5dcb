namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// A reference to a global model group inside a content model.
	/// </summary>
	public interface GroupRef : Particle
	{
		GroupDecl GroupDecl {get;set;}
	}
}
