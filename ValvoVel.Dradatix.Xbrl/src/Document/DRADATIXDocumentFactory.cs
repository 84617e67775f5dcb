using log4net;
using ValvoVel.Dradatix.Xbrl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Document.Impl;

namespace ValvoVel.Dradatix.Xbrl.Document
{
	/// <summary> 
	///  The instance document factory is initialised by specifying a Report 
	///  or Package.  The generated document instance object contain
	///  information on the taxonomy (including prefixes), context and unit
	///  subelements that are required for the given package that are not
	///  contained in the XBRL Fact Objects that have been created by the caller.
	/// 
	///  <para>
	///   The <code>DRADATIXDocumentFactory</code> object separates the creation of complex DRADATIX document instance
	///   objects from its usage and provides the ability to create different document
	///   category instances.
	/// </para>
	/// </summary>
	public sealed class DRADATIXDocumentFactory
	{
		/// <summary>
		///  This is the class name.
		/// </summary>
		private static readonly string CLASS_NAME = typeof( DRADATIXDocumentFactory ).ToString();

		/// <summary>
		///  This is the Log4Net logger.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger( typeof( DRADATIXDocumentFactory ) );

		/// <summary>
		/// Initializes a new instance of the <see cref="DRADATIXDocumentFactory"/> class.
		/// </summary>
		private DRADATIXDocumentFactory()
		{
		}

		/// <summary>
		/// Creates an instance of an XBRL document.
		/// </summary>
		/// <param name="reportName">
		///  The name of the XBRL report to create the XBRL Document instance for.
		///  The name supplied should include the test suite, version and unique identifier.
		///  E.g, 'DRADATIX-GO'
		/// </param>
		/// <returns>
		/// An XBRL document object corresponding to the filter.
		/// </returns>
		public static DRADATIXDocument GetInstance( string reportName )
		{
			string methodName = "GetInstance";

			if( logger.IsDebugEnabled )
			{
				object[] parms = { "reportName = " + reportName };
				ResourceHandler.LogEntering( logger, CLASS_NAME, methodName, parms );
			}

			// Only null is rejected here; an empty or unknown name is passed on to DRADATIXDocumentImpl
			// unchanged.
			if( reportName == null )
			{
				// ThrowError is expected to throw, so the lookup below is not reached with a null
				// name.
				ResourceHandler.ThrowError( logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT", new object[] { methodName, "reportName", null } );
			}

			// Creation is delegated entirely, and the result is returned as given.
			DRADATIXDocument instance = DRADATIXDocumentImpl.GetInstance( reportName );

			if( logger.IsDebugEnabled )
			{
				ResourceHandler.LogExiting( logger, CLASS_NAME, methodName, instance );
			}

			return instance;
		}
	}
}
