/*
 * Writes each dimension error, warning, fatal error or plain message as one line to standard
 * error, prefixed with a bracketed severity tag such as [ERROR] or [MESSAGE].
 */
namespace Pelvitia.XML.XBRL.Dimension
{

	/// <summary>
	/// This is an implementation of XBRLDimensionErrorHandler for command-line tool.
	/// </summary>
	internal class ConsoleErrorHandler : XBRLDimensionErrorHandler
	{

	public virtual void error(XBRLDimensionException e)
	{
		System.Console.Error.WriteLine("[ERROR] " + e.Message);
	}

	public virtual void warning(XBRLDimensionException e)
	{
		System.Console.Error.WriteLine("[WARNING] " + e.Message);
	}

	public virtual void fatalError(XBRLDimensionException e)
	{
		System.Console.Error.WriteLine("[FATAL ERROR] " + e.Message);
	}

	public virtual void message(string message)
	{
		System.Console.Error.WriteLine("[MESSAGE] " + message);
	}
	}

}
