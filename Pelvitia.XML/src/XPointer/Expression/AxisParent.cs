/*
 * Tests only the context's parent, if there is one, so at most one location is added; a root
 * context adds nothing.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The parent axis.
	/// </summary>
	internal class AxisParent : AxisStep
	{
		internal AxisParent(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			Location parent = context.ParentLocation;
			if (parent != null)
			{
				accept(parent, result);
			}
		}
	}
}
