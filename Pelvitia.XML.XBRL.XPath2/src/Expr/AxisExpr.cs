/*
 * Base for axis expressions, with defaults that wrap a predicate in a FilterExpr and leave results
 * in the order they are produced; ReverseAxisExpr overrides the ordering hook.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	abstract class AxisExpr:ConvertibleItemIteratorExpr
	{
		
		internal virtual ConvertibleItemIteratorExpr makeFilterExpr(ConvertibleItemIteratorExpr expr, BooleanExpr predicate)
		{
			return new FilterExpr(expr, predicate);
		}
		
		internal virtual ConvertibleItemIteratorExpr makeDocumentOrderExpr(ConvertibleItemIteratorExpr expr)
		{
			return expr;
		}
	}
}
