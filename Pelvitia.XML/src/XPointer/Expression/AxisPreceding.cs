using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The preceding axis: the earlier siblings of the context and of its ancestors, with their descendants.
	/// </summary>
	internal class AxisPreceding : AxisStep
	{
		internal AxisPreceding(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location loc = context; loc != null; loc = loc.ParentLocation)
			{
				for (Location sibling = loc.PreviousSiblingLocation; sibling != null; sibling = sibling.PreviousSiblingLocation)
				{
					accept(sibling, result);
					collectDescendants(sibling, result);
				}
			}
		}
	}
}
