/*
 * Registers day-from-date by reusing the day-from-dateTime evaluation with an xs:date? signature;
 * only the name and call spec differ.
 */
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal sealed class DayFromDateFunction : DayFromDateTimeFunction
	{
		private static string[] m_callSpec = new string[] { "xs:date?" };

		internal DayFromDateFunction(ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) 
		  : base("day-from-date", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus)
		{}
	}
}
