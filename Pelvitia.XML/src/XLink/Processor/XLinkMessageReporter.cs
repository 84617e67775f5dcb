using System;
using System.Xml;

namespace Pelvitia.XML.XLink.Processor
{
	/// <summary>
	/// Receives the errors found while building an XLink data set, with the node they concern.
	/// </summary>
	public interface XLinkMessageReporter
	{
		void pushMessage(String message, XmlNode position);
	}
}
