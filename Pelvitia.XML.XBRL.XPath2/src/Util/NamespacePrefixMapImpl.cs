/*
 * Represents an immutable set of namespace prefix bindings plus optional default namespaces for
 * element and function names, and expands qualified names into Name objects through the owning
 * name table. Bindings sit in one flat array of alternating prefix and namespace strings. Each
 * change returns either this map, when nothing changes, or a new map built by the table's
 * createNamespacePrefixMap and passed through intern, so equal contents resolve to a shared
 * instance. Equality and hashing cover the two defaults and the binding array.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;
namespace Pelvitia.XML.XBRL.XPath2.Util
{
	
	/// <summary>	Abstract implementation of NamespacePrefixMap</summary>
	public abstract class NamespacePrefixMapImpl
	{
		virtual public int Size
		{
			get
			{
				// Each binding takes two array slots, so six strings give a size of three.
				return bindings.Length >> 1;
			}

		}
		virtual public System.String DefaultNamespace
		{
			get
			{
				return elementDefaultNS;
			}

		}
		virtual public System.String FunctionDefaultNamespace
		{
			get
			{
				return functionDefaultNS;
			}

		}
		
		protected internal readonly NameTableImpl m_nameTable;
		
		/// <summary>	Immutable array of bindings</summary>
		private readonly System.String[] bindings;
		
		private readonly System.String elementDefaultNS;
		private readonly System.String functionDefaultNS;
		
		protected internal NamespacePrefixMapImpl(NameTableImpl nameTable)
		{
			this.m_nameTable = nameTable;
			
			this.bindings = new System.String[]{};
			this.elementDefaultNS = null;
			this.functionDefaultNS = null;
		}
		
		protected internal NamespacePrefixMapImpl(NameTableImpl nameTable, System.String[] bindings, System.String elementDefaultNS, System.String functionDefaultNS)
		{
			this.m_nameTable = nameTable;
			
			// The array is kept as given; callers here pass a fresh array or an existing map's
			// array, and no code here writes to it after construction, so maps can share it.
			this.bindings = bindings;
			// Default namespaces are interned, as bound namespaces are in _bind.
			this.elementDefaultNS = (elementDefaultNS != null)?System.String.Intern(elementDefaultNS):null;
			this.functionDefaultNS = (functionDefaultNS != null)?System.String.Intern(functionDefaultNS):null;
		}

		public System.String getPrefix(int i)
		{
			// Pair i starts at slot 2i and getNamespace reads the next slot, e.g. i = 2 reads
			// slots 4 and 5.
			return bindings[i << 1];
		}
		
		public System.String getNamespace(int i)
		{
			return bindings[i << 1 | 1];
		}
		
		///<summary>Get the prefix corresponding to a URI</summary>
		public System.String getPrefix(System.String namespace_Renamed)
		{
			// Scans the namespace slots and returns the prefix of the first pair bound to the URI;
			// namespace_Renamed must not be null.
			for (int i = 1; i < bindings.Length; i += 2)
			{
				if (namespace_Renamed.Equals(bindings[i]))
				{
					return bindings[i - 1];
				}
			}
			return null;
		}
		
		///<summary>Get the namespace corresponding to a prefix</summary>
		public System.String getNamespace(System.String prefix)
		{
			for (int i = 0; i < bindings.Length; i += 2)
			{
				if (prefix.Equals(bindings[i]))
				{
					return bindings[i + 1];
				}
			}
			return null;
		}

		/// <summary>
		/// Unprefixed attribute names get no namespace, unlike element names, which take the
		/// element default.
		/// </summary>
		public virtual Name expandAttributeName(System.String name)
		{
			int colon = name.IndexOf(':');
			if (colon == - 1)
			{
				return m_nameTable.createName(name);
			}
			// The xml prefix resolves to the XML namespace without needing a binding.
			if (colon == 3 && System.String.Compare(name, 0, "xml", 0, 3) == 0)
			{
				return m_nameTable.createName(name, "http://www.w3.org/XML/1998/namespace");
			}
			for (int i = 0; i < bindings.Length; i += 2)
			{
				System.String prefix = bindings[i];
				// Matches the prefix by length and by the characters before the colon, e.g.
				// "ix:foo" has colon 2 and matches prefix "ix"; the full qName is then stored
				// under that prefix's namespace.
				if (prefix.Length == colon && System.String.Compare(name, 0, prefix, 0, colon) == 0)
				{
					return m_nameTable.createName(name, bindings[i + 1]);
				}
			}
			// No binding matched, so the error carries the prefix text.
			throw new XPathDataModelException(XPathDataModelException.PREFIX_NOT_BOUND, new System.String[]{name.Substring(0, (colon) - (0))}, null, null);
		}

		public virtual Name expandElementTypeName(System.String name)
		{
			int colon = name.IndexOf(':');
			if (colon == - 1)
			{
				if (elementDefaultNS == null)
				{
					return m_nameTable.createName(name);
				}
				else
				{
					return m_nameTable.createName(name, elementDefaultNS);
				}
			}
			if (colon == 3 && System.String.Compare(name, 0, "xml", 0, 3) == 0)
			{
				return m_nameTable.createName(name, "http://www.w3.org/XML/1998/namespace");
			}
			for (int i = 0; i < bindings.Length; i += 2)
			{
				System.String prefix = bindings[i];
				if (prefix.Length == colon && System.String.Compare(name, 0, prefix, 0, colon) == 0)
				{
					return m_nameTable.createName(name, bindings[i + 1]);
				}
			}
			throw new XPathDataModelException(XPathDataModelException.PREFIX_NOT_BOUND, new System.String[]{name.Substring(0, (colon) - (0))}, null, null);
		}

		/// <summary>
		/// Same steps as expandElementTypeName, except that unprefixed names take the function
		/// default namespace.
		/// </summary>
		public virtual Name expandFunctionName(System.String name)
		{
			int colon = name.IndexOf(':');
			if (colon == - 1)
			{
				if (functionDefaultNS == null)
				{
					return m_nameTable.createName(name);
				}
				else
				{
					return m_nameTable.createName(name, functionDefaultNS);
				}
			}
			if (colon == 3 && System.String.Compare(name, 0, "xml", 0, 3) == 0)
			{
				return m_nameTable.createName(name, "http://www.w3.org/XML/1998/namespace");
			}
			for (int i = 0; i < bindings.Length; i += 2)
			{
				System.String prefix = bindings[i];
				if (prefix.Length == colon && System.String.Compare(name, 0, prefix, 0, colon) == 0)
				{
					return m_nameTable.createName(name, bindings[i + 1]);
				}
			}
			throw new XPathDataModelException(XPathDataModelException.PREFIX_NOT_BOUND, new System.String[]{name.Substring(0, (colon) - (0))}, null, null);
		}

		/// <summary>
		/// Removes the pair for prefix by copying the slots around it, e.g. [a,A,b,B,c,C] unbinding
		/// b gives [a,A,c,C]; an unbound prefix returns this map unchanged.
		/// </summary>
		virtual public NamespacePrefixMapImpl _unbind(System.String prefix)
		{
			for (int i = 0; i < bindings.Length; i += 2)
			{
				if (prefix.Equals(bindings[i]))
				{
					System.String[] nb = new System.String[bindings.Length - 2];
					System.Array.Copy(bindings, 0, nb, 0, i);
					System.Array.Copy(bindings, i + 2, nb, i, bindings.Length - i - 2);
					return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(nb, elementDefaultNS, functionDefaultNS));
				}
			}
			return this;
		}

		/// <summary>
		/// Walks the ordinally sorted prefixes to find prefix or its insertion point; maps built
		/// only through _bind and _unbind from an empty map keep this order, so the same bindings
		/// added in any order give equal arrays and intern to one map.
		/// </summary>
		virtual public NamespacePrefixMapImpl _bind(System.String prefix, System.String namespace_Renamed)
		{
			int index;
			int i;
			for (i = 0; i < bindings.Length; i += 2)
			{
				// keep the bindings sorted by prefix
				index = System.String.CompareOrdinal(prefix, bindings[i]);
				if (index < 0)
				{
					break;
				}
				else if (index == 0)
				{
					if (namespace_Renamed.Equals(bindings[i + 1]))
					{
						return this; // no change
					}
					else
					{
						System.String[] nb = (System.String[]) bindings.Clone();
						nb[i + 1] = System.String.Intern(namespace_Renamed); // already tested not null
						return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(nb, elementDefaultNS, functionDefaultNS));
					}
				}
			}
			// Insertion at i: for [a,A,c,C], binding b stops at i = 2 and yields [a,A,b,B,c,C].
			System.String[] nb2 = new System.String[bindings.Length + 2];
			System.Array.Copy(bindings, 0, nb2, 0, i);
			nb2[i] = prefix;
			nb2[i + 1] = System.String.Intern(namespace_Renamed);
			System.Array.Copy(bindings, i, nb2, i + 2, bindings.Length - i);
			return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(nb2, elementDefaultNS, functionDefaultNS));
		}

		virtual public NamespacePrefixMapImpl _bindElementDefault(System.String namespace_Renamed)
		{
			// namespace_Renamed must not be null; the default is cleared through
			// _unbindElementDefault instead.
			if (namespace_Renamed.Equals(elementDefaultNS))
			{
				return this;
			}
			return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(bindings, namespace_Renamed, functionDefaultNS));
		}

		virtual public NamespacePrefixMapImpl _unbindElementDefault()
		{
			if (elementDefaultNS == null)
			{
				return this;
			}
			else
			{
				return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(bindings, null, functionDefaultNS));
			}
		}

		virtual public NamespacePrefixMapImpl _bindFunctionDefault(System.String namespace_Renamed)
		{
			// namespace_Renamed must not be null; the function default is cleared through
			// _unbindFunctionDefault instead.
			if (namespace_Renamed.Equals(functionDefaultNS))
			{
				return this;
			}
			return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(bindings, elementDefaultNS, namespace_Renamed));
		}

		virtual public NamespacePrefixMapImpl _unbindFunctionDefault()
		{
			if (functionDefaultNS == null)
			{
				return this;
			}
			else
			{
				return m_nameTable.intern(m_nameTable.createNamespacePrefixMap(bindings, elementDefaultNS, null));
			}
		}
		
		/// <summary>	Override hash code for comparison</summary>
		public  override int GetHashCode()
		{
			// XOR over the defaults and every slot, so maps that are equal under Equals get equal
			// hashes.
			int hash = 0;
			hash ^= (elementDefaultNS != null)?elementDefaultNS.GetHashCode():0;
			hash ^= (functionDefaultNS != null)?functionDefaultNS.GetHashCode():0;
			for (int i = 0; i < bindings.Length; i++)
			{
				hash ^= bindings[i].GetHashCode();
			}
			return hash;
		}
		
		/// <summary>	Set equality</summary>
		public  override bool Equals(System.Object obj)
		{
			if (obj == null || !(obj is NamespacePrefixMapImpl))
			{
				return false;
			}
			
			NamespacePrefixMapImpl that = (NamespacePrefixMapImpl) obj;
			
			// compare defaults
			if (this.elementDefaultNS == null)
			{
				if (that.elementDefaultNS != null)
				{
					return false;
				}
				// else both are null -- continue
			}
			else if (!this.elementDefaultNS.Equals(that.elementDefaultNS))
			{
				return false;
			}
			
			if (this.functionDefaultNS == null)
			{
				if (that.functionDefaultNS != null)
				{
					return false;
				}
				// else both are null -- continue
			}
			else if (!this.functionDefaultNS.Equals(that.functionDefaultNS))
			{
				return false;
			}
			
			// Arrays are compared slot by slot, so the same bindings in a different order are not
			// equal.
			if (this.bindings.Length != that.bindings.Length)
			{
				return false;
			}
			for (int i = 0; i < bindings.Length; i++)
			{
				if (!this.bindings[i].Equals(that.bindings[i]))
				{
					return false;
				}
			}
			return true;
		}
	}		// class NamespacePrefixMapImpl
}		// namespace
