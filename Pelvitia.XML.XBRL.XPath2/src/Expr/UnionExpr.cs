using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// Defines union for this expression language.
/// </summary>
internal class UnionExpr : ConvertibleItemIteratorExpr
{
    private readonly ItemIteratorExpr expr1;

    private readonly ItemIteratorExpr expr2;

    internal UnionExpr(ItemIteratorExpr expr1, ItemIteratorExpr expr2)
    {
        this.expr1 = expr1;
        this.expr2 = expr2;
    }

    /// <summary> This method returns a <code>ItemIterator</code> whose items are 
    ///           all the nodes selected by either of the two expressions,
    ///           in document order.
    ///         </summary>
    public override ItemIterator eval(Item node, ExprContext context)
    {
        // 例外を送出しないように回避するためにNodeIteratorを挟む．
        ItemIterator i1 = NodeListSorter.sort(new NodeIterator(expr1.eval(node, context), context), new DocumentOrderComparator());
        // Both operands are sorted into document order first, because UnionNodeIterator only
        // merges already-ordered inputs.
        ItemIterator i2 = NodeListSorter.sort(new NodeIterator(expr2.eval(node, context), context), new DocumentOrderComparator());
        // The merge removes nodes that appear in both operands.
        return new UnionNodeIterator(i1, i2, context);
    }
}
}
