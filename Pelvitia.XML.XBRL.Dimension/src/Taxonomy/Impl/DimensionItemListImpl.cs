/*
 * Collects dimension items in insertion order and sorts them in place. The first key is the link
 * role of explicit items and the second is the text of each element declaration. Both keys go
 * through the same MyStringComparator instance.
 */
using System.Collections;
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	public class DimensionItemListImpl : DimensionItemList
	{
		private IList list = new ArrayList();
		private IComparer comparer = new MyStringComparator();

		public virtual int size()
		{
			return list.Count;
		}

		public virtual DimensionItem get(int index)
		{
			return (DimensionItem)list[index];
		}

		public virtual bool contains(DimensionItem item)
		{
			return list.Contains(item);
		}

		public virtual int indexOf(DimensionItem item)
		{
			return list.IndexOf(item);
		}

		public virtual void add(DimensionItem item)
		{
			list.Add(item);
		}

		/// <summary>
		/// Sorts like HypercubeListImpl.sort: by link role (typed dimensions and dimensions
		/// without a role last), then by the declaration's text.
		/// </summary>
		public virtual void sort()
		{
			CollectionsManager.Sort(list, new RoleAndDeclComparator(comparer));
		}

		private class RoleAndDeclComparator : IComparer
		{
			private IComparer comparer;

			public RoleAndDeclComparator(IComparer comparer)
			{
				this.comparer = comparer;
			}

			private static string role(object o)
			{
				ExplicitDimensionItem e = o as ExplicitDimensionItem;
				return (e != null) ? e.XLinkRole : null;
			}

			public virtual int Compare(object o1, object o2)
			{
				string lr1 = role(o1);
				string lr2 = role(o2);
				int compareValue = 0;
				// A null role ranks after any non-null role, and two nulls tie. Example: roles "r"
				// and null give -1, so "r" comes first.
				if (lr1 == null)
				{
					compareValue = (lr2 != null) ? 1 : 0;
				}
				else
				{
					compareValue = (lr2 == null) ? -1 : comparer.Compare(lr1, lr2);
				}
				if (compareValue != 0)
				{
					return compareValue;
				}
				// When roles tie, ElementDecl.ToString() decides the order within that role.
				return comparer.Compare(((DimensionItem)o1).ElementDecl.ToString(), ((DimensionItem)o2).ElementDecl.ToString());
			}
		}
	}
}
