namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// A read-only view of one list followed by another, e.g. a primary item's inherited
	/// relationships followed by its own.
	/// </summary>
	public class CompositeHasHypercubeRelationshipList : HasHypercubeRelationshipList
	{
		private HasHypercubeRelationshipList first;
		private HasHypercubeRelationshipList second;

		public CompositeHasHypercubeRelationshipList(HasHypercubeRelationshipList first, HasHypercubeRelationshipList second)
		{
			this.first = first;
			this.second = second;
		}

		public virtual int size()
		{
			return first.size() + second.size();
		}

		public virtual HasHypercubeRelationship get(int index)
		{
			int n = first.size();
			return (index < n) ? first.get(index) : second.get(index - n);
		}

		public virtual bool contains(HasHypercubeRelationship rel)
		{
			return indexOf(rel) >= 0;
		}

		public virtual int indexOf(HasHypercubeRelationship rel)
		{
			int i = first.indexOf(rel);
			if (i >= 0)
			{
				return i;
			}
			i = second.indexOf(rel);
			return (i >= 0) ? first.size() + i : -1;
		}
	}
}
