using System;
using com.pelvitia.xml.xbrl.processor;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Passes an exception to the matching method of an error handler. The handler may set the
	/// throw flag, and the exception is then thrown. Without a handler nothing is reported.
	/// </summary>
	public sealed class XBRLErrorHandlerUtil
	{
		private XBRLErrorHandlerUtil()
		{
		}

		public static void error(XBRLErrorHandler handler, XBRLProcessorException ex)
		{
			bool throwFlag = false;
			if (handler != null)
				handler.error(ex, ref throwFlag);
			if (throwFlag)
				throw ex;
		}

		public static void fatalError(XBRLErrorHandler handler, XBRLProcessorException ex)
		{
			bool throwFlag = false;
			if (handler != null)
				handler.fatalError(ex, ref throwFlag);
			if (throwFlag)
				throw ex;
		}

		public static void warning(XBRLErrorHandler handler, XBRLProcessorException ex)
		{
			bool throwFlag = false;
			if (handler != null)
				handler.warning(ex, ref throwFlag);
			if (throwFlag)
				throw ex;
		}

		public static void message(XBRLErrorHandler handler, XBRLProcessorException ex)
		{
			bool throwFlag = false;
			if (handler != null)
				handler.message(ex, ref throwFlag);
			if (throwFlag)
				throw ex;
		}
	}
}
