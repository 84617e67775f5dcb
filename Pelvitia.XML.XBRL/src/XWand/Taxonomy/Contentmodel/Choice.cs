namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An xs:choice model group.
	/// </summary>
	public interface Choice : ModelGroup
	{
	}
}
