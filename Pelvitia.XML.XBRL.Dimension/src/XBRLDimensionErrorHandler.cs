namespace Pelvitia.XML.XBRL.Dimension
{
	/// <summary>
	/// Receives what XBRLDimensionProcessor reports: errors that make the taxonomy or instance
	/// invalid, warnings, the fatal error that ends a run, and progress messages. An exception
	/// thrown here ends the run as XBRLDimensionException 1026.
	/// </summary>
	public interface XBRLDimensionErrorHandler
	{
		void error(XBRLDimensionException e);

		void warning(XBRLDimensionException e);

		void fatalError(XBRLDimensionException e);

		void message(string message);
	}
}
