/*
 * Compiles the zero-argument false call straight into a BooleanFalseExpr, ignoring both the empty
 * argument array and the expression item.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;
using Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	internal class FalseFunction : XPathFunction
	{
		private static readonly string[] m_callSpec = {};

		internal FalseFunction(
			ExprNamespacePrefixMap baseNamespacePrefixMap, SchemaCorpus corpus) :
			base("false", baseNamespacePrefixMap, m_callSpec, 0, 0, corpus)
		{
		}

		protected internal override ConvertibleExpr makeCallExpr(ConvertibleExpr[] args, Item exprItem)
		{
			return new BooleanFalseExpr();
		}
	}
}
