using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath UnaryMinus operator expression calculation class.
    /// </summary>
    internal class OpUnaryMinus : ExprOperator
    {
        private Expression rightExpr;

        public override short ResultType
        {
            get { return EXPRESSION_RESULT_TYPE_NUMBER; }
        }

        /// <summary>
        /// Sets normal value.
        /// </summary>
        public OpUnaryMinus()
        {
            rightExpr = null;
        }

        /// <summary>
        /// XPath UnaryMinus operator expression calculation class.
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpUnaryMinus(Expression rightExpr)
        {
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the UnaryMinus calculation.
        /// <param name="ec">expression context.</param>
        /// <returns>context result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // The operand's context is reused and overwritten with the negated number.
            ExpressionContext result = rightExpr.evaluate(ec);

            // do operation
            double resultDouble = result.ResultAsNumber * -1;

            // set result
            result.Result_double = resultDouble;
            return result;
        }
    }
}
