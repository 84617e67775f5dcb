using System.Collections;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// A list of locators; a locator already in it is not added again.
	/// </summary>
	public sealed class LocatorListImpl : LocatorList
	{
		private ArrayList impl = new ArrayList();

		public int Length
		{
			get { return impl.Count; }
		}

		public Locator item(int index)
		{
			return (Locator)impl[index];
		}

		public bool contains(Locator loc)
		{
			return impl.Contains(loc);
		}

		internal void add(Locator loc)
		{
			if (!impl.Contains(loc))
			{
				impl.Add(loc);
			}
		}
	}
}
