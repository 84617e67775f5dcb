using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'timezone-from-time' function.
	/// </summary>
	internal sealed class TimezoneFromTimeFunction : TimezoneFromDateTimeFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TimezoneFromTimeFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
										 SchemaCorpus corpus)
				: base("timezone-from-time", m_callSpec, 1, 1, baseNamespacePrefixMap, corpus) { }

		/// <summary>
		/// Only the name and signature differ. Evaluation is inherited from timezone-from-dateTime.
		/// </summary>
		private static string[] m_callSpec = {"xs:time?"};
	}
}
