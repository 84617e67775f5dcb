/*
 * Evaluates one predicate for the current context item, giving true or false. A result of exactly
 * one numeric atomic value is a position test against the context position. Any other result is
 * reduced to its effective boolean value.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
	using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
	using CloneableItemIterator = Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator;
	
	internal class PredicateExpr:ConvertibleBooleanExpr
	{
		private ItemIteratorExpr m_expr;

		internal PredicateExpr(ItemIteratorExpr ise)
		{
			m_expr = ise;
		}

		public override AtomicBooleanValue eval(Item item, ExprContext context)
		{
			ItemIterator eval_result = m_expr.eval(item, context);
			// The inner result is wrapped so it can be read twice. One clone peeks at the first
			// two items to detect the numeric case, and a fresh clone feeds the
			// effective-boolean-value step from the start.
			CloneableItemIterator iters = new CloneableItemIterator(eval_result);
			eval_result = iters.makeClone();

			Item firstItem = eval_result.next();
			Item result = firstItem;

			if (result != null && !result.IsNode())
			{
				AtomicValue v = (AtomicValue) result;
				if (v.IsNumeric())
				{
					Item secondItem = eval_result.next();
					if (secondItem == null)
					{
						// The number is compared as a number with the position, e.g. [2] keeps
						// only position 2, and [1.5] keeps none.
						return AtomicBooleanValue.valueOf(AtomicNumericValue.numericEqual((AtomicNumericValue)v, AtomicIntegerValue.valueOf(context.Position)));
					}
				}
			}

			eval_result = XPathDataModelHelper.effectiveBooleanValueOf(iters.makeClone(), context);
			AtomicBooleanValue result2 = (AtomicBooleanValue) eval_result.next();
			AtomicBooleanValue result3 = result2;
			// A missing value from the boolean conversion counts as false.
			if (result2 != null && result3.booleanValue())
			{
				return result3;
			}
			else
			{
				return AtomicBooleanValue.FALSE;
			}
		}
	}
}
