/*
 * Lazily flattens a sequence of sequences. Each item of the outer iterator is passed to the
 * expression, and that result is drained before the next outer item is read. No sorting or
 * duplicate removal is done, and the one context is shared by every evaluation.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	
	internal class SequenceComposeNodeIterator:Pelvitia.XML.XBRL.XPath2.DM.ItemIterator
	{
		private Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter1;
		private Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter2;
		private ItemIteratorExpr expr;
		private ExprContext context;

		internal SequenceComposeNodeIterator(Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter, ItemIteratorExpr expr, ExprContext context)
		{
			iter1 = iter;
			this.expr = expr;
			this.context = context;
			// Starting with an empty inner iterator makes the first next call pull from the outer
			// iterator.
			iter2 = NullItemIterator.Instance;
		}

		public virtual Item next()
		{
			for (;;)
			{
			    Item result = iter2.next();
				if (result != null)
				{
					return result;
				}
				result = iter1.next();
				if (result == null)
				{
					break;
				}
				iter2 = expr.eval(result, context);
			}
			return null;
		}
	}
}
