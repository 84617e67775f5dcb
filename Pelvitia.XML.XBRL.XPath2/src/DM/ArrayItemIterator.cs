/*
 * Hands out an array's items one per next() call, starting at start, and returns null once the
 * index reaches len.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	public class ArrayItemIterator:SafeItemIterator, ItemIterator
	{
		public ArrayItemIterator(Item[] items, int start, int len)
		{
			this.items = items;
			this.len = len;
			i = start;
		}
		public ArrayItemIterator(Item[] items):this(items, 0, items.Length)
		{
		}
		public virtual Item next()
		{
			if (i == len)
				return null;

            return items[i++];
		}
		private int i;
		private readonly int len;
		private readonly Item[] items;
	}
}
