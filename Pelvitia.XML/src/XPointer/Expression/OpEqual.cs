/*
 * Evaluates the XPath equality operator. Both operand expressions are evaluated against the same
 * context, and compare picks a rule from the pair of result types. The boolean outcome is written
 * into the left operand's context, which is returned as the result. A boolean on either side
 * forces a boolean comparison, a number against a number or a string compares numerically, and a
 * string against a string compares by value. When a location-set is involved the test is
 * existential: it is true as soon as one location's string or number value matches. Type pairs
 * outside these rules raise an XPointerException.
 */
using System;

using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Xpointer Equal operater expression class.
    /// </summary>
    internal class OpEqual : ExprOperator
    {
        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves both null, so
        /// evaluate needs operands supplied before it runs.
        /// </summary>
        private Expression leftExpr;
        private Expression rightExpr;

        public override short ResultType
        {
            get{ return ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN; }
        }

        /// <summary>
        /// Sets normal value.
        /// </summary>
        public OpEqual()
        {
            leftExpr = null;
            rightExpr = null;
        }

        /// <summary>
        /// a = b
        /// <param name="leftExpr">left context.</param>
        /// <param name="rightExpr">right context.</param>
        /// </summary>
        internal OpEqual(Expression leftExpr, Expression rightExpr)
        {
            this.leftExpr = leftExpr;
            this.rightExpr = rightExpr;
        }

        /// <summary>
        /// Equal operation.
        /// <param name="ec">expression context.</param>
        /// <returns>result.</returns>
        /// </summary>
        public override ExpressionContext evaluate(ExpressionContext ec)
        {
            // Both sides are always evaluated, left first, before compare looks at their types;
            // equality does no short-circuiting.
            ExpressionContext resultLeft = leftExpr.evaluate(ec);
            ExpressionContext resultRight = rightExpr.evaluate(ec);
            bool result;
            result = compare(resultLeft, resultRight);
            // The left context is reused to carry the result, so the value it held is overwritten
            // by the boolean.
            resultLeft.Result_bool = result;
            return resultLeft;
        }

        /// <summary>
        /// Performs comparison operation.
        /// <param name="resultLeft">Left process result.</param>
        /// <param name="resultRight">Right process result.</param>
        /// <returns>Comparison results.</returns>
        /// </summary>
        private bool compare(ExpressionContext resultLeft,
            ExpressionContext resultRight)
        {
            short leftType = resultLeft.ResultType;
            short rightType = resultRight.ResultType;

            // xpointer 4.4.4(2)
            // "object1" type is boolean
            if (ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN == leftType)
            {
                // All four right types are accepted, so with a boolean on the left, the right
                // operand is converted with ResultAsBoolean whatever its type.
                if ((ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType)
                    || (ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == rightType)
                    || (ExprOperator.EXPRESSION_RESULT_TYPE_STRING == rightType)
                    || (ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN == rightType))
                {
                    return resultLeft.ResultAsBoolean
                        == resultRight.ResultAsBoolean;
                }
            }

            // xpointer 4.4.4(3)
            // "object1" type is number
            if (ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == leftType)
            {
                if (ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN == rightType)
                {
                    return resultLeft.ResultAsBoolean
                        == resultRight.ResultAsBoolean;
                }
                // A string on the right goes through ResultAsNumber, so a number against a string
                // is compared numerically, not as text.
                if ((ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == rightType)
                    || (ExprOperator.EXPRESSION_RESULT_TYPE_STRING == rightType))
                {
                     return resultLeft.ResultAsNumber
                         == resultRight.ResultAsNumber;
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType)
                {
                    // The arguments are swapped so that the helper always receives the
                    // location-set first and the number second.
                    return compareLocationSetAndNumber(resultRight,resultLeft);
                }
            }

            // xpointer 4.4.4(4)
            // "object1" type is string
            if (ExprOperator.EXPRESSION_RESULT_TYPE_STRING == leftType)
            {
                if (ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN == rightType)
                {
                    return resultLeft.ResultAsBoolean
                        == resultRight.ResultAsBoolean;
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == rightType)
                {
                    return resultLeft.ResultAsNumber
                        == resultRight.ResultAsNumber;
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_STRING == rightType)
                {
                    // String.Equals on two strings is an ordinal, case-sensitive comparison, so
                    // "A" and "a" are not equal.
                    return resultLeft.ResultAsString.Equals(
                        resultRight.ResultAsString);
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType)
                {
                    return compareLocationSetAndString(resultRight, resultLeft);
                }
            }

            // xpointer 4.4.4(5)
            // "object1" type is location-set.
            if (ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == leftType)
            {
                if (ExprOperator.EXPRESSION_RESULT_TYPE_BOOLEAN == rightType)
                {
                    return resultLeft.ResultAsBoolean 
                        == resultRight.ResultAsBoolean;
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == rightType)
                {
                     return compareLocationSetAndNumber(resultLeft, resultRight);
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_STRING == rightType)
                {
                    return compareLocationSetAndString(resultLeft, resultRight);
                }
                if (ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET == rightType)
                {
                    // The sizes are read once. With an empty set on either side no pair exists,
                    // and the result is false.
                    int leftSize = resultLeft.ContextSize;
                    int rightSize = resultRight.ContextSize;

                    for (int i = 0; i < leftSize; i ++) {
                        String leftStr 
                            = resultLeft.getResultLocation(i).StringValue;
                        for (int j = 0; j < rightSize; j ++) {
                            String rightStr
                                = resultRight.getResultLocation(j).StringValue;
                            // Returns true on the first pair of locations with equal string
                            // values. For example, {"a","b"} against {"c","b"} matches at i=1,
                            // j=1, after three unequal pairs.
                            if (leftStr.Equals(rightStr)) {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }

            // Reached only when a type code is none of the four handled ones, because each branch
            // above covers all four right types.
            throw new XPointerException(ErrorCode.SEMANTIC_ERR, 8204);
        }

        /// <summary>
        /// Performs a comparison of location-set type and number type.
        /// <param name="locationSetTypeResult">Location-set type calculation
        /// result.</param>
        /// <param name="numberTypeResult">Number type calculation result.</param>
        /// <returns>Comparison results.</returns>
        /// </summary>
        private bool compareLocationSetAndNumber(
            ExpressionContext locationSetTypeResult,
            ExpressionContext numberTypeResult)
        {
            int locationSetSize = locationSetTypeResult.ContextSize;
            // The number is computed once. Each location is then converted with
            // FuncNumber.parseLocationToNumber and compared with ==.
            double rightDigit = numberTypeResult.ResultAsNumber;

            for (int i = 0; i < locationSetSize; i ++) {
                double leftDigit = FuncNumber.parseLocationToNumber(
                    locationSetTypeResult.getResultLocation(i));
                // Plain double equality, so a location whose value converts to NaN never matches,
                // and an empty set yields false.
                if (leftDigit == rightDigit) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Performs a comparison of location-set type and string type.
        /// <param name="locationSetTypeResult">Location-set type calculation
        /// result.</param>
        /// <param name="stringTypeResult">string type calculation result.</param>
        /// <returns>Comparison results.</returns>
        /// </summary>
        private bool compareLocationSetAndString(
            ExpressionContext locationSetTypeResult,
            ExpressionContext stringTypeResult)
        {
            int locationSetSize = locationSetTypeResult.ContextSize;
            String rightStr = stringTypeResult.ResultAsString;

            for (int i = 0; i < locationSetSize; i ++) {
                String leftStr
                    = locationSetTypeResult.getResultLocation(i).StringValue;
                // True at the first location whose string value equals the string operand. For
                // example, locations "x","y" against "y" return true at i=1.
                if (leftStr.Equals(rightStr)) {
                    return true;
                }
            }
            return false;
        }
    }
}
