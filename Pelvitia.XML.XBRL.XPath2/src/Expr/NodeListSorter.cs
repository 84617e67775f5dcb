namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using System.Collections;
	using Pelvitia.XML.XBRL.XPath2.DM;
	using Pelvitia.XML.XBRL.XPath2.Util;

	/// <summary>
	/// Reads a node sequence through, sorts it with the comparator and drops the items that
	/// compare equal to the one before, so a node occurs once.
	/// </summary>
	internal sealed class NodeListSorter
	{
		private NodeListSorter()
		{
		}

		internal static ItemIterator sort(ItemIterator iter, Comparator comparator)
		{
			ArrayList list = new ArrayList();
			for (Item item = iter.next(); item != null; item = iter.next())
			{
				list.Add(item);
			}
			Item[] items = (Item[]) list.ToArray(typeof(Item));
			MergeSort.sort(comparator, items);
			int n = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (n == 0 || comparator.compare(items[n - 1], items[i]) != 0)
				{
					items[n++] = items[i];
				}
			}
			return new ArrayItemIterator(items, 0, n);
		}
	}
}
