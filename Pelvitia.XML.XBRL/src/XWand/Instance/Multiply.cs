namespace Pelvitia.XML.XBRL.XWand.Instance
{
	/// <summary>
	/// A unit given as a product of measures.
	/// </summary>
	public interface Multiply : Unit
	{
		void addMeasure(Measure measure);
		MeasureList Measures {get;}
	}
}
