namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// "*": numbers times numbers, and durations times a number in either order.
	/// </summary>
	internal class MultiplyOperator : ArithmeticOperator
	{
		public MultiplyOperator()
			: base("*")
		{
		}

		internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
		{
			XPathException exc = null;
			if (v1.IsQuantity() && v2.IsQuantity() && (v1.IsNumeric() || v2.IsNumeric()))
			{
				try
				{
					// The numeric operand is the multiplier; a duration is always the receiver.
					if (v2.IsNumeric())
						return ((AtomicQuantity) v1).multiply((AtomicNumericValue) v2).toItemIterator();
					return ((AtomicQuantity) v2).multiply((AtomicNumericValue) v1).toItemIterator();
				}
				catch (XPathException e)
				{
					if (!XPathErrors.QNAME_XPTY0004.Equals(e.QNameValue))
						throw;
					exc = e;
				}
			}
			new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new string[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), exc).report(context);
			return NullItemIterator.Instance;
		}
	}
}
