/*
 * Defines an abstract XML name made of namespace, local part, prefix and qualified form, whose
 * equality is left to subclasses. toQName adapts any such name to the Xsc QName interface through
 * the nested QNameImpl wrapper. The wrapper stores only a reference back to the name and reads
 * each part from it on every call rather than copying the parts.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    using Pelvitia.XML.XBRL.Xsc;

    public abstract class Name
    {
        private class QNameImpl : Pelvitia.XML.XBRL.Xsc.QName
        {
            public QNameImpl(Name enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(Name enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            public virtual string getNamespace()
            {
                return Enclosing_Instance.Namespace;
            }
            public virtual string getLocalPart()
            {
                return Enclosing_Instance.LocalPart;
            }
            public virtual string getQualifiedName()
            {
                return Enclosing_Instance.QName;
            }
            public virtual string getPrefix()
            {
                return Enclosing_Instance.Prefix;
            }
            private Name enclosingInstance;
            public Name Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
                
            }
            /// <summary>
            /// Joins prefix and local part with a colon only when the prefix is non-null and
            /// non-empty: prefix "xs" with local part "int" gives "xs:int", and an empty prefix
            /// gives just "int".
            /// </summary>
            public override string ToString()
            {
                string localPart = getLocalPart();
                string prefix = getPrefix();
                string s = prefix;
                if (prefix != null && s.Length != 0)
                    return s + ":" + localPart;
                else
                    return localPart;
            }
        }

        public abstract string Namespace { get; }
        public abstract string LocalPart { get; }
        public abstract string Prefix { get; }
        public abstract string QName { get; }

        public abstract override bool Equals(object obj);

        /// <summary>
        /// A new wrapper is made on each call, so whatever the name's properties return at the time
        /// of a later call is what the QName reports.
        /// </summary>
        internal Pelvitia.XML.XBRL.Xsc.QName toQName()
        {
            return new QNameImpl(this);
        }

        /// <summary>
        /// Yields the object hash unless a subclass overrides it; a subclass that overrides Equals
        /// needs its own override so that equal names hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
