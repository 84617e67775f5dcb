namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Role
{
	/// <summary>
	/// A link:definition element of a role or arcrole type.
	/// </summary>
	public interface Definition
	{
		string Value {get;set;}
	}
}
