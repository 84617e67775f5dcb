/*
 * Holds one arc's attributes as passed to the constructor and exposes them read-only through Arc.
 * Its ending locators start empty and grow only through appendEndingLocator, while from, to and
 * titleList stay open to other code in the assembly.
 */
using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// An arc, with the locators and resources its xlink:to names.
	/// </summary>
	public sealed class ArcImpl : Arc
	{
		private XLinkDeclarationImpl parent;
		private XmlNode definition;
		private String arcrole;
		private String title;
		private short show;
		private short actuate;
		/// <summary>
		/// These fields are internal, so code in the assembly can change them after construction,
		/// and From and To return the latest values.
		/// </summary>
		internal String from;
		internal String to;
		internal TitleListImpl titleList = new TitleListImpl();
		private LocatorListImpl endingLocators = new LocatorListImpl();

		internal ArcImpl(XLinkDeclarationImpl parent, XmlNode definition, String arcrole, String title, short show, short actuate, String from, String to)
		{
			this.parent = parent;
			this.definition = definition;
			this.arcrole = arcrole;
			this.title = title;
			this.show = show;
			this.actuate = actuate;
			this.from = from;
			this.to = to;
		}

		public String Arcrole
		{
			get { return arcrole; }
		}

		public String Title
		{
			get { return title; }
		}

		public TitleList TitleList
		{
			get { return titleList; }
		}

		public short Show
		{
			get { return show; }
		}

		public short Actuate
		{
			get { return actuate; }
		}

		public String From
		{
			get { return from; }
		}

		public String To
		{
			get { return to; }
		}

		public XmlNode Definition
		{
			get { return definition; }
		}

		public XLinkDeclaration Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// The locators and resources the arc ends at.
		/// </summary>
		internal LocatorList EndingLocators
		{
			get { return endingLocators; }
		}

		/// <summary>
		/// LocatorListImpl.add skips a locator already present, so appending the same locator twice
		/// leaves one entry.
		/// </summary>
		internal void appendEndingLocator(Locator loc)
		{
			endingLocators.add(loc);
		}
	}
}
