using System;
using Pelvitia.XML.XBRL.Xsc.Common;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
    /// <summary>
    /// The base for XPath errors. It carries a numeric code, a message, an error QName, an optional
    /// cause and a sequence of related items. It can also be iterated over those items.
    /// </summary>
    [Serializable()]
    public abstract class XPathException : System.Exception, NestedException, ItemIterator
    {
        private readonly int m_code;
        private readonly System.Exception m_exception;
        protected internal string m_message;
        protected internal AtomicQNameValue m_qname;
        private readonly CloneableItemIterator m_itemIterator;

        public virtual int Code
        {
            get
            {
                return m_code;
            }
        }
        public virtual System.Exception Exception
        {
            get
            {
                return m_exception;
            }
        }
        public override string Message
        {
            get
            {
                return m_message;
            }
        }
        public virtual AtomicQNameValue QNameValue
        {
            get
            {
                return m_qname;
            }
        }
        public virtual ItemIterator ItemIterator
        {
            get
            {
                // Each read returns a new clone, so a caller stepping through it does not move
                // this exception's own position or another caller's.
                return m_itemIterator.makeClone();
            }
        }

        protected internal XPathException(int code, string message, AtomicQNameValue qname, ItemIterator itemIter, System.Exception exc)
        {
            m_code = code;
            m_message = message;
            m_qname = qname;
            // A null iterator becomes the shared empty one, so the items are never null and can
            // always be cloned.
            m_itemIterator = CloneableItemIterator.ensureCloneable(itemIter != null ? itemIter : NullItemIterator.Instance);
            m_exception = exc;
        }

        /// <summary>
        /// Advances the exception's own iterator, which is separate from the clones handed out by
        /// ItemIterator.
        /// </summary>
        public Item next()
        {
            return m_itemIterator.next();
        }
    }
}
