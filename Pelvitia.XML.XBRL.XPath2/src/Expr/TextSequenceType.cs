/*
 * Checks one item against this sequence type. An item passes only if IsNode() is true and its Type
 * is 1, and it is returned wrapped as a one-item iterator; IsNode() is tested first, so the cast
 * to Node never sees an atomic value.
 */
using System;
using Pelvitia.XML.XBRL.Xsc;
using XPathDataModelException = Pelvitia.XML.XBRL.XPath2.DM.XPathDataModelException;
using XPathException = Pelvitia.XML.XBRL.XPath2.DM.XPathException;
using AtomicValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicValue;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using ArrayList = System.Collections.ArrayList;
using Node = Pelvitia.XML.XBRL.XPath2.DM.Node;
using QName = Pelvitia.XML.XBRL.Xsc.QName;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// テキスト ノードを表すアイテム タイプ。
/// </summary>
internal sealed class TextSequenceType: SequenceType
{
    internal override ItemIterator matches(Item item, ExprContext context)
    {
        if (item.IsNode() && (((Node)item).Type == 1))
        {
            return item.toItemIterator();
        }

        // Any other item, atomic values included, throws a mismatch error that carries the
        // offending item, rather than giving an empty result.
        throw new XPathExprException(XPathExprException.TEXT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
    }
}
}
