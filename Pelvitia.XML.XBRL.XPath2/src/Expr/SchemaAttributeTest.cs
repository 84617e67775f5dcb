/*
 * Tests whether an item is an attribute node whose namespace and local name equal those of one
 * attribute declaration in a schema corpus. Both names are looked up from the stored namespace and
 * attribute indices on each call, and the node's type annotation is never consulted.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	
	/// <summary>
	/// Node test for schema-attribute(): matches only on namespace and local name.
	/// </summary>
	internal class SchemaAttributeTest:PathPatternBase
	{
		private readonly SchemaCorpus m_corpus;
		private readonly int m_namespace;
		private readonly int m_attr;
		override internal byte MatchNodeType
		{
			get
			{
				return Node_Fields.ATTRIBUTE;
			}
			
		}

		private void  InitBlock()
		{
		}
		internal SchemaAttributeTest(SchemaCorpus corpus, int ns, int attr):base()
		{
			InitBlock();
			m_corpus = corpus;
			m_namespace = ns;
			m_attr = attr;
		}

		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			if (item.IsNode() && ((Node) item).Type == Node_Fields.ATTRIBUTE)
			{
				Name name = ((Node) item).Name;
				System.String ns = m_corpus.getNameOfNamespace(m_namespace);

				// Null namespaces count as equal; otherwise the strings must be equal.
				if ((ns != null && ns.Equals(name.Namespace))
					|| (ns == null && name.Namespace == null))
				{
					System.String ln = m_corpus.getNameOfAttr(m_attr);
					if (ln.Equals(name.LocalPart))
					{
						return AtomicBooleanValue.TRUE;
					}
				}
			}
			// Non-node items, non-attribute nodes and any name mismatch all give FALSE rather than
			// an error.
			return AtomicBooleanValue.FALSE;
		}
	}
}
