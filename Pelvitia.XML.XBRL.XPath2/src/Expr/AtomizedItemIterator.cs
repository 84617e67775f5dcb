namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// Atomizes a sequence: each node is replaced by the items of its typed value, and atomic
	/// values pass through.
	/// </summary>
	internal sealed class AtomizedItemIterator : ItemIterator
	{
		private readonly ItemIterator m_iter;
		private readonly ExprContext m_context;
		private ItemIterator m_typedValue;

		internal AtomizedItemIterator(ItemIterator iter, ExprContext context)
		{
			m_iter = iter;
			m_context = context;
		}

		public Item next()
		{
			for (;;)
			{
				if (m_typedValue != null)
				{
					Item value = m_typedValue.next();
					if (value != null)
					{
						return value;
					}
					m_typedValue = null;
				}
				Item item = m_iter.next();
				if (item == null || !item.IsNode())
				{
					return item;
				}
				m_typedValue = XPathDataModelHelper.typedValueOf((Node) item, m_context);
			}
		}
	}
}
