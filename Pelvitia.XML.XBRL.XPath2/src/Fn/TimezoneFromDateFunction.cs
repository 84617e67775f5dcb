using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'timezone-from-date' function.
	/// </summary>
	internal sealed class TimezoneFromDateFunction : TimezoneFromDateTimeFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TimezoneFromDateFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
										 SchemaCorpus corpus)
				: base("timezone-from-date", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus) { }

		/// <summary>
		/// Only the name and signature differ. Evaluation is inherited from timezone-from-dateTime.
		/// </summary>
		private static string[] m_callSpec = {"xs:date?"};
	}
}
