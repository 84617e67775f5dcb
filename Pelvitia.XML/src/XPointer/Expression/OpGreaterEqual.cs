using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Xpointer GreaterEqual operater expression class.
    /// </summary>
    internal class OpGreaterEqual : OpGreaterThan
    {
        /// <summary>
        /// Sets normal value.
        /// </summary>
        protected internal OpGreaterEqual()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpGreaterEqual(Expression leftExpr, Expression rightExpr)
            : base(leftExpr, rightExpr)
        {
        }

        /// <summary>
        /// Numeric comparison.
        /// <returns> ture:left >= right, false:legt < right</returns>
        /// </summary>
        protected internal override bool compareNumber(double left, double right)
        {
            // This differs from the base only here; for example, 3 >= 3 is true, and NaN on either
            // side gives false.
            return (left >= right);
        }
    }
}
