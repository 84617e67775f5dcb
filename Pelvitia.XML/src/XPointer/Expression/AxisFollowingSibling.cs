/*
 * Follows NextSiblingLocation from the context and tests each later sibling in document order.
 * Unlike the following axis, it does not visit the descendants of those siblings.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The following-sibling axis.
	/// </summary>
	internal class AxisFollowingSibling : AxisStep
	{
		internal AxisFollowingSibling(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			for (Location sibling = context.NextSiblingLocation; sibling != null; sibling = sibling.NextSiblingLocation)
			{
				accept(sibling, result);
			}
		}
	}
}
