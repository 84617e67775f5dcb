using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// A locator (Type 1) or a resource (Type 2) of an extended link, or one end of a simple
	/// link.
	/// </summary>
	public interface Locator
	{
		short Type { get; }
		String Label { get; }
		String Role { get; }
		String Title { get; }
		TitleList TitleList { get; }
		/// <summary>null when there is no usable xlink:href.</summary>
		Address Href { get; }
		/// <summary>The nodes the locator points at; empty while its document is not in
		/// scope.</summary>
		NodeSet Resources { get; }
		XmlNode Definition { get; }
		XLinkDeclaration Parent { get; }
	}
}
