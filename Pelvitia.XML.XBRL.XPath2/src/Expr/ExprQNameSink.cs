/*
 * Declares a receiver for each qualified name, given with a role code and a position.
 */
#pragma warning disable 108


using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExprQNameSink
    {
        void qname(short role, Name name, int pos);
    }
}
