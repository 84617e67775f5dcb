using System;

namespace Pelvitia.XML.XPointer.Expression
{
	/// <summary>
	/// A name resolved to its namespace URI (null for none). Two names are equal when local name
	/// and namespace URI are; the prefix does not count.
	/// </summary>
	public class ExpandedName
	{
		private string localName;
		private string namespaceURI;
		private string prefix;

		public ExpandedName(string localName, string namespaceURI, string prefix)
		{
			this.localName = localName;
			this.namespaceURI = namespaceURI;
			this.prefix = prefix;
		}

		public virtual string LocalName
		{
			get { return localName; }
		}

		public virtual string NamespaceURI
		{
			get { return namespaceURI; }
		}

		public virtual string Prefix
		{
			get { return prefix; }
		}

		public override bool Equals(Object obj)
		{
			ExpandedName other = obj as ExpandedName;
			return other != null && localName == other.localName && namespaceURI == other.namespaceURI;
		}

		public override int GetHashCode()
		{
			return ((localName == null) ? 0 : localName.GetHashCode()) ^ ((namespaceURI == null) ? 0 : namespaceURI.GetHashCode());
		}
	}
}
