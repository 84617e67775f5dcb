/*
 * Leaves the context out and hands the subtree below it to collectDescendants, which tests each
 * descendant depth-first in document order.
 */
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// The descendant axis.
	/// </summary>
	internal class AxisDescendant : AxisStep
	{
		internal AxisDescendant(LocationTest locationTest)
			: base(locationTest)
		{
		}

		protected override void collect(Location context, LocationSet result)
		{
			collectDescendants(context, result);
		}
	}
}
