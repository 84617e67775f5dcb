using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Location.Helper;

namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// A step along an axis: the locations the axis reaches from the context location that pass
	/// the node test, then filtered by the predicates.
	/// </summary>
	internal abstract class AxisStep : LocationStep
	{
		private LocationTest locationTest;

		protected AxisStep(LocationTest locationTest)
		{
			this.locationTest = locationTest;
		}

		/// <summary>
		/// Passes every location of the axis from context to accept.
		/// </summary>
		protected abstract void collect(Location context, LocationSet result);

		protected void accept(Location candidate, LocationSet result)
		{
			if (locationTest.equals(candidate))
			{
				result.addLocation(candidate);
			}
		}

		/// <summary>
		/// Passes the descendants of context, in document order, to accept.
		/// </summary>
		protected void collectDescendants(Location context, LocationSet result)
		{
			LocationSet children = context.ChildLocations;
			for (int i = 0, n = children.size(); i < n; i++)
			{
				Location child = children.getLocation(i);
				accept(child, result);
				collectDescendants(child, result);
			}
		}

		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			LocationSet result = new LocationSetImpl();
			if (ec.ContextSize > 0)
			{
				collect(ec.ContextLocation, result);
			}
			ExpressionContext ec1 = new ExpressionContext(ec);
			ec1.Result_LocationSet = result;
			return applyPredicates(ec1);
		}
	}
}
