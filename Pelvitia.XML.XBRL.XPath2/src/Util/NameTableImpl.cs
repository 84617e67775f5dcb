/*
 * Keeps one shared Name instance per qualified name and namespace URI, and one shared prefix-map
 * instance per distinct set of bindings. Names are stored in two levels: namespace URI to a
 * per-namespace table keyed by qualified name, with names that have no namespace in a separate
 * table. A prefixed name is linked to the unprefixed name with the same local part, which supplies
 * its LocalPart. Prefix maps produced by NamespacePrefixMapImpl pass through intern, so maps with
 * equal contents resolve to one object.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XPath2.Util
{
	/// <summary>	Abstract implementation of NameTable</summary>
	public abstract class NameTableImpl
	{
		/// <summary>
		/// Keyed and valued by the map itself; lookups rely on the map's content-based Equals and
		/// GetHashCode.
		/// </summary>
		protected readonly System.Collections.Hashtable prefixMaps = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());

		protected internal abstract NamespacePrefixMapImpl createNamespacePrefixMap();

		protected internal abstract NamespacePrefixMapImpl createNamespacePrefixMap(System.String[] bindings, System.String elementDefaultNS, System.String functionDefaultNS);

		private readonly Name nameXsiNil;

		public virtual Name XsiNil
		{
			get
			{
				return nameXsiNil;
			}
		}

		/// <summary>
		/// Maps a namespace URI to a synchronized table of qualified name to NameImpl.
		/// </summary>
		private readonly Hashtable namespaces = Hashtable.Synchronized(new Hashtable());

		private readonly Hashtable docNamespace = Hashtable.Synchronized(new Hashtable());

		protected internal NameTableImpl()
		{
			nameXsiNil = createName("nil", "http://www.w3.org/2001/XMLSchema-instance");
		}

		public virtual Name createName(System.String qName, System.String namespace_Renamed)
		{
			Hashtable ns;
			// The check and insert run under one lock, so two threads asking for a new namespace
			// share one inner table.
			lock (namespaces.SyncRoot)
			{
				ns = (Hashtable) namespaces[namespace_Renamed];
				if (ns == null)
				{
					ns = Hashtable.Synchronized(new Hashtable());
					namespaces[namespace_Renamed] = ns;
				}
			}
			return createName(ns, qName, namespace_Renamed);
		}

		public virtual Name createName(System.String nonQName)
		{
			return createName(docNamespace, nonQName, null);
		}

		/// <summary>
		/// Returns the existing entry for qName or creates it under the inner table's lock; the
		/// recursive call for the local part re-enters the same lock, which Monitor allows.
		/// Example: createName("ix:foo", uri) first finds or creates "foo" in the same table, then
		/// stores "ix:foo" with "foo" as its canon.
		/// </summary>
		internal virtual NameImpl createName(Hashtable ns, System.String qName, System.String namespace_Renamed)
		{
			lock (ns.SyncRoot)
			{
				NameImpl name = (NameImpl) ns[qName];
				if (name == null)
				{
					int colon = qName.IndexOf(':');
					if (colon == - 1)
					{
						name = new NameImpl(this, qName, namespace_Renamed);
					}
					else
					{
						name = new NameImpl(this, qName, namespace_Renamed, createName(ns, qName.Substring(colon + 1), namespace_Renamed));
					}
					ns[qName] = name;
				}
				return name;
			}
		}		// createName

		internal class NameImpl : Name
		{
			public override System.String Namespace
			{
				get
				{
					return nsuri;
				}
				
			}
			public override System.String LocalPart
			{
				get
				{
					// For an unprefixed name canon is this, so the local part is the qName itself.
					return canon.qName;
				}
			}

			public override System.String Prefix
			{
				get
				{
					int colon = qName.IndexOf(':');
					if (colon < 0)
					{
						return null;
					}
					else
					{
						return qName.Substring(0, (colon) - (0));
					}
				}
				
			}
			public override System.String QName
			{
				get
				{
					return qName;
				}
				
			}
			public NameTableImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}

			private NameTableImpl enclosingInstance;
			private System.String qName;
			private System.String nsuri;
			private NameImpl canon;

			internal NameImpl(NameTableImpl enclosingInstance, System.String qName, System.String nsuri)
			{
				this.enclosingInstance = enclosingInstance;
				this.qName = qName;
				this.nsuri = nsuri;
				this.canon = this;
			}

			internal NameImpl(NameTableImpl enclosingInstance, System.String qName, System.String nsuri, NameImpl canon)
			{
				this.enclosingInstance = enclosingInstance;
				this.qName = qName;
				this.nsuri = nsuri;
				this.canon = canon;
			}

			/// <summary>
			/// Equality ignores the prefix: "a:foo" and "b:foo" in one namespace are equal even
			/// though they are distinct instances.
			/// </summary>
			public  override bool Equals(System.Object obj)
			{
				if (obj != null)
				{
					if (obj is Name)
					{
						Name that = (Name) obj;
						// compare namespace URIs first
						if ((nsuri == null && that.Namespace == null) || (nsuri != null && nsuri.Equals(that.Namespace)))
						{
							return LocalPart.Equals(that.LocalPart);
						}
					}
				}
				return false;
			}

			public  override System.String ToString()
			{
				return qName;
			}

			/// <summary>
			/// Hashes only the local part, so names that are equal under Equals hash alike.
			/// </summary>
			public override int GetHashCode()
			{
				return LocalPart.GetHashCode();
			}
		}		// class NameImpl

		/// <summary>
		/// Returns the stored map equal to prefixMap if there is one, else stores and returns
		/// prefixMap, so callers get one instance per distinct content.
		/// </summary>
		virtual internal NamespacePrefixMapImpl intern(NamespacePrefixMapImpl prefixMap)
		{
			lock (prefixMaps)
			{
				System.Object map;
				map = prefixMaps[prefixMap];

				if (map != null)
				{
					return (NamespacePrefixMapImpl) map;
				}
				prefixMaps[prefixMap] = prefixMap;
				return prefixMap;
			}
		}
	}		// class NameTableImpl
}		// namespace 
