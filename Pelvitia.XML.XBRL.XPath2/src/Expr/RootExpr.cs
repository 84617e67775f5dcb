/*
 * Evaluates a wrapped expression against the root of the context node's tree instead of the node
 * itself; a context item that is not a node is reported as an error and gives an empty sequence.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	
	/// <summary>
	/// Evaluates the inner expression from the root of the context node's tree.
	/// </summary>
	internal class RootExpr:ConvertibleItemIteratorExpr
	{
		private readonly ItemIteratorExpr expr;

		internal RootExpr(ConvertibleExpr expr)
		{
			// The inner expression is converted to an item-iterator form once, at construction,
			// and reused on every evaluation.
			this.expr = expr.makeItemIteratorExpr();
		}

		public override Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			return expr.eval(((Node) item).Root, context);
		}
	}
}
