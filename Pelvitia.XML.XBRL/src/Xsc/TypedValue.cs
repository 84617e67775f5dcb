using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// The value of a simple type after validation, with the type it was validated against.
    /// </summary>
    [Serializable]
    public abstract class TypedValue
    {
        [NonSerialized]
        private readonly SchemaCorpus m_schema;
        private int m_type = WXSConst.UNDEF_VALUE;

        protected TypedValue(SchemaCorpus schema)
        {
            m_schema = schema;
        }

        public SchemaCorpus SchemaCorpus
        {
            get { return m_schema; }
        }

        /// <summary>The simple type node of the corpus, -1 while not typed.</summary>
        public int Type
        {
            get { return m_type; }
        }

        internal void setType(int type)
        {
            m_type = type;
        }

        /// <summary>Whether this is the value of a list type.</summary>
        public abstract bool isList();
    }
}
