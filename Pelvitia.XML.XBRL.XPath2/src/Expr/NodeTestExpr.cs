using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// An axis step with a node test: the nodes of the axis that match the pattern.
	/// </summary>
	internal sealed class NodeTestExpr : ConvertibleItemIteratorExpr
	{
		private readonly AxisExpr m_axis;
		private readonly Pattern m_pattern;

		internal NodeTestExpr(AxisExpr axis, Pattern pattern)
		{
			m_axis = axis;
			m_pattern = pattern;
		}

		internal override int OptimizeFlags
		{
			get
			{
				return m_axis.OptimizeFlags;
			}
		}

		/// <summary>
		/// On the child axis the test is a pattern on children, which lets "//" become the
		/// descendant axis with the same test.
		/// </summary>
		internal override Pattern getChildrenNodePattern()
		{
			return m_axis is ChildAxisExpr ? m_pattern : null;
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			return new PatternItemIterator(m_axis.eval(item, context), m_pattern, context);
		}

		private sealed class PatternItemIterator : ItemIterator
		{
			private readonly ItemIterator m_iter;
			private readonly Pattern m_pattern;
			private readonly ExprContext m_context;

			internal PatternItemIterator(ItemIterator iter, Pattern pattern, ExprContext context)
			{
				m_iter = iter;
				m_pattern = pattern;
				m_context = context;
			}

			public Item next()
			{
				Item item;
				while ((item = m_iter.next()) != null)
				{
					if (m_pattern.matches(item, m_context).booleanValue())
					{
						return item;
					}
				}
				return null;
			}
		}
	}
}
