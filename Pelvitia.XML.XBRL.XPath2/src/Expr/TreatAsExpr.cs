/*
 * Evaluates the operand expression and checks its whole sequence against a sequence type,
 * returning the operand's items unchanged when they match. A mismatch whose QName is XPTY0004 is
 * reported to the context and becomes an empty sequence; any other exception from the check
 * propagates.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using XPathException = Pelvitia.XML.XBRL.XPath2.DM.XPathException;
using XPathErrors = Pelvitia.XML.XBRL.XPath2.DM.XPathErrors;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using CloneableItemIterator = Pelvitia.XML.XBRL.XPath2.DM.CloneableItemIterator;
using NullItemIterator = Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator;
using QName = Pelvitia.XML.XBRL.Xsc.QName;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// TreatAs式を表すクラス。
/// </summary>
internal class TreatAsExpr : ConvertibleItemIteratorExpr
{
    private readonly ItemIteratorExpr expr;
    private readonly SequenceType sequenceType;

    internal TreatAsExpr(ItemIteratorExpr expr, SequenceType sequenceType)
    {
        this.expr = expr;
        this.sequenceType = sequenceType;
    }

    public override ItemIterator eval(Item item, ExprContext context)
    {
        ItemIterator e = expr.eval(item, context);
        // The check reads through the iterator it is given, so the check runs on a clone of a
        // CloneableItemIterator and ite itself is left unread for the caller.
        CloneableItemIterator ite = (e is CloneableItemIterator)?(CloneableItemIterator)e:new CloneableItemIterator(e);
        try
        {
            sequenceType._matches(ite.makeClone(), context);
            return ite;
        }
        catch (XPathExprException e1)
        {
            if (XPathErrors.QNAME_XPTY0004.Equals(e1.QNameValue))
            {
                e1.report(context);
            }
            else
            {
                throw e1;
            }
        }
        return NullItemIterator.Instance;
    }
}
}
