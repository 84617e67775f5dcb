using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	/// <summary>
	/// This list is a collection of ContextSet in XWand instance.<br>
	/// ContextUtils.createContextSetList() or ContextUtils.createContextSetListAutomatically()
	/// return with this object.
	/// </summary>
	public class ContextSetList
	{
		/// <summary>
		/// Holds only ContextSet objects; get casts each element back.
		/// </summary>
		private ArrayList contextSetList = new ArrayList();

		public int size()
		{
			return contextSetList.Count;
		}

		public ContextSet get(int index)
		{
			return (ContextSet)contextSetList[index];
		}

		public void add(ContextSet contextSet)
		{
			contextSetList.Add(contextSet);
		}

		public void add(int index, ContextSet contextSet)
		{
			contextSetList.Insert(index, contextSet);
		}

		public void remove(ContextSet contextSet)
		{
			contextSetList.Remove(contextSet);
		}

		/// <summary>
		/// Deep copy: each ContextSet is cloned, so editing the copy's sets leaves this list
		/// untouched.
		/// </summary>
		public ContextSetList cloneThis()
		{
			ContextSetList o = new ContextSetList();
			for(int i = 0, n = this.size(); i < n; ++i){
				o.add(this.get(i).cloneThis());
			}
			return o;
		}
	}
}
