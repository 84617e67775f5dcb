using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// The atomic values a text was validated to: one for an atomic or union type, one per item
    /// for a list type.
    /// </summary>
    [Serializable]
    public sealed class ListTypedValue : TypedValue
    {
        private readonly ArrayList m_values = new ArrayList();

        internal ListTypedValue(SchemaCorpus schema) : base(schema)
        {
        }

        internal void appendAtomicValue(AtomicTypedValue value)
        {
            m_values.Add(value);
        }

        public int AtomicValueCount
        {
            get { return m_values.Count; }
        }

        public AtomicTypedValue getAtomicValue(int i)
        {
            return (AtomicTypedValue) m_values[i];
        }

        internal AtomicTypedValue LastAtomicValue
        {
            get { return m_values.Count > 0 ? (AtomicTypedValue) m_values[m_values.Count - 1] : null; }
        }

        /// <summary>A list value once a list type has been set on it.</summary>
        public override bool isList()
        {
            return Type != WXSConst.UNDEF_VALUE && SchemaCorpus != null
                && SchemaCorpus.getVarietyOfSimpleType(Type) == WXSConst.LIST_TYPE;
        }

        public override bool Equals(object obj)
        {
            ListTypedValue other = obj as ListTypedValue;
            if (other == null || other.m_values.Count != m_values.Count)
                return false;
            for (int i = 0; i < m_values.Count; i++)
                if (!m_values[i].Equals(other.m_values[i]))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int h = m_values.Count;
            foreach (object v in m_values)
                h = h * 31 + v.GetHashCode();
            return h;
        }
    }
}
