namespace Pelvitia.XML.XBRL.Dimension.Taxonomy
{
	/// <summary>
	/// An object that stands for a relationship of one arcrole.
	/// </summary>
	public interface ArcroleHolder
	{
		string Arcrole { get; }
	}

	/// <summary>
	/// An object that belongs to one extended link role.
	/// </summary>
	public interface XLinkRoleHolder
	{
		string XLinkRole { get; }
	}
}
