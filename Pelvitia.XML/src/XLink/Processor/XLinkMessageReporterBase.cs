using System;
using System.Xml;
namespace Pelvitia.XML.XLink.Processor
{
	/// <summary>
	/// Summary description for XLinkMessageReporterBase.
	/// </summary>
	class XLinkMessageReporterBase:XLinkMessageReporter
	{
		public virtual void pushMessage(String message,XmlNode position)
		{
			// The position is ignored; only the message text reaches standard error.
			Console.Error.WriteLine(message);
		}
	}
}
