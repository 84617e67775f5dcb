/*
 * Implements the descendant axis by reusing the descendant-or-self iterator and discarding its
 * first item, which is the start node itself.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary> This represents descendants axis exprssion "descendant::".</summary>
	/// <seealso cref="ChildAxisExpr">
	/// </seealso>
	/// <seealso cref="DescendantOrSelfAxisExpr">
	/// </seealso>
	internal class DescendantAxisExpr : AxisExpr
	{
		internal override int OptimizeFlags
		{
			get
			{
				return 1;
			}
			
		}
		public DescendantAxisExpr()
		{
			InitBlock();
		}
		private void InitBlock()
		{
		}
		public override ItemIterator eval(Item item, ExprContext context)
		{
			// A non-node context item is reported with ITEM_NOT_A_NODE and, if reporting returns,
			// an empty sequence is returned.
			if (!item.IsNode())
			{
				XPathExprException e = new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new string[]{item.StringValue}, item.toItemIterator(), null);
				e.report(context);
				return NullItemIterator.Instance;
			}
			ItemIterator iter = new DescendantsOrSelfNodeIterator((Node) item);
			iter.next();
			return iter;
		}
	}
}
