/*
 * Keeps a set's elements in an ArrayList in the order Add gave them, and Add refuses an element
 * that Contains already finds. Equality is the element's Equals through ArrayList, and each lookup
 * is a linear scan. Add goes through the virtual Contains and Remove through the virtual IndexOf,
 * so a derived class that overrides them changes the equality of both.
 */
namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Base of the list-backed sets: elements are kept in an ArrayList in the order given by Add,
	/// and an element equal to one already held is not added again.
	/// </summary>
	[Serializable]
	public abstract class AbstractSetSupport : SetSupport {
		protected internal ArrayList elements = new ArrayList();
		
		protected AbstractSetSupport() {
		}
		
		protected AbstractSetSupport(ICollection collection) {
			// This calls the virtual Add before the body of a derived constructor has run.
			AddAll(collection);
		}
		
		public virtual bool Add(Object element) {
			if (Contains(element))
				return false;
			elements.Add(element);
			return true;
		}
		
		public virtual bool AddAll(ICollection collection) {
			bool result = false;
			if (collection != null) {
				// The copy lets set.AddAll(set) run without enumerating the list it changes. The
				// result is true when at least one element was added; a null collection adds
				// nothing and gives false.
				foreach (Object element in new ArrayList(collection)) {
					if (Add(element))
						result = true;
				}
			}
			return result;
		}
		
		public virtual bool Contains(Object element) {
			return elements.Contains(element);
		}
		
		public virtual bool ContainsAll(ICollection collection) {
			foreach (Object element in collection) {
				if (!Contains(element))
					return false;
			}
			return true;
		}
		
		public virtual bool IsEmpty() {
			return Count == 0;
		}
		
		public virtual bool Remove(Object element) {
			int index = IndexOf(element);
			if (index < 0)
				return false;
			elements.RemoveAt(index);
			return true;
		}
		
		public virtual bool RemoveAll(ICollection collection) {
			bool result = false;
			// The same copy guards RemoveAll(this). Unlike AddAll, a null collection is not
			// checked here or in ContainsAll.
			foreach (Object element in new ArrayList(collection)) {
				if (Remove(element))
					result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Position of the element by the set's own equality (Contains).
		/// </summary>
		protected virtual int IndexOf(Object element) {
			return elements.IndexOf(element);
		}
		
		public virtual Object[] ToArray() {
			return elements.ToArray();
		}
		
		public virtual Object[] ToArray(Object[] objects) {
			// The elements are copied into the given array from index 0 and that same array is
			// returned, so it must hold at least Count items.
			elements.CopyTo(objects, 0);
			return objects;
		}
		
		public virtual void Clear() {
			elements.Clear();
		}
		
		public virtual IEnumerator GetEnumerator() {
			return elements.GetEnumerator();
		}
		
		public virtual int Count {
			get {
				return elements.Count;
			}
		}
		
		public virtual bool IsSynchronized {
			get {
				return false;
			}
		}
		
		public virtual Object SyncRoot {
			get {
				return elements.SyncRoot;
			}
		}
		
		public virtual void CopyTo(Array array, int index) {
			elements.CopyTo(array, index);
		}
	}
}
