/*
 * Records how long named components take on each thread and writes the results to a log file.
 * StartTiming pushes a component name onto a per-thread stack and returns the start tick count.
 * EndTiming pops the name, builds a TimingInfo and appends it to a shared list keyed by a
 * per-thread serial number. The first time a serial appears, it also stores that thread's id and
 * name. Start and end calls must pair up in nested order on one thread. EnableTiming turns
 * collection on, and DisableTiming turns it off and dumps everything collected to a timestamped
 * file.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

using log4net;

using Pelvitia.XML.XBRL.XWand.Common;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{

    internal class TimingManager
    {
        /// <summary>
        /// The upper bound on numbered suffixes tried when the timestamped file name is already
        /// taken.
        /// </summary>
        private const int MAX_TIMING_FILE_EXISTS_FILENAME_CREATES = 1000;

        /// <summary>
        /// Per-thread state: a serial number handed out once per thread, and a stack of the
        /// component names being timed.
        /// </summary>
        private class TLSData
        {		
			/// <summary>
			/// ThreadStatic gives each thread its own copy, starting as null, so get below creates
			/// one lazily for each thread.
			/// </summary>
			[ThreadStatic]
            private static TLSData tlsData;
            /// <summary>
            /// Synchronized on a static method locks the type, so two threads creating their data
            /// at the same moment never get the same number. Example: the first thread to need
            /// timing gets 0 and the next gets 1.
            /// </summary>
            [MethodImpl(MethodImplOptions.Synchronized)]
            private static long getNextSerialNum()
            {
                long rv = nextSerialNum;
                nextSerialNum++;
                return rv;
            }

            private static long nextSerialNum = 0;
            private long threadSerialNum;
            /// <summary>
            /// Used as a stack with its top at index 0. It stays null until the first push.
            /// </summary>
            private System.Collections.Generic.List<String> currentComponent;

            public TLSData() {
                threadSerialNum = getNextSerialNum();
            }

            public long getThreadSerialNum() {
                return threadSerialNum;
            }

            public System.Collections.Generic.List<String> getCurrentComponent()
            {
                return currentComponent;
            }

            public void setCurrentComponent(System.Collections.Generic.List<String> currentComponent)
            {
                this.currentComponent = currentComponent;
            }

            /// <summary>
            /// This needs no lock, because the field is visible only to the calling thread.
            /// </summary>
            public static TLSData get() {
                if (tlsData == null) {
                    tlsData = new TLSData();
                }
                return tlsData;
            }
        }

        private static readonly String CLASS_NAME = typeof(TimingManager).ToString();
        private static readonly ILog logger = LogManager.GetLogger(typeof(TimingManager));
        
        private static readonly String DEFAULT_TIMING_FILENAME = "SdkXbrlApiTiming";
        private static readonly String TIMING_FILENAME_SUFFIX = ".log";
        private static readonly String SDK_XBRL_API_TIMING_SUBDIR = "logs";

        /// <summary>
        /// Shared by all threads, keyed by thread serial number, and guarded by locking this map
        /// itself.
        /// </summary>
        private static System.Collections.Generic.IDictionary<long, System.Collections.Generic.List<TimingInfo>> timingInfoListMap
            = new LinkedDictionary<long, System.Collections.Generic.List<TimingInfo>>(1000);
        /// <summary>
        /// Filled in the same locked step as the map above, so every serial in that map also has a
        /// thread entry here.
        /// </summary>
        private static System.Collections.Generic.IDictionary<long, ThreadInfo> threadInfoMap
            = new LinkedDictionary<long, ThreadInfo>(1000);
        /// <summary>
        /// StartTiming and IsTimingEnabled read this without a lock. It is written only by the
        /// synchronized Enable and Disable methods.
        /// </summary>
        private static bool timingEnabled = false;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void EnableTiming() {
            String METHOD_NAME = "EnableTiming";
            bool isDebugEnabled = logger.IsDebugEnabled;

            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            
            timingEnabled = true;

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        public static bool IsTimingEnabled() {
            String METHOD_NAME = "IsTimingEnabled";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, timingEnabled );
            }
            return timingEnabled;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void DisableTiming(String filename) {
            String METHOD_NAME = "DisableTiming";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "filename = " + filename);
            }
            
            // Only the first call after enabling writes a file. A call while timing is disabled
            // just logs.
            if (timingEnabled) {
                timingEnabled = false;
                // One clock reading supplies both the file-name stamp and the header stamp, so the
                // two match.
                DateTime date = System.DateTime.Now;
                String format = "yyyyMMddHHmmssfff";
                
                FileInfo fileObj = null;
                try {
                    fileObj = new FileInfo(filename);
                } catch (Exception e) {
                    ResourceHandler.ThrowError(
                            logger, 
                            CLASS_NAME, METHOD_NAME, 
                            "ERROR_TIMING_DATA_DUMP_TO_FILE",
                            new object[] { filename },
                            e);
                }
                
                DirectoryInfo dirObj;
                String fileNameNoSuffix;
                // A rooted path naming an existing directory gets the default base name inside
                // that directory. Any other rooted path is split into its directory and file name.
                // A relative name goes into the configured timing directory, or the logs
                // subdirectory by default. Example: relative "run" gives base name "run" there.
                if(Path.IsPathRooted(fileObj.ToString())){
                	if(Directory.Exists(fileObj.FullName)){
                		dirObj = new DirectoryInfo(fileObj.FullName);
                		fileNameNoSuffix = DEFAULT_TIMING_FILENAME;
                	}else{
                		dirObj = fileObj.Directory;
		                fileNameNoSuffix = fileObj.Name;
                	}
                }else{
	                dirObj = FileUtils.GetDirectoryByOptionalPropertyWithDefault(
	                        ConfigurationProperty.TIMING_DIR,
	                        SDK_XBRL_API_TIMING_SUBDIR);
	                fileNameNoSuffix = filename; 
				}
                
                // Example: base "run" becomes "run_" plus the yyyyMMddHHmmssfff stamp. The name
                // without a suffix is saved before ".log" is added, because the retry names below
                // build on it.
                StringBuilder resultFileNameSB = new StringBuilder(fileNameNoSuffix);
                resultFileNameSB.Append("_");
                resultFileNameSB.Append(date.ToString(format));
                String resultFileNameNoSuffix = resultFileNameSB.ToString();
                resultFileNameSB.Append(TIMING_FILENAME_SUFFIX);
                String resultFileNameWithSuffix = Path.Combine(dirObj.FullName, resultFileNameSB.ToString());

                FileInfo timingFileInfoObj = null;
                try {
                    timingFileInfoObj = new FileInfo(resultFileNameWithSuffix);
                    // If the name is taken, this tries "<name>_1.log", "<name>_2.log" and so on up
                    // to _1000. If all of them are taken, the loop ends on the _1000 name, which
                    // the writer below then overwrites.
                    if (timingFileInfoObj.Exists) {
                        int filecreateCounter = 0;
                        do {
                            filecreateCounter++;
                            resultFileNameWithSuffix = Path.Combine(dirObj.FullName,
                                    resultFileNameNoSuffix + "_" + filecreateCounter.ToString() + TIMING_FILENAME_SUFFIX);
                            timingFileInfoObj = new FileInfo(resultFileNameWithSuffix);
                            if (timingFileInfoObj.Exists == false) {
                                break;
                            }
                        } while (filecreateCounter < MAX_TIMING_FILE_EXISTS_FILENAME_CREATES);
                    } else {
                        // Directories are created only here, when the first name is free. In the
                        // retry branch, the directory already holds the taken file.
                        FileUtils.mkDirs(timingFileInfoObj.Directory);
                    }
                } catch (Exception e) {
                        ResourceHandler.ThrowError(
                                logger, 
                                CLASS_NAME, METHOD_NAME, 
                                "ERROR_TIMING_DATA_DUMP_TO_FILE",
                                new object[] { resultFileNameWithSuffix },
                                e);
                }

                StreamWriter timingDataStreamWriter = null;
                try {
                    // false truncates an existing file instead of appending to it.
                    timingDataStreamWriter = new StreamWriter(timingFileInfoObj.FullName, false);

                    String stampFormat = "ddd, d MMM yyyy HH:mm:ss.fff zzz";
                    String output = ResourceHandler.GetMessage("TIMING_DATA_HEADER", date.ToString(stampFormat));

                    timingDataStreamWriter.WriteLine(output);

                    // The lock is held while writing, so EndTiming cannot change the lists during
                    // the enumeration.
                    lock(timingInfoListMap) {
                        foreach(System.Collections.Generic.KeyValuePair<long, System.Collections.Generic.List<TimingInfo>> timingInfoListEntry
                            in timingInfoListMap) {
                            long threadID = timingInfoListEntry.Key;
                            ThreadInfo threadInfoObj = threadInfoMap[threadID];
                            System.Collections.Generic.List<TimingInfo> timingInfoList = timingInfoListEntry.Value;
                            
                            foreach (TimingInfo timingInfoObj in timingInfoList) {
                                // Writes one line per record: serial, managed thread id, thread
                                // name, component, start and end ticks, and the duration in ticks.
                                // A tick is 100 ns, so a duration of 15000000 means 1.5 seconds.
                                output = ResourceHandler.GetMessage(
                                    "TIMING_DATA_OUTPUT",
                                    threadID.ToString(),
                                    threadInfoObj.GetThreadID().ToString(),
                                    threadInfoObj.GetThreadName(),
                                    timingInfoObj.GetComponent(),
                                    timingInfoObj.GetStartTime().ToString(),
                                    timingInfoObj.GetEndTime().ToString(),
                                    (timingInfoObj.GetEndTime() - timingInfoObj.GetStartTime()).ToString());
                                timingDataStreamWriter.WriteLine(output);
                            }
                        }
                    }
                } catch (System.IO.IOException e) {
                     ResourceHandler.ThrowError(
                             logger, 
                             CLASS_NAME, METHOD_NAME, 
                             "ERROR_TIMING_DATA_DUMP_TO_FILE",
                             new object[] { timingFileInfoObj.FullName },
                             e);
                } finally {
                    // A failure while closing is ignored, so it does not replace an exception
                    // already raised in the try block.
                    if (timingDataStreamWriter != null) {
                        try {
                            timingDataStreamWriter.Close();
                        } catch (System.IO.IOException) {
                            // do nothing.
                        }
                    }
                }
            }

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
        }

        public static long GetTlsThreadSerialNum() {
            String METHOD_NAME = "GetTlsThreadSerialNum";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }

            // The first call on a thread assigns that thread's serial number.
            long rv = TLSData.get().getThreadSerialNum();

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv );
            }
            return rv;
        }

        public static void SetTlsCurrentComponent(String component) {
            String METHOD_NAME = "SetTlsCurrentComponent";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "component = " + component);
            }

            TLSData tlsObj = TLSData.get();
            System.Collections.Generic.List<String> currentComponentStack = tlsObj.getCurrentComponent();
            if (currentComponentStack == null) {
                currentComponentStack = new System.Collections.Generic.List<String>();
                tlsObj.setCurrentComponent(currentComponentStack);
            }
            // Pushes onto the top. Example: StartTiming(A) then StartTiming(B) leaves [B, A], and
            // the next EndTiming reports B.
            currentComponentStack.Insert(0, component);

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME );
            }
        }

        public static String GetTlsCurrentComponent(bool popFromStack) {
            String METHOD_NAME = "GetTlsCurrentComponent";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME );
            }

            TLSData tlsObj = TLSData.get();
            String rv;

            System.Collections.Generic.List<String> currentComponentStack = tlsObj.getCurrentComponent();
            // With popFromStack true the top is removed as well as returned. An empty or missing
            // stack gives "UNKNOWN" and removes nothing.
            if (currentComponentStack != null && currentComponentStack.Count > 0) {
                if (popFromStack) {
                    rv = currentComponentStack[0];
                    currentComponentStack.RemoveAt(0);
                } else {
                    rv = currentComponentStack[0];
                }
            } else {
                rv = "UNKNOWN";
            }

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv );
            }
            return rv;
        }

        public static long StartTiming(TIMED_COMPONENT component) {
            String METHOD_NAME = "StartTiming";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "component = " + component );
            }

            long rv;
            // When timing is disabled, nothing is pushed and 0 is returned.
            if (timingEnabled) {
                SetTlsCurrentComponent(component.ToString());
                rv = System.DateTime.Now.Ticks;
            } else {
                rv = 0;
            }

            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, rv );
            }
            return rv;
        }

        /// <summary>
        /// This pops and records an entry whether or not timing is enabled, taking its start value
        /// from the matching StartTiming. Example: if StartTiming ran while disabled, it returned 0
        /// and pushed nothing. With an empty stack, the record then gets component "UNKNOWN" and a
        /// duration equal to the end ticks.
        /// </summary>
        public static long EndTiming(long startTime) {
            String METHOD_NAME = "EndTiming";
            bool isDebugEnabled = logger.IsDebugEnabled;
            if (isDebugEnabled) {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "startTime = " + startTime);
            }

            
            DateTime dateObj = System.DateTime.Now;
            long endTime = dateObj.Ticks;
            long threadSerialNum = GetTlsThreadSerialNum();
            String component = GetTlsCurrentComponent(true);
            
            TimingInfo timingInfoObj = new TimingInfo(threadSerialNum, component, startTime, endTime);
            
            lock(timingInfoListMap) {
                // A null from the map's indexer means this serial has not been seen yet, so a new
                // list is started for this thread.
                System.Collections.Generic.List<TimingInfo> timingInfoList = timingInfoListMap[threadSerialNum];
                if (timingInfoList == null) {
                    timingInfoList = new System.Collections.Generic.List<TimingInfo>();
                    timingInfoListMap[threadSerialNum] = timingInfoList;
                    // Thread details are captured here, on the timed thread, because the dump runs
                    // on whichever thread calls DisableTiming.
                    System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
                    threadInfoMap[threadSerialNum] = new ThreadInfo(thread.ManagedThreadId, thread.Name);
                }
                timingInfoList.Add(timingInfoObj);
            }
            
            if (isDebugEnabled) {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, endTime );
            }

            return endTime;
        }

    }



}
