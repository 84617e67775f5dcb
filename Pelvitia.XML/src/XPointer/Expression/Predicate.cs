/*
 * Filters a context's locations by a predicate expression. Each location is made the context in
 * turn, the content expression is evaluated, and the location is kept when the outcome selects it.
 * A number selects by position, any other result selects by its boolean value, and the kept
 * locations form the returned location-set.
 */
using System;
using Pelvitia.XML.XPointer.Location;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Predicate implemention class.
    /// </summary>
    internal class Predicate : Expression
    {
        public virtual short ExpressionKind
        {
            get{ return 0; }
        }

        public virtual short ResultType
        {
            get { return ExprOperator.EXPRESSION_RESULT_TYPE_LOCATION_SET; }
        }

        private Expression content = null;

        /// <summary>
        /// Sets normal value.
        /// </summary>
        public Predicate()
        {
            content = null;
        }

        /// <summary>
        /// Constructor.
        /// <param name="content">Predicate Expression.</param>
        /// </summary>
        internal Predicate(Expression content)
        {
            this.content = content;
        }

        /// <summary>
        /// Performs the predicate calculation.
        /// <param name="ec">expression context.</param>
        /// <returns>context result.</returns>
        /// </summary>
        public virtual ExpressionContext evaluate(ExpressionContext ec)
        {
            ExpressionContext result = new ExpressionContext(ec);
            
            //contextPosition == 0, no change result.
            if (0 == result.ContextSize) {
                // An empty context returns the copy without evaluating the content expression.
                return result;
            }

            //result object
            LocationSet locationResult
                = new Pelvitia.XML.XPointer.Location.Helper.LocationSetImpl();

            //cache
            int contextsize = result.ContextSize;

            //context loop
            for (int i = 1; i <= contextsize; i++) {

                // Positions run from 1. The same result context is reused, and only its position
                // changes on each pass.
                result.ContextPosition_set = i;
                ExpressionContext tempResult = content.evaluate(result);
                
                //result type numeric type
                if (ExprOperator.EXPRESSION_RESULT_TYPE_NUMBER == tempResult.ResultType) {
                    // The cast truncates toward zero. With three locations, [2] keeps only the
                    // second location, and [2.7] also keeps the second.
                    int contextPosition = (int)tempResult.ResultAsNumber;
                    if (i == contextPosition) {
                        locationResult.addLocation(result.ContextLocation);
                    }
                }else{
                    // Any result that is not a number is converted to a boolean, and the location
                    // is kept when that boolean is true.
                    if (tempResult.ResultAsBoolean) {
                       locationResult.addLocation(result.ContextLocation);
                    }
                }
            }
            // set result
            result.Result_LocationSet = locationResult;
            return result;
        }

    }
}
