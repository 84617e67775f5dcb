/*
 * Implements binary subtraction by delegating to the scalar subtract method with the context's
 * fallback time zone. If the operands are not both scalars, or the subtraction fails with the
 * XPTY0004 type error, the case is reported as an invalid operand combination and an empty
 * sequence is returned.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;

	internal class SubtractOperator:ArithmeticOperator
	{
		// -----------------------------------------------
		// Constructor
		// -----------------------------------------------
		public SubtractOperator():base("-")
		{
		}

		internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
		{
			System.Exception e = null;
			if (v1.IsScalar() && v2.IsScalar())
			{
				AtomicScalar a1 = (AtomicScalar) v1;
				AtomicScalar a2 = (AtomicScalar) v2;
				try
				{
					return a1.subtract(a2, context.FallbackTimeZone).toItemIterator();
				}
				catch (XPathException ex)
				{
					// Any other XPath error is rethrown. Only the type error is turned into a
					// reported combination error, with the original exception kept as its cause.
					if (!XPathErrors.QNAME_XPTY0004.Equals(ex.QNameValue))
						throw ex;
					e = ex;
				}
			}
			
			XPathExprException e1 = new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS,
				new string[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), e);
			e1.report(context);
			return NullItemIterator.Instance;
		}
	}
}
