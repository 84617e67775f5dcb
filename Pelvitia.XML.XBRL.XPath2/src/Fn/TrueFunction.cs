using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// Supports the XPath 2.0 Core Function Library 'true' function.
	/// </summary>
	internal class TrueFunction : XPathFunction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TrueFunction(ExprNamespacePrefixMap baseNamespacePrefixMap,
												SchemaCorpus corpus)
				: base("true", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus) { }

		/// <summary>
		/// The method override to return the 'true' function expression object
		/// </summary>
		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args,
																			Item item)
		{
			// Takes no arguments and always yields the constant true.
			return new BooleanTrueExpr();
		}

		/// <summary>
		/// The empty signature matches the arity range of 0 to 0.
		/// </summary>
		private static string[] m_callSpec = {};
	}
}
