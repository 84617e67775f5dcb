/*
 * Holds prefix-to-URI bindings and an optional default namespace, and resolves qualified names
 * against them. bind, unbind and clear change both parallel lists together, so position i in one
 * list stays paired with position i in the other, and the index-based getters read those positions
 * directly. parseExpandedName splits a name at its first colon and looks up the prefix in the
 * bindings as they stand at the time of the call.
 */
using System;
using System.Collections;
using Pelvitia.XML.XPointer.Processor;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// Prefix and URI lists are kept index-aligned; each prefix appears at most once.
	/// </summary>
	public class NamespaceBindingMap
	{
		//Attributes
		//##########
		private ArrayList nsuris;
		private ArrayList prefixs;
		private string defaultURI;
		public virtual string DefaultNamespaceURI
		{
			get{return defaultURI;}
		}

		/// <summary>
		/// Counts prefixed bindings only; the default namespace is not included.
		/// </summary>
		public virtual int Size
		{
			get{return prefixs.Count;}
		}

		//Constructors
		//############
		public NamespaceBindingMap()
		{
			nsuris=new ArrayList();
			prefixs=new ArrayList();
			defaultURI=null;
		}

		//Methods
		//#######
		public virtual void bind(string prefix, string namespaceURI)
		{
			// ArrayList.IndexOf compares with Equals, so prefix matching is case-sensitive.
			int idx=prefixs.IndexOf(prefix);
			if(idx<0)
			{
				prefixs.Add(prefix);
				nsuris.Add(namespaceURI);
			}
			else
			{
				// Rebinding an existing prefix replaces its URI in place.
				nsuris[idx]=namespaceURI;
			}
		}
		public virtual void unbind(string prefix)
		{
			int idx=prefixs.IndexOf(prefix);
			if(idx>=0)
			{
				// Removal shifts later entries down one place, so an index obtained earlier may
				// point to another binding afterwards.
				prefixs.RemoveAt(idx);
				nsuris.RemoveAt(idx);
			}
		}
		public virtual void bindDefault(string defaultURI)
		{
			this.defaultURI=defaultURI;
		}
		public virtual void unbindDefault()
		{
			defaultURI=null;
		}
		public virtual void clear()
		{
			nsuris.RemoveRange(0, nsuris.Count);
			prefixs.RemoveRange(0, prefixs.Count);
			defaultURI=null;
		}
		public virtual ExpandedName parseExpandedName(string name)
		{
			return createExpandedName(name);
		}
		private ExpandedName createExpandedName(String qName)
		{
			// Only the first colon splits the name, e.g. "a:b:c" gives prefix "a" and local name
			// "b:c".
			int index=qName.IndexOf(':');
			String prefix;
			String localName;
			if(index<0)
			{
				prefix="";
				localName=qName;
			}
			else
			{
				try
				{
					prefix=qName.Substring(0, index);
					localName=qName.Substring(index+1);
				}
				catch(System.ArgumentOutOfRangeException)
				{
					throw new XPointerException(ErrorCode.FATAL_ERR, 0);
				}
				catch(System.IndexOutOfRangeException)
				{
					throw new XPointerException(ErrorCode.FATAL_ERR, 0);
				}
			}
			String nsURI;
			// Unprefixed names take the default namespace, which may be null.
			if(0==prefix.Length)
				nsURI=DefaultNamespaceURI;
			else
			{
				// A prefix with no binding is a semantic error that reports the prefix.
				nsURI=getNamespaceURI(prefix);
				if(null==nsURI)
					throw new XPointerException(ErrorCode.SEMANTIC_ERR, 4110, prefix);
			}
			return new ExpandedName(localName, nsURI, prefix);
		}
		public virtual string getNamespaceURI(string prefix)
		{
			int index=prefixs.IndexOf(prefix);
			if(index<0)
			{
				return null;
			}
			else
			{
				return (string)nsuris[index];
			}
		}
		/// <summary>
		/// There is no bounds check here, so an index outside 0 to Size-1 throws from ArrayList,
		/// unlike getPrefix(int).
		/// </summary>
		public virtual string getNamesapceURI(int index)
		{
			return (string)nsuris[index];
		}
		public virtual string getPrefix(string namespaceURI)
		{
			// When several prefixes share a URI, the earliest bound prefix is returned.
			int index=nsuris.IndexOf(namespaceURI);
			if(index<0)
			{
				return null;
			}
			else
			{
				return (string)prefixs[index];
			}
		}
		public virtual string getPrefix(int index)
		{
			// Out-of-range indexes give null instead of throwing.
			if(index>=0 && index<prefixs.Count)
				return (string)prefixs[index];
			else
				return null;
		}
	}
}
