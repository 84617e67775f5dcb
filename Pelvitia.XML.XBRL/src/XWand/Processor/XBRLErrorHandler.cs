namespace Pelvitia.XML.XBRL.XWand.Processor
{
	/// <summary>
	/// Receives the errors, warnings and messages of the XBRL processor. Setting throwFlag to
	/// true asks the processor to throw the exception and stop.
	/// </summary>
	public interface XBRLErrorHandler
	{
		void error(XBRLProcessorException exception, ref bool throwFlag);
		void fatalError(XBRLProcessorException exception, ref bool throwFlag);
		void warning(XBRLProcessorException exception, ref bool throwFlag);
		void message(XBRLProcessorException exception, ref bool throwFlag);
	}
}
