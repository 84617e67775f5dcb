using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Thrown when the schema corpus is asked about a node of the wrong kind or a value it
    /// does not hold.
    /// </summary>
    [Serializable]
    public class SchemaCorpusRuntimeException : SystemException
    {
        private static readonly SchemaValidatorMessages m_msgs = new SchemaValidatorMessages();

        private readonly int m_code;

        public SchemaCorpusRuntimeException(int code, string[] texts)
            : base(m_msgs.getMessage(code, texts))
        {
            m_code = code;
        }

        public int Code
        {
            get { return m_code; }
        }
    }
}
