using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath Or operator expression calculation class.
    /// </summary>
    internal class OpOr : ExprOperator
    {
        private Expression leftExpr;
        private Expression rightExpr;

        public override short ResultType
        {
            get{ return EXPRESSION_RESULT_TYPE_BOOLEAN; }
        }

        /// <summary>
        /// Sets normal value.
        /// </summary>
        public OpOr()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpOr(Expression leftExpr,Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the calculation of boolean or.
        /// <param name="ec">expression context.</param>
        /// <returns>Calculation result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // This short-circuits: the right operand is evaluated only when the left one is false.
            // The returned context is whichever side was evaluated last.
            ExpressionContext result = leftExpr.evaluate(ec);
            if (!result.ResultAsBoolean) {
                result = rightExpr.evaluate(ec);
            }
            // This forces the result type to boolean regardless of which side produced it.
            result.Result_bool = result.ResultAsBoolean;
            return result;
        } 
    }
}
