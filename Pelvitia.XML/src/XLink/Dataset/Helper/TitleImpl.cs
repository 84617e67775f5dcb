/*
 * Wraps the XML node of a title element and returns it unchanged through Definition.
 */
using System.Xml;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	public sealed class TitleImpl : Title
	{
		private XmlNode definition;

		internal TitleImpl(XmlNode definition)
		{
			this.definition = definition;
		}

		public XmlNode Definition
		{
			get { return definition; }
		}
	}
}
