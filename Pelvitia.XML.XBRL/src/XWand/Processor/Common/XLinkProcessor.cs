using System;
using System.Xml;

using Pelvitia.XML.XLink.Processor;

namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using XBRLErrorHandlerUtil = Pelvitia.XML.XBRL.XWand.Helper.XBRLErrorHandlerUtil;
	using Utils = Pelvitia.XML.XBRL.XWand.Util.Utils;

	/// <summary>
	/// XLink library processor whose messages go to the XBRL error handler as processor errors
	/// (code 12302). An error the handler rethrows leaves the XLink calls as an
	/// XBRLRuntimeException.
	/// </summary>
	public class XLinkProcessor : Pelvitia.XML.XLink.Processor.XLinkProcessor, XLinkMessageReporter
	{
		private XBRLErrorHandler errHandler;

		public XLinkProcessor()
		{
			MessageReporter = this;
		}

		public virtual XBRLErrorHandler ErrorHandler
		{
			get { return errHandler; }
			set { errHandler = value; }
		}

		public virtual void pushMessage(String message, XmlNode node)
		{
			try
			{
				Object[] args = new Object[]{node};
				String text = message;
				if (node != null && node.NodeType == XmlNodeType.Element)
				{
					String href = Utils.normalizeSpace(((XmlElement) node).GetAttribute("href", "http://www.w3.org/1999/xlink"));
					if (href.Length > 0)
					{
						text = message + " (xlink:href=\"" + href + "\")";
					}
				}
				XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12302, new String[]{text}, args));
			}
			catch (XBRLProcessorException e)
			{
				throw new XBRLRuntimeException(e);
			}
		}
	}

	/// <summary>
	/// Unchecked wrapper carrying a processor error out of code that cannot throw it.
	/// </summary>
	public class XBRLRuntimeException : System.SystemException
	{
		private XBRLProcessorException exception;

		public XBRLRuntimeException(XBRLProcessorException exception)
		{
			this.exception = exception;
		}

		public virtual XBRLProcessorException Exception
		{
			get { return exception; }
		}
	}
}
