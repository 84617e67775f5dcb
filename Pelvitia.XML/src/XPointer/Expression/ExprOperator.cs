/*
 * A base for operator expressions that fixes ExpressionKind to KIND_OPERATOR and leaves ResultType
 * and evaluate to subclasses. The four constants give Expression's result type codes under local
 * names.
 */
namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// Base of the operator expressions.
	/// </summary>
	internal abstract class ExprOperator : Expression
	{
		internal const short EXPRESSION_RESULT_TYPE_LOCATION_SET = Expression.TYPE_NODE_SET;
		internal const short EXPRESSION_RESULT_TYPE_BOOLEAN = Expression.TYPE_BOOLEAN;
		internal const short EXPRESSION_RESULT_TYPE_NUMBER = Expression.TYPE_NUMBER;
		internal const short EXPRESSION_RESULT_TYPE_STRING = Expression.TYPE_STRING;

		public virtual short ExpressionKind
		{
			get { return Expression.KIND_OPERATOR; }
		}

		public abstract short ResultType { get; }

		public abstract ExpressionContext evaluate(ExpressionContext ec);
	}
}
