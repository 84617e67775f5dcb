using System;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
    /// <summary>
    /// The managed thread id and name of a timed thread, captured on its first timing entry.
    /// </summary>
    class ThreadInfo
    {
        private readonly int threadID;
        private readonly String threadName;

        internal ThreadInfo(int threadID, String threadName)
        {
            this.threadID = threadID;
            this.threadName = threadName;
        }

        public int GetThreadID()
        {
            return threadID;
        }

        public String GetThreadName()
        {
            return threadName;
        }
    }
}
