using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath Mod operator expression calculation class.
    /// </summary>
    internal class OpMod : ExprOperator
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
        public OpMod()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// XPath Mod operator expression calculation class.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpMod(Expression leftExpr,Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the Mod calculation.
        /// <param name="ec">expression context.</param>
        /// <returns>context result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // Both operands are always evaluated. The left context is reused and overwritten with
            // the remainder.
            ExpressionContext result = leftExpr.evaluate(ec);
            ExpressionContext rightresult = rightExpr.evaluate(ec);

            // do operation
            double resultDouble = result.ResultAsNumber
                % rightresult.ResultAsNumber;

            // set result
            result.Result_double = resultDouble;
            return result;
        }
    }
}
