namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	/// <summary>
	/// "mod": the remainder of a truncating division, with the sign of the dividend. The
	/// operands are promoted to their common numeric type; integer and decimal operands with a
	/// zero divisor give error 49 (FOAR0001), float and double follow IEEE rules.
	/// </summary>
	internal class ModuloOperator : ArithmeticOperator
	{
		public ModuloOperator()
			: base("mod")
		{
		}

		internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
		{
			if (!v1.IsNumeric() || !v2.IsNumeric())
			{
				new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new string[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), null).report(context);
				return NullItemIterator.Instance;
			}
			AtomicNumericValue n1 = (AtomicNumericValue) v1;
			AtomicNumericValue n2 = (AtomicNumericValue) v2;
			short type = System.Math.Max(n1.NumericType, n2.NumericType);
			switch (type)
			{
				case AtomicNumericValue.NUMERIC_DOUBLE:
					return AtomicDoubleValue.valueOf(n1.toDouble() % n2.toDouble()).toItemIterator();
				case AtomicNumericValue.NUMERIC_FLOAT:
					return AtomicFloatValue.valueOf(n1.toFloat() % n2.toFloat()).toItemIterator();
				default:
					if (n2.isZero())
					{
						new XPathExprException(XPathExprException.DIVISION_BY_ZERO, new string[]{v1.StringValue}, new ArrayItemIterator(new Item[]{v1, v2}), null).report(context);
						return NullItemIterator.Instance;
					}
					decimal r = n1.toDecimal() % n2.toDecimal();
					if (type == AtomicNumericValue.NUMERIC_INTEGER)
						return AtomicIntegerValue.valueOf(r).toItemIterator();
					return AtomicDecimalValue.valueOf(r).toItemIterator();
			}
		}
	}
}
