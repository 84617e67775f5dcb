/*
 * Stores namespace URIs keyed by prefix in an OrderedHashMap. PrefixSet and Prefixes both come
 * from the map's key list. The default namespace is the entry stored under the
 * XBRLWords_Fields.W_EMPTY prefix.
 */
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;

using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
    /// <summary>
    /// XML文書の名前空間宣言と名前空間ブリフィックスの対応を記憶し、参照するためのクラスの抽象実装クラスのひとつである。
    /// </summary>
    [Serializable]
    public class NamespacePrefixMapImpl : NamespacePrefixMap
    {
        private OrderedHashMap m_map = new OrderedHashMap();

        public  virtual String DefaultNamespace
        {
            get
            {
                return getNamespace(XBRLWords_Fields.W_EMPTY);
            }
        }
        public virtual System.Collections.ICollection  PrefixSet
        {
            get
            {
                return m_map.keyList();
            }
        }
        public  virtual System.Collections.IEnumerator Prefixes
        {
			get
			{
				return m_map.keyList().GetEnumerator();
			}
        }
        public virtual String getNamespace(System.String arg0)
        {
            // A null prefix returns null without a map lookup; the cast holds because
            // putNamespace, the only writer in this class, stores strings.
            return arg0 != null ? (System.String) m_map.get(arg0) : null;
        }
        public virtual void putNamespace(System.String prefix, System.String namespaceURI)
        {
            m_map.put(prefix, namespaceURI);
        }
    }
}
