/*
 * Implements a hash-based set of arbitrary objects in which null is a legal member. Non-null items
 * are stored in a Hashtable as both key and value, while null membership is tracked separately by
 * the isContainsNull flag. Every operation branches on null versus non-null, and Count, IsEmpty,
 * enumeration and CopyTo combine the table with the flag. When the flag is set, GetEnumerator
 * wraps the key enumerator in HashSetSupportEnumerator, which yields null as one extra final
 * element.
 */
namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	
	[Serializable]
	[Guid("9C3A5529-2207-3F35-B4C2-E0A86D1002B8")]
	public class HashSetSupport : SetSupport, ICollection, IEnumerable {
		/// <summary>
		/// Records the null member, which the Hashtable cannot hold as a key.
		/// </summary>
		protected bool isContainsNull;
		private Hashtable table;
		
		public HashSetSupport() {
			isContainsNull = false;
			table = new Hashtable();
		}
		
		public HashSetSupport(ICollection collection) {
			table = new Hashtable();
			isContainsNull = false;
			IEnumerator collEnumerator = collection.GetEnumerator();
			while (collEnumerator.MoveNext()) {
				if (collEnumerator.Current != null) {
					// The indexer overwrites an existing key, so repeated non-null items are
					// stored once.
					table[collEnumerator.Current] = collEnumerator.Current;
				}
				else {
					isContainsNull = true;
				}
			}
		}
		
		public HashSetSupport(int capacity) {
			isContainsNull = false;
			table = new Hashtable(capacity);
		}
		
		public HashSetSupport(int capacity, float loadFactor) {
			isContainsNull = false;
			table = new Hashtable(capacity);
		}
		
		public virtual Object HashSetClone() {
			return new HashSetSupport(this);
		}
		
		public virtual bool Add(Object objectToAdd) {
			if (objectToAdd == null) {
				// Adding null reports true only the first time, when the flag changes from false
				// to true.
				bool result = !isContainsNull;
				isContainsNull = true;
				return result;
			}
			
			// Checking first lets a duplicate return false instead of making Hashtable.Add throw.
			if (table.Contains(objectToAdd))
				return false;
			
			table.Add(objectToAdd, objectToAdd);
			return true;
		}
		
		public virtual bool AddAll(ICollection collection) {
			bool result = false;
			if (collection != null) {
				IEnumerator iter = collection.GetEnumerator();
				while (iter.MoveNext()) {
					if (iter.Current == null) {
						result |= !isContainsNull;
						isContainsNull = true;
					}
					else {
						if (Add(iter.Current)) {
							result = true;
						}
					}
				}
			}
			return result;
		}
		
		public virtual bool AddAll(CollectionSupport collection) {
			return AddAll((ICollection) collection);
		}
		
		public virtual bool ContainsAll(ICollection collection) {
			IEnumerator collEnumerator = collection.GetEnumerator();
			while (collEnumerator.MoveNext()) {
				if (collEnumerator.Current == null) {
					if (!isContainsNull)
						return false;
				}
				else {
					if (!Contains(collEnumerator.Current))
						return false;
				}
			}
			return true;
		}
		
		public virtual bool ContainsAll(CollectionSupport collection) {
			return ContainsAll((ICollection) collection);
		}
		
		public virtual bool IsEmpty() {
			return (!isContainsNull) && table.Count == 0;
		}
		
		public virtual bool Remove(Object elementToRemove) {
			if (elementToRemove == null) {
				bool result = isContainsNull;
				isContainsNull = false;
				return result;
			}
			
			bool contained = false;
			// Hashtable.Remove does nothing for a missing key, so membership is captured
			// beforehand to produce the return value.
			if (table.Contains(elementToRemove)) {
				contained = true;
			}
			table.Remove(elementToRemove);
			
			return contained;
		}
		
		public virtual bool RemoveAll(ICollection collection) {
			bool result = false;
			IEnumerator collEnumerator = collection.GetEnumerator();
			while (collEnumerator.MoveNext()) {
				if (collEnumerator.Current == null) {
					result |= isContainsNull;
					isContainsNull = false;
				}
				else {
					// Once result is true it stays true, and each non-null item is removed whether
					// or not it was present.
					if (result || table.Contains(collEnumerator.Current)) {
						result = true;
					}
					table.Remove(collEnumerator.Current);
				}
			}
			return result;
		}
		
		public virtual bool RemoveAll(CollectionSupport collection) {
			return RemoveAll((ICollection) collection);
		}
		
		public virtual Object[] ToArray() {
			Object[] result = new Object[Count];
			return ToArray(result);
		}
		
		/// <summary>
		/// The caller's array must have room for Count items from index 0; when null is a member it
		/// is written last.
		/// </summary>
		public virtual Object[] ToArray(Object[] objects) {
			int i = 0;
			IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext())
				objects[i++] = enumerator.Current;
			return objects;
		}
		
		/// <seealso cref="ArrayList.ToArray(Type)"></seealso>
		public virtual System.Array ToArray(System.Type t) {
			return new ArrayList(this).ToArray(t);
		}
		
		public virtual bool Contains(Object obj) {
			if (obj == null) {
				return isContainsNull;
			}
			else {
				return table.Contains(obj);
			}
		}
		
		public virtual void Clear() {
			isContainsNull = false;
			table.Clear();
		}
		
		/// <summary>
		/// Returns an enumeration of the Set's elements.
		/// </summary>
		public virtual IEnumerator GetEnumerator() {
			if (isContainsNull) {
				return new HashSetSupportEnumerator(table.Keys.GetEnumerator
					());
			}
			else {
				return table.Keys.GetEnumerator();
			}
		}
		
		public virtual int Count {
			get {
				return table.Count + (isContainsNull ?
					1 : 0);
			}
		}
		
		public virtual bool IsSynchronized {
			get {
				return table.Keys.IsSynchronized;
			}
		}
		
		public virtual System.Object SyncRoot {
			get {
				return table.Keys.SyncRoot;
			}
		}
		
		public virtual void  CopyTo(System.Array array, int index) {
			if (isContainsNull) {
				table.Keys.CopyTo(array, index);
				// The null member goes right after the copied keys, e.g. three keys copied at
				// index 2 put null at index 5.
				array.SetValue(null, index + table.Count);
			}
			else {
				table.Keys.CopyTo(array, index);
			}
		}
	}
	
	/// <summary>
	/// Wraps a key enumerator and appends one null after its last item; reachesEnd is 0 while the
	/// inner enumerator has items, 1 once it is exhausted with the null pending, and 2 after
	/// Current has returned that null.
	/// </summary>
	internal class HashSetSupportEnumerator : IEnumerator {
		private IEnumerator ie;
		
		private int reachesEnd;
		
		public HashSetSupportEnumerator(IEnumerator ie) {
			this.ie = ie;
			reachesEnd = 0;
		}
		
		public void  Reset() {
			ie.Reset();
			reachesEnd = 0;
		}
		
		public Object Current {
			get {
				if (reachesEnd == 1) {
					reachesEnd = 2;
					return null;
				}
				return ie.Current;
			}
		}
		
		public bool MoveNext() {
			if (reachesEnd == 1) {
				return false;
			}
			// Example with keys {a}: the first call returns true for a; the second finds the inner
			// enumerator done, sets reachesEnd to 1 and returns true; reading Current then gives
			// null and sets 2, so the third call returns false.
			bool origHasNext = ie.MoveNext();
			if (!origHasNext) {
				if (reachesEnd == 0) {
					reachesEnd = 1;
				}
				else {
					reachesEnd = 2;
				}
			}
			
			return (reachesEnd != 2);
		}
	}
}
