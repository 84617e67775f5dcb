/*
 * Reads and writes XML files of per-report settings and keeps two static caches of them: all known
 * report properties by report name, and, for each loaded or saved file path, the properties that
 * came from that file. LoadReportPropertiesFromFile parses Report elements into
 * DRADATIXReportPropertiesImpl objects, filling in defaults for missing attributes, and can merge
 * them into both caches. reloadLoadedReportProperties repeats that load for every tracked file.
 * The saveReportProperties overloads write XML that leaves out attributes equal to those read
 * defaults, stamp each saved object with its file path, and update the caches. The load and save
 * methods change the caches under a lock on the allReportProperties dictionary, which
 * getLockObject hands out.
 */
namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using ValvoVel.Dradatix.Xbrl.Error;
	using ValvoVel.Dradatix.Xbrl.Logging.Impl;
	using log4net;

	internal class DRADATIXPropertiesAccess
	{
		/// <summary>
		/// Full type name passed to every ResourceHandler logging and error call in this class.
		/// </summary>
		private static readonly string CLASS_NAME = (typeof(DRADATIXPropertiesAccess)).ToString();

		/// <summary>
		/// Element and attribute names read by LoadReportPropertiesFromFile and written by
		/// saveReportPropertiesToFile; renaming one breaks reading of files already on disk.
		/// </summary>
		private const string XML_ELEM_REPORT = "Report";
		private const string XML_ATTR_REPORT_NAME = "reportName";
		private const string XML_ATTR_TAXONOMYSET = "taxonomySet";
		private const string XML_ATTR_EXTENDED_LINK_ROLE = "extendedLinkRole";
		private const string XML_ATTR_POOL_SIZE = "poolSize";
		private const string XML_ATTR_SERIALISATION_REQUIRED = "serialisationRequired";
		private const string XML_ATTR_LOAD_PRESENTATION_LINKBASE = "loadPresentationLinkbase";
		private const string XML_ATTR_LOAD_LABEL_LINKBASE = "loadLabelLinkbase";
		private const string XML_ATTR_LOAD_CALCULATION_LINKBASE = "loadCalculationLinkbase";
		private const string XML_ATTR_LOAD_DEFINITION_LINKBASE = "loadDefinitionLinkbase";
		private const string XML_ATTR_LOAD_REFERENCE_LINKBASE = "loadReferenceLinkbase";
		private const string XML_ATTR_LOAD_FOOTNOTE_LINKBASE = "loadFootnoteLinkbase";

		/// <summary>
		/// Passed as the default subdirectory to
		/// FileUtils.GetDirectoryByOptionalPropertyWithDefault whenever a relative file name is
		/// resolved.
		/// </summary>
		private const string SDK_XBRL_API_PROPERTIES_SUBDIR = "properties";
		private const string XML_FILE_SUFFIX = ".xml";
		private const string TAB = "\t";
		private const string REPORT_PROPERTIES_ROOT_ELEMENT_NAME = "SdkXbrlApiProperties";
		/// <summary>
		/// Fixed text of a saved file; each Report element is written as '&lt;Report', its
		/// attributes, then '/&gt;' on the same line.
		/// </summary>
		private const string REPORT_PROPERTIES_XML_HEADER_ELEMENT = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
		private const string REPORT_PROPERTIES_START_ROOT_ELEMENT = "<SdkXbrlApiProperties>";
		private const string REPORT_PROPERTIES_END_ROOT_ELEMENT = "</SdkXbrlApiProperties>";
		private const string REPORT_PROPERTIES_START_REPORT_ELEMENT = "<Report";
		private const string REPORT_PROPERTIES_END_REPORT_ELEMENT = "/>";

		/// <summary>
		/// Replacements that escapeXMLSpecialChars puts in place of quote, ampersand and less-than
		/// inside attribute values.
		/// </summary>
		private const string XML_ESCAPED_QUOTE = "&quot;";
		private const string XML_ESCAPED_AMP = "&amp;";
		private const string XML_ESCAPED_LT = "&lt;";

		private static readonly ILog logger = LogManager.GetLogger(typeof(DRADATIXPropertiesAccess));

		/// <summary>
		/// Report name to properties, across all files and in-memory saves; this object is also the
		/// lock for both caches.
		/// </summary>
		private static IDictionary<string, DRADATIXReportProperties> allReportProperties = new LinkedDictionary<string, DRADATIXReportProperties>();
		/// <summary>
		/// Full file path to the properties loaded from or saved to that file; its keys are what
		/// reloadLoadedReportProperties reloads, and whether a path is present decides if a load
		/// counts as a reload.
		/// </summary>
		private static IDictionary<string, IDictionary<string, DRADATIXReportProperties>> loadedPropertiesFiles = new LinkedDictionary<string, IDictionary<string, DRADATIXReportProperties>>();

		/// <summary>
		/// Set and read only through setMaxPoolSize and getMaxPoolSize; nothing here checks it
		/// against a report's poolSize.
		/// </summary>
		private static int maxPoolSize;

		private static readonly string NEWLINE = System.Environment.NewLine;

		/// <summary>
		/// Loads report properties (take care of RELOADING)
		/// </summary>
		/// <returns></returns>
		public static IDictionary<string, DRADATIXReportProperties> reloadLoadedReportProperties()
		{
			string METHOD_NAME = "reloadLoadedReportProperties";
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
			}

			// Clear properties
			allReportProperties.Clear();

			// The file names are copied out first because loadedPropertiesFiles is cleared next,
			// and each load below adds its file back to it.
			IList<string> propertiesFilenames = new List<string>();

			foreach (string propertiesFilename in loadedPropertiesFiles.Keys)
			{
				propertiesFilenames.Add(propertiesFilename);
			}
			// With both caches cleared, each load below takes the first-time branch in
			// LoadReportPropertiesFromFile, and properties saved only in memory, with no file
			// path, are dropped.
			loadedPropertiesFiles.Clear();

			// Reload properties
			foreach (string propertiesFilename in propertiesFilenames)
			{
				// Keys are full paths from FileInfo.FullName, so LoadReportPropertiesFromFile uses
				// them as given and adds no directory or suffix.
				FileInfo file = new FileInfo(propertiesFilename);
				if (!file.Exists)
				{
					if (logger.IsWarnEnabled)
					{
						ResourceHandler.LogWarning(logger, "WARNING_PROPERTIES_FILE_DOES_NOT_EXIST_FOR_RELOAD", file.FullName);
					}
					// A file that no longer exists is skipped and, because the cache was cleared,
					// is no longer tracked for later reloads.
					continue;
				}

				// A null report name with storeProperties true loads every report in the file into
				// both caches.
				LoadReportPropertiesFromFile(file.FullName, null, true);
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, allReportProperties);
			}

			// Returns the shared static cache dictionary itself, not a copy.
			return allReportProperties;
		}

		/// <summary>
		/// Cuts down the exposure of the internal properties set.
		/// 
		/// This is also implemented in the report properties class.
		/// However, this class is independent of the report properties class instance and it has to be so,
		/// because properties are specified only in its file and only the file name is available.
		/// </summary>
		/// <param name="report"> </param>
		/// <param name="attrName"> </param>
		/// <param name="defaultValue">
		/// @return </param>
		private static bool GetBooleanProperty(XmlPropertiesReader report, string attrName, bool defaultValue)
		{
			string METHOD_NAME = "GetBooleanProperty";
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "report = " + report, "attrName = " + attrName, "defaultValue = " + defaultValue);
			}

			// A missing attribute gives the default. Any present value counts as true only if it
			// is 'true' in any letter case or exactly '1', so 'TRUE' gives true, while 'yes', '0'
			// or an empty value give false.
			string val = report.GetAttributeValue(attrName);
			bool booleanVal;
			if (val == null)
			{
				booleanVal = defaultValue;
			}
			else
			{
				booleanVal = val.ToLower().Equals("true") || val.Equals("1");
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, booleanVal);
			}

			return (booleanVal);

		}

		/// <summary>
		/// Cuts down the exposure of the internal properties set.
		/// 
		/// This is also implemented in the report properties class.
		/// However, this class is independent of the report properties class instance and it has to be so,
		/// because properties are specified only in its file and only the file name is available.
		/// </summary>
		/// <param name="report"> </param>
		/// <param name="attrName"> </param>
		/// <param name="defaultValue">
		/// @return </param>
		private static int getIntegerProperty(XmlPropertiesReader report, string attrName, int defaultValue)
		{
			string METHOD_NAME = "getIntegerProperty";
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "report = " + report, "attrName = " + attrName, "defaultValue = " + defaultValue);
			}

			// A missing attribute, or a value int.Parse rejects with a FormatException such as
			// 'abc', gives the default; '4' gives 4.
			string val = report.GetAttributeValue(attrName);
			int intVal;
			if (val == null)
			{
				intVal = defaultValue;
			}
			else
			{
				try
				{
					intVal = int.Parse(val);
				}
				catch (System.FormatException)
				{
					intVal = defaultValue;
				}
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, intVal);
			}

			return (intVal);
		}

		private static void GetLinkbaseInfo(XmlPropertiesReader report, IDictionary<Linkbase, bool> linkbaseInfo)
		{
			string METHOD_NAME = "GetLinkbaseInfo";
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "report = " + report, "linkbaseInfo = " + linkbaseInfo);
			}

			// Every linkbase loads unless its attribute says otherwise, except footnote, which
			// loads only when its attribute is true. The save code writes the other flags only
			// when false, which matches these defaults.
			linkbaseInfo[Linkbase.PRESENTATION] = GetBooleanProperty(report, XML_ATTR_LOAD_PRESENTATION_LINKBASE, true);
			linkbaseInfo[Linkbase.DEFINITION] = GetBooleanProperty(report, XML_ATTR_LOAD_DEFINITION_LINKBASE, true);
			linkbaseInfo[Linkbase.LABEL] = GetBooleanProperty(report, XML_ATTR_LOAD_LABEL_LINKBASE, true);
			linkbaseInfo[Linkbase.REFERENCE] = GetBooleanProperty(report, XML_ATTR_LOAD_REFERENCE_LINKBASE, true);
			linkbaseInfo[Linkbase.CALCULATION] = GetBooleanProperty(report, XML_ATTR_LOAD_CALCULATION_LINKBASE, true);
			linkbaseInfo[Linkbase.FOOTNOTE] = GetBooleanProperty(report, XML_ATTR_LOAD_FOOTNOTE_LINKBASE, false);

			if (debug)
			{
				ResourceHandler.LogDebug(logger, CLASS_NAME, METHOD_NAME, "linkbaseInfo = " + linkbaseInfo);
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}

		/// <summary>
		/// Get report properties, or null if not loaded
		/// </summary>
		/// <param name="reportName">
		/// @return </param>
		/// <returns> properties </returns>
		public static DRADATIXReportProperties getReportProperties(string reportName)
		{
			string METHOD_NAME = "getReportProperties";
			bool debug = logger.IsDebugEnabled;

			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "reportName = " + reportName);
			}

			DRADATIXReportProperties reportProperties = null;

			// Takes the same lock as the load and save methods hold while they change the cache.
			lock (allReportProperties)
			{
				reportProperties = allReportProperties[reportName];
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, reportProperties);
			}

			return reportProperties;
		}

		/// <summary>
		/// Loads report properties from file
		/// </summary>
		/// <param name="filename"> </param>
		/// <param name="reportName">
		///            name of the report - this filter is applied in addition to the <code>storeProperties</code></param>
		/// <param name="storeProperties">
		///            should the properties be stored in this instance </param>
		/// <returns> loaded properties, indexed by report names </returns>
		public static IDictionary<string, DRADATIXReportProperties> LoadReportPropertiesFromFile(string filename, string reportName, bool storeProperties)
		{
			string METHOD_NAME = "loadReportPropertiesFromFile";
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "filename = " + filename, "reportName = " + reportName, "storeProperties = " + storeProperties);
			}

			// A null filename is reported through ResourceHandler.ThrowError as
			// ERROR_ILLEGAL_ARGUMENT.
			if (filename == null)
			{
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "filename", null);
			}

			// A report name filter is allowed only when nothing is stored; a non-null reportName
			// together with storeProperties true is an illegal argument.
			if (reportName != null)
			{
				if (storeProperties)
				{
					ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "reportName,storeProperties", reportName + "," + storeProperties);
				}
			}

			FileInfo file = null;
			try
			{
				// The FileInfo is built first so that an invalid path is reported as
				// ERROR_PROPERTIES_FILE_LOAD; for a relative name it is replaced below.
				file = new FileInfo(filename);
			}
			catch (Exception t)
			{
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_PROPERTIES_FILE_LOAD", new object[] { filename }, t);
			}

			// A relative name resolves against the properties directory, with .xml added when
			// missing: 'annual' becomes annual.xml in that directory, and 'annual.xml' keeps its
			// name. A rooted path is used unchanged.
			if (!Path.IsPathRooted(filename))
			{
				DirectoryInfo dir = FileUtils.GetDirectoryByOptionalPropertyWithDefault(ConfigurationProperty.PROPERTIES_DIR, SDK_XBRL_API_PROPERTIES_SUBDIR);

				if (!filename.EndsWith(XML_FILE_SUFFIX))
				{
					filename = filename + XML_FILE_SUFFIX;
				}

				file = new FileInfo(Path.Combine(dir.FullName, filename));
			}

			// This full path is both the key in loadedPropertiesFiles and the PropertiesFilePath
			// given to each loaded report, so load, save and reload all agree on it.
			string filepath = file.FullName;

			XmlPropertiesReader reportPropertiesElem = XmlPropertiesReader.Parse(XmlPropertiesReader_Type.REPORT_PROPERTIES, file);
			IDictionary<string, DRADATIXReportProperties> loadedReportPropertiesMap = new LinkedDictionary<string, DRADATIXReportProperties>();

			// Report elements without a reportName attribute are skipped without error.
			foreach (XmlPropertiesReader report in reportPropertiesElem.Children(XML_ELEM_REPORT))
			{
				string rptName = report.GetAttributeValue(XML_ATTR_REPORT_NAME);
				if (rptName != null)
				{
					// The duplicate check only sees reports already added, so with a name filter
					// only repeats of the filtered name are caught.
					if (loadedReportPropertiesMap.ContainsKey(rptName))
					{
						ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_MULTIPLE_PROPERTY_SETTINGS_FOR_SAME_REPORT", rptName, filepath);
					}
					if (reportName == null || (reportName != null && reportName.Equals(rptName)))
					{
						string taxonomySet = report.GetAttributeValue(XML_ATTR_TAXONOMYSET);
						string extendedLinkRole = report.GetAttributeValue(XML_ATTR_EXTENDED_LINK_ROLE);
						// Defaults for missing attributes: poolSize 1, serialisationRequired
						// false, taxonomySet and extendedLinkRole null.
						int poolSize = getIntegerProperty(report, XML_ATTR_POOL_SIZE, 1);
						bool serialisationRequired = GetBooleanProperty(report, XML_ATTR_SERIALISATION_REQUIRED, false);
						IDictionary<Linkbase, bool> linkbaseInfo = new LinkedDictionary<Linkbase, bool>();
						GetLinkbaseInfo(report, linkbaseInfo);
						DRADATIXReportProperties loadedReportProperties = new DRADATIXReportPropertiesImpl(rptName, taxonomySet, extendedLinkRole, poolSize, serialisationRequired, linkbaseInfo, filepath);
						loadedReportPropertiesMap[rptName] = loadedReportProperties;
					}
				}
			}

			if (storeProperties)
			{
				lock (allReportProperties)
				{
					// A cached entry means this file was stored before, so this is a reload: its
					// old reports are removed from allReportProperties first and the new set is
					// added after, so reports deleted from the file also leave the cache.
					IDictionary<string, DRADATIXReportProperties> currLoadedReportProperties = loadedPropertiesFiles[filepath];
					if (currLoadedReportProperties != null)
					{
						if (logger.IsWarnEnabled)
						{
							ResourceHandler.LogWarning(logger, "WARNING_PROPERTIES_FILE_RELOAD", filepath);
						}

						// Removed previous properties for the same properties file
						foreach (KeyValuePair<string, DRADATIXReportProperties> currLoadedProperty in new List<KeyValuePair<string, DRADATIXReportProperties>>(allReportProperties))
						{
							// The loop walks a copy of the cache because entries are removed
							// inside it; entries match on the PropertiesFilePath recorded when
							// they were loaded.
							DRADATIXReportProperties currReportProperties = currLoadedProperty.Value;
							if (filepath.Equals(currReportProperties.PropertiesFilePath))
							{
								allReportProperties.Remove(currReportProperties.ReportName);
							}
						}
						// Add new once
					}
					else
					{
						// This is the first time this file is stored. A report name already cached
						// from another file is an error. An existing entry with no file path,
						// which was saved only in memory, raises no error here and is replaced
						// by the file's report below.
						foreach (KeyValuePair<string, DRADATIXReportProperties> loadedReportProperty in loadedReportPropertiesMap)
						{
							string loadedReportName = loadedReportProperty.Key;
							DRADATIXReportProperties existingProperties = allReportProperties[loadedReportName];
							if (existingProperties != null)
							{
								// It already exists from a different file

								string existingPropertiesPath = existingProperties.PropertiesFilePath;
								if (existingPropertiesPath != null)
								{
									ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_REPORT_PROPERTY_SETTINGS_ALREADY_EXIST", loadedReportName, existingPropertiesPath);
								}
							}
						}
					}
					// Entries with the same name are overwritten, including in-memory ones with no
					// file path.
					foreach (KeyValuePair<string, DRADATIXReportProperties> entry in loadedReportPropertiesMap)
					{
						allReportProperties[entry.Key] = entry.Value;
					}
					// The file's cached map is the same dictionary object that is returned to the
					// caller.
					loadedPropertiesFiles[filepath] = loadedReportPropertiesMap;
				}
			}

			// With a filter, a file that has no report of that name is an error; this is checked
			// only after the whole file has been parsed.
			if (reportName != null && loadedReportPropertiesMap.Count == 0)
			{
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_REPORT_PROPERTIES_DO_NOT_EXIST", reportName, filepath);
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, loadedReportPropertiesMap);
			}

			return loadedReportPropertiesMap;
		}

		private static string escapeXMLSpecialChars(string strValue)
		{
			// '&' is escaped first. Otherwise the '&' inside the "&lt;" and "&quot;" added later
			// would be escaped a second time. For example, a&<"b becomes a&amp;&lt;&quot;b. '>'
			// and apostrophes are left as they are.
			int t = strValue.IndexOf('&');
			if (t != -1)
			{
				StringBuilder sb = new StringBuilder(strValue.Length * 2); // Just and estimate
				int p = 0;
				do
				{
					sb.Append(strValue.Substring(p, t - p));
					sb.Append(XML_ESCAPED_AMP);
					p = t + 1;
					t = strValue.IndexOf('&', p);
				} while (t != -1);
				sb.Append(strValue.Substring(p));
				strValue = sb.ToString();
			}
			// The second and third passes work like the first, each one scanning the result of the
			// pass before it.
			t = strValue.IndexOf('<');
			if (t != -1)
			{
				StringBuilder sb = new StringBuilder(strValue.Length * 2); // Just and estimate
				int p = 0;
				do
				{
					sb.Append(strValue.Substring(p, (t) - (p)));
					sb.Append(XML_ESCAPED_LT);
					p = t + 1;
					t = strValue.IndexOf('<', p);
				} while (t != -1);
				sb.Append(strValue.Substring(p));
				strValue = sb.ToString();
			}
			t = strValue.IndexOf('\"');
			if (t != -1)
			{
				StringBuilder sb = new StringBuilder(strValue.Length * 2); // Just and estimate
				int p = 0;
				do
				{
					sb.Append(strValue.Substring(p, (t) - (p)));
					sb.Append(XML_ESCAPED_QUOTE);
					p = t + 1;
					t = strValue.IndexOf('\"', p);
				} while (t != -1);
				sb.Append(strValue.Substring(p));
				strValue = sb.ToString();
			}
			return strValue;
		}

		/// <summary>
		/// Writes tabLevel tab characters, then s with no line break, so attributes can follow on
		/// the same line; writelnToFile below ends the line.
		/// </summary>
		private static void writeToFile(StreamWriter sw, string s, int tabLevel)
		{
			for (int t = 0; t < tabLevel; t++)
			{
				sw.Write("\t");
			}
			sw.Write(s);
		}

		private static void writelnToFile(StreamWriter sw, string s, int tabLevel)
		{
			for (int t = 0; t < tabLevel; t++)
			{
				sw.Write("\t");
			}
			sw.WriteLine(s);
		}

		private static void writeAttributeToFile(StreamWriter sw, string attributeName, string attributeValue)
		{
			// Writes a leading space, then name="value", with the value escaped so that a quote
			// inside it cannot end the attribute early.
			sw.Write(" " + attributeName + "=\"" + escapeXMLSpecialChars(attributeValue) + "\"");
		}

		private static void writeNonDefaultLinkbaseInfoToFile(StreamWriter sw, IDictionary<Linkbase, bool> linkbaseInfo, Linkbase linkbase, string attributeName)
		{
			bool loadWLB;
			// Writes the flag only when the map holds it and it is false; a true or absent flag is
			// left out because loading treats a missing attribute as true for these linkbases.
			if (linkbaseInfo.TryGetValue(linkbase, out loadWLB) && loadWLB == false)
			{
				writeAttributeToFile(sw, attributeName, (loadWLB).ToString().ToLower());
			}
		}

		/// <summary>
		/// Save report properties to file
		/// </summary>
		/// <param name="reportPropertiesMap"> </param>
		/// <param name="reportPropertiesFile"> </param>
		private static void saveReportPropertiesToFile(IDictionary<string, DRADATIXReportProperties> reportPropertiesMap, FileInfo reportPropertiesFile)
		{
			string METHOD_NAME = "saveReportPropertiesToFile";
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "reportPropertiesMap = " + reportPropertiesMap, "reportPropertiesFile = " + reportPropertiesFile);
			}

			StreamWriter sw = null;

			try
			{
				// The false argument overwrites any existing file instead of appending, so the map
				// must hold every report the file is meant to keep.
				sw = new StreamWriter(reportPropertiesFile.FullName, false);
				writelnToFile(sw, REPORT_PROPERTIES_XML_HEADER_ELEMENT, 0);
				writelnToFile(sw, REPORT_PROPERTIES_START_ROOT_ELEMENT, 0);

				// Example output line: a tab, then <Report reportName="A" taxonomySet="T"
				// poolSize="3"/> for a report with pool size 3 and default flags.
				foreach (DRADATIXReportProperties property in reportPropertiesMap.Values)
				{
					writeToFile(sw, REPORT_PROPERTIES_START_REPORT_ELEMENT, 1);

					writeAttributeToFile(sw, XML_ATTR_REPORT_NAME, property.ReportName);
					writeAttributeToFile(sw, XML_ATTR_TAXONOMYSET, property.TaxonomySet);

					string extendedLinkRole = property.ExtendedLinkRole;
					if (extendedLinkRole != null)
					{
						writeAttributeToFile(sw, XML_ATTR_EXTENDED_LINK_ROLE, extendedLinkRole);
					}

					// Only values that differ from the load defaults are written: poolSize when
					// not 1, serialisationRequired only when true, extendedLinkRole only when set.
					int poolSize = property.PoolSize;
					if (poolSize != 1)
					{
						writeAttributeToFile(sw, XML_ATTR_POOL_SIZE, (poolSize).ToString());
					}

					bool isSerialisationRequired = property.IsSerialisationRequired;
					if (isSerialisationRequired)
					{
						writeAttributeToFile(sw, XML_ATTR_SERIALISATION_REQUIRED, (isSerialisationRequired).ToString().ToLower());
					}

					IDictionary<Linkbase, bool> linkbaseInfo = property.LinkbaseInfo;
					if (linkbaseInfo != null)
					{
						writeNonDefaultLinkbaseInfoToFile(sw, linkbaseInfo, Linkbase.PRESENTATION, XML_ATTR_LOAD_PRESENTATION_LINKBASE);
						writeNonDefaultLinkbaseInfoToFile(sw, linkbaseInfo, Linkbase.LABEL, XML_ATTR_LOAD_LABEL_LINKBASE);
						writeNonDefaultLinkbaseInfoToFile(sw, linkbaseInfo, Linkbase.CALCULATION, XML_ATTR_LOAD_CALCULATION_LINKBASE);
						writeNonDefaultLinkbaseInfoToFile(sw, linkbaseInfo, Linkbase.DEFINITION, XML_ATTR_LOAD_DEFINITION_LINKBASE);
						writeNonDefaultLinkbaseInfoToFile(sw, linkbaseInfo, Linkbase.REFERENCE, XML_ATTR_LOAD_REFERENCE_LINKBASE);
					}

					writelnToFile(sw, REPORT_PROPERTIES_END_REPORT_ELEMENT, 0);
				}
				writelnToFile(sw, REPORT_PROPERTIES_END_ROOT_ELEMENT, 0);
			}
			catch (IOException e)
			{
				// An IOException while writing is reported as ERROR_PROPERTIES_FILE_SAVE along
				// with the file path.
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_PROPERTIES_FILE_SAVE", new object[] { reportPropertiesFile.FullName }, e);
			}
			finally
			{
				// Closing in finally releases the file handle even after a write error; an
				// IOException during close is ignored.
				if (sw != null)
				{
					try
					{
						sw.Close();
					}
					catch (IOException)
					{
						// ignore silently
					}
				}
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}

		/// <summary>
		/// Saves one report by merging it into the target file's existing reports, rewriting the
		/// file and then updating both caches. With a null filename nothing is written and the
		/// report is cached in memory only, without a file path.
		/// </summary>
		public static void saveReportProperties(DRADATIXReportProperties reportProperties, string reportPropertiesFilename)
		{
			string METHOD_NAME = "saveReportProperties";
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "reportProperties = " + reportProperties, "reportPropertiesFilename = " + reportPropertiesFilename);
			}

			if (reportProperties == null)
			{
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "reportProperties", null);
			}

			FileInfo file = null;
			if (reportPropertiesFilename != null)
			{
				file = new FileInfo(reportPropertiesFilename);

				if (!Path.IsPathRooted(file.ToString()))
				{
					// NOT only file name => add path
					DirectoryInfo dir = FileUtils.GetDirectoryByOptionalPropertyWithDefault(ConfigurationProperty.PROPERTIES_DIR, SDK_XBRL_API_PROPERTIES_SUBDIR);
					if (!reportPropertiesFilename.EndsWith(XML_FILE_SUFFIX))
					{
						reportPropertiesFilename = reportPropertiesFilename + XML_FILE_SUFFIX;
					}
					file = new FileInfo(Path.Combine(dir.FullName, reportPropertiesFilename));
				} // else only filename for saving

				IDictionary<string, DRADATIXReportProperties> reportPropertiesMap;
				// Existing reports are read with storeProperties false, so this read leaves the
				// caches alone; a report with the same name is replaced by the new one, and the
				// others are written back unchanged.
				if (file.Exists)
				{
					// Load properties -> add new ones later, if required
					reportPropertiesMap = LoadReportPropertiesFromFile(file.FullName, null, false);
				}
				else
				{
					reportPropertiesMap = new LinkedDictionary<string, DRADATIXReportProperties>();
				}
				reportPropertiesMap[reportProperties.ReportName] = reportProperties;

				saveReportPropertiesToFile(reportPropertiesMap, file);

				// The cast requires reportProperties to be an DRADATIXReportPropertiesImpl. The path is
				// set only when it has none, so a report that came from another file keeps its
				// original path.
				if (reportProperties.PropertiesFilePath == null)
				{
					((DRADATIXReportPropertiesImpl)reportProperties).SetPropertiesFilePath(file.FullName);
				}
			}

			lock (allReportProperties)
			{
				allReportProperties[reportProperties.ReportName] = reportProperties;
				if (file != null)
				{
					// The file's cached map keeps what was cached for it before, plus this report.
					// If the file was not cached yet, the new map holds only this report and not
					// the others read from disk above.
					IDictionary<string, DRADATIXReportProperties> loadedReportPropertiesMap = loadedPropertiesFiles[file.FullName];
					if (loadedReportPropertiesMap == null)
					{
						loadedReportPropertiesMap = new LinkedDictionary<string, DRADATIXReportProperties>();
					}
					loadedReportPropertiesMap[reportProperties.ReportName] = reportProperties;
					loadedPropertiesFiles[file.FullName] = loadedReportPropertiesMap;
				}
			}
			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}


		/// <summary>
		/// Saves a whole map. Unlike the single-report overload it does not read the existing file
		/// first, so the file ends up holding exactly the reports in this map.
		/// </summary>
		public static void saveReportProperties(IDictionary<string, DRADATIXReportProperties> reportPropertiesMap, string reportPropertiesFilename)
		{
			string METHOD_NAME = "saveReportProperties";
			bool debug = logger.IsDebugEnabled;
			if (debug)
			{
				ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "reportPropertiesMap = " + reportPropertiesMap, "reportPropertiesFilename = " + reportPropertiesFilename);
			}

			if (reportPropertiesMap == null)
			{
				ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME, "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "reportPropertiesMap", null);
			}

			FileInfo file = null;
			if (reportPropertiesFilename != null)
			{
				file = new FileInfo(reportPropertiesFilename);

				if (!Path.IsPathRooted(file.ToString()))
				{
					// NOT only file name => add path
					DirectoryInfo dir = FileUtils.GetDirectoryByOptionalPropertyWithDefault(ConfigurationProperty.PROPERTIES_DIR, SDK_XBRL_API_PROPERTIES_SUBDIR);

					if (!reportPropertiesFilename.EndsWith(XML_FILE_SUFFIX))
					{
						reportPropertiesFilename = reportPropertiesFilename + XML_FILE_SUFFIX;
					}
					file = new FileInfo(Path.Combine(dir.FullName, reportPropertiesFilename));
				} // else only filename for saving

				saveReportPropertiesToFile(reportPropertiesMap, file);

				// Update properties path in all new ones
				foreach (DRADATIXReportProperties reportProperties in reportPropertiesMap.Values)
				{
					// Each value must be an DRADATIXReportPropertiesImpl, or the cast throws.
					DRADATIXReportPropertiesImpl reportPropertiesImpl = (DRADATIXReportPropertiesImpl)reportProperties;
					// Only objects without a path get this file's path; objects loaded from
					// another file keep theirs.
					if (reportPropertiesImpl.PropertiesFilePath == null)
					{
						reportPropertiesImpl.SetPropertiesFilePath(file.FullName);
					}
				}
			}

			lock (allReportProperties)
			{
				foreach (KeyValuePair<string, DRADATIXReportProperties> entry in reportPropertiesMap)
				{
					allReportProperties[entry.Key] = entry.Value;
				}
				if (file != null)
				{
					// The caller's dictionary itself becomes the cached map for this file and
					// replaces any earlier one; entries for the file's earlier reports stay in
					// allReportProperties.
					loadedPropertiesFiles[file.FullName] = reportPropertiesMap;
				}
			}

			if (debug)
			{
				ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
			}
		}

		/// <summary>
		/// Sets maximum pool size </summary>
		/// <param name="maxPoolSize"> </param>
		public static void setMaxPoolSize(int maxPoolSize)
		{
			DRADATIXPropertiesAccess.maxPoolSize = maxPoolSize;
		}

		/// <summary>
		/// Gets maximum pool size </summary>
		public static int getMaxPoolSize()
		{
			return maxPoolSize;
		}

		/// <summary>
		/// Returns the lock object </summary>
		/// <returns> lock object </returns>
		public static object getLockObject()
		{
			// Callers can lock this object to coordinate with the locked sections of the load and
			// save methods in this class.
			return allReportProperties;
		}
	}
}
