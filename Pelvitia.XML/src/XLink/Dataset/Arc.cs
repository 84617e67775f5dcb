using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset
{
	/// <summary>
	/// An arc of an extended or simple link. From and To are the labels ("" for all).
	/// </summary>
	public interface Arc
	{
		String Arcrole { get; }
		String Title { get; }
		TitleList TitleList { get; }
		/// <summary>One of the Arc_Fields SHOW_ values, 0 when absent.</summary>
		short Show { get; }
		/// <summary>One of the Arc_Fields ACTUATE_ values, 0 when absent.</summary>
		short Actuate { get; }
		String From { get; }
		String To { get; }
		XmlNode Definition { get; }
		XLinkDeclaration Parent { get; }
	}

	/// <summary>
	/// The values of Arc.Show and Arc.Actuate.
	/// </summary>
	public struct Arc_Fields
	{
		public const short SHOW_EMBED = 1;
		public const short SHOW_REPLACE = 2;
		public const short SHOW_NEW = 3;
		public const short SHOW_OTHER = 4;
		public const short SHOW_NONE = 5;
		public const short ACTUATE_ON_LOAD = 1;
		public const short ACTUATE_ON_REQUEST = 2;
		public const short ACTUATE_OTHER = 3;
		public const short ACTUATE_NONE = 4;
	}
}
