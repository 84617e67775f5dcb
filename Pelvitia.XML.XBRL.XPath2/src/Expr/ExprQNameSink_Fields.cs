/*
 * Four short constants, 0 to 3, tag the role a qualified name plays in an expression.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public sealed class ExprQNameSink_Fields
    {
        public const short ROLE_FUNCTION = 0;
        public const short ROLE_GLOBAL_VARIABLE_REF = 1;
        public const short ROLE_LOCAL_VARIABLE_DECL = 2;
        public const short ROLE_LOCAL_VARIABLE_REF = 3;
    }
}
