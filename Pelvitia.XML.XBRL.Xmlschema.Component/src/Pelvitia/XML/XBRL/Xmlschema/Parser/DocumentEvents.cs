namespace Pelvitia.XML.XBRL.Xmlschema.Parser
{
	/// <summary>This is an enumeration of symbols for the document events
	/// that SAX reports.
	/// </summary>
	struct DocumentEvents
	{
		/// <summary>Indicates that error line number of an exception is not available.
		/// </summary>
		public static readonly int DSAX_EXCEPTION_LINE_NUMBER_NOT_AVAILABLE = - 1;

		/// <summary>Indicates that error column number of an exception is not available.
		/// </summary>
		public static readonly int DSAX_EXCEPTION_COLUMN_NUMBER_NOT_AVAILABLE = - 1;
	}
}
