/*
 * Wraps an item iterator so that several readers can walk its items independently. All clones
 * share one ItemList, which pulls items from the source lazily and buffers them, while each clone
 * keeps only its own position. makeClone copies the position, so a clone resumes where its parent
 * stands.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	public class CloneableItemIterator : ItemIterator
	{
		internal class ItemList
		{
			internal readonly ItemIterator iter;
			internal Item[] nodes;
			internal int len;

			internal ItemList(ItemIterator iter)
			{
				this.iter = iter;
			}

			public virtual Item nodeAt(int i)
			{
				if (i >= len)
				{
					if (nodes == null)
					{
						// The first buffer holds a few slots past the requested index, and later
						// growth doubles the array.
						nodes = new Item[i + 4];
					}
					else if (i >= nodes.Length)
					{
						Item[] oldNodes = nodes;
						nodes = new Item[oldNodes.Length * 2];
						Array.Copy(oldNodes, 0, nodes, 0, oldNodes.Length);
					}
					while (len <= i)
					{
						// At the end of the source null is returned, and len does not move.
						if ((nodes[len] = iter.next()) == null)
						{
							return null;
						}
						++len;
					}
				}
				return nodes[i];
			}
		}

		private readonly ItemList list;
		private int i;

		public CloneableItemIterator(ItemIterator iter)
		{
			list = new ItemList(iter);
			i = 0;
		}

		private CloneableItemIterator(ItemList list, int i)
		{
			this.list = list;
			this.i = i;
		}

		public virtual CloneableItemIterator makeClone()
		{
			return new CloneableItemIterator(list, i);
		}

		public static CloneableItemIterator ensureCloneable(ItemIterator itemIterator)
		{
			return itemIterator is CloneableItemIterator ? (CloneableItemIterator)itemIterator : new CloneableItemIterator(itemIterator);
		}

		public virtual Item next()
		{
			Item node = list.nodeAt(i);
			// The position does not move past the end of the items.
			if (node != null)
			{
				++i;
			}
			return node;
		}

		public virtual CloneableItemIterator bind()
		{
			// Reads the whole source into the shared buffer, so later reads by any clone come from
			// that buffer.
			for (int j = 0; list.nodeAt(j) != null; j++) ;
			return this;
		}
	}
}
