/*
 * Passes items through from the wrapped iterator, dropping each item that Equals the one returned
 * just before it.
 */
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary>
/// <p>連続する同一のアイテムを取り除くイテレータを表すクラス。</p>
/// </summary>
internal class UniqueNodeIterator : ItemIterator
{
    internal UniqueNodeIterator(ItemIterator iter)
    {
        this.iter = iter;
    }

    public virtual Item next()
    {
        for (Item node; (node = iter.next()) != null; )
        {
            // Only adjacent repeats are removed: a,a,b,a gives a,b,a, so the input must be sorted
            // for full de-duplication.
            if (node.Equals(lastNode))
            {
                continue;
            }
            else
            {
                return lastNode = node;
            }
        }

        return null;
    }

    private ItemIterator iter;
    private Item lastNode;
}
}
