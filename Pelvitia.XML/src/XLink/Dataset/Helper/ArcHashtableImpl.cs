/*
 * Caches ArcList values in a non-generic Hashtable keyed by string. Lookup and containment guard
 * against a null key, so they return null or false instead of passing it to the Hashtable.
 */
namespace Pelvitia.XML.XLink.Dataset.Helper
{
	using System;
	using System.Collections;
	using Pelvitia.XML.XLink.Util;

	/// <summary>
	/// Class for cache arcList. 
	/// The key is baseURI and the value is ArcList. 
	/// </summary>
	public sealed class ArcHashtableImpl : ArcHashtable
	{
		private Hashtable impl;

		internal ArcHashtableImpl()
		{
			this.impl = new Hashtable();
		}

		public ArcList get(String key)
		{
			// The Hashtable indexer gives null for an absent key, so a missing key and a null key
			// both yield null.
			return (key != null) ? (ArcList)this.impl[key] : null;
		}

		public int size()
		{
			return this.impl.Count;
		}

		public bool containsKey(String key)
		{
			if (null == key)
				return false;
			return this.impl.ContainsKey(key);
		}

		public IEnumerator keys()
		{
			return this.impl.Keys.GetEnumerator();
		}

		public IEnumerator elements()
		{
			return this.impl.Values.GetEnumerator();
		}

		public ArcList put(String key, ArcList arcList)
		{
			return (ArcList)SupportClass.PutElement(impl, key, arcList);
		}
	}
}
