/*
 * Evaluates both operand expressions against the same context item and applies the configured
 * ValueRelation to them. The result is a one-item boolean sequence, or an empty sequence when the
 * relation returns null because an operand was empty or an error was reported.
 */
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using AtomicBooleanValue = Pelvitia.XML.XBRL.XPath2.DM.AtomicBooleanValue;
using NullItemIterator = Pelvitia.XML.XBRL.XPath2.DM.NullItemIterator;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// 値比較式を表すクラス。
/// </summary>
internal class ValueRelationalExpr : ConvertibleItemIteratorExpr
{
    private readonly ValueRelation rel;
    private readonly ItemIteratorExpr expr1;
    private readonly ItemIteratorExpr expr2;

    internal ValueRelationalExpr(ValueRelation rel, ItemIteratorExpr expr1, ItemIteratorExpr expr2)
    {
        this.rel = rel;
        this.expr1 = expr1;
        this.expr2 = expr2;
    }

    public override ItemIterator eval(Item item, ExprContext context)
    {
        AtomicBooleanValue result = rel.relate(expr1.eval(item, context), expr2.eval(item, context), context);
        if (result == null)
        {
            return NullItemIterator.Instance;
        }

        return result.toItemIterator();
    }
}
}
