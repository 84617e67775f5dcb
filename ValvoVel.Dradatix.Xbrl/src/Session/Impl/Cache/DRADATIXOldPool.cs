using System.Collections.Generic;

using log4net;

using ValvoVel.Dradatix.Xbrl.Logging.Impl;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Cache
{
    /// <summary>
    /// A double-linked list representing a pool that might be re-used.
    /// 
    /// <para>The Report Session Cache will retain old pools when a new pool is created.
    /// Old pools contain RSObjects that may still be referenced by in-scopethird-party code,
    /// hold a reference to an old pool.</para>
    /// </summary>
    internal class DRADATIXOldPool
    {
        /// <summary>
        /// The next pool in the cache.
        /// </summary>
        private DRADATIXOldPool next;

        /// <summary>
        /// The previous pool in the cache.
        /// </summary>
        private DRADATIXOldPool prev;

        /// <summary>
        /// A read-only pool.
        /// </summary>
        private IDictionary<string, IList<DRADATIXPoolItem>> pool;

        /// <summary>
        /// The reference count for this pool.
        /// </summary>
        private int refCount;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pool">
        /// The pool to be stored in this old pool.
        /// </param>
        internal DRADATIXOldPool(IDictionary<string, IList<DRADATIXPoolItem>> pool)
        {
            // The dictionary is stored as given, not copied, so later changes by whoever holds it
            // show through getPool.
            this.pool = pool;
        }

        //--------------------
        // GETTERS & SETTERS
        //--------------------

        /// <summary>
        /// Retrieve the previous pool after this one.
        /// </summary>
        /// 
        /// <returns>Returns an DRADATIXOldPool.</returns>
        public DRADATIXOldPool getPrev()
        {
            return prev;
        }

        /// <summary>
        /// Set the previous pool after this one.
        /// </summary>
        /// 
        /// <param name="prev">
        /// An DRADATIXOldPool representing the previous pool.
        /// </param>
        public void setPrev(DRADATIXOldPool prev)
        {
            // Only this node is relinked; the caller must also update the neighbour's next so the
            // list stays consistent in both directions.
            this.prev = prev;
        }

        /// <summary>
        /// Retrieve the the next pool before this one.
        /// </summary>
        /// 
        /// <returns>An DRADATIXOldPool</returns>
        public DRADATIXOldPool getNext()
        {
            return next;
        }

        /// <summary>
        /// Set the next pool before this one.
        /// </summary>
        /// 
        /// <param name="next">
        /// An DRADATIXOldPool representing the next pool.
        /// </param>
        public void setNext(DRADATIXOldPool next)
        {
            // As with setPrev, the matching prev link on the other node is the caller's job.
            this.next = next;
        }

        /// <summary>
        /// Retrieve the pool.
        /// </summary>
        /// 
        /// <returns>An IDictionary.</returns>
        public IDictionary<string, IList<DRADATIXPoolItem>> getPool()
        {
            return pool;
        }

        /// <summary>
        /// Set the pool.
        /// </summary>
        /// 
        /// <param name="pool">An IDictionary representing the old pool.</param>
        public void setPool(IDictionary<string, IList<DRADATIXPoolItem>> pool)
        {
            this.pool = pool;
        }

        /// <summary>
        /// Retrieve the reference count for this pool.
        /// </summary>
        /// 
        /// <returns>
        /// Returns an integer representing the reference count for this pool.
        /// </returns>
        public int getRefCount()
        {
            return refCount;
        }

        /// <summary>
        /// Increment the reference counter for the pool.
        /// </summary>
        /// 
        /// <returns>
        /// Returns an integer representing the current reference count for the pool.
        /// </returns>
        public int incrementRefCount()
        {
            // Returns the new count, so a first reference on a fresh pool yields 1. The update is
            // not atomic, so concurrent callers need outside locking.
            return refCount = refCount + 1;
        }

        /// <summary>
        /// Decrement the reference counter for the pool.
        /// </summary>
        /// 
        /// <returns>
        /// Returns an integer representing the current reference count for the pool.
        /// </returns>
        public int decrementRefCount()
        {
            // Returns the new count; nothing stops it going below zero, so each decrement must
            // pair with an earlier increment. A result of 0 means no holder is counted any more.
            return refCount = refCount - 1;
        }
    }

}
