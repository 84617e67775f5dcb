using System.Collections;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.Util.XML;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

	/// <summary>
	/// Groups the contexts that the comparator finds equal. The groups are in the comparator's
	/// order and each keeps its contexts in their original order; a group is labelled by
	/// getLabel of its first context.
	/// </summary>
	public abstract class ComparatorContextSetListCreator : ContextSetListCreator
	{
		private IComparer comparator;

		protected ComparatorContextSetListCreator(IComparer comparator)
		{
			this.comparator = comparator;
		}

		public virtual ContextSetList createContextSetList(ContextSet contextSet)
		{
			ContextSetList list = new ContextSetList();
			for (int i = 0, n = contextSet.size(); i < n; ++i)
			{
				Context c = contextSet.get(i);
				int pos = 0, size = list.size();
				int cmp = 1;
				while (pos < size && (cmp = comparator.Compare(c, list.get(pos).get(0))) > 0)
				{
					pos++;
				}
				if (pos == size || cmp != 0)
				{
					ContextSet group = new ContextSet();
					group.setLabel(getLabel(c));
					list.add(pos, group);
				}
				list.get(pos).add(c);
			}
			return list;
		}

		protected abstract string getLabel(Context c);

		protected static string getDocumentFragmentContents(XmlDocumentFragment frag)
		{
			return XMLUtils.getDocumentFragmentContents(frag);
		}
	}
}
