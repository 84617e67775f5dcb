namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// Passes on only the nodes of a sequence. Any other item is reported to the context as
	/// error 1 (XPTY0020, item is not a node) and skipped, so that node-set operations go on
	/// instead of throwing.
	/// </summary>
	internal sealed class NodeIterator : ItemIterator
	{
		private readonly ItemIterator m_iter;
		private readonly ExprContext m_context;

		internal NodeIterator(ItemIterator iter, ExprContext context)
		{
			m_iter = iter;
			m_context = context;
		}

		public Node nextNode()
		{
			Item item;
			while ((item = m_iter.next()) != null)
			{
				if (item.IsNode())
				{
					return (Node) item;
				}
				new XPathExprException(XPathExprException.ITEM_NOT_A_NODE, new string[] { item.StringValue },
					item.toItemIterator(), null).report(m_context);
			}
			return null;
		}

		public Item next()
		{
			return nextNode();
		}
	}
}
