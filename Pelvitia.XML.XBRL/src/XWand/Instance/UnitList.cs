namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Read-only list of units.
	/// </summary>
	public interface UnitList
	{
		Unit @get(int index);
		int size();
		bool contains(Unit ld);
	}
}
