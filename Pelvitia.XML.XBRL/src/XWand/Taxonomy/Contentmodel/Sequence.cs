namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel
{
	/// <summary>
	/// An xs:sequence model group.
	/// </summary>
	public interface Sequence : ModelGroup
	{
	}
}
