using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// A QName value: the name as written (prefix:local) and the namespace its prefix stands for.
    /// </summary>
    [Serializable]
    public sealed class QNameImpl : QName
    {
        private readonly string m_qualifiedName;
        private readonly string m_namespace;

        public QNameImpl(string qualifiedName, string namespaceURI)
        {
            m_qualifiedName = qualifiedName;
            m_namespace = namespaceURI;
        }

        public string getNamespace() { return m_namespace; }

        public string getLocalPart()
        {
            int i = m_qualifiedName.IndexOf(':');
            return i < 0 ? m_qualifiedName : m_qualifiedName.Substring(i + 1);
        }

        public string getQualifiedName() { return m_qualifiedName; }

        public string getPrefix()
        {
            int i = m_qualifiedName.IndexOf(':');
            return i < 0 ? null : m_qualifiedName.Substring(0, i);
        }

        /// <summary>QNames are equal when namespace and local name are (the prefix does not count).</summary>
        public override bool Equals(object obj)
        {
            QName other = obj as QName;
            return other != null && string.Equals(m_namespace ?? "", other.getNamespace() ?? "") && getLocalPart() == other.getLocalPart();
        }

        public override int GetHashCode()
        {
            return (m_namespace ?? "").GetHashCode() ^ getLocalPart().GetHashCode();
        }

        public override string ToString() { return m_qualifiedName; }
    }
}
