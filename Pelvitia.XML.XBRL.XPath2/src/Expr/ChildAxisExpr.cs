using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The child axis: the children of a node in document order.
	/// </summary>
	internal class ChildAxisExpr : AxisExpr
	{
		internal override int OptimizeFlags
		{
			get
			{
				return 3;
			}
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			// A non-node context item is reported and gives an empty sequence.
			if (!item.IsNode())
			{
				new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new string[] { item.StringValue }, item.toItemIterator(), null).report(context);
				return NullItemIterator.Instance;
			}
			return ((Node) item).Children;
		}
	}
}
