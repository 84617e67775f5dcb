/*
 * Applies an expression to a node and to every descendant, merging the results with a union
 * iterator. It recurses by composing itself over the node's children, so each child subtree is
 * handled the same way.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	
	internal class SubtreeExpr:ConvertibleItemIteratorExpr
	{
		private readonly ConvertibleItemIteratorExpr expr;

		internal override int OptimizeFlags
		{
			get
			{
				return 1;
			}
		}

		internal SubtreeExpr(ConvertibleItemIteratorExpr expr)
		{
			this.expr = expr;
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			// A non-node item is reported through the context and yields an empty sequence.
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new System.String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			Node node = (Node) item;
			return new UnionNodeIterator(expr.eval(node, context), new SequenceComposeNodeIterator(node.Children, this, context), context);
		}
	}
}
