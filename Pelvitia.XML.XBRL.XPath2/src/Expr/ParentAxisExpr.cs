using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The parent axis: the parent of a node; the root has none.
	/// </summary>
	internal class ParentAxisExpr : AxisExpr
	{
		internal override int OptimizeFlags
		{
			get
			{
				return 0;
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
			Node parent = ((Node) item).Parent;
			return parent != null ? parent.toItemIterator() : NullItemIterator.Instance;
		}
	}
}
