using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Kind test without a name: node(), text(), comment(), processing-instruction(), "*" on
	/// elements and node() on the attribute axis.
	/// </summary>
	internal sealed class NodeTypeTest : PathPatternBase
	{
		private readonly byte m_nodeType;

		internal NodeTypeTest(byte nodeType)
		{
			m_nodeType = nodeType;
		}

		internal override byte MatchNodeType
		{
			get
			{
				return m_nodeType;
			}
		}

		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			return AtomicBooleanValue.valueOf(item.IsNode()
				&& (m_nodeType == Pattern.NODE || ((Node) item).Type == m_nodeType));
		}
	}
}
