namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A primary expression (a parenthesised expression or a function call) followed by
	/// predicates.
	/// </summary>
	internal class FilterExpr : LocationStep
	{
		private Expression primary;

		internal FilterExpr(Expression primary)
		{
			this.primary = primary;
		}

		public override short ExpressionKind
		{
			get { return Expression.KIND_PRIMARY; }
		}

		public override ExpressionContext evaluate(ExpressionContext ec)
		{
			return applyPredicates(primary.evaluate(ec));
		}
	}
}
