/*
 * Tests whether an item matches a schema-attribute sequence type for one attribute declaration.
 * The item is passed through as a one-item sequence or a type-mismatch error is thrown. The
 * declaration's namespace, local name and type are read from the schema corpus once, in the
 * constructor, and reused by every match.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	
	internal sealed class SchemaAttributeSequenceType:SequenceType
	{
		private readonly SchemaCorpus m_corpus;
		private readonly int m_attr;
		private readonly int m_tp;
		private readonly System.String m_namespaceName;
		private readonly System.String m_localName;

		internal SchemaAttributeSequenceType(SchemaCorpus corpus, int attr)
		{
			m_corpus = corpus;
			m_attr = attr;
			m_namespaceName = corpus.getTargetNamespaceNameOfAttr(m_attr);
			m_localName = corpus.getNameOfAttr(m_attr);
			m_tp = corpus.getTypeOfAttr(m_attr);
		}
		
		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				Node n = (Node) item;
				// Only attribute nodes validated against this same corpus instance are considered;
				// the corpus is compared by reference.
				if (n.Type == Node_Fields.ATTRIBUTE 
					&& m_corpus == n.SchemaCorpus)
				{
					int at;
					if ((at = n.SchemaNode) == m_attr)
					{
						return item.toItemIterator();
					}
					else
					{
						// A different declaration still matches if it has the same namespace, with
						// two nulls counting as equal, and the same local name, and its type
						// equals the expected type or derives from it.
						System.String ns = m_corpus.getTargetNamespaceNameOfAttr(at);
						System.String ln = m_corpus.getNameOfAttr(at);
						if ((ns == null && m_namespaceName == null)
							|| (ns != null && ns.Equals(m_namespaceName)))
						{
							if (ln.Equals(m_localName))
							{
								int tp;
								// When the node carries no type annotation (-1), the declaration's
								// own type is used instead.
								if ((tp = n.SchemaTypeNode) == - 1)
								{
									tp = m_corpus.getTypeOfAttr(at);
								}
								int last = - 1;
								// The walk climbs base types until none remains (-1) or a type's
								// base is the type itself, which ends the loop. For a chain T,
								// then B, then B again, it checks T and B and stops.
								while (tp != - 1 && last != tp)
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
					}
				}
			}
			throw new XPathExprException(XPathExprException.SCHEMA_ATTRIBUTE_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
