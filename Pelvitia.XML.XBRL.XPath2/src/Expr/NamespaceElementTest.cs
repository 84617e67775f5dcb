using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// The wildcard "prefix:*" on elements: any element in the namespace. A null namespace (no
	/// prefix map) matches any element.
	/// </summary>
	internal sealed class NamespaceElementTest : PathPatternBase
	{
		private readonly string m_namespace;

		internal NamespaceElementTest(string namespaceName)
		{
			m_namespace = namespaceName;
		}

		internal override byte MatchNodeType
		{
			get
			{
				return Node_Fields.ELEMENT;
			}
		}

		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			if (!item.IsNode() || ((Node) item).Type != Node_Fields.ELEMENT)
				return AtomicBooleanValue.FALSE;
			return AtomicBooleanValue.valueOf(m_namespace == null || m_namespace.Equals(((Node) item).Name.Namespace));
		}
	}
}
