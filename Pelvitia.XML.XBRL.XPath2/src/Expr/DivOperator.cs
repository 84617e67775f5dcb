/*
 * Implements "div" for two quantity operands. Known errors are reported through the context, after
 * which an empty sequence is returned; unrecognized failures propagate.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

		/// <summary> This represents a division operator "div".</summary>
	internal class DivOperator : ArithmeticOperator
	{
		public DivOperator()
			: base("div")
		{
		}

		internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
		{
			XPathException exc = null;
			if (v1.IsQuantity() && v2.IsQuantity())
			{
				AtomicQuantity n1 = (AtomicQuantity) v1;
				AtomicQuantity n2 = (AtomicQuantity) v2;
				try
				{
					return n1.divide(n2).toItemIterator();
				}
				catch (XPathException e)
				{
					// A type error from divide is kept as the cause and falls through to the
					// invalid-combination report below. Division by zero is reported separately,
					// with the dividend as its message argument.
					if (XPathErrors.QNAME_XPTY0004.Equals(e.QNameValue))
					{
						exc = e;
					}
					else if (XPathErrors.QNAME_FOAR0001.Equals(e.QNameValue))
					{
						new XPathExprException(XPathExprException.DIVISION_BY_ZERO, new string[]{v1.StringValue}, new ArrayItemIterator(new Item[]{v1, v2}), e).report(context);
						return NullItemIterator.Instance;
					}
					else
					{
						throw ;
					}
				}
			}
			new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new string[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), exc).report(context);
			return NullItemIterator.Instance;
		}
	}
}
