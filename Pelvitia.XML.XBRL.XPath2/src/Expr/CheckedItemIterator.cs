namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// Checks a sequence against a sequence type while it is read. Each item goes through the
	/// type's matches, which may replace it (an atomized node, a converted value); the
	/// cardinality is checked on the way: one item too many gives error 7, too few at the end
	/// gives error 8. When throwing is set the error is thrown, otherwise it is reported to the
	/// context and the sequence ends there.
	/// </summary>
	internal sealed class CheckedItemIterator : ItemIterator
	{
		private readonly ItemIterator m_iter;
		private readonly SequenceType m_sequenceType;
		private readonly ExprContext m_context;
		private readonly bool m_throwing;
		private ItemIterator m_matched;
		private int m_count;
		private bool m_done;

		internal CheckedItemIterator(ItemIterator iter, SequenceType sequenceType, ExprContext context, bool throwing)
		{
			m_iter = iter;
			m_sequenceType = sequenceType;
			m_context = context;
			m_throwing = throwing;
		}

		public Item next()
		{
			if (m_done)
			{
				return null;
			}
			try
			{
				for (;;)
				{
					if (m_matched != null)
					{
						Item item = m_matched.next();
						if (item != null)
						{
							if (++m_count > MaxCount)
							{
								throw new XPathExprException(XPathExprException.TOO_MANY_ITEMS_IN_ITEM_SEQUENCE, null,
									item.toItemIterator(), null);
							}
							return item;
						}
						m_matched = null;
					}
					Item source = m_iter.next();
					if (source == null)
					{
						m_done = true;
						if (m_count < MinCount)
						{
							throw new XPathExprException(XPathExprException.TOO_FEW_ITEMS_IN_ITEM_SEQUENCE, null,
								NullItemIterator.Instance, null);
						}
						return null;
					}
					m_matched = m_sequenceType.matches(source, m_context);
				}
			}
			catch (XPathExprException e)
			{
				m_done = true;
				if (m_throwing)
				{
					throw;
				}
				e.report(m_context);
				return null;
			}
		}

		private int MinCount
		{
			get
			{
				switch (m_sequenceType.Cardinality)
				{
					case SequenceType.CARDINALITY_ONE:
					case SequenceType.CARDINALITY_ONE_OR_MORE:
						return 1;
					default:
						return 0;
				}
			}
		}

		private int MaxCount
		{
			get
			{
				switch (m_sequenceType.Cardinality)
				{
					case SequenceType.CARDINALITY_ZERO:
						return 0;
					case SequenceType.CARDINALITY_ONE:
					case SequenceType.CARDINALITY_ZERO_OR_ONE:
						return 1;
					default:
						return int.MaxValue;
				}
			}
		}
	}
}
