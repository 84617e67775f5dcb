namespace Pelvitia.XML.XPointer.Location
{
	/// <summary>
	/// A set of locations in document order, without duplicates.
	/// </summary>
	public interface LocationSet
	{
		void addLocation(Location loc);
		Location getLocation(int index);
		void addLocationSet(LocationSet locset);
		int size();
		void clear();
		void removeNamespaceNode();
	}
}
