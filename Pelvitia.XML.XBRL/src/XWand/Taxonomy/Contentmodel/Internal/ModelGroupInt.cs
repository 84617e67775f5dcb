namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal
{
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;

	/// <summary>
	/// Operations on a model group that only the data model uses.
	/// </summary>
	public interface ModelGroupInt : ModelGroup
	{
	}
}
