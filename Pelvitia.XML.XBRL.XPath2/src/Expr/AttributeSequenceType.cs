using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// Item type attribute(), attribute(name) and attribute(name-or-*, type). A null name
	/// matches any attribute; with a type, the attribute's type must be the type or derive from
	/// it.
	/// </summary>
	internal sealed class AttributeSequenceType : SequenceType
	{
		private readonly Name m_attributeName;
		private readonly SchemaCorpus m_corpus;
		private readonly int m_tp;

		internal AttributeSequenceType()
			: this(null)
		{
		}

		internal AttributeSequenceType(Name attributeName)
			: this(attributeName, null, -1)
		{
		}

		internal AttributeSequenceType(Name attributeName, SchemaCorpus corpus, int tp)
		{
			m_attributeName = attributeName;
			m_corpus = corpus;
			m_tp = tp;
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				Node node = (Node) item;
				if (node.Type == Node_Fields.ATTRIBUTE
					&& (m_attributeName == null || m_attributeName.Equals(node.Name)))
				{
					if (m_corpus == null || m_tp == -1 || m_corpus.isUrType(m_tp))
					{
						return item.toItemIterator();
					}
					int tp = node.SchemaTypeNode;
					if (tp == -1 && node.SchemaNode != -1)
					{
						tp = m_corpus.getTypeOfAttr(node.SchemaNode);
					}
					// Walks up the base types; stops at -1 or at a type that is its own base.
					int last = -1;
					while (tp != -1 && tp != last)
					{
						if (tp == m_tp)
						{
							return item.toItemIterator();
						}
						last = tp;
						tp = m_corpus.getBaseTypeOfType(tp);
					}
				}
			}
			throw new XPathExprException(XPathExprException.ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
