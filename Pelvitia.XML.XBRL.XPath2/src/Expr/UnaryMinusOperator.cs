/*
 * Implements unary minus on one atomic operand: a numeric value is negated, and anything else is
 * reported as an invalid operand and gives an empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using AtomicValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicValue;
using ArrayItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ArrayItemIterator;
using AtomicNumericValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicNumericValue;
using CloneableItemIterator = Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using NullItemIterator = Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// 単項演算子「-」を処理するためのクラス。
/// </summary>
internal class UnaryMinusOperator: ArithmeticOperator
{
    public UnaryMinusOperator(): base("-", true)
    {
    }
    /// <summary>
    /// Only v1 is used; v2 plays no part because the operator has a single operand.
    /// </summary>
    internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        if (v1.IsNumeric())
        {
            return ((AtomicNumericValue)v1).negate().toItemIterator();
        }

        // The error is reported through the context instead of thrown, so evaluation goes on with
        // an empty result, and m_mnemonic names the operator in the message.
        XPathExprException ex = new XPathExprException(XPathExprException.INVALID_UNARY_OPERAND, new System.String[]{m_mnemonic}, v1.toItemIterator(), null);
        ex.report(context);
        return NullItemIterator.Instance;
    }
}
}
