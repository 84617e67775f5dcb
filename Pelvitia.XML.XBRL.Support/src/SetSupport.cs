namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	
	/// <summary>
	/// A collection that holds no duplicate elements (the port of java.util.Set). Its members are
	/// those of HashSetSupport, which implements it.
	/// </summary>
	public interface SetSupport : ICollection {
		bool Add(Object element);
		bool AddAll(ICollection collection);
		bool Contains(Object element);
		bool ContainsAll(ICollection collection);
		bool IsEmpty();
		bool Remove(Object element);
		bool RemoveAll(ICollection collection);
		Object[] ToArray();
		Object[] ToArray(Object[] objects);
		void Clear();
	}
}
