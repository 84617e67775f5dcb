using System.Collections;
using Pelvitia.XML.XBRL.XWand.Instance;

namespace Pelvitia.XML.XBRL.Util.XWand.Context
{
	using Context = Pelvitia.XML.XBRL.XWand.Instance.Context;

	/// <summary>
	/// A labelled group of contexts of an XWand instance, in the order they were added; a context
	/// is held once.
	/// </summary>
	public class ContextSet
	{
		private string label;

		private ArrayList contexts = new ArrayListEx();

		public string getLabel()
		{
			return label;
		}

		public void setLabel(string label)
		{
			this.label = label;
		}

		public int size()
		{
			return contexts.Count;
		}

		public Context get(int index)
		{
			return (Context)contexts[index];
		}

		public void add(Context context)
		{
			contexts.Add(context);
		}

		public void remove(Context context)
		{
			contexts.Remove(context);
		}

		/// <summary>
		/// A new set with the same label and contexts; the contexts themselves are shared.
		/// </summary>
		public ContextSet cloneThis()
		{
			ContextSet o = new ContextSet();
			o.setLabel(label);
			for (int i = 0, n = size(); i < n; ++i)
			{
				o.add(get(i));
			}
			return o;
		}
	}
}
