using System.IO;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using log4net;
using log4net.Appender;
using log4net.Config;

namespace ValvoVel.Dradatix.Xbrl.Session
{
	/// <summary>
	/// The configuration properties available to the SDK.
	/// </summary>
	public enum ConfigurationProperty{
		/// <summary>
		/// <para>The location where the configuration file is/should be located.</para>
		/// <para>For example:  Directory = propertiesDir = "DRADATIX_HOME/properties/"</para>
		/// </summary>
		HOME_DIR,
		/// <summary>
		/// <para>On non-Windows systems the location that DRADATIX_HOME should be substituted with is defined</para>
		/// </summary>
		PROPERTIES_DIR,
		/// <summary>
		/// <para>A subdirectory in which to find instances.</para>
		/// <para>For example:  Directory = instancesDir = "DRADATIX_HOME/instances/"</para>
		/// </summary>
		INSTANCES_DIR,
		/// <summary>
		/// <para>A directory in which the taxonomies are held.</para>
		/// <para>For example:  Directory = taxonomies = "DRADATIX_HOME/taxonomies/"</para>
		/// </summary>
		TAXONOMIES_DIR,
		/// <summary>
		/// <para>The maximum pool size of producers and consumers.
		/// </para>
		/// <para>For example:  MAX_POOL_SIZE = 5</para>
		/// </summary>
		MAX_POOL_SIZE,
		/// <summary>
		/// <para>The base directory underneath which the trace files are saved if tracing is enabled.
		/// </para>
		/// <para>For example:  TRACE_DIR = buildroot/log/trace</para>
		/// </summary>
		TRACE_DIR,
		
		/// <summary>
		/// <para>The base directory underneath which the timing files are saved if tracing is enabled.
		/// </para>
		/// <para>For example:  TIMING_DIR = buildroot/log/timing</para>
		/// </summary>
		TIMING_DIR
	}
}
