/*
 * Evaluates a numeric literal to its stored value, ignoring the context item and context.
 */
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	/// <summary>
	/// A numeric literal: always the same numeric value.
	/// </summary>
	internal sealed class NumberConstantExpr : ConvertibleItemIteratorExpr, NumberExpr
	{
		private readonly AtomicNumericValue m_value;

		internal NumberConstantExpr(AtomicNumericValue value)
		{
			m_value = value;
		}

		public override ItemIterator eval(Item item, ExprContext context)
		{
			return m_value.toItemIterator();
		}

		/// <summary>
		/// This explicit interface member gives numeric callers the value itself, with no iterator
		/// around it.
		/// </summary>
		AtomicNumericValue NumberExpr.eval(Item item, ExprContext context)
		{
			return m_value;
		}

		/// <summary>
		/// Returns itself, since this class already implements the number interface.
		/// </summary>
		public override NumberExpr makeNumberExpr()
		{
			return this;
		}
	}
}
