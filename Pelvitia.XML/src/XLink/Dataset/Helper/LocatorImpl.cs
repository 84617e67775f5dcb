using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// A locator or resource. Its resources are filled in by the builder: the element itself for
	/// a resource, the nodes its href points at for a locator.
	/// </summary>
	public sealed class LocatorImpl : Locator
	{
		private XLinkDeclarationImpl parent;
		internal XmlNode definition;
		private short type;
		internal String label;
		private String role;
		private String title;
		internal AddressImpl href;
		internal NodeSetImpl resources = new NodeSetImpl();
		internal TitleListImpl titleList = new TitleListImpl();

		internal LocatorImpl(XLinkDeclarationImpl parent, XmlNode definition, short type, String label, String role, String title, AddressImpl href)
		{
			this.parent = parent;
			this.definition = definition;
			this.type = type;
			this.label = label;
			this.role = role;
			this.title = title;
			this.href = href;
		}

		public short Type
		{
			get { return type; }
		}

		public String Label
		{
			get { return label; }
		}

		public String Role
		{
			get { return role; }
		}

		public String Title
		{
			get { return title; }
		}

		public TitleList TitleList
		{
			get { return titleList; }
		}

		public Address Href
		{
			get { return href; }
		}

		public NodeSet Resources
		{
			get { return resources; }
		}

		public XmlNode Definition
		{
			get { return definition; }
		}

		public XLinkDeclaration Parent
		{
			get { return parent; }
		}
	}
}
