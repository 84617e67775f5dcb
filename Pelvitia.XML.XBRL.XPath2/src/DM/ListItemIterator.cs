/*
 * Hands out the list's items in order, each cast to Item, then null once the count taken at
 * construction is reached; items appended later are never returned.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{

    using System.Collections;

    public class ListItemIterator : SafeItemIterator, ItemIterator
    {
        private readonly IList m_list;
        private int i;
        private readonly int len;
        public ListItemIterator(IList list)
        {
            m_list = list;
            i = 0;
            len = m_list.Count;
        }
        public virtual Item next()
        {
            if (i < len)
            {
                int current;
                i = (current = i) + 1;
                return (Item)m_list[current];
            }
            return null;
        }
    }
}
