/*
 * Implements the self axis. A node context item yields itself as a one-item sequence; a non-node
 * is reported and yields nothing.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	internal class SelfAxisExpr:AxisExpr
	{
		private void InitBlock()
		{
		}

		internal override int OptimizeFlags
		{
			get
			{
				return 3;
			}
		}

		public override Pelvitia.XML.XBRL.XPath2.DM.ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE,
					new System.String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			return item.toItemIterator();
		}

		/// <summary>
		/// Composing the self axis with a following step drops the self step and returns that step
		/// alone, converted to an item-iterator expression if it is not one already.
		/// </summary>
		internal override ConvertibleItemIteratorExpr compose(ConvertibleExpr expr)
		{
			InitBlock();
			if ((expr is ConvertibleItemIteratorExpr))
				return (ConvertibleItemIteratorExpr) expr;
			return expr.makeItemIteratorExpr();
		}
	}
}
