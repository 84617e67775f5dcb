/*
 * Declares a receiver for expression errors passed as XPathExprException objects.
 */
#pragma warning disable 108



namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExprErrorHandler
    {
        void error(XPathExprException exprError);
    }
}
