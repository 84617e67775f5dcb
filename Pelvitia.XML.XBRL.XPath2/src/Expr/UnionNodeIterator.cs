/*
 * Merges two node iterators into one stream ordered by Node.compareTo, keeping one lookahead node
 * per side in node1 and node2. Each next returns the smaller lookahead and advances only that
 * side; equal nodes come out once and both sides advance.
 */
using ItemIterator = Pelvitia.XML.XBRL.XPath2.DM.ItemIterator;
using Node = Pelvitia.XML.XBRL.XPath2.DM.Node;
using Item = Pelvitia.XML.XBRL.XPath2.DM.Item;
namespace Pelvitia.XML.XBRL.XPath2.Expr{
/// <summary> Merges two iterators over nodes in document order into one
///           iteration in document order. A node found in both iterators
///           is returned only once.
/// </summary>
internal sealed class UnionNodeIterator : ItemIterator
{
    private NodeIterator m_iter1;
    private NodeIterator m_iter2;
    private Node node1;
    private Node node2;

    public UnionNodeIterator(ItemIterator iter1, ItemIterator iter2, ExprContext context)
    {
        m_iter1 = new NodeIterator(iter1, context);
        m_iter2 = new NodeIterator(iter2, context);
        node1 = m_iter1.nextNode();
        node2 = m_iter2.nextNode();
    }

    public Item next()
    {
        Item returnNode;

        // When one side is exhausted the other side's node is returned; when both are, node2 is
        // null and that null marks the end.
        if (node1 == null)
        {
            returnNode = node2;
            node2 = m_iter2.nextNode();

            return returnNode;
        }

        if (node2 == null)
        {
            returnNode = node1;
            node1 = m_iter1.nextNode();

            return returnNode;
        }

        int cmp = node1.compareTo(node2);

        // Duplicates are dropped only when they meet here, so each input must already be sorted
        // and free of its own repeats; for example a,c merged with b,c gives a,b,c.
        if (cmp == 0)
        {
            returnNode = node1;
            node1 = m_iter1.nextNode();
            node2 = m_iter2.nextNode();
        }
        else if (cmp < 0)
        {
            returnNode = node1;
            node1 = m_iter1.nextNode();
        }
        else
        {
            returnNode = node2;
            node2 = m_iter2.nextNode();
        }

        return returnNode;
    }
}
}
