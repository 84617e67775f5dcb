using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The following axis: the later siblings of the context and of its ancestors, with their descendants.
	/// </summary>
	internal class AxisFollowing : AxisStep
	{
		internal AxisFollowing(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location loc = context; loc != null; loc = loc.ParentLocation)
			{
				for (Location sibling = loc.NextSiblingLocation; sibling != null; sibling = sibling.NextSiblingLocation)
				{
					accept(sibling, result);
					collectDescendants(sibling, result);
				}
			}
		}
	}
}
