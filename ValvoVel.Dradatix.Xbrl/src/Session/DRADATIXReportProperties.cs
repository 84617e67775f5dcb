using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Session
{
	/// <summary>
	/// DRADATIXReport can use a generic properties file thats loaded into the instance model and the DRADATIXDocumentFactory to generate an DRADATIXReport instance model. These are the various configuration options available to the properties file.
	/// </summary>
	public interface DRADATIXReportProperties
	{
		#region Getter and Setters

		/// <summary>
		/// The report name selects the report that a document models.
		/// </summary>
		string ReportName {
			get;
			set;
		}

		string TaxonomySet {
			get;
			set;
		}

		string ExtendedLinkRole {
			get;
			set;
		}

		/// <summary>
		/// Maps each linkbase kind to whether it is processed for the report.
		/// </summary>
		IDictionary<Linkbase, bool> LinkbaseInfo {
			get;
			set;
		}

		/// <summary>
		/// The pool size bounds how many producers and consumers are kept in the pool.
		/// </summary>
		int PoolSize {
			get;
			set;
		}

		bool IsSerialisationRequired {
			get;
			set;
		}

		#endregion

		#region Misc

		string PropertiesFilePath { get;}

		#endregion
	}
}
