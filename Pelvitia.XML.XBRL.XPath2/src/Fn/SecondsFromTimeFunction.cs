/*
 * Implements seconds-from-time by inheriting the whole evaluation of seconds-from-dateTime and
 * changing only the registered name and the call spec, which accepts zero or one xs:time; arity is
 * fixed at one.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
    /// <summary>
    /// Defines the <code>seconds-from-time</code> function.
    /// </summary>
    internal sealed class SecondsFromTimeFunction : SecondsFromDateTimeFunction
    {
        internal SecondsFromTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) : base("seconds-from-time", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus)
        {

        }

        /* ================================================================================= */

        private static string[] m_callSpec = {"xs:time?"};
    }
}
