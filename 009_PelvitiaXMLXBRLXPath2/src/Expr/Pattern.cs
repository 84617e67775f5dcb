using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal interface Pattern
    {
        /// <summary>
        /// Evaluates whether the item matches this pattern.
        /// </summary>
        AtomicBooleanValue matches(Item item, ExprContext context);
    }
}
