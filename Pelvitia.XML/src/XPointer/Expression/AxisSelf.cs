/*
 * Tests only the context location itself and adds it when the node test passes, so the result
 * holds zero or one location.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The self axis.
	/// </summary>
	internal class AxisSelf : AxisStep
	{
		internal AxisSelf(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			accept(context, result);
		}
	}
}
