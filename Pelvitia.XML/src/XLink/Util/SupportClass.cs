using System;
using System.Collections;

namespace Pelvitia.XML.XLink.Util
{
	/// <summary>
	/// Helpers for the Java collection calls of the port.
	/// </summary>
	internal class SupportClass
	{
		/// <summary>
		/// Java's Map.put: stores the value under the key and returns the value it replaces, or
		/// null. A null key or value throws, as Hashtable does.
		/// </summary>
		internal static Object PutElement(Hashtable collection, Object key, Object newValue)
		{
			if (newValue == null)
			{
				throw new ArgumentNullException("newValue");
			}
			Object element = collection[key];
			collection[key] = newValue;
			return element;
		}
	}
}
