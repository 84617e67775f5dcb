/*
 * Lazily yields, for each item of a sequence, the nodes whose ID matches a token of that item's
 * string value, searching the whole tree of the given node. next drains an inner Iterator and,
 * when it runs dry, builds a new one from the next outer item.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	using XMLChar = System.Char;

	/// <summary>
	/// The value iterator to support 'id' and 'idref' functions.
	/// </summary>
	internal class ValueIdIterator : ItemIterator
	{
		private readonly Node m_node;
		private ItemIterator iter1, iter2;

		internal ValueIdIterator(Node item, CloneableItemIterator iter1)
		{
			m_node = item;
			iter1.bind();
			this.iter1 = iter1;
			iter2 = NullItemIterator.Instance;
		}

		public virtual Item next()
		{
			for (;;)
			{
				Item item = iter2.next();
				if (item != null) return item;

				item = iter1.next();
				if (item != null) iter2 = new Iterator(m_node, item.StringValue);
				else return null;
			}
		}

		/// <summary>
		/// Searches in pre-order, returns the first match and recurses only into children of Type
		/// 0.
		/// </summary>
		private static Node getElementWithIdInSubtree(Node node, string idref)
		{
			if (node.matchesId(idref)) return node;
		
			SafeItemIterator iter = node.Children;
			while((node = (Node) iter.next()) != null)
			{
				if (node.Type == 0)
					if ((node = getElementWithIdInSubtree(node, idref)) != null) return node;
			}
			return null;
		}

		private class Iterator : ItemIterator
		{
			private Node node;
			private IEnumerator ids;

			internal Iterator(Node node, string str)
			{
				this.node = node;
				ids = new Support.Tokenizer(str);
			}

			public virtual Item next()
			{
				while(ids.MoveNext())
				{
					// Each token restarts the search at the root; tokens with no match are
					// skipped, and repeated tokens yield the same node again.
					Node n = getElementWithIdInSubtree(node.Root, (string) ids.Current);
					if (n != null) return n;
				}
				return null;
			}
		}
	}
}
