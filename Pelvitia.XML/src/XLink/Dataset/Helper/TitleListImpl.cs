/*
 * Holds titles in the order they are added; add keeps duplicates, since it checks nothing before
 * adding.
 */
using System.Collections;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	public sealed class TitleListImpl : TitleList
	{
		private ArrayList impl = new ArrayList();

		public int Length
		{
			get { return impl.Count; }
		}

		public Title item(int index)
		{
			return (Title)impl[index];
		}

		internal void add(Title title)
		{
			impl.Add(title);
		}
	}
}
