/*
 * Implements unary plus: a numeric operand is returned with no conversion, and a non-numeric one
 * is reported as an invalid operand and gives an empty sequence.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using AtomicValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicValue;
using CloneableItemIterator = Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using NullItemIterator = Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// 単項演算子「+」を処理するためのクラス。
/// </summary>
internal class UnaryPlusOperator: ArithmeticOperator
{
    public UnaryPlusOperator(): base("+", true)
    {
    }
    /// <summary>
    /// v2 is ignored; only the single operand matters.
    /// </summary>
    internal override ItemIterator calc(AtomicValue v1, AtomicValue v2, ExprContext context)
    {
        if (v1.IsNumeric())
        {
            // v1 itself is wrapped, so its numeric type is kept as it was.
            return v1.toItemIterator();
        }

        XPathExprException ex = new XPathExprException(XPathExprException.INVALID_UNARY_OPERAND, new System.String[]{m_mnemonic}, v1.toItemIterator(), null);
        ex.report(context);
        return NullItemIterator.Instance;
    }
}
}
