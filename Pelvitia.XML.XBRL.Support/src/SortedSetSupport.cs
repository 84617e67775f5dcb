/*
 * Extends AbstractSetSupport with sorted-set style queries that walk the inherited enumerator and
 * copy matching elements into a new SortedSetSupport.
 */
namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	
	[Serializable]
	[Guid("D26E55FB-685E-3ECC-9E24-4F77E89197B7")]
	public class SortedSetSupport : AbstractSetSupport {
		public SortedSetSupport() : base() {
		}
		
		public SortedSetSupport(ICollection collection) : base
			(collection) {
		}
		
		public virtual Object First() {
			IEnumerator enumerator = GetEnumerator();
			enumerator.MoveNext();
			return enumerator.Current;
		}
		
		public virtual SortedSetSupport HeadSet(Object toElement) {
			SortedSetSupport subSet = new SortedSetSupport();
			IEnumerator enumerator = GetEnumerator();
			// Elements are compared by their ToString forms, and the loop ends at the first
			// element not less than toElement, so only the leading run of the enumeration is
			// copied.
			while (enumerator.MoveNext() && enumerator.Current
				.ToString().CompareTo(toElement.ToString()) < 0)
				subSet.Add(enumerator.Current);
			return subSet;
		}
		
		public virtual Object Last() {
			IEnumerator enumerator = GetEnumerator();
			Object result = null;
			// Null elements are skipped, so the result is the last non-null element, or null for
			// an empty set.
			while (enumerator.MoveNext()) {
				if (enumerator.Current != null)
					result = enumerator.Current;
			}
			return result;
		}
		
		public virtual SortedSetSupport TailSet(Object fromElement) {
			SortedSetSupport subSet = new SortedSetSupport();
			IEnumerator enumerator = GetEnumerator();
			// Elements and bounds are unboxed as int, so every element must be a boxed int;
			// fromElement is inclusive here and in SubSet, where toElement is exclusive.
			while (enumerator.MoveNext()) if ((int) enumerator.Current >= (int) fromElement)
				subSet.Add(enumerator.Current);
			return subSet;
		}
		
		public virtual SortedSetSupport SubSet(Object fromElement, Object
			toElement) {
			SortedSetSupport subSet = new SortedSetSupport();
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) if ((int) enumerator.Current >= (int) fromElement &&
				(int) enumerator.Current < (int) toElement) subSet.Add(enumerator.Current);
			return subSet;
		}
	}
}
