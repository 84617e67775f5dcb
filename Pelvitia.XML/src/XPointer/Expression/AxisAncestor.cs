/*
 * Adds each ancestor of the context that passes the node test. It walks parent links from the
 * nearest ancestor upward and stops at a location that has no parent.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The ancestor axis.
	/// </summary>
	internal class AxisAncestor : AxisStep
	{
		internal AxisAncestor(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location parent = context.ParentLocation; parent != null; parent = parent.ParentLocation)
			{
				accept(parent, result);
			}
		}
	}
}
