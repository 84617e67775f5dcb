/*
 * Evaluates a path step. The left expression, or the document root when there is no left
 * expression, produces a location-set. The right expression is then evaluated once with each of
 * those locations as the context, and all its results are gathered into one location-set. The
 * incoming context and each intermediate result must be location-sets, otherwise an
 * XPointerException is raised. With no right expression, the left result is returned as it is.
 */
using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    using Location = Pelvitia.XML.XPointer.Location.Location;

    internal class OpSlash : ExprOperator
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
        public OpSlash()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpSlash(Expression leftExpr,Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// evaluate context
        /// <param name="ec">expression context.</param>
        /// <returns>context result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            //throw exception
            if (EXPRESSION_RESULT_TYPE_LOCATION_SET != ec.ResultType) {
                // A context holding a number, string or boolean cannot be stepped from, so only a
                // location-set context is accepted.
                throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8205);
            }

            //get result context
            ExpressionContext result = new ExpressionContext(ec);

            //contextPosition == 0, no change result
            if (0 == ec.ContextSize) {
                // When the context is empty, the copy made above is returned unchanged and neither
                // operand is evaluated.
                return result;
            }

            //result object
            LocationSet locationResult
                = new Pelvitia.XML.XPointer.Location.Helper.LocationSetImpl();

            // add Root Location.
            if (null == leftExpr) {
                // A missing left operand makes the path start from ec.RootLocation, giving a
                // one-location set.
                locationResult.addLocation(ec.RootLocation);
                result.Result_LocationSet = locationResult;
            } else {
                result = leftExpr.evaluate(result);
            }

            //throw exception
            if (EXPRESSION_RESULT_TYPE_LOCATION_SET != result.ResultType) {
                throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8205);
            }

            // next child loacation get
            if (null != rightExpr) {

                //clear context set
                locationResult.clear();
                int locationSetSize = result.ContextSize;

                // Positions are 1-based, so i runs from 1 to the size inclusive. Setting
                // ContextPosition_set selects the location that the right expression starts from.
                for (int i = 1; i <= locationSetSize; i++) {
                    //context select
                    result.ContextPosition_set = i;
                    ExpressionContext tempResult = rightExpr.evaluate(result);
                    
                    //throw xpointer syntax exception
                    if (EXPRESSION_RESULT_TYPE_LOCATION_SET != rightExpr.ResultType)
                    {
                        // This checks the right expression's declared ResultType, not the type of
                        // tempResult.
                        throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8205);
                    }
                    
                    //variable initialize
                    int loopSize = tempResult.ContextSize;
                    
                    for (int j = 0; j < loopSize; j++) {
                        Location loc = tempResult.getResultLocation(j);
                        // Results are appended in context order, so the locations reached from the
                        // first context come before those reached from the second.
                        locationResult.addLocation(loc);
                    }
                }
                // The collected set replaces the left result in the same context object, which is
                // then returned.
                result.Result_LocationSet = locationResult;
            }
            //return location set on the XPath.
            return result;
        }
    }
}
