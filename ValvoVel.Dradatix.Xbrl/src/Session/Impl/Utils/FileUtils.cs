using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Collections.Generic;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /**
     * This class provides file and directory related services.
     */
    internal class FileUtils
    {
        // The class name
        private static readonly string CLASS_NAME = typeof(FileUtils).ToString();

        // Logger
        private static readonly ILog logger = LogManager.GetLogger(typeof(FileUtils));

        /*
         * These ConfigurationProperty map variables are needed because they cannot
         * reference non-static variables.
         */
        // Configuration properties
        static private IDictionary<ConfigurationProperty, string> theConfigurationProperties = new LinkedDictionary<ConfigurationProperty, string>();

        // Configuration properties names
        static private IDictionary<ConfigurationProperty, string> theConfigurationPropertiesNames = new LinkedDictionary<ConfigurationProperty, string>();

        // PropertiesReader constants mapped to their names
        static private IDictionary<ConfigurationProperty, string> theConfigurationPropertiesNamesMap = new LinkedDictionary<ConfigurationProperty, string>();

        public static void setConfigurationProperties(IDictionary<ConfigurationProperty, string> configurationProperties,
                                                      IDictionary<ConfigurationProperty, string> configurationPropertiesNames,
                                                      IDictionary<ConfigurationProperty, string> configurationPropertiesNamesMap)
        {
            // The dictionaries are replaced without taking the lock that readers use, and readers
            // lock whichever instance is current at the time they run.
            theConfigurationProperties = configurationProperties;
            theConfigurationPropertiesNames = configurationPropertiesNames;
            theConfigurationPropertiesNamesMap = configurationPropertiesNamesMap;
        }
        /**
         * Gets the DirectoryInfo of the specified configuration property if it has been
         * defined. Otherwise, gets the default directory under the parent directory.
         * @param dirLocationProperty the configuration property containing directory location
         * @param defaultSubdirUnderHomeDir the default subdirectory under the parent directory
         * @return the DirectoryInfo of the specified configuration property
         * @throws InternalErrorException if the directory specified by the configuration property
         *         does not exist or an error occurs when trying to determine the canonical
         *         pathname for the specified directory
         */
        public static DirectoryInfo GetDirectoryByOptionalPropertyWithDefault(ConfigurationProperty dirLocationProperty,
                string defaultSubdirUnderHomeDir)
        {
            // BEGIN TRACE
            bool traceDebug = logger.IsDebugEnabled;
            string METHOD_NAME = "GetDirectoryByOptionalPropertyWithDefault";
            if (traceDebug)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                               "dirLocationProperty = " + dirLocationProperty.ToString(),
                               "defaultSubdirUnderHomeDir = " + defaultSubdirUnderHomeDir);
            }
            // END TRACE

            if (defaultSubdirUnderHomeDir == null)
            {
                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                        "ERROR_ILLEGAL_ARGUMENT",
                        new object[] { METHOD_NAME, "defaultSubdirUnderHomeDir", null });
            }

            string dirLocation = null;
            String dirLocationPropertyName = null;
            String homeDirLocation = null;
            String homeDirLocationPropertyName = null;
            // locking configuration properties
            lock (theConfigurationProperties)
            {
                // The dictionary indexer throws KeyNotFoundException when the key is absent. A
                // stored null value is what selects the home-directory fallback.
                dirLocation = theConfigurationProperties[dirLocationProperty];
                dirLocationPropertyName = theConfigurationPropertiesNames[dirLocationProperty];
                // The home directory is read only when the specific property is null, and it is
                // read inside the same lock.
                if (dirLocation == null)
                {
                    homeDirLocation = theConfigurationProperties[ConfigurationProperty.HOME_DIR];
                    homeDirLocationPropertyName = theConfigurationPropertiesNames[ConfigurationProperty.HOME_DIR];
                }
            }

            DirectoryInfo dirInfo;
            if (dirLocation != null)
            {
                dirInfo = new DirectoryInfo(dirLocation);
                if (!Path.IsPathRooted(dirLocation))
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE",
                            new object[] { dirLocationPropertyName, dirLocation });
                }
                // The path is checked first for being absolute and then for existing. An
                // explicitly configured directory must already exist, and it is never created
                // here.
                if ((dirInfo.Exists == false))
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST",
                            new object[] { dirLocationPropertyName, dirInfo.FullName });
                }
            }
            else
            {
                if (homeDirLocation == null)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_REQUIRED_CONFIGURATION_PROPERTY_NOT_DEFINED",
                            new object[] { theConfigurationPropertiesNamesMap[ConfigurationProperty.HOME_DIR] });
                }

                if (!Path.IsPathRooted(homeDirLocation))
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_DIRECTORY_PATH_SPECIFIED_BY_CONFIGURATION_PROPERTY_IS_NOT_ABSOLUTE",
                            new object[] { homeDirLocationPropertyName, homeDirLocation });
                }
                DirectoryInfo homeDirInfo = new DirectoryInfo(homeDirLocation);

                if ((homeDirInfo.Exists == false))
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_DIRECTORY_SPECIFIED_BY_CONFIGURATION_PROPERTY_DOES_NOT_EXIST",
                            new object[] { homeDirLocationPropertyName, homeDirInfo.FullName });
                }

                // Only the home directory has to exist. The default subdirectory may be missing,
                // for example home "C:\sdk" with "work" gives "C:\sdk\work", and the caller can
                // then create it with mkDirs.
                dirInfo = new DirectoryInfo(Path.Combine(homeDirInfo.FullName, defaultSubdirUnderHomeDir));
            }

            // BEGIN TRACE
            if (traceDebug)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, "GetDirectoryByOptionalPropertyWithDefault", dirInfo.FullName);
            }
            // END TRACE
            return dirInfo;
        }

        /**
         * Creates the directories specified by the directory info if they do not exist already. This also creates any necessary but nonexistent
         * directories.
         * @param dirInfo the directory to created if it does not already exist
         * @return true if the directories were created
         */
        public static bool mkDirs(DirectoryInfo dirInfo)
        {
            bool isMade = false;
            // Parents are created first through recursion, which walks up until it reaches an
            // existing directory or the root.
            if (dirInfo != null && dirInfo.Exists == false)
            {
                DirectoryInfo parent = dirInfo.Parent;
                if (parent != null)
                {
                    mkDirs(parent);
                }

                // ignore IOException, since MkDir will throw an exception if it can't
                // make a directory or dir is there.
                try
                {
                    dirInfo.Create();
                    // Only the outermost call reports true. A failed Create is swallowed and gives
                    // false.
                    isMade = true;
                }
                catch (IOException)
                {
                }
            }
            return isMade;
        }
    }
}
