/*
 * Evaluates the ancestor-or-self axis, starting at the context node itself and walking up through
 * its parents; a non-node context item is reported and gives an empty result.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	
	class AncestorOrSelfAxisExpr:ReverseAxisExpr
	{
		
		public override ItemIterator eval(Item item, ExprContext context)
		{
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new String[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			
			return new AncestorsOrSelfNodeIterator((Node) item);
		}
	}
}
