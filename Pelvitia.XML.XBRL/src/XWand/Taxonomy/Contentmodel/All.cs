namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An xs:all model group.
	/// </summary>
	public interface All : ModelGroup
	{
	}
}
