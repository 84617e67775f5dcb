/*
 * Follows PreviousSiblingLocation from the context and tests each earlier sibling, nearest first,
 * so results come in reverse document order. Descendants of those siblings are not visited.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The preceding-sibling axis.
	/// </summary>
	internal class AxisPrecedingSibling : AxisStep
	{
		internal AxisPrecedingSibling(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location sibling = context.PreviousSiblingLocation; sibling != null; sibling = sibling.PreviousSiblingLocation)
			{
				accept(sibling, result);
			}
		}
	}
}
