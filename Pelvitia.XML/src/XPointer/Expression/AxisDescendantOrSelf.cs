/*
 * Tests the context first and then its descendants through collectDescendants, so the result keeps
 * document order with the context ahead of its subtree.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The descendant-or-self axis.
	/// </summary>
	internal class AxisDescendantOrSelf : AxisStep
	{
		internal AxisDescendantOrSelf(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			accept(context, result);
			collectDescendants(context, result);
		}
	}
}
