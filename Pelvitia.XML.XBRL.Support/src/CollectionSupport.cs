/*
 * Wraps CollectionBase's inner list with boolean add, search and remove operations on single
 * objects or whole collections, plus conversion to and from object arrays. The bulk methods copy
 * their argument into an ArrayList, enumerate the copy and hand each item to the single-item
 * virtual methods, so a subclass that overrides Add, Contains or Remove also changes the bulk
 * behavior.
 */
namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	
	[Guid("887FF3F7-85FB-3742-A6B3-B238328C4389")]
	public class CollectionSupport : CollectionBase {
		public CollectionSupport() {
		}
		
		/*
		 * ADDITION:  adds an element
		 */
		
		public virtual bool Add(Object element) {
			// List.Add returns the new item's index, so any completed insert yields true;
			// duplicates are accepted.
			return List.Add(element) != - 1;
		}
		
		public virtual bool AddAll(ICollection collection) {
			bool result = false;
			if (collection != null) {
				IEnumerator collEnumerator =
					new ArrayList(collection).GetEnumerator();
				while (collEnumerator.MoveNext()) {
					if (collEnumerator.Current != null)
						result = Add(collEnumerator.Current);
				}
			}
			return result;
		}
		
		public virtual bool AddAll(CollectionSupport collection) {
			return AddAll((ICollection) collection);
		}
		
		/*
		 * SEARCHING:
		 */
		
		public virtual bool Contains(Object element) {
			return List.Contains(element);
		}
		
		public virtual bool ContainsAll(ICollection collection) {
			bool result = true;
			IEnumerator collEnumerator = new ArrayList(collection)
				.GetEnumerator();
			while (collEnumerator.MoveNext()) {
				// The assignment records each lookup and the loop stops at the first miss; an
				// empty argument leaves result true.
				if (!(result = Contains(collEnumerator.Current)))
					break;
			}
			return result;
		}
		
		public virtual bool ContainsAll(CollectionSupport collection) {
			return ContainsAll((ICollection) collection);
		}
		
		public virtual bool IsEmpty() {
			return Count == 0;
		}
		
		/*
		 * REMOVAL
		 */
		public virtual bool Remove(Object element) {
			bool result = false;
			// List.Remove gives no sign of success, so membership is checked first to produce the
			// return value; only the first matching occurrence is removed.
			if (Contains(element)) {
				List.Remove(element);
				result = true;
			}
			return result;
		}
		
		public virtual bool RemoveAll(ICollection collection) {
			bool result = false;
			IEnumerator collEnumerator = new ArrayList(collection)
				.GetEnumerator();
			while (collEnumerator.MoveNext()) {
				if (Contains(collEnumerator.Current))
					result = Remove(collEnumerator.Current);
			}
			return result;
		}
		
		public virtual bool RemoveAll(CollectionSupport collection) {
			return RemoveAll((ICollection) collection);
		}
		
		public virtual Object[] ToArray() {
			int i = 0;
			Object[] arrayList = new Object[Count];
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
				arrayList[i++] = enumerator.Current;
			
			return arrayList;
		}
		
		public virtual Object[] ToArray(Object[] objects) {
			int i = 0;
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
				objects[i++] = enumerator.Current;
			
			return objects;
		}
		
		public static CollectionSupport ToCollectionSupport(Object[] array) {
			CollectionSupport collSupport = new CollectionSupport();
			// An Object[] is an ICollection, so this uses the ICollection overload, which leaves
			// out null entries.
			collSupport.AddAll(array);
			
			return collSupport;
		}
	}
}
