namespace Pelvitia.XML.XBRL.Xmlschema.Util {
	using System;
	using System.Collections;
	
	/// <summary>
	/// A hash set that enumerates its elements in the order they were first added (the port of
	/// java.util.LinkedHashSet).
	/// </summary>
	[Serializable]
	public class OrderedHashSet : IEnumerable {
		private readonly Hashtable table = new Hashtable();
		private readonly ArrayList order = new ArrayList();
		
		public OrderedHashSet() {
		}
		
		public OrderedHashSet(IEnumerable elements) {
			foreach (Object element in elements)
				Add(element);
		}
		
		/// <summary>
		/// True when the element was not held yet.
		/// </summary>
		public virtual bool Add(Object element) {
			if (table.ContainsKey(element))
				return false;
			table[element] = element;
			order.Add(element);
			return true;
		}
		
		public virtual bool Contains(Object element) {
			return element != null && table.ContainsKey(element);
		}
		
		public virtual void Clear() {
			table.Clear();
			order.Clear();
		}
		
		public virtual int Count {
			get {
				return order.Count;
			}
		}
		
		public virtual IEnumerator GetEnumerator() {
			return order.GetEnumerator();
		}
	}
}
