using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// One atomic value: the object the text was parsed to (XSDecimal, bool, float, double,
    /// string, QName, XSDateTime, XSDuration, sbyte[] for binary) and the serial of its
    /// primitive type.
    /// </summary>
    [Serializable]
    public sealed class AtomicTypedValue : TypedValue
    {
        private readonly int m_primTypeId;
        private object m_value;

        internal AtomicTypedValue(SchemaCorpus schema, int primTypeId) : base(schema)
        {
            m_primTypeId = primTypeId;
        }

        public object Value
        {
            get { return m_value; }
        }

        /// <summary>The serial of the primitive type (WXSConst).</summary>
        public int PrimTypeId
        {
            get { return m_primTypeId; }
        }

        internal void setTypedValue(object value)
        {
            m_value = value;
        }

        public override bool isList()
        {
            return false;
        }

        /// <summary>
        /// Two atomic values are equal when their primitive types are the same and their values
        /// are equal (binary values byte for byte).
        /// </summary>
        public override bool Equals(object obj)
        {
            AtomicTypedValue other = obj as AtomicTypedValue;
            if (other == null || other.m_primTypeId != m_primTypeId)
                return false;
            if (m_value is sbyte[] && other.m_value is sbyte[])
            {
                sbyte[] a = (sbyte[]) m_value, b = (sbyte[]) other.m_value;
                if (a.Length != b.Length)
                    return false;
                for (int i = 0; i < a.Length; i++)
                    if (a[i] != b[i])
                        return false;
                return true;
            }
            return object.Equals(m_value, other.m_value);
        }

        public override int GetHashCode()
        {
            return m_primTypeId ^ (m_value is sbyte[] ? ((sbyte[]) m_value).Length : (m_value != null ? m_value.GetHashCode() : 0));
        }

        public override string ToString()
        {
            return m_value != null ? m_value.ToString() : "";
        }
    }
}
