using System.Threading;

using log4net;

using ValvoVel.Dradatix.Xbrl.Session.Impl;
using ValvoVel.Dradatix.Xbrl.Logging.Impl;


namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Cache
{
    /**
     * <p>This class is used to queue threads threads that are waiting for
     * a pool item to became available.</p>
     *
     */

    internal class PoolItemWaiter
    {
        private static readonly string CLASS_NAME = typeof(PoolItemWaiter).ToString();

        // Logger
        private static readonly ILog logger = LogManager.GetLogger(typeof(PoolItemWaiter));

        // Indicates that a pool item has been made available
        private bool isNotified;

        // The pool being waited upon
        private DRADATIXOldPool pool;
        /**
         * Waits until the pool signals that a pool item is available.
         */

        public void WaitForPoolItem()
        {
            // BEGIN TRACE
            string METHOD_NAME = "WaitForPoolItem";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

            lock (this)
            {
                // The loop waits again after a spurious or early wake-up, and also after an
                // interrupt, which is swallowed here. The flag is set before the pulse, so a
                // notification that arrives before the wait is not lost.
                while (!isNotified)
                {
                    try
                    {
                        // Wait for a notify
                        Monitor.Wait(this);
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }
            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

        }

        /**
         * Notifies this pool item waiter that pool item is available
         */

        public void NotifyPoolItemIsAvailable()
        {

            // BEGIN TRACE
            string METHOD_NAME = "NotifyPoolItemIsAvailable";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

            lock (this)
            {
                // The flag is never reset. Once notified, this waiter returns immediately from
                // every later WaitForPoolItem call.
                isNotified = true;
                // Pulse wakes only one thread, so each waiter object is meant to serve a single
                // waiting thread.
                Monitor.Pulse(this);
            }
            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

        }
        /**
         * Gets the pool being waited upon
         * @return the pool being waited upon
         */

        public DRADATIXOldPool getPool()
        {
            // BEGIN TRACE
            string METHOD_NAME = "getPool";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME, pool);
            }
            // END TRACE

            return pool;
        }

        /**
         * Sets the pool being waited upon
         * @param pool the pool being waited upon
         */

        public void setPool(DRADATIXOldPool pool)
        {
            // BEGIN TRACE
            string METHOD_NAME = "setPool";
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogEntering(logger, CLASS_NAME, METHOD_NAME, "pool = " + pool);
            }
            // END TRACE

            this.pool = pool;

            // BEGIN TRACE
            if (logger.IsDebugEnabled)
            {
                ResourceHandler.LogExiting(logger, CLASS_NAME, METHOD_NAME);
            }
            // END TRACE

        }
    }
}
