/*
 * Caches LocatorList values keyed by XmlNode, using the node's own equality in a Hashtable. put
 * replaces an existing entry and returns the old list, or returns null when the node was new.
 */
namespace Pelvitia.XML.XLink.Dataset.Helper
{
	using System;
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// Class for caching locatorList. 
	/// The key is simple name and the value is LocatorList. 
	/// </summary>
	public sealed class LocatorHashtableImpl : LocatorHashtable
	{
		private Hashtable impl;

		internal LocatorHashtableImpl()
		{
			this.impl = new Hashtable();
		}

		public LocatorList get(XmlNode node)
		{
			return (node != null) ? (LocatorList)this.impl[node] : null;
		}

		public int size()
		{
			return this.impl.Count;
		}

		public bool containsKey(XmlNode node)
		{
			if (null == node)
				return false;
			return this.impl.ContainsKey(node);
		}

		public IEnumerator keys()
		{
			return this.impl.Keys.GetEnumerator();
		}

		public IEnumerator elements()
		{
			return this.impl.Values.GetEnumerator();
		}

		public LocatorList put(XmlNode node, LocatorList locatorList)
		{
			if ((node == null) || (locatorList == null))
			{
				throw new NullReferenceException();
			}
			// This check is needed because Hashtable.Add throws on a duplicate key, so an existing
			// entry is overwritten through the indexer instead.
			if (impl.Contains(node))
			{
				LocatorList oldLocatorList = (LocatorList)impl[node];
				impl[node] = locatorList;
				return oldLocatorList;
			}
			impl.Add(node, locatorList);
			return null;
		}
	}
}
