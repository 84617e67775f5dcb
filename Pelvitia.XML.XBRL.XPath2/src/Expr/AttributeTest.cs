using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Name test on the attribute axis; a null name matches any attribute.
	/// </summary>
	internal sealed class AttributeTest : PathPatternBase
	{
		private readonly Name m_name;

		internal AttributeTest(Name name)
		{
			m_name = name;
		}

		internal override Name MatchName
		{
			get
			{
				return m_name;
			}
		}

		internal override byte MatchNodeType
		{
			get
			{
				return Node_Fields.ATTRIBUTE;
			}
		}

		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			return AtomicBooleanValue.valueOf(item.IsNode() && ((Node) item).Type == Node_Fields.ATTRIBUTE
				&& (m_name == null || m_name.Equals(((Node) item).Name)));
		}
	}
}
