/*
 * Holds one link of a data set. The constructor sets its definition node, type, role and title.
 * Code in this assembly fills its locators, arcs and titles through the internal fields. The back
 * reference to the data set lets EntityURI find the URI of the link's document.
 */
using System;
using System.Collections;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// A simple or extended link of a data set.
	/// </summary>
	public sealed class XLinkDeclarationImpl : XLinkDeclaration
	{
		private XLinkDataSetImpl dataSet;
		private XmlNode definition;
		private short type;
		private String role;
		private String title;
		/// <summary>
		/// Code in this assembly fills these directly, and the public properties return these same
		/// objects.
		/// </summary>
		internal LocatorListImpl locators = new LocatorListImpl();
		internal ArcHashtableImpl arcs = new ArcHashtableImpl();
		internal TitleListImpl titleList = new TitleListImpl();

		internal XLinkDeclarationImpl(XLinkDataSetImpl dataSet, XmlNode definition, short type, String role, String title)
		{
			this.dataSet = dataSet;
			this.definition = definition;
			this.type = type;
			this.role = role;
			this.title = title;
		}

		public short Type
		{
			get { return type; }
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

		public XmlNode Definition
		{
			get { return definition; }
			set { definition = value; }
		}

		public LocatorList Locators
		{
			get { return locators; }
		}

		public ArcHashtable Arcs
		{
			get { return arcs; }
		}

		/// <summary>
		/// The URI under which the owner document is in scope of the data set, or null.
		/// </summary>
		public String EntityURI
		{
			get
			{
				XmlDocument doc = definition.OwnerDocument;
				// A reverse lookup: it scans every URI key and compares the stored document by
				// reference. The first match wins, so a document stored under two URIs yields
				// whichever key the enumeration gives first.
				IEnumerator uris = dataSet.documentsOnScope.keys();
				while (uris.MoveNext())
				{
					String uri = (String)uris.Current;
					if (dataSet.documentsOnScope.get(uri) == doc)
					{
						return uri;
					}
				}
				return null;
			}
		}
	}
}
