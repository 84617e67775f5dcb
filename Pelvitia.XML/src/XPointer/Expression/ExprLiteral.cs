/*
 * Evaluates to its fixed string. It builds a new ExpressionContext from the given one and sets
 * Result_String on the new one; the context's locations play no part in the value.
 */
namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A string literal.
	/// </summary>
	internal class ExprLiteral : Expression
	{
		private string value_Renamed;

		internal ExprLiteral(string value_Renamed)
		{
			this.value_Renamed = value_Renamed;
		}

		public virtual short ExpressionKind
		{
			get { return Expression.KIND_PRIMARY; }
		}

		public virtual short ResultType
		{
			get { return Expression.TYPE_STRING; }
		}

		public virtual ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1 = new ExpressionContext(ec);
			ec1.Result_String = value_Renamed;
			return ec1;
		}
	}
}
