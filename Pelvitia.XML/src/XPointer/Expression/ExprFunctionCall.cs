namespace Pelvitia.XML.XPointer.Expression
{
	using Location = Pelvitia.XML.XPointer.Location.Location;

	/// <summary>
	/// Base of the function call expressions.
	/// </summary>
	internal abstract class ExprFunctionCall : Expression
	{
		protected internal const short TYPE_NODE_SET = Expression.TYPE_NODE_SET;

		public virtual short ExpressionKind
		{
			get { return Expression.KIND_PRIMARY; }
		}

		public abstract short ResultType { get; }

		public abstract ExpressionContext evaluate(ExpressionContext ec);

		/// <summary>
		/// The string of arg, or the string-value of the context location when the argument was
		/// left out.
		/// </summary>
		protected static string stringArgument(Expression arg, ExpressionContext ec)
		{
			if (arg == null)
			{
				return (ec.ContextSize == 0) ? "" : ec.ContextLocation.StringValue;
			}
			return arg.evaluate(ec).ResultAsString;
		}

		/// <summary>
		/// The first location of the location-set of arg, or the context location when the
		/// argument was left out; null for an empty set.
		/// </summary>
		protected static Location firstLocation(Expression arg, ExpressionContext ec)
		{
			ExpressionContext ec1 = (arg == null) ? ec : arg.evaluate(ec);
			if (ec1.ContextSize == 0)
			{
				return null;
			}
			return (arg == null) ? ec1.ContextLocation : ec1.getResultLocation(0);
		}
	}
}
