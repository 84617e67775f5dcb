/*
 * Holds the sentinel -1 that a function's MaxArity uses for no upper limit.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public struct Function_Fields
    {
        public static readonly int UNBOUNDED = - 1;
    }
}
