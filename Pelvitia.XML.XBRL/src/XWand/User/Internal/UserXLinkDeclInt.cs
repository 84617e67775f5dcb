namespace Pelvitia.XML.XBRL.XWand.User.Internal
{
	using Pelvitia.XML.XBRL.XWand.User;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;

	/// <summary>
	/// Operations on a user XLink declaration that only the data model uses.
	/// </summary>
	public interface UserXLinkDeclInt : UserXLinkDecl, XLinkDeclInt
	{
	}
}
