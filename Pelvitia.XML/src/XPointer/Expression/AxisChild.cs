/*
 * Tests each child location of the context in ChildLocations order and adds those that pass. Only
 * direct children are visited, not deeper descendants.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The child axis.
	/// </summary>
	internal class AxisChild : AxisStep
	{
		internal AxisChild(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			LocationSet children = context.ChildLocations;
			for (int i = 0, n = children.size(); i < n; i++)
			{
				accept(children.getLocation(i), result);
			}
		}
	}
}
