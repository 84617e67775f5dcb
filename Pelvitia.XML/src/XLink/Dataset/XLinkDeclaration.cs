using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// A simple (Type 1) or extended (Type 2) link, with its locators and resources and its arcs
	/// by starting label.
	/// </summary>
	public interface XLinkDeclaration
	{
		short Type { get; }
		String Role { get; }
		String Title { get; }
		TitleList TitleList { get; }
		XmlNode Definition { get; }
		LocatorList Locators { get; }
		ArcHashtable Arcs { get; }
		/// <summary>The URI of the document the link is written in.</summary>
		String EntityURI { get; }
	}
}
