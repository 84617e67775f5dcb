using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// "expr cast as type" (with "?" the operand may be empty). The operand is atomized and must
	/// be one value. A failure is reported to the context and gives the empty sequence; in a
	/// castable test (isCastable) it is thrown instead, for CastableExpr to catch. Type -1 is
	/// xs:untypedAtomic.
	/// </summary>
	internal sealed class CastExpr : ConvertibleItemIteratorExpr
	{
		private readonly ItemIteratorExpr m_expr;
		private readonly SchemaCorpus m_corpus;
		private readonly int m_ns;
		private readonly int m_tp;
		private readonly bool m_allowEmpty;
		private readonly bool m_isCastable;

		internal CastExpr(ItemIteratorExpr expr, SchemaCorpus corpus, int ns, int tp, bool allowEmpty, bool isCastable)
		{
			m_expr = expr;
			m_corpus = corpus;
			m_ns = ns;
			m_tp = tp;
			m_allowEmpty = allowEmpty;
			m_isCastable = isCastable;
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			SequenceType type = new ItemSequenceType(m_allowEmpty ? SequenceType.CARDINALITY_ZERO_OR_ONE : SequenceType.CARDINALITY_ONE);
			ItemIterator iter = new CheckedItemIterator(new AtomizedItemIterator(m_expr.eval(item, context), context),
				type, context, true);
			AtomicValue value;
			try
			{
				value = (AtomicValue) iter.next();
				if (value != null)
					iter.next(); // ensures the check
			}
			catch (XPathExprException e)
			{
				if (m_isCastable)
					throw;
				e.report(context);
				return NullItemIterator.Instance;
			}
			if (value == null)
				return NullItemIterator.Instance;
			try
			{
				// Type -1 stands for xs:untypedAtomic, which is not a type of the corpus.
				if (m_tp == -1)
					return AtomicStringValue.untypedValueOf(value.StringValue).toItemIterator();
				return value.cast(m_tp, m_corpus).toItemIterator();
			}
			catch (XPathDataModelException e)
			{
				XPathExprException ee = new XPathExprException(XPathExprException.CAST_ERROR,
					new string[] { value.StringValue, m_tp != -1 ? m_corpus.getNameOfType(m_tp) : null },
					e.QNameValue, value.toItemIterator(), e);
				if (m_isCastable)
					throw ee;
				ee.report(context);
				return NullItemIterator.Instance;
			}
		}
	}
}
