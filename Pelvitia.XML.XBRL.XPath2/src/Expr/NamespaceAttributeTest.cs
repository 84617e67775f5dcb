using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The wildcard "prefix:*" on attributes: any attribute in the namespace. A null namespace (no
	/// prefix map) matches any attribute.
	/// </summary>
	internal sealed class NamespaceAttributeTest : PathPatternBase
	{
		private readonly string m_namespace;

		internal NamespaceAttributeTest(string namespaceName)
		{
			m_namespace = namespaceName;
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
			if (!item.IsNode() || ((Node) item).Type != Node_Fields.ATTRIBUTE)
				return AtomicBooleanValue.FALSE;
			return AtomicBooleanValue.valueOf(m_namespace == null || m_namespace.Equals(((Node) item).Name.Namespace));
		}
	}
}
