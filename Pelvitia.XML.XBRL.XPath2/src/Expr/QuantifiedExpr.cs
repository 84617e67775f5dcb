/*
 * Evaluates some and every expressions by binding a variable to each item of the binding sequence
 * in turn and testing the condition under that binding. Evaluation stops at the first item that
 * decides the answer, so later items are never tested.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Name = Pelvitia.XML.XBRL.XPath2.DM.Name;
	
	internal class QuantifiedExpr:ConvertibleBooleanExpr
	{
		private readonly bool m_isSome;
		private readonly Name m_name;
		private readonly ItemIteratorExpr m_bindExpr;
		private readonly BooleanExpr m_satisfiesExpr;

		public QuantifiedExpr(bool isSome, Name name, ItemIteratorExpr bindExpr, BooleanExpr satisfiesExpr)
		{
			m_isSome = isSome;
			m_name = name;
			m_bindExpr = bindExpr;
			m_satisfiesExpr = satisfiesExpr;
		}

		public override AtomicBooleanValue eval(Item item, ExprContext context)
		{
			Pelvitia.XML.XBRL.XPath2.DM.ItemIterator iter;
			Item nItem;
			for (iter = m_bindExpr.eval(item, context); (nItem = iter.next()) != null; )
			{
				// Each item is bound as a one-item sequence in a new context layered over the
				// caller's. The condition is still evaluated against the original context item.
				Variant o = new PermanentNodeSetVariant(nItem.toItemIterator());
				ExprContext bindingContext = new ExtraValueExprContext(m_name, o, context);
				bool satisfying = m_satisfiesExpr.eval(item, bindingContext).booleanValue();
				if (satisfying && m_isSome)
				{
					return AtomicBooleanValue.TRUE;
				}
				if (!satisfying && !m_isSome)
				{
					return AtomicBooleanValue.FALSE;
				}
			}
			
			// An empty binding sequence, or one where no item decided the answer, gives true for
			// every and false for some.
			if(!m_isSome)
			{
				return AtomicBooleanValue.TRUE;
			}
			else
			{
				return AtomicBooleanValue.FALSE;
			}
		}
	}
}
