namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// Read-only list of measures.
	/// </summary>
	public interface MeasureList
	{
		Measure get(int index);
		int size();
	}
}
