namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	
	/// <summary>
	/// The port of the java.util.Collections helpers that the library calls.
	/// </summary>
	public class CollectionsManager {
		/// <summary>
		/// Sorts the list in place. Like Collections.sort the sort is stable: elements that
		/// compare equal keep their order.
		/// </summary>
		public static void Sort(IList list, IComparer comparer) {
			Object[] sorted = list.Cast<Object>().OrderBy(o => o, Comparer<Object>.Create((a, b) => comparer != null ? comparer.Compare(a, b) : Comparer.Default.Compare(a, b))).ToArray();
			for (int i = 0; i < sorted.Length; i++)
				list[i] = sorted[i];
		}
		
		/// <summary>
		/// Removes the first element equal to the given one; true when one was removed.
		/// </summary>
		public static bool Remove(IList list, Object element) {
			int index = list.IndexOf(element);
			if (index < 0)
				return false;
			list.RemoveAt(index);
			return true;
		}
	}
}
