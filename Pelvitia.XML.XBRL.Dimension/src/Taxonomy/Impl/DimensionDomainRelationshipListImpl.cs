/*
 * An appendable ArrayList-backed list of dimension-domain relationships in insertion order.
 * Duplicates are kept, and contains and indexOf match by Equals.
 */
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	public class DimensionDomainRelationshipListImpl : DimensionDomainRelationshipList
	{
		private IList list;

		public DimensionDomainRelationshipListImpl()
		{
			list = new ArrayList();
		}

		/// <summary>
		/// size is only the initial capacity; the list still starts empty.
		/// </summary>
		public DimensionDomainRelationshipListImpl(int size)
		{
			list = new ArrayList(size);
		}

		public virtual int size()
		{
			return list.Count;
		}

		public virtual DimensionDomainRelationship get(int index)
		{
			return (DimensionDomainRelationship)list[index];
		}

		public virtual bool contains(DimensionDomainRelationship rel)
		{
			return list.Contains(rel);
		}

		public virtual int indexOf(DimensionDomainRelationship rel)
		{
			return list.IndexOf(rel);
		}

		public virtual void add(DimensionDomainRelationship rel)
		{
			list.Add(rel);
		}
	}
}
