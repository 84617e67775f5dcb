/*
 * Node test for schema-element patterns that decides by the element's name rather than by its
 * schema annotation. An element matches when its namespace equals the declaration's namespace and
 * either its local name is the declared name, or it names a declaration in that namespace whose
 * substitution-group chain reaches the expected declaration.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using Name = Pelvitia.XML.XBRL.XPath2.DM.Name;
	
	internal class SchemaElementTest:PathPatternBase
	{
		private readonly SchemaCorpus m_corpus;
		private readonly int m_namespace;
		private readonly int m_elem;
		override internal byte MatchNodeType
		{
			get
			{
				return Node_Fields.ELEMENT;
			}
			
		}

		private void  InitBlock()
		{
		}
		internal SchemaElementTest(SchemaCorpus corpus, int ns, int elem)
		{
			InitBlock();
			m_corpus = corpus;
			m_namespace = ns;
			m_elem = elem;
		}

		public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
			if (item.IsNode() && ((Node) item).Type == Node_Fields.ELEMENT)
			{
				Name name = ((Node) item).Name;
				System.String ns = m_corpus.getNameOfNamespace(m_namespace);

				// Two null namespaces count as equal; a null on only one side does not match.
				if ((ns != null && ns.Equals(name.Namespace))
					|| (ns == null && name.Namespace == null))
				{
					System.String ln = m_corpus.getNameOfElem(m_elem);
					if (ln.Equals(name.LocalPart))
					{
						return AtomicBooleanValue.TRUE;
					}
					else
					{
						// consider substitution group
						int elem = m_corpus.getElemOfNamespace(m_namespace, name.LocalPart);
						// The looked-up declaration is followed through getSubstOfElem until it
						// equals the expected declaration, giving true, or becomes -1, giving
						// false.
						while (elem != - 1)
						{
							if (elem == m_elem)
							{
								return AtomicBooleanValue.TRUE;
							}
							elem = m_corpus.getSubstOfElem(elem);
						}
					}
				}
			}
			return AtomicBooleanValue.FALSE;
		}
	}
}
