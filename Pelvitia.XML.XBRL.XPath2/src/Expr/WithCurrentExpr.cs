/*
 * Declares an internal class with no fields or methods, so it holds no state or behavior.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr{
internal class WithCurrentExpr
{
}
}
