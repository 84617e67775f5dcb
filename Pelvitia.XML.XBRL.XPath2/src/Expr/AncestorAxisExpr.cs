/*
 * Evaluates the ancestor axis. A context item that is not a node is reported as an error and gives
 * an empty result; otherwise the parent and its ancestors are returned, nearest first.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	class AncestorAxisExpr:ReverseAxisExpr
	{
		
		public override ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			
			return new AncestorsOrSelfNodeIterator(((Node) item).Parent);
		}
	}
}
