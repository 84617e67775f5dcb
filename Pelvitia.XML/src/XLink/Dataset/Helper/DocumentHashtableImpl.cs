/*
 * Caches XmlNode values under a normalised URI. Every lookup, containment test and insert first
 * runs the given identifier through XLinkBuilder.systemID2URI and then removeFragment. This lets
 * different spellings of one address share an entry. keys() returns these normalised strings, not
 * the caller's originals.
 */
namespace Pelvitia.XML.XLink.Dataset.Helper
{
	using System;
	using System.Collections;
	using Pelvitia.XML.XLink.Processor;
	using Pelvitia.XML.XLink.Util;
	using System.Xml;

	/// <summary>
	/// Class for resourceCache. 
	/// Hash Table of XmlNode(Element is only) 
	/// on the second recursion when calling getXlinks in XLinkBuilder. 
	/// </summary>
	public sealed class DocumentHashtableImpl : DocumentHashtable
	{
		private const String STR_EMPTY = "";
		private Hashtable impl;

		internal DocumentHashtableImpl()
		{
			this.impl = new Hashtable();
		}

		public XmlNode get(String uri)
		{
			uri = XLinkBuilder.systemID2URI(uri);
			uri = XLinkBuilder.removeFragment(uri);
			// A null after normalisation is answered with null, because the Hashtable indexer
			// rejects a null key.
			return (uri != null) ? (XmlNode)this.impl[uri] : null;
		}

		public int size()
		{
			return this.impl.Count;
		}

		public bool containsKey(String uri)
		{
			uri = XLinkBuilder.systemID2URI(uri);
			uri = XLinkBuilder.removeFragment(uri);
			if (null != uri)
			{
				return this.impl.ContainsKey(uri);
			}
			return false;
		}

		public IEnumerator keys()
		{
			return this.impl.Keys.GetEnumerator();
		}

		public IEnumerator elements()
		{
			return this.impl.Values.GetEnumerator();
		}

		public XmlNode put(String uri, XmlNode node)
		{
			// Both arguments are checked before normalisation, so a null node is never stored.
			if ((uri == null) || (node == null))
			{
				throw new NullReferenceException();
			}
			uri = XLinkBuilder.removeFragment(XLinkBuilder.systemID2URI(uri));
			// The identifier could not be normalised, so it is reported as an XLinkException
			// rather than stored under a null key.
			if (uri == null)
			{
				throw new XLinkException(3, 12293);
			}

			return (XmlNode)SupportClass.PutElement(impl, uri, node);
		}
	}
}
