/*
 * Tests whether an item matches a schema-element sequence type for one element declaration. The
 * item is returned as a one-item sequence or a type-mismatch error is thrown. An element matches
 * when its declaration is the expected one or passes the corpus's substitution check. It also
 * matches when it has the same namespace and local name and a type equal to or derived from the
 * expected type.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator; 
	
	internal sealed class SchemaElementSequenceType:SequenceType
	{
		private readonly SchemaCorpus m_corpus;
		private readonly int m_elem;
		private readonly int m_tp;
		private readonly System.String m_namespaceName;
		private readonly System.String m_localName;

		internal SchemaElementSequenceType(SchemaCorpus corpus, int elem)
		{
			m_corpus = corpus;
			m_elem = elem;
			m_namespaceName = corpus.getTargetNamespaceNameOfElem(m_elem);
			m_localName = corpus.getNameOfElem(m_elem);
			m_tp = corpus.getTypeOfElem(m_elem);
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
				Node n = (Node) item;
				// Only element nodes validated against this same corpus instance are considered;
				// the corpus is compared by reference.
				if (n.Type == Node_Fields.ELEMENT && m_corpus == n.SchemaCorpus)
				{
					int el;
					// The corpus's substitution check is consulted before the name-and-type
					// fallback below.
					if ((el = n.SchemaNode) == m_elem || m_corpus.isSubstitutableElemByAnother(m_elem, el))
					{
						return item.toItemIterator();
					}
					else
					{
						System.String ns = m_corpus.getTargetNamespaceNameOfElem(el);
						System.String ln = m_corpus.getNameOfElem(el);
						if ((ns == null && m_namespaceName == null)
							|| (ns != null && ns.Equals(m_namespaceName)))
						{
							if (ln.Equals(m_localName))
							{
								int tp;
								// When the node has no type annotation (-1), its declaration's
								// type is used. The base-type walk below then ends at -1 or where
								// a type's base is itself.
								if ((tp = n.SchemaTypeNode) == - 1)
								{
									tp = m_corpus.getTypeOfElem(el);
								}
								int last = - 1;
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
			throw new XPathExprException(XPathExprException.SCHEMA_ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
