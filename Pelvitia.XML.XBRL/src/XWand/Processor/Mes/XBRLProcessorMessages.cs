/*
 * Supplies processor exception messages from the resource file named by FileName, resolved for a
 * given culture by the MessageResolver base.
 */
using System;
using System.Globalization;

// Representation of Message "XBRLProcessorMessages".
using Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Processor.Mes
{
	internal sealed class XBRLProcessorMessages : MessageResolver
	{
		/*=======================================================
		 * Protected methods inherited from MessageResolver
		 *=======================================================*/

		protected override String FileName
		{
			get
			{
				return "XBRLProcessorExceptionXMsg.xml";
			}
		}

		/*=======================================================
		 * Constructors
		 *=======================================================*/

		internal XBRLProcessorMessages()
			: this(null)
		{
		}

		internal XBRLProcessorMessages(CultureInfo locale)
			: base(locale)
		{
		}
	}
}
