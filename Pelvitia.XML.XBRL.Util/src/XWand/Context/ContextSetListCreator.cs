namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	/// <summary>
	/// Divides a ContextSet into the ContextSets of one classification criterion.
	/// </summary>
	public interface ContextSetListCreator
	{
		ContextSetList createContextSetList(ContextSet contextSet);
	}
}
