/*
 * Declares an internal class with no members, fields or behavior.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal class GlobalVariableRefExpr
    {
    }
    
}
