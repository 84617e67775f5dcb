/*
 * Works like the ancestor axis but starts at the context itself, so the context is tested first
 * and then each parent up to the root.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The ancestor-or-self axis.
	/// </summary>
	internal class AxisAncestorOrSelf : AxisStep
	{
		internal AxisAncestorOrSelf(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location loc = context; loc != null; loc = loc.ParentLocation)
			{
				accept(loc, result);
			}
		}
	}
}
