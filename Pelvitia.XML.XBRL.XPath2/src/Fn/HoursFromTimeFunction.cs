/*
 * Registers hours-from-time with an optional xs:time argument and reuses
 * HoursFromDateTimeFunction's compiled expression, which reads the Hour of the first item.
 */
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal sealed class HoursFromTimeFunction : HoursFromDateTimeFunction
	{
		private static string[] m_callSpec = {
												 "xs:time?"
											 };

		internal HoursFromTimeFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap,
			SchemaCorpus corpus) :
			base("hours-from-time", m_callSpec, 1, 1,
			baseNamespacePrefixMap, corpus)
		{
		}
	}
}
