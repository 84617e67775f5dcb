namespace Pelvitia.XML.XBRL.XWand.Helper
{
	using Pelvitia.XML.XBRL.XWand.Processor;

	/// <summary>
	/// Passes an exception to an error handler and throws it when the handler sets the throw
	/// flag, which starts out false. Without a handler nothing is reported.
	/// </summary>
	public sealed class XBRLErrorHandlerUtil
	{
		private XBRLErrorHandlerUtil()
		{
		}

		public static void error(XBRLErrorHandler errHandler, XBRLProcessorException exception)
		{
			bool throwFlag = false;
			if (errHandler != null)
				errHandler.error(exception, ref throwFlag);
			if (throwFlag)
				throw exception;
		}

		public static void fatalError(XBRLErrorHandler errHandler, XBRLProcessorException exception)
		{
			bool throwFlag = false;
			if (errHandler != null)
				errHandler.fatalError(exception, ref throwFlag);
			if (throwFlag)
				throw exception;
		}

		public static void warning(XBRLErrorHandler errHandler, XBRLProcessorException exception)
		{
			bool throwFlag = false;
			if (errHandler != null)
				errHandler.warning(exception, ref throwFlag);
			if (throwFlag)
				throw exception;
		}

		public static void message(XBRLErrorHandler errHandler, XBRLProcessorException exception)
		{
			bool throwFlag = false;
			if (errHandler != null)
				errHandler.message(exception, ref throwFlag);
			if (throwFlag)
				throw exception;
		}
	}
}
