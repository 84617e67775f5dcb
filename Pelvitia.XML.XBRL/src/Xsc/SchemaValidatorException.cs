using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Thrown when a value or an element does not satisfy its schema: the code names the rule,
    /// and the corpus and node tell which component was checked (-1 when none).
    /// </summary>
    [Serializable]
    public class SchemaValidatorException : ApplicationException
    {
        private static readonly SchemaValidatorMessages m_msgs = new SchemaValidatorMessages();

        private readonly int m_code;
        [NonSerialized]
        private SchemaCorpus m_schema;
        private int m_node;
        private Exception m_exception;

        public SchemaValidatorException(int code, string[] texts)
            : this(code, texts, null, -1)
        {
        }

        public SchemaValidatorException(int code, string[] texts, SchemaCorpus schema, int node)
            : base(m_msgs.getMessage(code, texts))
        {
            m_code = code;
            m_schema = schema;
            m_node = node;
        }

        public int Code
        {
            get { return m_code; }
        }

        public SchemaCorpus SchemaCorpus
        {
            get { return m_schema; }
        }

        /// <summary>The component that was checked, or -1.</summary>
        public int Node
        {
            get { return m_node; }
        }

        /// <summary>The exception that caused this one, if any.</summary>
        public Exception Exception
        {
            get { return m_exception; }
        }

        internal void setSchemaCorpus(SchemaCorpus schema)
        {
            m_schema = schema;
        }

        internal void setSchemaNode(int node)
        {
            m_node = node;
        }

        internal void setException(Exception exception)
        {
            m_exception = exception;
        }
    }
}
