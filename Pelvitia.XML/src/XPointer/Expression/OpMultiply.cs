using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath Multiply operator expression calculation class.
    /// </summary>
    internal class OpMultiply : ExprOperator
    {
        private Expression leftExpr;
        private Expression rightExpr;

        public override short ResultType
        {
            get { return EXPRESSION_RESULT_TYPE_NUMBER; }
        }
        
        /// <summary>
        /// Sets normal value.
        /// </summary>
        public OpMultiply()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// XPath Multiply operator expression calculation class.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpMultiply(Expression leftExpr,Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the Multiply calculation.
        /// <param name="ec">expression context.</param>
        /// <returns>Calculation result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // Both operands are always evaluated. The left context is reused and overwritten with
            // the product.
            ExpressionContext result = leftExpr.evaluate(ec);
            ExpressionContext rightresult = rightExpr.evaluate(ec);

            // do operation
            double resultDouble = result.ResultAsNumber
                * rightresult.ResultAsNumber;

            // set result
            result.Result_double = resultDouble;
            return result;
        }

    }
}
