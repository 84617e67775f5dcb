using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// XPath Vertical line operator expression calculation class.
    /// </summary>
    internal class OpVerticalLine : ExprOperator
    {
        private Expression leftExpr;
        private Expression rightExpr;

        public override short ResultType
        {
            get{ return EXPRESSION_RESULT_TYPE_LOCATION_SET; }
        }

        /// <summary>
        /// Sets normal value.
        /// </summary>
        public OpVerticalLine()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// XPath Vertical line operator expression calculation class.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpVerticalLine(Expression leftExpr, Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Performs the Vertical Line calculation.
        /// <param name="ec">expression context.</param>
        /// <returns>context result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // Both operands are evaluated against the same incoming context.
            ExpressionContext resultLeft = leftExpr.evaluate(ec);
            ExpressionContext resultRight = rightExpr.evaluate(ec);

            // Expression result is Location sets type only.
            if (EXPRESSION_RESULT_TYPE_LOCATION_SET != resultLeft.ResultType
                || EXPRESSION_RESULT_TYPE_LOCATION_SET != resultRight.ResultType)
            {
                // A union accepts location sets only; a number, string or boolean on either side
                // throws.
                throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8205);
            }

            //Stored in the left result
            LocationSet result = resultLeft.ResultAsLocationSet;
            
            //initialize
            int loopSize = resultRight.ContextSize;

            //Copy the right calculation result in the left calculation result.
            for (int i = 0; i < loopSize; i ++) {
                result.addLocation(resultRight.getResultLocation(i));
            }
            resultLeft.Result_LocationSet = result;
            return resultLeft;
        }
    }
}
