namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	/// <summary>
	/// Divides with the first creator, then divides each of its sets with the second; a set's
	/// label joins both labels with " / ".
	/// </summary>
	public class CompositeContextSetListCreator : ContextSetListCreator
	{
		private ContextSetListCreator creator;
		private ContextSetListCreator creator2;

		public CompositeContextSetListCreator(ContextSetListCreator creator, ContextSetListCreator creator2)
		{
			this.creator = creator;
			this.creator2 = creator2;
		}

		public ContextSetList createContextSetList(ContextSet contextSet)
		{
			ContextSetList result = new ContextSetList();
			ContextSetList first = creator.createContextSetList(contextSet);
			for (int i = 0, n = first.size(); i < n; ++i)
			{
				ContextSet set = first.get(i);
				ContextSetList second = creator2.createContextSetList(set);
				for (int j = 0, m = second.size(); j < m; ++j)
				{
					ContextSet sub = second.get(j);
					sub.setLabel(set.getLabel() + " / " + sub.getLabel());
					result.add(sub);
				}
			}
			return result;
		}
	}
}
