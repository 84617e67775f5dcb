/*
 * Evaluates to its fixed number. It builds a new ExpressionContext from the given one and sets
 * Result_double on the new one; the context's locations play no part in the value.
 */
namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A number literal.
	/// </summary>
	internal class ExprNumber : Expression
	{
		private double value_Renamed;

		internal ExprNumber(double value_Renamed)
		{
			this.value_Renamed = value_Renamed;
		}

		public virtual short ExpressionKind
		{
			get { return Expression.KIND_PRIMARY; }
		}

		public virtual short ResultType
		{
			get { return Expression.TYPE_NUMBER; }
		}

		public virtual ExpressionContext evaluate(ExpressionContext ec)
		{
			ExpressionContext ec1 = new ExpressionContext(ec);
			ec1.Result_double = value_Renamed;
			return ec1;
		}
	}
}
