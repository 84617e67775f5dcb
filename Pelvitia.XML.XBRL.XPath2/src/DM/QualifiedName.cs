/*
 * Implements Name over a wrapped Xsc QName, reading every part from it on demand. An empty
 * namespace is reported as null, so names with an empty namespace and names with none compare as
 * equal.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    using System;
    using Pelvitia.XML.XBRL.Xsc;

    internal class QualifiedName : Name
    {
        private readonly Pelvitia.XML.XBRL.Xsc.QName m_qname;

        public override string Namespace
        {
            get
            {
                string ns = m_qname.getNamespace();
                if (ns != null && ns.Length == 0)
                    ns = null;

                return ns;
            }

        }
        public override string LocalPart
        {
            get
            {
                return m_qname.getLocalPart();
            }
        }
        public override string Prefix
        {
            get
            {
                return m_qname.getPrefix();
            }
        }
        public override string QName
        {
            get
            {
                return m_qname.getQualifiedName();
            }
        }

        internal QualifiedName(Pelvitia.XML.XBRL.Xsc.QName qname)
        {
            m_qname = qname;
        }

        /// <summary>
        /// Accepts any Name, not only QualifiedName, and compares only namespace and local part.
        /// The prefix is ignored, so "a:x" and "b:x" in the same namespace are equal, and two null
        /// namespaces count as a match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj is Name)
            {
                Name other = (Name)obj;
                string ns = Namespace;
                if ((ns == null && other.Namespace == null) ||
                    (ns != null && ns.Equals(other.Namespace)))
                {
                    return LocalPart.Equals(other.LocalPart);
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Only the local part, as in NameTableImpl.NameImpl, so names that are equal across
            // the two Name classes hash alike.
            return LocalPart.GetHashCode();
        }

    }
}
