using System.Collections;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A step that gives a location-set and takes predicates, which filter its result in turn.
	/// </summary>
	internal abstract class LocationStep : Expression
	{
		private ArrayList predicates = new ArrayList();

		public virtual short ExpressionKind
		{
			get { return Expression.KIND_LOCATION_STEP; }
		}

		public virtual short ResultType
		{
			get { return Expression.TYPE_NODE_SET; }
		}

		internal void addPredicate(Expression expr)
		{
			predicates.Add(new Predicate(expr));
		}

		public abstract ExpressionContext evaluate(ExpressionContext ec);

		protected ExpressionContext applyPredicates(ExpressionContext ec)
		{
			for (int i = 0; i < predicates.Count; i++)
			{
				ec = ((Predicate)predicates[i]).evaluate(ec);
			}
			return ec;
		}
	}
}
