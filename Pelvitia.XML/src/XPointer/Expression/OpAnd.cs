using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath And operator expression calculation class.
    /// </summary>
    internal class OpAnd : ExprOperator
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
        public OpAnd()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpAnd(Expression leftExpr,Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the calculation of boolean and.
        /// <param name="ec">expression context.</param>
        /// <returns>Calculation result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // This short-circuits: the right operand is evaluated only when the left one is true.
            // The returned context is whichever side was evaluated last.
            ExpressionContext result = leftExpr.evaluate(ec);
            if (result.ResultAsBoolean) {
                result = rightExpr.evaluate(ec);
            }
            // This forces the result type to boolean, so a location set or number from either side
            // becomes true or false here.
            result.Result_bool = result.ResultAsBoolean;
            return result;
        }

    }
}
