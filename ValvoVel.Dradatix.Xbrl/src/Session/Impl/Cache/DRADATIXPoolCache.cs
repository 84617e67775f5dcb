/*
 * Keeps a static pool of loaded XBRL taxonomy sets for each report, together with the processors
 * that work on them, so callers can borrow one pool item at a time and hand it back.
 * initPoolForReport and refresh build item lists through createPoolItemsForReport. That method
 * resolves the taxonomy location via getTaxonomySetURL and can keep a serialised copy of the set
 * on disk. It loads the set once and shares the set, its dimensional taxonomy and the extracted
 * element list across every item, while each item gets its own processor and error handlers.
 * getPoolItem marks a free item busy or parks the caller on a first-in-first-out waiter list for
 * that report, and returnPoolItem frees the item and wakes the oldest waiter. refresh swaps in a
 * rebuilt pool; while waiters exist, the previous map is kept on a reference-counted linked list
 * of old pools, which waiting threads search before the current pool.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Processor;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

using log4net;

using ValvoVel.Dradatix.Xbrl.Session.Impl.Utils;
using ValvoVel.Dradatix.Xbrl.Session.Impl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Cache
{
  /// <summary>
    /// The pool cache for the DRADATIX taxonomies.
    /// </summary>
    internal class DRADATIXPoolCache
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// Logger.
        /// </summary>
        private static readonly ILog logger =
            LogManager.GetLogger(typeof(DRADATIXPoolCache));
        /// <summary>
        /// The name of the current class.
        /// </summary>
        private static readonly String CLASS_NAME = typeof(DRADATIXPoolCache).ToString();

        /// <summary>
        /// The suffix which is appended to file names to produce serialisation file names
        /// for SDK XBRL API.
        /// </summary>
        private const String SER_FILE_SUFFIX = ".xwpser";

        /// <summary>
        /// The parent-child arcrole URI string.
        /// </summary>
        private const String XBRL_PARENT_CHILD_ARC_ROLE = "http://www.xbrl.org/2003/arcrole/parent-child";

        /// <summary>
        /// The name of the taxonomies directory for SDK XBRL API.
        /// </summary>
        private const String SDK_XBRL_API_TAXONOMIES_SUBDIR = "taxonomies";

        /// <summary>
        /// The suffix of schema file.
        /// </summary>
        private const String XSD_FILE_SUFFIX = ".xsd";

        /// <summary>
        /// This constant describes the location of schema/linkbase in online taxonomy hierachy 
        /// structure (dradatix_au_reports)
        /// </summary>
        private const String DRADATIX_AU_REPORTS = "/dradatix_au_reports/";

        /// <summary>
        /// The location of online taxonomy (http://dradatix.dormezo.au/taxonomy)
        /// </summary>
        private const String DRADATIX_DORMEZO_AU_TAXONOMY_URL_PREFIX = "http://dradatix.dormezo.au/taxonomy";

        /// <summary>
        /// The URL protocol 'file'.
        /// </summary>
        private const String URL_FILE_PROTOCOL = "file";
        
        /// <summary>
        /// The prefix to indicate that the taxonomy set is file will be loaded from
        /// local resource.
        /// </summary>
        private const String RESOURCE_PROTOCOL_PREFIX = "resource:";

        /// <summary>
        /// The pool of the taxonomy report sets.
        /// </summary>
        private static IDictionary<String, IList<DRADATIXPoolItem>> pool =
            new LinkedDictionary<String, IList<DRADATIXPoolItem>>();
        
        /// <summary>
        /// The list of old pools used by working threads whose last access to updated
        /// pool items was started before the completion of the last update.
        /// </summary>
        private static DRADATIXOldPool oldPoolsListStart = null;

        /// <summary>
        /// The end of the list of the old pools maintained for threads running in
        /// the previous time slot that requested a pool item where all items were busy;
        /// they do not know which is the latest version of the pool yet.
        /// </summary>
        private static DRADATIXOldPool oldPoolsListEnd = oldPoolsListStart;

        /// <summary>
        /// The pool items waiter list.
        /// </summary>
        private static IDictionary<String, IList<PoolItemWaiter>> poolWaiters =
            new ExceptionlessDictionary<String, IList<PoolItemWaiter>>();

        /// <summary>
        /// The custom URIMap <code>EntityResolver</code> used for resolving taxonomy entities.
        /// </summary>
        private static URIMapEntityResolver entityResolver = new URIMapEntityResolver();
        #endregion
        
        #region DEFAULTS
        /// <summary>
        /// The default pool size for a report.
        /// </summary>
        public const int DEFAULT_POOLSIZE = 1;

        /// <summary>
        /// Default value for IsSerialisationRequired
        /// </summary>
        public const bool DEFAULT_IS_SERIALISATION_REQUIRED = false;
        #endregion
        
        #region PRIVATE METHODS
        /// <summary>
        /// This method checks if the extended link role exists.
        /// </summary>
        /// <param name="extendedLinkRole">
        /// extended link role
        /// </param>
        /// <param name="taxonomySet">
        /// a <code>TaxonomySet</code> object.
        /// </param>
        /// <param name="taxonomySetURL">
        /// a taxonomy Set url
        /// </param>
        private static void checkIfExtendedLinkRoleExists(String extendedLinkRole,
                TaxonomySet taxonomySet, String taxonomySetURL)
        {
            // Checks that a given extended link role is used by at least one presentation linkbase
            // of the loaded set. createPoolItemsForReport calls this just before extracting
            // elements by that role, so a role the set does not use stops the report build with
            // ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST instead of silently producing an element
            // list for a role nobody references.
            String METHOD_NAME = "checkIfExtendedLinkRoleExists";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "extendedLinkRole = " + extendedLinkRole,
                        "taxonomySet = " + taxonomySet,
                        "taxonomySetURL = " + taxonomySetURL);
            }
            
            
            // A null role skips the check entirely; in that case createPoolItemsForReport extracts
            // elements from all root presentation links instead of one role's links.
            if (extendedLinkRole != null)
            {
                /* check the role used by presentation link base*/
                XBRLDocumentList presentationBases = taxonomySet
                        .getAllLinkbases(LinkType.LINK_TYPE_PRESENTATION);
                bool found = false;
                // Linear scan that stops at the first linkbase using the role. found is
                // overwritten on each pass, so when the loop ends without a break it holds the
                // last linkbase's answer, which is false. With no presentation linkbases at all,
                // the loop body never runs and found stays false, which also leads to the error
                // below.
                for (int i = 0; i < presentationBases.size(); i++)
                {
                    Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase linkBase = (Pelvitia.XML.XBRL.XWand.Taxonomy.Linkbase)presentationBases.get(i);
                    found = linkBase.isRoleUsed(extendedLinkRole);
                    if (found)
                    {
                        break;
                    }
                }

                
                
                // The error carries both the role and the taxonomy set location, so the message
                // names which set lacked the role.
                if (!found)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_EXTENDED_LINK_ROLE_DOES_NOT_EXIST",
                            extendedLinkRole, taxonomySetURL);
                }
            }
            if (isDebugEnabled) {
              ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
    
        /// <summary>
        /// This method gets tye <code>URL</code> of the taxonomt set from
        /// a string.
        /// </summary>
        /// <param name="taxonomySet">
        /// the taxonomy set string.
        /// </param>
        /// <returns>
        /// the taxonomySet URL</returns>
        private static Uri getTaxonomySetURL(String taxonomySet)
        {
            // Turns the configured taxonomy set string into a Uri. An absolute URI that is not a
            // file URI, such as an http or ftp location, is returned exactly as given. File URIs
            // and plain paths are checked for being rooted, and relative ones are resolved under
            // the taxonomies directory, with ".xsd" appended when the name does not already end
            // with it.
            String METHOD_NAME = "getTaxonomySetURL";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger,
                        CLASS_NAME, METHOD_NAME, "taxonomySet = " + taxonomySet);
            }
            
            Uri url = null;
            // The Uri constructor accepts only absolute forms; a relative path such as
            // "reports/abc" throws UriFormatException, so url becomes null and the input is
            // treated below as a local path.
            try
            {
                url = new Uri(taxonomySet);
            }
            catch (UriFormatException)
            {
                /* URI below will be created in resolve. Ignoring */
                url = null;
            }

            // Only local candidates enter this block: input that Uri rejected, or a file URI.
            // Remote URIs bypass all path handling.
            if (url == null || url.IsFile)
            {

                // For a plain path the original string is used; for a file URI its LocalPath is
                // used, which has percent-escapes decoded and uses the platform's separators.
                FileInfo fileInfo = (url == null)
                    ? new FileInfo(taxonomySet)
                    : new FileInfo(url.LocalPath);

                /* A relative path is resolved against the taxonomies directory. */
                String filePath = fileInfo.ToString();
                // Worked example: taxonomySet "reports/abc" is not rooted, so it becomes
                // "reports/abc.xsd" and is combined with the taxonomies directory, giving
                // "<taxonomies dir>/reports/abc.xsd", which is then turned into a file URI. A
                // rooted path keeps its name unchanged and gets no suffix.
                if(!Path.IsPathRooted(filePath))
                {
                    // Clearing url here forces the Uri to be rebuilt below from the resolved
                    // absolute path, so a relative file URI is never returned.
                    url = null;
                    // The directory comes from the optional TAXONOMIES_DIR configuration property,
                    // with the "taxonomies" subdirectory name passed as the default;
                    // createPoolItemsForReport uses the same lookup for serialisation files of
                    // remote sets.
                    DirectoryInfo taxonomiesDir = FileUtils.GetDirectoryByOptionalPropertyWithDefault(
                            ConfigurationProperty.TAXONOMIES_DIR, SDK_XBRL_API_TAXONOMIES_SUBDIR);

                    // EndsWith is case-sensitive, so "abc.XSD" becomes "abc.XSD.xsd".
                    if (!filePath.EndsWith(XSD_FILE_SUFFIX))
                    {
                        filePath += XSD_FILE_SUFFIX;
                    }
                    fileInfo = new FileInfo(Path.Combine(taxonomiesDir.FullName, filePath));
                }
                // url is still null here only when the Uri constructor rejected the input or the
                // path was relative and has just been resolved; a rooted file URI keeps the Uri it
                // was parsed into.
                if (url == null)
                {
                    try
                    {
                        // FullName is absolute, so this produces an absolute file URI whose IsFile
                        // is true, which createPoolItemsForReport relies on to open the set with a
                        // FileStream.
                        url = new Uri(fileInfo.FullName);
                    }
                    catch (UriFormatException ex)
                    {
                        ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                "ERROR_TAXONOMY_LOAD", url.OriginalString, ex);
                    }
                }
            }
            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, url);
            }
            return url;
        }
        #endregion
        #region PUBLIC METHODS
        /// <summary>
        /// This method initialize the pool item according to the report's properties.
        /// If the report has already exists, the pool item will be reloaded.
        /// </summary>
        /// <param name="reportProperties">
        /// a report's properties object.
        /// </param>
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void initPoolForReport(DRADATIXReportProperties reportProperties)
        {
            // Builds the item list for one report and stores it under the report name, replacing
            // any existing list. The method is marked Synchronized and also locks the class type.
            // For a static method both take the same monitor, and since monitors are reentrant,
            // refresh can call this while it already holds that lock.
            String METHOD_NAME = "initPoolForReport";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "reportProperties = " + reportProperties);
            }
            
            String reportName = reportProperties.ReportName;
            lock (typeof(DRADATIXPoolCache))
            {
                // A name that is already pooled only logs a warning; the new list still overwrites
                // the old one. Items already borrowed from the old list stay with their callers,
                // and returning them later only sets their free flag and wakes a waiter for the
                // same report name.
                if (pool.ContainsKey(reportName))
                {
                    if (logger.IsWarnEnabled)
                    {
                        ResourceHandler.LogWarning(logger,
                                "WARNING_CACHED_REPORT_RESOURCES_RELOAD", reportName);
                    }
                }
                
                // The whole taxonomy load runs while the class lock is held, so getPoolItem and
                // returnPoolItem calls for every report wait until this build finishes, including
                // any network or disk I/O it performs.
                IList<DRADATIXPoolItem> reportPoolItemList =
                    createPoolItemsForReport(reportProperties);
                // The indexer adds the report or replaces its existing list in a single step under
                // the lock.
                pool[reportName] = reportPoolItemList;
                
            }
            if (isDebugEnabled) {
              ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
        
        /// <summary>
        /// This method create the pool item according to the report's properties.
        /// </summary>
        /// <param name="reportProperties">
        /// the report's properties.
        /// </param>
        /// <returns>
        /// a pool items list.
        /// </returns>
        public static IList<DRADATIXPoolItem> createPoolItemsForReport(
                DRADATIXReportProperties reportProperties)
        {
            // Loads the report's taxonomy set once and wraps it in poolSize items. Every item
            // shares the same taxonomy set, dimensional taxonomy and element list, but gets its
            // own XBRL processor, error handler, dimension processor and dimension error handler.
            // The method does not touch the pool; callers store the returned list. The shared
            // entity resolver is read only under its own lock.
            String METHOD_NAME = "createPoolItemsForReport";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "reportProperties = " + reportProperties);
            }
            
            String reportName = reportProperties.ReportName;
            String taxonomySet = reportProperties.TaxonomySet;
            int poolSize = reportProperties.PoolSize;
            bool isSerialisationRequired = reportProperties.IsSerialisationRequired;
            
            // Zero is treated as unset and replaced by DEFAULT_POOLSIZE, which is 1. A negative
            // size is not adjusted here, and the List constructor below throws
            // ArgumentOutOfRangeException for a negative capacity.
            if (poolSize == 0)
            {
                poolSize = DEFAULT_POOLSIZE;
            }
            
            /* retrieve the taxonomy set url, load the serialised taxonomy set,
             * and reloaded it if necessary */
            Uri taxonomySetURL = null;
            WebRequest wr = null;
            WebResponse wrs = null;
            Stream stm = null;
            /* no default extended link role - use null */
            String extendedLinkRole = null;

    
            IList<DRADATIXPoolItem> poolItemList = new List<DRADATIXPoolItem>(poolSize);
            try
            {
                // The source stream is opened before any processor is created. Any failure while
                // resolving or opening is reported as ERROR_TAXONOMY_LOAD, naming the resolved URL
                // when there is one and the raw configured string otherwise.
                try
                {      
                    
                    taxonomySetURL = getTaxonomySetURL(taxonomySet);
                    // A local file is opened read-only. Other URIs go through WebRequest, which
                    // picks a handler by scheme. The response is kept in wrs because its concrete
                    // type later supplies the last-modified time.
                    if (taxonomySetURL.IsFile)
                    {
                        /* create source from the taxonomy set file */
                        
                        stm = new FileStream(taxonomySetURL.LocalPath,
                            FileMode.Open, FileAccess.Read);
                    }
                    else
                    {
                        wr = WebRequest.Create(taxonomySetURL);
                        wrs = wr.GetResponse();
                        stm = wrs.GetResponseStream();
                    }
                }
                catch (Exception ex)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_TAXONOMY_LOAD", 
                            taxonomySetURL != null ? taxonomySetURL.ToString() : taxonomySet,
                            ex);
                }

                // For a local set the serialisation file sits next to it: "C:\t\set.xsd" gives
                // "C:\t\set.xsd.xwpser". For a remote set the file goes into the taxonomies
                // directory, named after the last segment of the URL path.
                FileInfo serialisedTaxonomyFile;
                if (taxonomySetURL != null && taxonomySetURL.IsFile)
                {
                    String filePath = taxonomySetURL.LocalPath;
                    serialisedTaxonomyFile = new FileInfo(filePath + SER_FILE_SUFFIX);
                }
                else
                {
                    /* create the full path to the serialised taxonomy set file and create
                     * its parent directories if required */
                    DirectoryInfo taxonomiesDir = FileUtils.GetDirectoryByOptionalPropertyWithDefault(
                            ConfigurationProperty.TAXONOMIES_DIR, SDK_XBRL_API_TAXONOMIES_SUBDIR);

                    String taxonomySetFileName;
                    if (taxonomySetURL != null)
                    {
                        String path = taxonomySetURL.LocalPath;
                        // Example: LocalPath "/taxonomy/au/set.xsd" yields "set.xsd". A path
                        // without "/" makes LastIndexOf return -1, so the substring starts at 0
                        // and keeps the whole path.
                        taxonomySetFileName = path.Substring(path.LastIndexOf("/") + 1);
                    }
                    else
                    {
                        // extendedLinkRole is still null at this point, because it is only
                        // assigned inside the item loop further down.
                        taxonomySetFileName = extendedLinkRole;
                    }
                    serialisedTaxonomyFile = new FileInfo(Path.Combine(
                            taxonomiesDir.FullName, taxonomySetFileName) + SER_FILE_SUFFIX);
                }

                SBRXBRLErrorHandler errorHandler;

                // Each build gets its own resolver. The shared map is read under the
                // entityResolver lock, the same lock the set and clear methods take, and a URIMap
                // constructed from it is handed to this local resolver, which every processor in
                // this build uses.
                URIMapEntityResolver localEntityResolver = new URIMapEntityResolver();
                URIMap entityResolverURIMap;
                lock (entityResolver)
                {
                    entityResolverURIMap =
                        new URIMap(entityResolver.getURIMap()); /* duplicate so as not to effect the actual pool map.*/
                }  
                localEntityResolver.setURIMap(entityResolverURIMap);

                // Both start null. The serialisation branch or the first loop pass fills
                // sampleTaxonomySet, the first loop pass fills dimensionalTaxonomy, and every
                // later pass reuses both.
                TaxonomySet sampleTaxonomySet = null;
                DimensionalTaxonomy dimensionalTaxonomy = null;
                
                /* get the taxonomy set's last modified time */
                DateTime taxonomySetLastModifiedTime;
                // This time is compared with the serialisation file's write time to decide whether
                // to rewrite the file. For a response that is neither HTTP nor FTP it falls back
                // to DateTime.MinValue, and in NeedTaxonomySerialisation any existing
                // serialisation file compares as newer than that, so only a missing file triggers
                // serialisation.
                if (taxonomySetURL != null)
                {
                    if (taxonomySetURL.IsFile)
                    {
                        taxonomySetLastModifiedTime = File.GetLastWriteTime(
                                taxonomySetURL.LocalPath);
                    }
                    else if (wrs is HttpWebResponse)
                    {
                        // For HTTP the value comes from the response, so a remote set counts as
                        // changed whenever the server reports a time later than the cached file's
                        // write time.
                        HttpWebResponse httpWrs = (HttpWebResponse)wrs;
                        taxonomySetLastModifiedTime = httpWrs.LastModified;
                    }
                    else if (wrs is FtpWebResponse)
                    {
                        FtpWebResponse ftpWrs = (FtpWebResponse)wrs;
                        taxonomySetLastModifiedTime = ftpWrs.LastModified;
                    }
                    else
                    {
                        /* the minimum time should enforce taxonomy loading from the real source */
                        taxonomySetLastModifiedTime = DateTime.MinValue;
                    }
                }
                else
                {
                    /* It is a location of the SDK's taxonomy set. */ 
                    String entryAssemblyCodeBase = Assembly.GetEntryAssembly().CodeBase; 
                    // Without a URL, the time falls back to the write time of the entry assembly's
                    // file. Its CodeBase URI is turned into a file path by taking the path part
                    // and removing the escapes.
                    UriBuilder uri = new UriBuilder(entryAssemblyCodeBase);
                    String path = Uri.UnescapeDataString(uri.Path);
                    taxonomySetLastModifiedTime = File.GetLastWriteTime(path);
                }
                
                /* check whether taxonomy is ready for serialisation and serialise if
                 * necessary */
                if (isSerialisationRequired
                        && NeedTaxonomySerialisation(serialisedTaxonomyFile,
                                taxonomySetLastModifiedTime))
                {
                    // Serialisation branch: a dedicated processor parses the source stream, and
                    // the resulting set is written to the serialisation file. sampleTaxonomySet
                    // stays assigned, so the loop below reuses it and in this build never reads
                    // the stream or the file again.
                    errorHandler = new SBRXBRLErrorHandler();

                    // Timing pattern used throughout: StartTiming returns an identifier, and the
                    // code treats 0 as nothing to end. EndTiming therefore runs in finally only
                    // for a non-zero identifier, even when InitProcessor throws.
                    long getInitProcessorTimingIdentifier
                        = TimingManager.StartTiming(TIMED_COMPONENT.CREATE_AND_INIT_XBRL_PROCESSOR);
                    XBRLProcessor xBRLProcessor;
                    try
                    {
                        // This processor and its errorHandler serve only for loading and
                        // serialising. errorHandler is reassigned at the start of each loop pass
                        // before any item is created, so no pool item holds this handler.
                        xBRLProcessor = SBRXBRLProcessor.InitProcessor(
                            reportProperties, localEntityResolver, errorHandler);
                    }
                    finally
                    {
                        if (getInitProcessorTimingIdentifier != 0)
                        {
                            TimingManager.EndTiming(getInitProcessorTimingIdentifier);
                        }
                    }

                    long loadTaxonomyTimingIdentifier
                        = TimingManager.StartTiming(TIMED_COMPONENT.LOAD_TAXONOMY);
                    try
                    {
                        try
                        {
                            // SystemId gives the parser a base location for resolving relative
                            // references inside the set. With no URL, extendedLinkRole is used,
                            // and at this point it is still null.
                            StreamSource streamSource = new StreamSource(stm);
                            streamSource.SystemId = taxonomySetURL != null
                                ? taxonomySetURL.ToString() : extendedLinkRole;

                            sampleTaxonomySet = xBRLProcessor.loadTaxonomySet(streamSource);
                        }
                        catch (Exception ex)
                        {
                            ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                    "ERROR_TAXONOMY_LOAD", 
                                    taxonomySetURL != null
                                        ? taxonomySetURL.ToString() : taxonomySet,
                                    ex);
                        }
                    }
                    finally
                    {
                        if (loadTaxonomyTimingIdentifier != 0)
                        {
                            TimingManager.EndTiming(loadTaxonomyTimingIdentifier);
                        }
                    }

                    long serializeTimingIdentifier
                        = TimingManager.StartTiming(TIMED_COMPONENT.SERIALISE_TAXONOMY);
                    FileStream stmS = null;
                    try
                    {
                        try
                        {
                            // FileMode.Create truncates an existing file or creates a new one. The
                            // rewritten file's write time normally ends up later than the
                            // taxonomy's time, so the next build from the same source reads the
                            // serialised file instead of parsing.
                            stmS = new FileStream(serialisedTaxonomyFile.FullName,
                                    FileMode.Create, FileAccess.Write);
                            xBRLProcessor.serializeTaxonomySet(sampleTaxonomySet, stmS);
                        }
                        catch (Exception ex)
                        {
                            ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                    "ERROR_TAXONOMY_SERIALISE", 
                                    serialisedTaxonomyFile.FullName,
                                    ex);
                        }
                    }
                    finally
                    {
                        // Close errors are swallowed so they cannot replace an exception already
                        // raised by serialisation; the timing still ends afterwards.
                        if (stmS != null)
                        {
                            try
                            {
                                stmS.Close();
                            }
                            catch (IOException)
                            {
                            }
                        }
                        if (serializeTimingIdentifier != 0)
                        {
                            TimingManager.EndTiming(serializeTimingIdentifier);
                        }
                    }
                }
                
                /* create the report sets list */
                IList<ElementDecl> totalElements = null;
                // Each pass builds one item. Only the first pass loads the set (unless the
                // serialisation branch already did), builds the dimensional taxonomy and extracts
                // the elements; later passes only create processors and handlers. Example with
                // poolSize 3: one load, one dimensional taxonomy, one element list, three
                // processors.
                for (int i = 0; i < poolSize; i++)
                {
                    /* create an error handler for this report set */
                    errorHandler = new SBRXBRLErrorHandler();
                    
                    long getInitProcessorTimingIdentifier
                        = TimingManager.StartTiming(TIMED_COMPONENT.CREATE_AND_INIT_XBRL_PROCESSOR);
                    XBRLProcessor xBRLProcessor;
                    try
                    {
                        xBRLProcessor = SBRXBRLProcessor.InitProcessor(
                            reportProperties, localEntityResolver, errorHandler);
                    }
                    finally
                    {
                        if (getInitProcessorTimingIdentifier != 0)
                        {
                            TimingManager.EndTiming(getInitProcessorTimingIdentifier);
                        }
                    }
                    
                    // Each item gets its own dimension processor and handler, even though only the
                    // first item's processor creates the shared dimensional taxonomy.
                    SBRXBRLDimensionErrorHandler dimensionalErrorHandler =
                        new SBRXBRLDimensionErrorHandler();
                    XBRLDimensionProcessor dimensionProcessor = new XBRLDimensionProcessor();
                    dimensionProcessor.ErrorHandler = dimensionalErrorHandler;
                    // Reached only on the first pass and only when the serialisation branch did
                    // not run, meaning serialisation is off or the cached file was fresh. After
                    // loading, the first item's handler is reset, so load messages are not
                    // reported again through that item.
                    if (sampleTaxonomySet == null)
                    {
                        // With serialisation on and a fresh file, the set is read from the
                        // serialisation file through this item's processor. The stream opened
                        // earlier is then never read, only closed at the end.
                        if (isSerialisationRequired)
                        {
                            long deserializeTimingIdentifier
                                = TimingManager.StartTiming(TIMED_COMPONENT.DESERIALISE_TAXONOMY);
                            FileStream stmd = null;
                            try
                            {
                                stmd = new FileStream(serialisedTaxonomyFile.FullName,
                                        FileMode.Open, FileAccess.Read);

                                sampleTaxonomySet = xBRLProcessor.deserializeTaxonomySet(stmd);
                                /* no errors to report from the deserialisation process,
                                 * errorHandler.Reset() in done below*/
                            }
                            catch (Exception ex)
                            {
                                ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                        "ERROR_TAXONOMY_DESERIALISE", 
                                        serialisedTaxonomyFile.FullName,
                                        ex);
                            }
                            finally
                            {
                                // Closing happens in finally, and close errors are ignored so that
                                // a deserialisation failure is what gets reported.
                                if (stmd != null)
                                {
                                    try
                                    {
                                        stmd.Close();
                                    }
                                    catch (IOException)
                                    {
                                    }
                                }
                                if (deserializeTimingIdentifier != 0)
                                {
                                    TimingManager.EndTiming(deserializeTimingIdentifier);
                                }
                            }
                        }
                        else
                        {

                            // Without serialisation the stream is parsed directly. This happens at
                            // most once per build, because sampleTaxonomySet is non-null on every
                            // later pass.
                            long loadTaxonomyTimingIdentifier
                                = TimingManager.StartTiming(
                                    TIMED_COMPONENT.LOAD_TAXONOMY);
                            try
                            {
                                try
                                {
                                    StreamSource streamSource = new StreamSource(stm);
                                    streamSource.SystemId = taxonomySetURL != null
                                        ? taxonomySetURL.ToString() : extendedLinkRole;

                                    sampleTaxonomySet =
                                        xBRLProcessor.loadTaxonomySet(streamSource);                                   
                                }
                                catch (Exception ex)
                                {
                                    ResourceHandler.ThrowError(logger, CLASS_NAME,
                                            METHOD_NAME,
                                            "ERROR_TAXONOMY_LOAD", 
                                            taxonomySetURL != null
                                                ? taxonomySetURL.ToString() : taxonomySet,
                                            ex);
                                }
                            }
                            finally
                            {
                                if (loadTaxonomyTimingIdentifier != 0)
                                {
                                    TimingManager.EndTiming(loadTaxonomyTimingIdentifier);
                                }
                            }
                        }
                        /* no need to report errors twice if re-using the sample taxonomy set */
                        errorHandler.Reset();
                    }
                    // The dimensional taxonomy is built once from the shared set. A dimension
                    // failure stops the build with ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE.
                    // Resetting the first item's dimension handler afterwards keeps messages from
                    // this build out of that item.
                    if (dimensionalTaxonomy == null)
                    {
                        /* no need to report errors twice if re-using the dimensional taxonomy */
                        try
                        {
                            dimensionalTaxonomy = dimensionProcessor
                                    .createDimensionalTaxonomy(sampleTaxonomySet);
                        }
                        catch (XBRLDimensionException ex)
                        {
                            ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                                    "ERROR_DIMENSIONAL_TAXONOMY_PARSE_AND_VALIDATE", 
                                    taxonomySetURL != null
                                        ? taxonomySetURL.ToString() : taxonomySet,
                                    ex);
                        }
                        dimensionalErrorHandler.Reset();
                    }
                    
                    
                    // The element list is extracted once, on the first pass, after the set and the
                    // dimensional taxonomy exist.
                    if (totalElements == null)
                    {
                        /* extract total elements from the report taxonomy*/
                        String targetNamespace = null;
                        XMLSchema xmlSchema = null;
                        // The target namespace is taken from the first primary schema. With no
                        // primary schemas it stays null, and the role derivation below is skipped.
                        XBRLDocumentList primarySchemas = sampleTaxonomySet.PrimarySchemas;
                        if (primarySchemas != null && primarySchemas.size() > 0)
                        {
                            // get target namespace
                            xmlSchema = (XMLSchema)primarySchemas.get(0);
                            targetNamespace = xmlSchema.TargetNamespace;

                        }

                        // A configured role wins. Otherwise the role is derived from the namespace
                        // by cutting at the last ".report" and appending "/presRole":
                        // "ns/sample.report.02" becomes "ns/sample/presRole". If the namespace has
                        // no ".report", LastIndexOf returns -1 and Substring throws
                        // ArgumentOutOfRangeException.
                        extendedLinkRole = reportProperties.ExtendedLinkRole;
                        if ((extendedLinkRole == null) && (targetNamespace != null))
                        {
                            extendedLinkRole = targetNamespace.Substring(0,
                                    targetNamespace.LastIndexOf(".report"))
                                    + "/presRole";
                        }
                        // Validation runs before extraction, so a role with no presentation
                        // linkbase fails the build instead of yielding an empty element list.
                        checkIfExtendedLinkRoleExists(extendedLinkRole, sampleTaxonomySet,
                                taxonomySetURL != null
                                    ? taxonomySetURL.ToString() : taxonomySet);
                        // With a role, only that role's root presentation links along parent-child
                        // arcs are walked. With a null role (none configured and no namespace
                        // found), every root presentation link is walked.
                        totalElements = extendedLinkRole != null
                            ? ExtractTaxonomyElements(sampleTaxonomySet, extendedLinkRole)
                            : ExtractTaxonomyElements(sampleTaxonomySet);

                        // The location must contain the "/dradatix_au_reports/" segment.
                        // Everything from that segment on is appended to the online taxonomy
                        // prefix and stored as the first primary schema's SystemId. The Uri string
                        // form uses forward slashes, so a local Windows path still matches.
                        // Because the set is shared, every item in the list sees this SystemId.
                        String systemId = taxonomySetURL != null
                            ? taxonomySetURL.ToString() : taxonomySet;
                        int indexSBRAURpts = systemId.IndexOf(DRADATIX_AU_REPORTS);
                        if (indexSBRAURpts >= 0)
                        {
                            String onlineTaxonomyURLRawXBRLFile = DRADATIX_DORMEZO_AU_TAXONOMY_URL_PREFIX +
                                 systemId.Substring(indexSBRAURpts);

                            xmlSchema.SystemId = onlineTaxonomyURLRawXBRLFile;

                        }
                        else
                        {
                            // A location without that segment stops the build with
                            // ERROR_INVALID_TAXONOMY_SET_PATH, naming the report and the location.
                            ResourceHandler.ThrowError(logger, CLASS_NAME,
                                    METHOD_NAME, "ERROR_INVALID_TAXONOMY_SET_PATH",
                                    reportName, systemId);
                        }

                    }

                    /* create a pool item from the report sets */
                    DRADATIXPoolItem poolItem = new DRADATIXPoolItem(
                            reportName,
                            sampleTaxonomySet,
                            dimensionalTaxonomy,
                            xBRLProcessor,
                            errorHandler,
                            dimensionProcessor,
                            dimensionalErrorHandler,
                            totalElements
                            );
                    // Items keep creation order. getPoolItem scans in this order, so the earliest
                    // free item is handed out first.
                    poolItemList.Add(poolItem);
                }

            }
            finally
            {
                /* close stream */
                if (stm != null)
                {
                    // The source stream is closed on every outcome, including failures thrown
                    // above. Close errors are swallowed so they do not mask the original
                    // exception.
                    try
                    {
                        stm.Close();
                    }
                    catch (IOException)
                    {
                    }
                }
            }


            
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // The list is returned without being stored; initPoolForReport puts it into the pool.
            return poolItemList;
        }
        
        /// <summary>
        /// This method gets the pool item of the report according to the report's name.
        /// The returned pool item will be marked as busy.
        /// </summary>
        /// <param name="reportName">
        /// the name of the report.
        /// </param>
        /// <returns>A free pool item</returns>
        public static DRADATIXPoolItem getPoolItem(String reportName)
        {
            // Borrows a free item for the report, blocking until one is returned if all are busy.
            // Each attempt runs under the class lock, but the actual wait happens outside it, so
            // returnPoolItem can take the lock and signal. The caller must hand the item back with
            // returnPoolItem, or it stays busy.
            long getCacheEntryTimingIdentifier
                = TimingManager.StartTiming(TIMED_COMPONENT.GET_CACHE_ENTRY);
            DRADATIXPoolItem poolItem = null;
            try
            {
                String METHOD_NAME = "getPoolItem";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                            "reportName = " + reportName);
                }
                
                // A null name is rejected with ERROR_ILLEGAL_ARGUMENT before the pool is touched.
                if (reportName == null)
                {
                    ResourceHandler.ThrowError(logger, CLASS_NAME, METHOD_NAME,
                            "ERROR_ILLEGAL_ARGUMENT", METHOD_NAME, "reportName", null);
                }

                PoolItemWaiter poolItemWaiter = null;
                // The loop retries after each wakeup. A thread entering fresh can claim the freed
                // item first; the woken thread then queues a new waiter and waits again.
                for (;;)
                {
                    lock (typeof(DRADATIXPoolCache))
                    {
                        IList<DRADATIXPoolItem> reportPoolItemList = null;

                        // The first attempt has no waiter and reads the current pool. On a retry,
                        // refresh may have bound the waiter to an old pool, which means the pool
                        // was swapped while this thread waited.
                        if (poolItemWaiter != null)
                        {
                            DRADATIXOldPool setPool = poolItemWaiter.getPool();

                            // A bound old pool means refresh ran during the wait. The reference
                            // refresh added is released first. Then that old pool and any newer
                            // old pools after it are searched for the report, because items
                            // borrowed before the swap are freed back into those lists.
                            if (setPool != null)
                            {
                                /* this is returning how this thread to its current state */
                                setPool.decrementRefCount();

                                /* look at current and old versions of pool */
                                DRADATIXOldPool poolToTryNext = setPool;
                                do
                                {
                                    /* get report pool from old pool and return that (may be null) */
                                    IDictionary<String, IList<DRADATIXPoolItem>> tempPool =
                                        poolToTryNext.getPool();
                                    reportPoolItemList = tempPool[reportName];
                                    if (reportPoolItemList != null)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        poolToTryNext = poolToTryNext.getNext();
                                    }
                                }
                                while (poolToTryNext != null);
                                
                                // Old pools at the head of the list whose references have all been
                                // released are unlinked, and the tail pointer is cleared when the
                                // list empties. Trimming stops at the first pool still referenced,
                                // so a released pool behind it stays linked until everything ahead
                                // of it is released.
                                while (oldPoolsListStart != null
                                        && oldPoolsListStart.getRefCount() == 0)
                                {
                                    oldPoolsListStart = oldPoolsListStart.getNext();
                                    if (oldPoolsListStart == null)
                                    {
                                        oldPoolsListEnd = null;
                                    }
                                }
                                // If the report is in none of the searched old pools, the current
                                // pool is used.
                                if (reportPoolItemList == null)
                                {
                                    /* pool isn't there, must be invalid report */
                                    reportPoolItemList = pool[reportName];
                                }
                            }
                            else
                            {
                                // A waiter with no bound pool means no refresh happened since it
                                // queued, so the current pool is still the right one.
                                reportPoolItemList = pool[reportName];
                            }
                        }
                        else
                        {
                            reportPoolItemList = pool[reportName];
                        }
                        
                        // A report that was never initialised, or that is absent after a refresh,
                        // fails here instead of waiting forever.
                        if (reportPoolItemList == null)
                        {
                            ResourceHandler.ThrowError(logger, CLASS_NAME,
                                    METHOD_NAME, "ERROR_POOL_ITEM_DOES_NOT_EXIST",
                                    reportName);
                        }
                        // The first free item wins. SetFree(false) runs under the lock, so no
                        // other thread can claim the same item between the check and the claim.
                        foreach (DRADATIXPoolItem item in reportPoolItemList)
                        {
                            if (item.IsFree())
                            {
                                item.SetFree(false);
                                poolItem = item;
                                break;
                            }
                        }
                        
                        // All items are busy. A new waiter is created for each attempt and
                        // appended to the end of the report's list, so returnPoolItem serves
                        // waiters in arrival order. The list is created on first use and its key
                        // is never removed.
                        if (poolItem == null)
                        {
                           poolItemWaiter = new PoolItemWaiter();
                           IList<PoolItemWaiter> waiters = poolWaiters[reportName]; 
                           if (waiters == null)
                           {
                               waiters = new List<PoolItemWaiter>();
                               poolWaiters[reportName] = waiters;
                           }
                           
                           waiters.Add(poolItemWaiter);
                        }
                    }
                    // The loop exits only once an item has been claimed; otherwise the thread
                    // waits on its waiter outside the lock and then retries.
                    if (poolItem != null)
                    {
                        break;
                    }
                    /* wait for pool item to become available */
                    poolItemWaiter.WaitForPoolItem();
                }
                // The returned item is already marked busy; only returnPoolItem marks it free
                // again.
                if (isDebugEnabled)
                { 
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, poolItem);
                }
            }
            finally
            {
                if (getCacheEntryTimingIdentifier != 0)
                {
                    TimingManager.EndTiming(getCacheEntryTimingIdentifier);
                }
            }
            return poolItem;
        }
    
        /// <summary>
        /// This method returns a pool item according to the pool item's name.
        /// The pool item will be marked as free.
        /// </summary>
        /// <param name="poolItem">
        /// the pool item will be disposed by returning it to the pool.
        /// </param>
        public static void returnPoolItem(DRADATIXPoolItem poolItem)
        {
            // Frees a borrowed item and gives one waiter for that report a turn. This runs under
            // the class lock, so changes to the free flag and the waiter list cannot interleave
            // with the scan in getPoolItem.
            long returnCacheEntryTimingIdentifier
                = TimingManager.StartTiming(TIMED_COMPONENT.RETURN_CACHE_ENTRY) ;  
            try
            {
                String METHOD_NAME = "returnPoolItem";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                            "poolItem = " + poolItem);
                }
                
                lock (typeof(DRADATIXPoolCache))
                {
                    // The flag is set on the item object, whichever list holds it, current or old.
                    // The woken waiter finds it through the old pool that refresh bound it to, or
                    // through the current pool. A null poolItem throws NullReferenceException
                    // here.
                    poolItem.SetFree(true);
                    // Waiters are keyed only by report name, so one return wakes the oldest waiter
                    // for that name, whichever pool version the item came from. The waiter is
                    // removed before it is notified, and it must still win the item in
                    // getPoolItem.
                    IList<PoolItemWaiter> waiters = poolWaiters[poolItem.GetReportName()];
                    if (waiters != null && waiters.Count > 0)
                    {
                        PoolItemWaiter waiter = waiters[0];
                        waiters.RemoveAt(0);
                        waiter.NotifyPoolItemIsAvailable();
                    }
                }

                
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
                }
            }
                finally
                {
                    // Timing ends whether or not the return succeeded.
                    if (returnCacheEntryTimingIdentifier != 0)
                {
                    TimingManager.EndTiming(returnCacheEntryTimingIdentifier);
                }
            }
        }

        /// <summary>
        /// This method refreshes the entire pool items to get refreshed resources.
        /// </summary>
        public static void refresh()
        {
            // Rebuilds every loaded report's pool from freshly reloaded properties and swaps it
            // in. Locks are taken in this order: the properties lock, then the class lock. Any
            // other code that takes both must use the same order, or two threads could deadlock.
            String METHOD_NAME = "refresh";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }

            IDictionary<String, DRADATIXReportProperties> loadedPropertiesBeforeRefresh;
            lock (DRADATIXPropertiesAccess.getLockObject())
            {
                lock (typeof(DRADATIXPoolCache))
                {
                    // Load properties before refresh to determine pools for notification.
                    loadedPropertiesBeforeRefresh = DRADATIXPropertiesAccess.reloadLoadedReportProperties();

                    // The static field is replaced, not cleared in place, so items borrowed from
                    // previousMap stay reachable through their borrowers and, when kept, through
                    // the old-pool list.
                    IDictionary<String, IList<DRADATIXPoolItem>> previousMap = pool;
                    pool = new LinkedDictionary<String, IList<DRADATIXPoolItem>>();

                    /* refresh all reports */
                    foreach (KeyValuePair<String, DRADATIXReportProperties> kvp in
                            loadedPropertiesBeforeRefresh)
                    {
                        DRADATIXReportProperties properties = kvp.Value;
                        // initPoolForReport re-enters the class lock this thread already holds and
                        // writes into the new map. If a build throws part way through, pool holds
                        // only the reports built before the failure.
                        initPoolForReport(properties);    
                    }
                    
                    // Count counts report keys, and the shown code never removes a key from
                    // poolWaiters. Once any thread has waited, every later refresh takes the
                    // old-pool branch, even when all waiter lists are empty.
                    if (poolWaiters.Count == 0)
                    {
                        // Clear empties only the dictionary. Items still held by borrowers remain
                        // usable, and returnPoolItem still works on them.
                        previousMap.Clear();
                        previousMap = null;
                    }
                    else
                    {
                        /* add old pool to end of old pools list which other threads
                         * will search until their current state is found */
                        DRADATIXOldPool oldPool = new DRADATIXOldPool(previousMap);
                        // The old pool is appended at the tail of a doubly linked list.
                        // getPoolItem follows getNext from a waiter's bound pool toward newer
                        // pools, and trims from the head.
                        oldPool.setPrev(oldPoolsListEnd);
                        if (oldPoolsListEnd != null)
                        {
                            oldPoolsListEnd.setNext(oldPool);
                        }
                        else
                        {
                            oldPoolsListStart = oldPool;
                        }
                        oldPoolsListEnd = oldPool;
                        
                        /* update all threads waiting for this pool state that need the pool
                         * to be increment its count */
                        foreach (KeyValuePair<String, IList<PoolItemWaiter>> kvp in poolWaiters)
                        {
                            IList<PoolItemWaiter> waiterList = kvp.Value;
                            foreach (PoolItemWaiter waiter in waiterList)
                            {
                                // Only waiters without a pool are bound to this new old pool;
                                // waiters bound by an earlier refresh keep the older one and reach
                                // this one through getNext. Each binding adds one reference,
                                // released when the waiter's thread retries. Example: two fresh
                                // waiters give a count of 2, which returns to 0 after both retry,
                                // and then the pool can be trimmed once it is at the head.
                                if (waiter.getPool() == null)
                                {
                                    waiter.setPool(oldPool);
                                    oldPool.incrementRefCount();
                                }
                            }
                        }
                    }
                }
            }
            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        /// <summary>
        /// This method works out whether the taxonomy needs to be serialised to file. 
        /// If the serialisation file doesn't exist a serialisation is required.
        /// If the serialisation file is older than the taxonomy file, serialisation will also
        /// be required because the taxonomy file has probably been modified since the
        /// serialisation file was created.
        /// Otherwise serialisation isn't required, because it would be redundant.
        /// </summary>
        /// <param name="serialisedTaxonomyFile">
        /// a taxonomy set serialisation file.
        /// </param>
        /// <param name="taxonomySetLastModifiedTime">
        /// a taxonomy set's last modified time.
        /// </param>
        /// <returns>
        ///  true if the taxonomy set need to be serialized, else false.
        /// </returns>
        private static bool NeedTaxonomySerialisation(FileInfo serialisedTaxonomyFile,
                DateTime taxonomySetLastModifiedTime)
        {
            // Returns false only when the serialisation file exists and its last write time is
            // strictly later than the taxonomy set's time. Example: file written 10:05, taxonomy
            // 10:00 gives false, so the cached file is reused. Equal times give true, so the file
            // is rewritten.
            String METHOD_NAME = "NeedTaxonomySerialisation";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "serialisedTaxonomyFile = " + serialisedTaxonomyFile,
                        "taxonomySetLastModifiedTime = " + taxonomySetLastModifiedTime);
            }
            
            bool needTaxonomySerialisation = true;
            // The existence check uses the file's full path; the write time is compared only when
            // the file is there.
            if (File.Exists(serialisedTaxonomyFile.FullName))
            {

                if (serialisedTaxonomyFile.LastWriteTime.CompareTo(
                        taxonomySetLastModifiedTime) > 0)
                {
                    needTaxonomySerialisation = false;
                }
                else
                {
                    /* Leave needTaxonomySerialisation true if the serialisation file
                     * is older than the taxonomy file. */
                }
            }
            else
            {
                /* Leave needTaxonomySerialisation true if there's no serialisation file. */
            }
                    
            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger,
                        CLASS_NAME, METHOD_NAME, needTaxonomySerialisation);
            }
            return needTaxonomySerialisation;
        }

        /// <summary>
        /// This method extracts the non-abstract elements from the taxonomy set's
        /// root presentation links.
        /// </summary>
        /// <param name="taxonomySet">
        /// a taxonomy set object.
        /// </param>
        /// <returns>An <code>ElementDecl</code> object list.
        /// </returns>
        private static IList<ElementDecl> ExtractTaxonomyElements(TaxonomySet taxonomySet)
        {
            // Collects elements from every root presentation link across all roles. Each root is
            // walked depth-first by PresentationLinkTraverse into one shared list, so the result
            // follows root order and then child order.
            long extractElementsTimingIdentifier = TimingManager.StartTiming(
                    TIMED_COMPONENT.EXTRACT_TAXONOMY_ELEMENTS);
            try
            {
                String METHOD_NAME = "ExtractTaxonomyElements";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                            "taxonomySet = " + taxonomySet);
                }
                
                // Duplicates are not removed: an element reachable under two roots appears twice.
                // An empty root list gives an empty list.
                IList<ElementDecl> elements = new List<ElementDecl>();

                LinkList rootPLinks = taxonomySet.RootPresentationLinks;
                int nRoots = rootPLinks.size();
                for (int i = 0; i < nRoots; i++)
                {
                    PresentationLink pLink = (PresentationLink)rootPLinks.get(i);
                    PresentationLinkTraverse(pLink, elements);
                }
                
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                            elements);
                }
                return elements;
            }
            finally
            {
                if (extractElementsTimingIdentifier != 0)
                {
                    TimingManager.EndTiming(extractElementsTimingIdentifier);
                }
            }
        }
        
        /// <summary>
        /// This method extracts the non-abstract elements from the taxonomy set's
        /// root presentation links of the given extended link role.
        /// </summary>
        /// <param name="taxonomySet">
        /// a taxonomy set object.
        /// </param>
        /// <param name="extendedLinkRole">
        /// an extended link role path.
        /// </param>
        /// <returns>An <code>ElementDecl</code> object list.
        /// </returns>
        private static IList<ElementDecl> ExtractTaxonomyElements(
                TaxonomySet taxonomySet, String extendedLinkRole)
        {
            // Same walk as the other overload, limited to root presentation links of the given
            // role along parent-child arcs. createPoolItemsForReport confirms the role is used by
            // a presentation linkbase before calling this.
            long extractElementsTimingIdentifier
                = TimingManager.StartTiming(TIMED_COMPONENT.EXTRACT_TAXONOMY_ELEMENTS);
            try
            {
                String METHOD_NAME = "ExtractTaxonomyElements";
                bool isDebugEnabled = logger.IsDebugEnabled;
                if (isDebugEnabled)
                {
                    ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                            "taxonomySet = " + taxonomySet,
                            "extendedLinkRole = " + extendedLinkRole);
                }
                
                // Results are appended in traversal order, and the same list is passed down
                // through every recursive call.
                IList<ElementDecl> elements = new List<ElementDecl>();

                LinkList rootPLinks
                    = taxonomySet.getRootPresentationLinks(extendedLinkRole,
                            XBRL_PARENT_CHILD_ARC_ROLE);
                int nRoots = rootPLinks.size();
                for (int i = 0; i < nRoots; i++)
                {
                    PresentationLink pLink = (PresentationLink)rootPLinks.get(i);
                    PresentationLinkTraverse(pLink, elements);
                }
                
                if (isDebugEnabled)
                {
                    ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME,
                            elements);
                }
                return elements;
            }
            finally
            {
                if (extractElementsTimingIdentifier != 0)
                {
                    TimingManager.EndTiming(extractElementsTimingIdentifier);
                }
            }
        }

        /// <summary>
        /// This method traverses <code>PresentationLink</code>.
        /// </summary>
        /// <param name="pLink">
        /// a <code>PresentationLink</code> object.
        /// </param>
        /// <param name="elements">
        /// element list.
        /// </param>
        private static void PresentationLinkTraverse(
                PresentationLink pLink, IList<ElementDecl> elements)
        {
            // Recursive depth-first walk. A concrete anchor is added and its children are not
            // visited; an abstract anchor adds nothing and the walk continues into its children.
            // Example: abstract A with children B (concrete, with child C) and abstract D (with
            // concrete child E) yields [B, E]; C is skipped because B is concrete.
            String METHOD_NAME = "PresentationLinkTraverse";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "pLink = " + pLink,
                        "elements = " + elements);
            }
            
            ElementDecl anchor = (ElementDecl)pLink.Anchor;
            if (!anchor.Abstract)
            {
                elements.Add(anchor);
            }
            else
            {
                // Children are requested with the resolving-and-ordering filter, so the walk
                // visits them in the order the library reports for that filter. Recursion depth
                // grows with the nesting of abstract elements.
                LinkModelList childLinks = pLink.getChildModels(
                        RelationLink_Fields.FILTER_RESOLVING_AND_ORDERING, null, null);
                int n = childLinks.size();
                for (int i = 0; i < n; i++)
                {
                    PresentationLinkTraverse(
                            (PresentationLink)childLinks.get(i).Link, elements);
                }
            }
            if (isDebugEnabled) {
              ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
        
        /// <summary>Sets remote URIMap for mapping taxonomy set URLs specified externally.</summary>
        /// <param name="remoteURIMappings">URIMap for remote URLs specified externally.</param>
        public static void setRemoteURIMap(IDictionary<String, String> remoteURIMappings)
        {
            // Adds each pair to the shared resolver's map in place, under the resolver lock,
            // putting the key in the second argument and null in the first; setNamespaceURIMap
            // uses the opposite slots. A null dictionary changes nothing, and existing entries
            // stay. Only builds that read the map afterwards see the change, since
            // createPoolItemsForReport reads it once at the start of a build.
            String METHOD_NAME = "setRemoteURIMap";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "remoteURIMappings = " + remoteURIMappings);
            }

            URIMap resolverMap;
            if (remoteURIMappings != null)
            {
                lock (entityResolver)
                {
                    resolverMap = entityResolver.getURIMap();
                    foreach (KeyValuePair<string, string> kvp in remoteURIMappings)
                    {
                        resolverMap.addURIMap(null, kvp.Key, kvp.Value);
                    }
                }
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
        
        /// <summary>Clear remote URIMap.</summary>
        public static void clearRemoteURIMap()
        {
            String METHOD_NAME = "clearRemoteURIMap";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }

            // Replaces the whole map with an empty one. Remote and namespace mappings live in the
            // same map, so this drops namespace entries too. The map is built outside the lock,
            // and only the swap is locked.
            URIMap resolverMap = new URIMap();
            lock (entityResolver)
            {
                entityResolver.setURIMap(resolverMap);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
        
        /// <summary>Sets namespace URIMap for mapping taxonomy set URLs specified externally.</summary>
        /// <param name="namespaceURIMappings">URIMap for namespace URIs specified externally.</param>
        public static void setNamespaceURIMap(IDictionary<String, String> namespaceURIMappings)
        {
            // Mirrors setRemoteURIMap, with each key passed as the first argument and null as the
            // second. Mappings already present stay, and a null dictionary is ignored.
            String METHOD_NAME = "setNamespaceURIMap";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME,
                        "namespaceURIMappings = " + namespaceURIMappings);
            }

            URIMap resolverMap;
            if (namespaceURIMappings != null)
            {
                lock (entityResolver)
                {
                    resolverMap = entityResolver.getURIMap();
                    foreach (KeyValuePair<string, string> kvp in namespaceURIMappings)
                    {
                        resolverMap.addURIMap(kvp.Key, null, kvp.Value);
                    }
                }
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        /// <summary>Clear namespace URIMap.</summary>
        public static void clearNamespaceURIMap()
        {
            // Has the same effect as clearRemoteURIMap: the single shared map is replaced by an
            // empty one, removing remote mappings as well as namespace mappings.
            String METHOD_NAME = "clearNamespaceURIMap";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }

            URIMap resolverMap;
            lock (entityResolver)
            {
                resolverMap = new URIMap();
                entityResolver.setURIMap(resolverMap);
            }

            if (isDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }
        #endregion
    }
}
