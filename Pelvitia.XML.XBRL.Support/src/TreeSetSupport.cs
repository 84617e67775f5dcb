namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	
	/// <summary>
	/// The port of java.util.TreeSet: elements are kept in their natural ascending order, and two
	/// elements that compare equal are the same element of the set.
	/// </summary>
	[Serializable]
	public class TreeSetSupport : SortedSetSupport {
		private readonly IComparer comparator = Comparer.Default;
		
		public TreeSetSupport() : base() {
		}
		
		/// <summary>
		/// Copy constructor: takes every element of the collection, in sorted order.
		/// </summary>
		public TreeSetSupport(ICollection collection) : base(collection) {
		}
		
		public override bool Add(Object element) {
			int index = Search(element);
			if (index >= 0)
				return false;
			elements.Insert(~index, element);
			return true;
		}
		
		public override bool Contains(Object element) {
			return Search(element) >= 0;
		}
		
		protected override int IndexOf(Object element) {
			int index = Search(element);
			return index >= 0 ? index : -1;
		}
		
		/// <summary>
		/// Binary search in the sorted list: the index of the element, or the complement of the
		/// place where it would be inserted.
		/// </summary>
		private int Search(Object element) {
			return elements.BinarySearch(element, comparator);
		}
	}
}
