using Pelvitia.XML.XPointer.Location;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
    /// <summary>
    /// Xpointer LessEqual operater expression class.
    /// </summary>
    internal class OpLessEqual : OpGreaterThan
    {
        /// <summary>
        /// Sets normal value.
        /// </summary>
        protected internal OpLessEqual()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// <param name="leftExpr">Left context.</param>
        /// <param name="rightExpr">Right context.</param>
        /// </summary>
        internal OpLessEqual(Expression leftExpr, Expression rightExpr)
            : base(leftExpr, rightExpr)
        {
        }

        /// <summary>
        /// Numeric comparison.
        /// <returns> ture:left <= right, false:legt > right</returns>
        /// </summary>
        protected internal override bool compareNumber(double left, double right)
        {
            // The left and right order is kept from the base, so this is true when left <= right;
            // for example, 2 <= 3.
            return (left <= right);
        }
    }
}
