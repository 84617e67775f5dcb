/*
 * Evaluates an ordered numeric comparison and serves as the base for the greater-or-equal,
 * less-than and less-or-equal operators. Those subclasses only override compareNumber, so evaluate
 * keeps the operand handling for all four. Both operands are evaluated, then one of four branches
 * turns them into doubles: location-sets are parsed location by location, and any other result
 * goes through ResultAsNumber. When a location-set is involved the outcome is existential, true at
 * the first value pair that compareNumber accepts. The boolean is stored in the left operand's
 * context, which is returned.
 */
using System;
using System.Globalization;

using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Xpointer GreaterThan operater expression class.
    /// </summary>
    internal class OpGreaterThan : ExprOperator
    {
        /// <summary>
        /// Private, so subclasses reach the operands only through the base constructors and through
        /// this class's evaluate.
        /// </summary>
        private Expression leftExpr;
        private Expression rightExpr;

        public override short ResultType
        {
            get{ return EXPRESSION_RESULT_TYPE_BOOLEAN; }
        }

        /// <summary>
        /// Sets normal value.
        /// </summary>
        protected internal OpGreaterThan()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpGreaterThan(Expression leftExpr, Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Comparison of right operand and left operand.
        /// <param name="ec">expression context.</param>
        /// <returns>result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            ExpressionContext resultLeft = leftExpr.evaluate(ec);
            ExpressionContext resultRight = rightExpr.evaluate(ec);

            short leftType = resultLeft.ResultType;
            short rightType = resultRight.ResultType;

            // Starts false, so an empty location-set on any location-set side leaves the result
            // false.
            bool result = false;
            double digitRight;
            double digitLeft;
            
            //----compareType--- LocationSet
            if ((ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == leftType)
                && (ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType)){
                int leftLocationSetSize = resultLeft.ContextSize;
                int rightLocationSetSize = resultRight.ContextSize;
                for (int i = 0; i < leftLocationSetSize; i ++) {
                    try {
                        // double.Parse uses the invariant culture. Text that is not a number
                        // becomes NaN, and every ordered comparison with NaN is false.
                        digitLeft = double.Parse(resultLeft.getResultLocation(i).StringValue, CultureInfo.InvariantCulture);
                    } catch (FormatException){ 
                        digitLeft = double.NaN; // NOT A NUMBER
                    }
                    // Each left value is parsed once and tried against every right value. The
                    // inner break leaves this loop, and the check below it leaves the outer loop.
                    for (int j = 0; j < rightLocationSetSize; j ++) {
                        try {
                            digitRight = double.Parse(resultRight.getResultLocation(j).StringValue, CultureInfo.InvariantCulture);
                        } catch (FormatException){ 
                            digitRight = double.NaN; // NOT A NUMBER
                        }
                        result = compareNumber(digitLeft,digitRight);
                        if (result) break;
                    }
                    if(result) break;
                }
            //----compareType--- LocationSet & Number
            }else if(ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == leftType){
                // Here the left side is a location-set and the right side is not, since the
                // both-sets case was taken above, so the right side is converted once. For
                // example, OpGreaterThan with left {"3","x"} against 2 tries 3 > 2 and is true at
                // i=0. OpLessThan on the same input tries 3 < 2, which is false, then NaN < 2,
                // also false, so its result is false.
                digitRight = resultRight.ResultAsNumber;
                int leftLocationSetSize = resultLeft.ContextSize;
                for (int i = 0; i < leftLocationSetSize; i ++) {
                     String leftTxt = resultLeft.getResultLocation(i).StringValue;
                    try {
                        digitLeft = double.Parse(leftTxt, CultureInfo.InvariantCulture);
                    } catch (FormatException){
                        digitLeft = double.NaN;
                    }
                    result = compareNumber(digitLeft, digitRight);
                    if (result) break;
                }
            //----compareType--- Number & LocationSet
            }else if(ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType){
                // Mirrors the branch above with the location-set on the right. The number stays on
                // the left, so compareNumber keeps the operand order.
                digitLeft = resultLeft.ResultAsNumber;
                int rightLocationSetSize = resultRight.ContextSize;
                for (int i = 0; i < rightLocationSetSize; i ++) {
                    String rightTxt = resultRight.getResultLocation(i).StringValue;
                    try {
                        digitRight = double.Parse(rightTxt, CultureInfo.InvariantCulture);
                    } catch (FormatException){
                        digitRight = double.NaN;// NOT A NUMBER
                    }
                    result = compareNumber(digitLeft, digitRight);
                    if (result) break;
                }
            //----compareType--- NumberType
            }else{
                // Neither side is a location-set, so strings and booleans alike are converted
                // through ResultAsNumber and compared once.
                digitLeft = resultLeft.ResultAsNumber;
                digitRight = resultRight.ResultAsNumber;
                result = compareNumber(digitLeft, digitRight);
            }
            //propaty initialize
            resultLeft.Result_bool = result;
            return resultLeft;
        }
        /// <summary>
        /// Numeric comparison.
        /// <returns> ture:left > right, false:legt <= right</returns>
        /// </summary>
        protected internal virtual bool compareNumber(double left, double right)
        {
            // Overridden by each subclass. A NaN on either side makes every one of the four
            // comparisons false.
            return (left > right);
        }
    }
}
