/*
 * Implements the idiv operator on two atomic values. When both are numeric it delegates to
 * AtomicNumericValue.idiv and returns the single result. Data-model errors from that call are
 * mapped to expression errors.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    
    internal class IDivOperator:ArithmeticOperator
    {
        public IDivOperator():base("idiv")
        {
        }
        internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
        {
            if (v1.IsNumeric() && v2.IsNumeric())
            {
                AtomicNumericValue nval1 = (AtomicNumericValue) v1;
                AtomicNumericValue nval2 = (AtomicNumericValue) v2;
                try
                {
                    return (nval1.idiv(nval2).toItemIterator());
                }
                catch (XPathDataModelException e)
                {
                    if (XPathErrors.QNAME_FOAR0001.Equals(e.QNameValue))
                    {
                        // FOAR0001 becomes a reported DIVISION_BY_ZERO error carrying both
                        // operands, and the result is the empty sequence.
                        new XPathExprException(XPathExprException.DIVISION_BY_ZERO, new System.String[]{v1.StringValue}, new ArrayItemIterator(new Item[]{v1, v2}), e).report(context);
                        return NullItemIterator.Instance;
                    }
                    else if (XPathErrors.QNAME_FOAR0002.Equals(e.QNameValue))
                    {
                        // FOAR0002 becomes OVERFLOW_UNDERFLOW, and setQNameValue copies the
                        // original error code onto it before reporting.
                        XPathExprException xe = new XPathExprException(XPathExprException.OVERFLOW_UNDERFLOW, new System.String[]{m_mnemonic}, e.ItemIterator, e);
						xe.setQNameValue(e.QNameValue);
                        xe.report(context);
                        return NullItemIterator.Instance;
                    }
                    else
                    {
                        // Any other data-model error propagates to the caller.
                        throw e;
                    }
                }
            }
            else
            {
                // A non-numeric operand on either side is reported rather than thrown, and yields
                // an empty result.
                new XPathExprException(XPathExprException.INVALID_COMBINATION_OF_OPERANDS, new System.String[]{m_mnemonic}, new ArrayItemIterator(new Item[]{v1, v2}), null).report(context);
                return NullItemIterator.Instance;
            }
        }
    }
    
}
