namespace Pelvitia.XML.XBRL.XWand.Util {
	using System;
	using System.Collections;
	
	/// <summary>
	/// A hash map that remembers the order in which its keys were first put (the port of
	/// java.util.LinkedHashMap). keys(), values() and keyList() follow that order; putting an
	/// existing key again replaces its value and keeps its place.
	/// </summary>
	[Serializable]
	public class OrderedHashMap {
		private readonly Hashtable table;
		private readonly ArrayList keyOrder;
		
		public OrderedHashMap() {
			table = new Hashtable();
			keyOrder = new ArrayList();
		}
		
		public OrderedHashMap(int capacity) {
			table = new Hashtable(capacity);
			keyOrder = new ArrayList(capacity);
		}
		
		/// <summary>
		/// Returns the value the key had before, or null.
		/// </summary>
		public virtual Object put(Object key, Object value) {
			Object old = table[key];
			if (!table.ContainsKey(key))
				keyOrder.Add(key);
			table[key] = value;
			return old;
		}
		
		/// <summary>
		/// Puts every entry of the given map, in its order.
		/// </summary>
		public virtual void putAll(OrderedHashMap map) {
			foreach (Object key in map.keyOrder)
				put(key, map.table[key]);
		}
		
		public virtual Object get(Object key) {
			return key == null ? null : table[key];
		}
		
		public virtual bool containsKey(Object key) {
			return key != null && table.ContainsKey(key);
		}
		
		/// <summary>
		/// Returns the value that was removed, or null.
		/// </summary>
		public virtual Object remove(Object key) {
			if (!containsKey(key))
				return null;
			Object old = table[key];
			table.Remove(key);
			keyOrder.Remove(key);
			return old;
		}
		
		public virtual void clear() {
			table.Clear();
			keyOrder.Clear();
		}
		
		public virtual int size() {
			return keyOrder.Count;
		}
		
		public virtual IEnumerator keys() {
			return keyOrder.GetEnumerator();
		}
		
		public virtual IEnumerator values() {
			ArrayList values = new ArrayList(keyOrder.Count);
			foreach (Object key in keyOrder)
				values.Add(table[key]);
			return values.GetEnumerator();
		}
		
		/// <summary>
		/// The keys in order, as a list of its own.
		/// </summary>
		public virtual IList keyList() {
			return new ArrayList(keyOrder);
		}
	}
}
