/*
 * Keeps arcs in an ArrayList, in the order that add receives them.
 */
using System.Collections;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	public sealed class ArcListImpl : ArcList
	{
		private ArrayList impl = new ArrayList();

		public int Length
		{
			get { return impl.Count; }
		}

		/// <summary>
		/// An index outside 0 to Length-1 throws ArgumentOutOfRangeException.
		/// </summary>
		public Arc item(int index)
		{
			return (Arc)impl[index];
		}

		internal void add(Arc arc)
		{
			impl.Add(arc);
		}
	}
}
