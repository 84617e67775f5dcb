/*
 * Holds per-tuple state in four fields: a first context, the element paired with it, a flag for
 * whether a context is set on more than one item, and a separate context for the tuple's items.
 * Each field has its own get/set pair, and none of the pairs checks or updates the others.
 */
using ValvoVel.Dradatix.Xbrl.Logging.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata.Impl;
using ValvoVel.Dradatix.Xbrl.Metadata;
using ValvoVel.Dradatix.Xbrl.Document;

namespace ValvoVel.Dradatix.Xbrl.Document.Impl
{
    class TupleContextInfo
    {
        /// <summary>
        /// Null until setFirstContextSet is called; a later call overwrites it, since nothing here
        /// keeps only the first value.
        /// </summary>
        private DRADATIXContext firstContextSet;
        /// <summary>
        /// Separate from firstContextSet, and no method copies one into the other, so callers must
        /// set each on its own.
        /// </summary>
        private DRADATIXContext contextForTupleItems;

        private DRADATIXElement firstElementContextSet;

        /// <summary>
        /// Stays false until setContextSetOnMoreThanOneItem is called; setting either context
        /// leaves it unchanged.
        /// </summary>
        private bool isCtxSetOnMoreThanOneItem;

        public void setFirstContextSet(DRADATIXContext firstContextSet)
        {
            this.firstContextSet = firstContextSet;
        }

        public void setFirstElementContextSet(DRADATIXElement firstElementContextSet)
        {
            this.firstElementContextSet = firstElementContextSet;
        }

        public void setContextSetOnMoreThanOneItem(bool isCtxSetOnMoreThanOneItem)
        {
            this.isCtxSetOnMoreThanOneItem = isCtxSetOnMoreThanOneItem;
        }

        public DRADATIXContext getFirstContextSet()
        {
            return firstContextSet;
        }

        public DRADATIXElement getFirstElementContextSet()
        {
            return firstElementContextSet;
        }

        public bool isContextSetOnMoreThanOneItem()
        {
            return isCtxSetOnMoreThanOneItem;
        }

        public DRADATIXContext getContextForTupleItems()
        {
            return contextForTupleItems;
        }

        public void setContextForTupleItems(DRADATIXContext contextForTupleItems)
        {
            this.contextForTupleItems = contextForTupleItems;
        }
    }
}
