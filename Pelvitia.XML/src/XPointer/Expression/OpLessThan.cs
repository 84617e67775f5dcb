using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Xpointer LessThan operater expression class.
    /// </summary>
    internal class OpLessThan : OpGreaterThan
    {
        /// <summary>
        /// Sets normal value.
        /// </summary>
        protected internal OpLessThan()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpLessThan(Expression leftExpr, Expression rightExpr)
            : base(leftExpr, rightExpr)
        {
        }

        /// <summary>
        /// Numeric comparison.
        /// <returns> ture:left < right, false:legt >= right</returns>
        /// </summary>
        protected internal override bool compareNumber(double left, double right)
        {
            // This is true only when left is strictly smaller; 3 < 3 is false, and any NaN gives
            // false.
            return (left < right);
        }
    }
}
