using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Cache;
using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace ValvoVel.Dradatix.Xbrl.Session
{
  /// <summary>
  /// Controls the initialisation and other appropriate session-level parameters of the XBRL
  /// Processing API.
  /// </summary>
  public sealed class DRADATIXSession
  {
    /// <summary>
    /// Default maximum pool size for XBRL Processing API instances used to process instance documents.
    /// </summary>
    private const int DEFAULT_MAX_POOL_SIZE = 100;

    /// <summary>
    /// Value that can be used to specify the API configuration directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_HOME_DIR = "HomeDir";

    /// <summary>
    /// Value that can be used to specify the properties directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_PROPERTIES_DIR = "PropertiesDir";

    /// <summary>
    /// Value that can be used to specify the instances directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_INSTANCES_DIR = "InstancesDir";

    /// <summary>
    /// Value that can be used to specify the taxonomies directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_TAXONOMIES_DIR = "TaxonomiesDir";

    /// <summary>
    /// Value that can be used to specify the XBRL Processing API trace directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_TRACE_DIR = "TraceDir";

    /// <summary>
    /// Value that can be used to specify the timing directory in the configuration
    /// properties file.
    /// </summary>
    private const string CONFIG_PROP_TIMING_DIR = "TimingDir";

    /// <summary>
    ///   Value that can be used to specify the maximum pool size
    /// (as an application setting) in the configuration properties file.
    /// </summary>
    private const string CONFIG_PROP_MAX_POOL_SIZE = "MaxPoolSize";

    /// <summary>
    ///   Name of the configuration setting used to control the root directory for XBRL Processing API
    /// configuration files.
    /// </summary>
    private const string SDK_XBRL_API_HOME_DIR_APP_SETTING = "SdkXbrlApiHomeDir";

    /// <summary>
    ///   Name of the configuration setting used to control the properties repository for report-specific
    /// processing.
    /// </summary>
    private const string SDK_XBRL_API_PROPERTIES_DIR_APP_SETTING = "SdkXbrlApiPropertiesDir";

    /// <summary>
    ///   Name of the configuration setting used to control the location of instance documents to be processed.
    /// </summary>
    private const string SDK_XBRL_API_INSTANCES_DIR_APP_SETTING = "SdkXbrlApiInstancesDir";

    /// <summary>
    ///   Name of the configuration setting used to control the location of report taxonomies.
    /// </summary>
    private const string SDK_XBRL_API_TAXONOMIES_DIR_APP_SETTING = "SdkXbrlApiTaxonomiesDir";

    /// <summary>
    ///   Name of the configuration setting used to control the output directory for XBRL Processing API
    /// tracing.
    /// </summary>
    private const string SDK_XBRL_API_TRACE_DIR_APP_SETTING = "SdkXbrlApiTraceDir";

    /// <summary>
    ///   Name of the configuration setting used to control the output directory for XBRL Processing
    /// performance monitoring.
    /// </summary>
    private const string SDK_XBRL_API_TIMING_DIR_APP_SETTING = "SdkXbrlApiTimingDir";

    /// <summary>
    ///   Name of the configuration setting used to control the maximum pool size.
    /// </summary>
    private const string SDK_XBRL_API_MAX_POOL_SIZE_APP_SETTING = "SdkXbrlApiMaxPoolSize";

    /// <summary>
    ///   Name of the subdirectory to the user's application data directory containing XBRL Processing
    /// API configuration files.
    /// </summary>
    private const string SDK_XBRL_API_SUBDIRECTORY = "SdkXbrlApi";

    /// <summary>
    ///   Name of the subdirectory to the user's application data directory containing XBRL Processing
    /// API trace files.
    /// </summary>
    private const string SDK_XBRL_API_TRACE_SUBDIR = "logs";
    
    /// <summary>
    /// String used in class/method debug logging.
    /// </summary>
    private static readonly string CLASS_NAME = typeof(DRADATIXSession).ToString();
    
    /// <summary>
    /// Logger used by class.
    /// </summary>
    private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXSession));

    /// <summary>
    /// The suffix used to compose the filename for API tracing when only a directory is supplied.
    /// </summary>
    private static readonly string DEFAULT_TRACE_FILENAME_SUFFIX = ".log";

    /// <summary>
    /// The default filename used for trace output.
    /// </summary>
    private static readonly string DEFAULT_TRACE_FILENAME = "SdkXbrlApiTrace" + DEFAULT_TRACE_FILENAME_SUFFIX;
    
    /// <summary>
    /// Name of the configuration properties file which resides in
    /// the session's application data directory.
    /// </summary>
    private static readonly string SDK_XBRL_API_CONFIG_PROPERTIES_FILE;
    
    /// <summary>
    /// The API file extension for the configuration properties file.
    /// </summary>
    private static readonly string SDK_XBRL_API_CONFIG_PROPERTIES_FILE_EXTENSION = ".config";

    /// <summary>
    /// Used to override the default log4net configuration for the 'ValvoVel.Dradatix.Xbrl' class tree
    /// in order to realise the output tracing mechanism of the SDK XBRL API.
    /// </summary>
    private static readonly ILog topLevelLogger;

    /// <summary>
    /// Identifiers the maximum pool size has been set up for this session.
    /// </summary>
    private static bool isMaxPoolSizeSetup = false;

    /// <summary>
    /// Indicates the XBRL Processing API configuration settings have been setup (from
    /// the application setting file).
    /// </summary>
    private static bool isAppConfigPropertiesSetup = false;

	/// <summary>
	/// Configuration properties that have been set programmatically.
	/// </summary>
	///
	private static IDictionary<ConfigurationProperty, string> programmaticallySetConfigurationProperties
      = new LinkedDictionary<ConfigurationProperty, string>();

    /// <summary>
    /// Configured session-level configuration properties.
    /// </summary>
    private static IDictionary<ConfigurationProperty, string> theConfigurationProperties
      = new LinkedDictionary<ConfigurationProperty, string>();

    /// <summary>
    /// Configured session-level configuration properties respective property names.
    /// </summary>
    private static IDictionary<ConfigurationProperty, string> theConfigurationPropertiesNames
      = new LinkedDictionary<ConfigurationProperty, string>();

    /// <summary>
    /// Mapping of configuration properties to respective names.
    /// </summary>
    private static IDictionary<ConfigurationProperty, string> configurationPropertiesNamesMap
      = new LinkedDictionary<ConfigurationProperty, string>();

    /// <summary>
    /// Mapping between application configuration setting names and the API's
    /// internal configuration properties representation.
    /// </summary>
    private static IDictionary<string, ConfigurationProperty> configurationAppSettingsMap
      = new LinkedDictionary<string, ConfigurationProperty>();

    /// <summary>
    /// Mapping between configuration properties file elements and the API's
    /// internal configuration properties representation.
    /// </summary>
    private static IDictionary<string, ConfigurationProperty> configurationPropertiesFileElementsMap
      = new LinkedDictionary<string, ConfigurationProperty>();

    static DRADATIXSession()
    {
      // The session configuration properties file is based upon
      // the name of the executing assembly.
      string assemblyLocation = Assembly.GetExecutingAssembly().Location;
      // The configuration file name follows the assembly file name. For example, SdkXbrlApi.dll
      // gives SdkXbrlApi.dll.config.
      SDK_XBRL_API_CONFIG_PROPERTIES_FILE = Path.GetFileName(assemblyLocation) +
        SDK_XBRL_API_CONFIG_PROPERTIES_FILE_EXTENSION;

      // Setup the mapping between the configuration properties file elements
      // and the API's internal representation of configuration properties.
      configurationPropertiesFileElementsMap[CONFIG_PROP_HOME_DIR] =
        ConfigurationProperty.HOME_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_PROPERTIES_DIR] =
        ConfigurationProperty.PROPERTIES_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_INSTANCES_DIR] =
        ConfigurationProperty.INSTANCES_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_TAXONOMIES_DIR] =
        ConfigurationProperty.TAXONOMIES_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_TRACE_DIR] =
        ConfigurationProperty.TRACE_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_TIMING_DIR] =
        ConfigurationProperty.TIMING_DIR;
      configurationPropertiesFileElementsMap[CONFIG_PROP_MAX_POOL_SIZE] =
        ConfigurationProperty.MAX_POOL_SIZE;

      // Setup the mapping between application configuration setting names
      // and the API's internal configuration properties representation.
      configurationAppSettingsMap[SDK_XBRL_API_HOME_DIR_APP_SETTING] =
        ConfigurationProperty.HOME_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_PROPERTIES_DIR_APP_SETTING] =
        ConfigurationProperty.PROPERTIES_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_INSTANCES_DIR_APP_SETTING] =
        ConfigurationProperty.INSTANCES_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_TAXONOMIES_DIR_APP_SETTING] =
        ConfigurationProperty.TAXONOMIES_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_TRACE_DIR_APP_SETTING] =
        ConfigurationProperty.TRACE_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_TIMING_DIR_APP_SETTING] =
        ConfigurationProperty.TIMING_DIR;
      configurationAppSettingsMap[SDK_XBRL_API_MAX_POOL_SIZE_APP_SETTING] =
        ConfigurationProperty.MAX_POOL_SIZE;

      // This maps each property back to its app-setting name. It is handed to
      // FileUtils.setConfigurationProperties.
      configurationPropertiesNamesMap[ConfigurationProperty.HOME_DIR] =
        SDK_XBRL_API_HOME_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.PROPERTIES_DIR] =
        SDK_XBRL_API_PROPERTIES_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.INSTANCES_DIR] =
        SDK_XBRL_API_INSTANCES_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.TAXONOMIES_DIR] =
        SDK_XBRL_API_TAXONOMIES_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.TRACE_DIR] =
        SDK_XBRL_API_TRACE_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.TIMING_DIR] =
        SDK_XBRL_API_TIMING_DIR_APP_SETTING;
      configurationPropertiesNamesMap[ConfigurationProperty.MAX_POOL_SIZE] =
        SDK_XBRL_API_MAX_POOL_SIZE_APP_SETTING;
		
      // Tracing is controlled on this logger, so its level and appenders apply to every logger
      // under the "ValvoVel.Dradatix.Xbrl" namespace tree.
      topLevelLogger = LogManager.GetLogger("ValvoVel.Dradatix.Xbrl");
    }

    /// <summary>
    /// Private, non-instantiable constructor.
    /// </summary>
    private DRADATIXSession()
    {
    }
    
    //
    // Initialisation methods
    //

    /// <summary>
    /// Initialises the XBRL Processing API for the specified report property sources that are contained by
    /// the specified report properties filename.
    /// </summary>
    ///
    /// <param name="reportPropertiesFilename">Report properties filename of an existing physical file.</param>
    ///
    private static void InitSession(string reportPropertiesFilename)
    {
      // TimingManager.StartTiming returns 0 when timing is off, so EndTiming is called only for
      // real timings, and always from the finally block.
      long timingid = TimingManager.StartTiming(TIMED_COMPONENT.INIT_SESSION_BY_REPORT_PROPERTIES_FILE);
      try
      {
        string methodName = "InitSession";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
            "reportPropertiesFilename = " + reportPropertiesFilename);
        }

        // The app configuration is set up before reading report properties, so that the directory
        // settings are in place when the file is located.
        setupAppConfigProperties();

        IDictionary<string, DRADATIXReportProperties> reportPropertiesMap =
          DRADATIXPropertiesAccess.LoadReportPropertiesFromFile(reportPropertiesFilename, null, true);

        // Perform session-wide initialisation here.
        //
        // At this point, the report-specific properties for report resources
        // have been setup.
        //
        foreach (DRADATIXReportProperties reportProperties in reportPropertiesMap.Values)
        {
          int poolSize = reportProperties.PoolSize;
          // Reports with a pool size of zero or less get no pool. This is the same rule used in
          // every InitSession overload.
          if (poolSize > 0)
          {
            DRADATIXPoolCache.initPoolForReport(reportProperties);
          }
        }

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
      }
      finally
      {
        if (timingid != 0)
        {
          TimingManager.EndTiming(timingid);
        }
      }
    }

    /// <summary>
    /// Initialises the XBRL Processing API for the specified report property source.
    /// </summary>
    ///
    /// <param name="reportProperties">Report properties.</param>
    ///
    private static void InitSession(DRADATIXReportProperties reportProperties)
    {
      long timingid = TimingManager.StartTiming(TIMED_COMPONENT.INIT_SESSION_BY_REPORT_PROPERTIES);
      try
      {
        string methodName = "InitSession";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
            "reportProperties = " + reportProperties);
        }

        setupAppConfigProperties();
        // The properties are saved before pools are created. A null filename lets the save
        // location be chosen from configuration.
        DRADATIXPropertiesAccess.saveReportProperties(reportProperties, null);

        // Perform session-wide initialisation here.
        //
        // At this point, the report-specific properties for the report resources
        // have been setup.
        //
        int poolSize = reportProperties.PoolSize;
        if (poolSize > 0)
        {
          DRADATIXPoolCache.initPoolForReport(reportProperties);
        }

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
      }
      finally
      {
        if (timingid != 0)
        {
          TimingManager.EndTiming(timingid);
        }
      }
    }

    /// <summary>
    /// Initialises the XBRL Processing API for the specified report property sources.
    /// </summary>
    ///
    /// <param name="reportPropertiesMap">Report properties sources.</param>
    ///
    private static void InitSession(IDictionary<string, DRADATIXReportProperties> reportPropertiesMap)
    {
      long timingid = TimingManager.StartTiming(TIMED_COMPONENT.INIT_SESSION_BY_REPORT_PROPERTIES_MAP);
      try
      {
        string methodName = "InitSession";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
            "reportPropertiesMap = " + reportPropertiesMap);
        }

        setupAppConfigProperties();
		// The map is saved in full before any pool is created. A failure partway through leaves
		// the later reports without pools.
		DRADATIXPropertiesAccess.saveReportProperties(reportPropertiesMap, null);

        // Perform session-wide initialisation here.
        //
        // At this point, the report-specific properties for the set of report
        // resources have been setup.
        //
        foreach (DRADATIXReportProperties reportProperties in reportPropertiesMap.Values)
        {
          int poolSize = reportProperties.PoolSize;
          if (poolSize > 0)
          {
            DRADATIXPoolCache.initPoolForReport(reportProperties);
          }
        }

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
      }
      finally
      {
        if (timingid != 0)
        {
          TimingManager.EndTiming(timingid);
        }
      }
    }

    /// <summary>
    ///   Initialises the XBRL Processing API for the specified report property sources that are contained by
    /// the specified report properties filename.
    /// </summary>
    ///
    /// <param name="reportPropertiesFilename">Report properties filename of a physical file.</param>
    ///
    public static void Init(string reportPropertiesFilename)
    {
      string methodName = "Init";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportPropertiesFilename = " + reportPropertiesFilename);
      }

      // ThrowError is expected to throw. Otherwise a null filename would reach InitSession.
      if (reportPropertiesFilename == null)
      {
        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT",
          methodName, "reportPropertiesFilename", null);
      }

      InitSession(reportPropertiesFilename);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Initialises the XBRL Processing API for the specified report property source.
    /// </summary>
    ///
    /// <param name="reportProperties">Report properties.</param>
    ///
    public static void Init(DRADATIXReportProperties reportProperties)
    {
      string methodName = "Init";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportProperties = " + reportProperties);
      }

      // Check the parameters
      if (reportProperties == null)
      {
        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT",
          methodName, "reportProperties", null);
      }

      InitSession(reportProperties);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    /// Initialises the XBRL Processing API for the specified report property sources.
    /// </summary>
    ///
    /// <param name="reportPropertiesMap">Report properties sources.</param>
    ///
    public static void Init(IDictionary<string, DRADATIXReportProperties> reportPropertiesMap)
    {
      string methodName = "Init";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportPropertiesMap = " + reportPropertiesMap);
      }

      // Check the parameters
      if (reportPropertiesMap == null)
      {
        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName, "ERROR_ILLEGAL_ARGUMENT",
          methodName, "reportPropertiesMap", null);
      }

      InitSession(reportPropertiesMap);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Sets the remote URI map. If the API is in remote file mode, all files referenced in the
    /// taxonomy or instance will be resolved relative to one of the locations in the map. If
    /// we cannot find the file under any of the map location URIs then we consult the
    /// online (remote) taxonomy.
    /// </summary>
    ///
    /// <param name="remoteURIMappings">Map of remote URIs to local file URIs.</param>
    ///
    public static void SetRemoteURIMap(IDictionary<string, string> remoteURIMappings)
    {
      string methodName = "SetRemoteURIMap";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "remoteURIMappings = " + remoteURIMappings);
      }

      DRADATIXPoolCache.setRemoteURIMap(remoteURIMappings);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Clears the remote URI map.
    /// </summary>
    ///
    public static void ClearRemoteURIMap()
    {
      string methodName = "ClearRemoteURIMap";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      DRADATIXPoolCache.clearRemoteURIMap();

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Sets the namespace mapping map. If the API is in remote file mode, all namespaces
    /// referenced in instance documents will be resolved via one of the mappings in the map.
    /// </summary>
    ///
    /// <param name="namespaceURIMappings">Map of namespaces to taxonomy URIs.</param>
    ///
    public static void SetNamespaceURIMap(IDictionary<string, string> namespaceURIMappings)
    {
      string methodName = "SetNamespaceURIMap";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "namespaceURIMappings = " + namespaceURIMappings);
      }

      DRADATIXPoolCache.setNamespaceURIMap(namespaceURIMappings);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Clears the namespace URI map.
    /// </summary>
    ///
    public static void ClearNamespaceURIMap()
    {
      string methodName = "ClearNamespaceURIMap";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      DRADATIXPoolCache.clearNamespaceURIMap();

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    //
    // Work with report properties
    //

    /// <summary>
    /// Sets the report properties from the specified report properties sources.
    /// </summary>
    ///
    /// <param name="reportPropertiesMap">Report properties source.</param>
    /// <param name="reportPropertiesFilename">Report properties filename. Optionally specified.
    /// If not specified, system decides internally, based on the system configuration. If
    /// specified, this should identify the directory in which to store this report
    /// properties file and can be a mixture of report properties directory and report properties
    /// filename.</param>
    ///
    public static void SetReportProperties(IDictionary<string, DRADATIXReportProperties> reportPropertiesMap,
      string reportPropertiesFilename)
    {
      string methodName = "SetReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportPropertiesMap = " + reportPropertiesMap,
          "reportPropertiesFilename = " + reportPropertiesFilename);
      }

      setupAppConfigProperties();
      DRADATIXPropertiesAccess.saveReportProperties(reportPropertiesMap, reportPropertiesFilename);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    /// Sets the report properties from the specified report properties source.
    /// </summary>
    ///
    /// <param name="reportProperties">Report properties.</param>
    /// <param name="reportPropertiesFilename">Report properties filename. Optionally specified.
    /// If not specified, system decides internally, based on the system configuration. If
    /// specified, this should identify the directory in which to store this report
    /// properties file and can be a mixture of report properties directory and report properties
    /// filename.</param>
    ///
    public static void SetReportProperties(DRADATIXReportProperties reportProperties,
      string reportPropertiesFilename)
    {
      string methodName = "SetReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportProperties = " + reportProperties,
          "reportPropertiesFilename = " + reportPropertiesFilename);
      }

      setupAppConfigProperties();
      DRADATIXPropertiesAccess.saveReportProperties(reportProperties, reportPropertiesFilename);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    /// Gets the report properties.
    /// </summary>
    ///
    /// <param name="reportPropertiesFilename">Report properties XML file. Optionally specified.
    /// If not specified, system decides internally, based on the system configuration.</param>
    ///
    /// <returns>Map of report names to report properties.</returns>
    ///
    public static IDictionary<string, DRADATIXReportProperties> GetReportProperties(string reportPropertiesFilename)
    {
      string methodName = "GetReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportPropertiesFilename = " + reportPropertiesFilename);
      }

      setupAppConfigProperties();

      IDictionary<string, DRADATIXReportProperties> reportPropertiesMap
        = DRADATIXPropertiesAccess.LoadReportPropertiesFromFile(reportPropertiesFilename, null, false);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportPropertiesMap);
      }
      return reportPropertiesMap;
    }

    /// <summary>
    /// Gets the report properties.
    /// </summary>
    ///
    /// <param name="reportPropertiesFilename">Report properties XML file. Optionally specified.
    /// If not specified, system decides internally, based on the system configuration.</param>
    /// <param name="reportName">Report name (not taxonomy name).</param>
    ///
    /// <returns>Report properties.</returns>
    ///
    public static DRADATIXReportProperties GetReportProperties(string reportPropertiesFilename,
      string reportName)
    {
      string methodName = "GetReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportPropertiesFilename = " + reportPropertiesFilename,
          "reportName = " + reportName);
      }

      if (reportName == null)
      {
        ResourceHandler.ThrowError(logger, CLASS_NAME, methodName,
          "ERROR_ILLEGAL_ARGUMENT", methodName, "reportName", null);
      }

      setupAppConfigProperties();

      IDictionary<string, DRADATIXReportProperties> reportPropertiesMap
        = DRADATIXPropertiesAccess.LoadReportPropertiesFromFile(reportPropertiesFilename,
        reportName, false);

      // The indexer throws KeyNotFoundException when the loaded file has no entry for reportName.
      DRADATIXReportProperties reportProperties = reportPropertiesMap[reportName];

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportProperties);
      }
      return reportProperties;
    }

    /// <summary>
    /// Creates the report properties. This will only happen if there
    /// are no existing report properties to load, i.e., the specified
    /// report properties filename does not exist.
    /// </summary>
    ///
    /// <param name="reportName">Name under which these report properties will be stored.
    /// Must match the name of the report (taxonomy), but is not the taxonomy name.</param>
    /// <param name="taxonomySet">Taxonomy, specified by its entry point URL.</param>
    /// <param name="extendedLinkRole">Extended link role, used to resolve ambiguity in a
    /// taxonomy. Specifying this overrides the value configured in the API's Taxonomy Matrix.</param>
    /// <param name="poolSize">Pool size.</param>
    /// <param name="isSerialisationRequired">Flag indicates whether a serialised taxonomy object
    /// is required. If so, it is automatically created.</param>
    /// <param name="linkbaseInfo">Mapping of linkbase types to values indicating
    /// whether the linkbase type linkbase should be parsed.</param>
    ///
    /// <returns>Report properties.</returns>
    ///    
    public static DRADATIXReportProperties CreateReportProperties(string reportName, string taxonomySet,
      string extendedLinkRole, int poolSize, bool isSerialisationRequired,
      IDictionary<Linkbase, bool> linkbaseInfo)
    {
      string methodName = "CreateReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportName = " + reportName,
          "taxonomySet = " + taxonomySet,
          "extendedLinkRole = " + extendedLinkRole,
          "poolSize = " + poolSize,
          "isSerialisationRequired = " + isSerialisationRequired,
          "linkbaseInfo = " + linkbaseInfo);
      }

      setupAppConfigProperties();

      DRADATIXReportProperties reportProperties = new DRADATIXReportPropertiesImpl(reportName, taxonomySet,
        extendedLinkRole, poolSize, isSerialisationRequired, linkbaseInfo, null);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportProperties);
      }
      return reportProperties;
    }

    /// <summary>
    /// Creates the report properties. This will only happen if there
    /// are no existing report properties to load, i.e., the specified
    /// report properties filename does not exist.
    /// </summary>
    ///
    /// <param name="reportName">Name under which these report properties will be stored.
    /// Must match the name of the report (taxonomy), but is not the taxonomy name.</param>
    /// <param name="taxonomySet">Taxonomy, specified by its entry point URL.</param>
    ///
    /// <returns>Report properties.</returns>
    ///
    public static DRADATIXReportProperties CreateReportProperties(string reportName, string taxonomySet)
    {
      string methodName = "CreateReportProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "reportName = " + reportName,
          "taxonomySet = " + taxonomySet);
      }

      setupAppConfigProperties();

      // Defaults are used here: no link role, a pool size of 1, no serialisation, and no linkbase
      // settings.
      DRADATIXReportProperties reportProperties = new DRADATIXReportPropertiesImpl(reportName, taxonomySet,
        null, 1, false, null, null);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, reportProperties);
      }
      return reportProperties;
    }

    //
    // Tracing methods
    //

    /// <summary>
    /// Disables tracing.
    /// </summary>
    ///
    private static void DisableTracing()
    {
      string methodName = "disableTracing";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      lock (topLevelLogger)
      {
        // The cast assumes the default log4net hierarchy repository, whose loggers are Logger
        // instances.
        Logger xLogger = (Logger)topLevelLogger.Logger;

        // Turn off the generation of tracing.
        xLogger.Level = Level.Off;

        // Remove the appenders to "topLevelLogger".
        xLogger.RemoveAllAppenders();

        // Mark the hierarchy as configured and notify the "hierarchy" object.
        Hierarchy xHierarchy = LogManager.GetRepository() as Hierarchy;
        // The cast with as yields null if the repository is not a Hierarchy. That would throw
        // NullReferenceException here.
        xHierarchy.Configured = true;
        xHierarchy.RaiseConfigurationChanged(EventArgs.Empty);
      }

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    ///   Sets the trace level and output destination. The output destination can be a file or the
    /// console. Output is only enabled to either a file or console if debugging is set to ON
    /// which is the default.
    ///
    /// The output destination is configured using the TraceDir element in the config properties
    /// file. If the TraceDir is not configured, the default location will be the logs 
    /// directory under the SdkXbrlApi directory within the user's application data directory.
    ///
    /// If the SdkXbrlApiTraceDir configuration setting in your configuration file is not complete
    /// then SdkXbrlApiTraceDir/logs will automatically be appended to the specified path. For example,
    /// if you set SdkXbrlApiTraceDir to C:/logs/trace.log, the XBRL Processing API will create the directories
    /// C:/logs and C:/logs/trace.log.
    ///
    /// The name of the configuration setting controlling the XBRL Processing API instrumentation
    /// configuration directory is arbitrarily specified and can be any name provided the
    /// entry in the configuration file has a corresponding location element. Note that
    /// an element for a directory entry must be named appropriately for the XBRL Processing API
    /// to complete the creation of the directory structure associated with less complete
    /// configuration settings.
    /// </summary>
    ///
    /// <param name="traceOutputDestination">Full path including filename when destination  
    ///   is a file, otherwise "console" for the command window.</param> 
    /// <param name="level">Any the standard logging level from the log4net logging framework.
    /// </param> 
    ///
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void SetTracingLevel(String traceOutputDestination, TraceLevel level)
    {
      string methodName = "setTracingLevel";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "traceOutputDestination = " + traceOutputDestination,
          "level = " + level);
      }

      // OFF returns before the app config is loaded and before any destination is resolved, so
      // traceOutputDestination may be anything, including null, in that case.
      if (level.Equals(TraceLevel.OFF))
      {
        // Turn off tracing via the hierarchy singleton.
        DisableTracing();

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
        return;
      }

      // Ensure the session has been initialised. In particular, if
      // an app config has not been setup, do it now.
      setupAppConfigProperties();

      PatternLayout patternLayout = new PatternLayout();
      patternLayout.ConversionPattern = "%d{dd/MM/yyyy HH:mm:ss.fff} %-5p [%t]: %m%n";
      patternLayout.ActivateOptions();

      IAppender appender = null;
      string destination = traceOutputDestination;
      // The comparison is exact and case-sensitive, so only "console" selects the console.
      // Anything else, including "Console", is treated as a file path. A null destination throws
      // NullReferenceException here.
      if (destination.Equals("console"))
      {
        ConsoleAppender console = new ConsoleAppender();
        console.Name = "ConsoleAppender";
        console.Layout = patternLayout;
        // The TraceLevel name has to match a log4net level name. An unmatched name yields no
        // threshold from the map.
        console.Threshold = ((Logger)topLevelLogger.Logger).Hierarchy.LevelMap[level.ToString()];
        console.ActivateOptions();
        appender = console;
      }
      else
      {
        // Determine the location to place the trace file.
        StringBuilder traceFile = new StringBuilder();
        bool hasFilename = false;
        try
        {
          // A rooted path that is an existing directory receives SdkXbrlApiTrace.log inside it.
          // Any other rooted path is taken as a file path. A relative path is placed under the
          // configured trace directory, or under "logs" when TraceDir is not configured.
          if (Path.IsPathRooted(destination))
          {
            if (Directory.Exists(destination))
            {
              traceFile.Append(Path.Combine(destination, DEFAULT_TRACE_FILENAME));
              hasFilename = true;
            }
            else
            {
              traceFile.Append(destination);
            }
          }
          else
          {
            // TraceDir is used when it has been configured. Otherwise the "logs" subdirectory is
            // the default.
            DirectoryInfo logsDirectory = FileUtils.GetDirectoryByOptionalPropertyWithDefault(
              ConfigurationProperty.TRACE_DIR, SDK_XBRL_API_TRACE_SUBDIR);
            traceFile.Append(Path.Combine(logsDirectory.FullName, destination));
          }
        }
        catch (Exception ex)
        {
          ResourceHandler.ThrowError(logger, CLASS_NAME, methodName,
            "ERROR_TRACE_FILE_OPEN", new object[] { destination }, ex);
        }

        // If no filename is provided, append a default trace file filename.
        if (!hasFilename)
        {
          string pathString = traceFile.ToString();
          int lastPeriod = pathString.LastIndexOf(".");
          int lastSeparator = pathString.LastIndexOf(Path.DirectorySeparatorChar);
          // The default suffix is added only when no period appears after the last separator. For
          // example, "C:\\t\\run" becomes "run.log", "C:\\t.d\\run" becomes "run.log", and
          // "C:\\t\\run.txt" stays as it is.
          if ((lastPeriod == -1) || ((lastSeparator >= 0) && (lastPeriod <= lastSeparator)))
          {
            traceFile.Append(DEFAULT_TRACE_FILENAME_SUFFIX);
          }
        }

        string traceFilename = traceFile.ToString();
        FileInfo traceLocation = null;
        try
        {
          // Ensure the directories exist for this new path.
          traceLocation = new FileInfo(traceFilename);
        }
        catch (Exception ex)
        {
          ResourceHandler.ThrowError(logger, CLASS_NAME, methodName,
            "ERROR_TRACE_FILE_OPEN", new object[] { traceFilename }, ex);
        }
        // Directories are created before the appender opens the file, because the appender needs
        // the parent directory to exist.
        FileUtils.mkDirs(traceLocation.Directory);

        String filename = traceLocation.FullName;
        try
        {
          RollingFileAppender rollingLogFileAppender = new RollingFileAppender();
          rollingLogFileAppender.Name = "RollingFileAppender";
          rollingLogFileAppender.File = filename;
          // The file rolls both by date, with a ".yyyyMMdd" suffix, and by size, at 10MB. Up to 40
          // numbered backups are kept for each date. StaticLogFileName false means the active file
          // name already carries the date pattern.
          rollingLogFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
          rollingLogFileAppender.AppendToFile = true;
          rollingLogFileAppender.CountDirection = 1;
          rollingLogFileAppender.DatePattern = ".yyyyMMdd";
          rollingLogFileAppender.MaximumFileSize = "10MB";
          rollingLogFileAppender.MaxSizeRollBackups = 40;
          rollingLogFileAppender.Layout = patternLayout;
          rollingLogFileAppender.StaticLogFileName = false;
          rollingLogFileAppender.Threshold = ((Logger)topLevelLogger.Logger).Hierarchy.LevelMap[level.ToString()];
          rollingLogFileAppender.ActivateOptions();
          appender = rollingLogFileAppender;
        }
        catch (Exception ex)
        {
          ResourceHandler.ThrowError(logger, CLASS_NAME, methodName,
            "ERROR_TRACE_FILE_OPEN", new object[] { filename }, ex);
        }
      }

      // The lock is the same one DisableTracing takes. Appenders are swapped atomically, so only
      // one appender is ever attached to the "ValvoVel.Dradatix.Xbrl" logger.
      lock (topLevelLogger)
      {
        Logger xLogger = (Logger)topLevelLogger.Logger;
        xLogger.RemoveAllAppenders();
        xLogger.AddAppender(appender);
        xLogger.Level = xLogger.Hierarchy.LevelMap[level.ToString()];
        Hierarchy xHierarchy = LogManager.GetRepository() as Hierarchy;
        // Marking the hierarchy as configured and raising the change event applies the
        // programmatic setup without an XML configuration.
        xHierarchy.Configured = true;
        xHierarchy.RaiseConfigurationChanged(EventArgs.Empty);
      }

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    //
    // Timing methods
    //

    /// <summary>
    /// Enables timing information collection.
    /// </summary>
    ///
    public static void EnableTiming()
    {
      String methodName = "enableTiming";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      TimingManager.EnableTiming();

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    /// Disables timing information collection and writes the timings to the XBRL
    /// Processing API timings file.
    /// </summary>
    ///
    /// <param name="filename">Filename to write timings to. If not supplied or passed
    /// as null, the system chooses a default filename.</param>
    ///
    public static void DisableTiming(String filename)
    {
      String methodName = "disableTiming";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
          "filename = " + filename);
      }

      // Ensure the session has been initialised. In particular, if
      // an app config has not been setup, do it now.
      setupAppConfigProperties();

      TimingManager.DisableTiming(filename);

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    //
    // Other methods
    //

    /// <summary>
    /// Refresh the persistent report resources maintained for reuse in this
    /// session. The primary use case for this method is to reload configuration
    /// and report properties which have been recently updated while the application
    /// is active.
    /// </summary>
    public static void Refresh()
    {
      long timingid = TimingManager.StartTiming(TIMED_COMPONENT.REFRESH_SESSION);
      try
      {
        string methodName = "Refresh";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
        }

        // Ensure the session has been initialised. In particular, if
        // an app config has not been setup, do it now.
        setupAppConfigProperties();

        // Setup runs first so that refreshed resources see the current configuration.
        DRADATIXPoolCache.refresh();

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
      }
      finally
      {
        if (timingid != 0)
        {
          TimingManager.EndTiming(timingid);
        }
      }
    }
    
    /// <summary>
    /// Gets or sets the XBRL Processing API configuration properties. These configuration 
    /// properties represent configuration settings for which an equivalent application 
    /// configuration setting exists. Programmatically set configuration properties take
    /// precedence over the application configuration settings and the properties file.
    /// </summary>
    public static IDictionary<ConfigurationProperty, string> ConfigurationProperties
    {
      get
      {
        string methodName = "ConfigurationProperties(get)";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
        }

        // A copy is returned so that callers can neither mutate the shared map nor enumerate it
        // while another thread changes it.
        IDictionary<ConfigurationProperty, string> configurationPropertiesCopy =
          new Dictionary<ConfigurationProperty, string>();
        lock (theConfigurationProperties)
        {
          foreach (KeyValuePair<ConfigurationProperty, string> item in theConfigurationProperties)
          {
            configurationPropertiesCopy.Add(item);
          }
        }

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName, configurationPropertiesCopy);
        }
        return configurationPropertiesCopy;
      }
      set
      {
        string methodName = "ConfigurationProperties(set)";
        bool isDebugEnabled = logger.IsDebugEnabled;

        if (isDebugEnabled)
        {
          ResourceHandler.LogEntering(logger, CLASS_NAME, methodName,
            "configurationProperties = " + value);
        }

        // Both dictionaries are guarded by the lock on theConfigurationProperties. Every reader
        // and writer of either one must take that same lock.
        lock (theConfigurationProperties)
        {
          // Assignment replaces everything. Properties that were loaded earlier from the file or
          // app settings are dropped, not merged.
          theConfigurationProperties.Clear();
          theConfigurationPropertiesNames.Clear();

          // Passing null here throws NullReferenceException after the maps have already been
          // cleared. If value holds a duplicate key, Add throws partway through.
          foreach (KeyValuePair<ConfigurationProperty, string> item in value)
          {
            theConfigurationProperties.Add(item);
            // Programmatic entries are named by the enum's own ToString rather than by an
            // app-setting name.
            theConfigurationPropertiesNames[item.Key] = item.Key.ToString();
          }

          // This map is consulted by both loaders, so they never overwrite these keys. It is fully
          // replaced on each assignment, which means a key left out of the new value can be
          // overwritten again later.
          programmaticallySetConfigurationProperties.Clear();
          foreach (KeyValuePair<ConfigurationProperty, string> item in value)
          {
            programmaticallySetConfigurationProperties.Add(item);
          }
        }

        if (isDebugEnabled)
        {
          ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
        }
      }
    }

    /// <summary>
    /// Loads the XBRL Processing API instrumentation configuration properties file.
    /// </summary>
    ///
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static void LoadConfigurationPropertiesFile()
    {
      string methodName = "LoadConfigurationPropertiesFile";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      // Construct the configuration properties file pathname in the application
      // data directory.
      string applicationDataDirectory =
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

      // The path used is CommonApplicationData\SdkXbrlApi\<assembly file name>.config.
      string configurationPropertiesPath =
        Path.Combine(Path.Combine(applicationDataDirectory, SDK_XBRL_API_SUBDIRECTORY),
          SDK_XBRL_API_CONFIG_PROPERTIES_FILE);

      FileInfo configurationPropertiesFile = new FileInfo(configurationPropertiesPath);

      // Use a properties reader to load in the configuration properties. Do not
      // load in any of the report data at this juncture.
      XmlPropertiesReader xmlConfigReader =
        XmlPropertiesReader.Parse(XmlPropertiesReader_Type.CONFIGURATION_PROPERTIES,
          configurationPropertiesFile);

      lock (theConfigurationProperties)
      {
        foreach (IList<XmlPropertiesReader> parentChildPair in xmlConfigReader.Children())
        {
          // For these configuration properties there will only ever be
          // one parent-child relation. So we can just grab the first element
          // of each arrays.
          XmlPropertiesReader parent = parentChildPair[0];
          string parentName = parent.Name();
          string parentContent = parent.Content();

          // An element name that is not one of the seven known names makes this indexer throw
          // KeyNotFoundException, and that aborts the load. Entries written before that point stay
          // in place.
          ConfigurationProperty key = configurationPropertiesFileElementsMap[parentName];
          
          // Give precedence to programmatically set configuration properties.
          if (!programmaticallySetConfigurationProperties.ContainsKey(key))
          {
            theConfigurationProperties[key] =
              parentContent;
            theConfigurationPropertiesNames[key] = parentName;
          }
        }
      }

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }

    /// <summary>
    /// Processes the session's application configuration properties file and setup
    /// any externally specified configuration.
    /// </summary>
    ///
    [MethodImpl(MethodImplOptions.Synchronized)]
    private static void setupAppConfigProperties()
    {
      string methodName = "setupAppConfigProperties";
      bool isDebugEnabled = logger.IsDebugEnabled;

      if (isDebugEnabled)
      {
        ResourceHandler.LogEntering(logger, CLASS_NAME, methodName);
      }

      // This call runs on every entry, before the one-time app-settings merge below. It is passed
      // the live maps together with the property-to-setting-name map.
      FileUtils.setConfigurationProperties(theConfigurationProperties, theConfigurationPropertiesNames,
        configurationPropertiesNamesMap);

      string maxPoolSizeSettingValue = null;
      string maxPoolSizeSettingName = null;

      lock (theConfigurationProperties)
      {
        // App settings are merged only once. The flag is set even when
        // ConfigurationErrorsException is swallowed, so a broken app config is never read again in
        // this process.
        if (!isAppConfigPropertiesSetup)
        {
          try
          {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings != null)
            {
              foreach (KeyValuePair<string, ConfigurationProperty> item in configurationAppSettingsMap)
              {
                var value = appSettings[item.Key];
                var property = item.Value;
                // Give precedence to programmatically set configuration properties.
                if ((value != null) && !programmaticallySetConfigurationProperties.ContainsKey(property))
                {
                  theConfigurationProperties[property] = value;
                  // The names map records which setting name supplied each value, so it has to be
                  // written in step with the value map.
                  theConfigurationPropertiesNames[property] = item.Key;
                }
              }
            }
          }
          catch (ConfigurationErrorsException) { }
          isAppConfigPropertiesSetup = true;
        }

        if (!isMaxPoolSizeSetup)
        {
          // The indexer throws KeyNotFoundException when MAX_POOL_SIZE has no entry. This path
          // relies on FileUtils.setConfigurationProperties or an earlier source having placed a
          // key for it, even one with a null value. The name is read from the parallel names map
          // so the warning can quote the setting the value actually came from.
          maxPoolSizeSettingValue = theConfigurationProperties[ConfigurationProperty.MAX_POOL_SIZE];
          maxPoolSizeSettingName = theConfigurationPropertiesNames[ConfigurationProperty.MAX_POOL_SIZE];
        }
      }

      // The pool size is resolved only once per process. Later changes to MaxPoolSize, whether
      // from the properties file or from the ConfigurationProperties setter, have no effect once
      // this block has run. The parse and the log happen outside the lock, because only the
      // snapshot of the value and its name needs to be taken under it.
      if (!isMaxPoolSizeSetup)
      {
        int maxPoolSizeValue = 0;
        bool configurationValid;
        if (maxPoolSizeSettingValue != null)
        {
          try
          {
            maxPoolSizeValue = int.Parse(maxPoolSizeSettingValue);
          }
          catch (Exception) { }
          // A value that fails to parse leaves maxPoolSizeValue at 0, so text such as "abc" counts
          // as invalid just like "0" or "-5". Either way the default of 100 is used and a warning
          // is logged. An absent setting is not treated as invalid: it falls back to 100 silently.
          configurationValid = maxPoolSizeValue > 0 ? true : false;
        }
        else
        {
          configurationValid = true;
        }

        // This covers both the missing setting and the rejected setting. For example, MaxPoolSize
        // "25" gives 25, while an absent value, "0" or "x" gives DEFAULT_MAX_POOL_SIZE.
        if (maxPoolSizeValue <= 0)
        {
          maxPoolSizeValue = DEFAULT_MAX_POOL_SIZE;
        }
        // The resolved size always reaches DRADATIXPropertiesAccess, even when the configuration was
        // rejected.
        DRADATIXPropertiesAccess.setMaxPoolSize(maxPoolSizeValue);
        isMaxPoolSizeSetup = true;

        if (!configurationValid)
        {
          ResourceHandler.LogWarning(logger,
            "WARNING_INVALID_MAX_POOL_SIZE_CONFIGURATION_PROPERTY_VALUE",
            maxPoolSizeSettingName, maxPoolSizeSettingValue, DEFAULT_MAX_POOL_SIZE);
        }

        if (logger.IsInfoEnabled)
        {
          ResourceHandler.LogInfo(logger, "INFO_MAX_REPORT_RESOURCES_POOL_SIZE",
            maxPoolSizeValue);
        }
      }

      if (isDebugEnabled)
      {
        ResourceHandler.LogExiting(logger, CLASS_NAME, methodName);
      }
    }
  }
}
