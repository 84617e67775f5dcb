/*
 * Sequence type built with 0 passed to its base; its per-item check accepts every item and returns
 * it as a one-item iterator without inspecting it.
 */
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
/// 空シーケンスのアイテム タイプ。
/// </summary>
internal sealed class VoidSequenceType: SequenceType
{
    internal VoidSequenceType(): base(0)
    {
    }

    internal override ItemIterator matches(Item item, ExprContext context)
    {
        // Unlike TextSequenceType, this check never rejects an item and never raises an error.
        return item.toItemIterator();
    }
}
}
