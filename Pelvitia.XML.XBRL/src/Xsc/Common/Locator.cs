using System;

namespace Pelvitia.XML.XBRL.Xsc.Common
{
    /// <summary>
    /// Where in a document something was found: public and system id, line and column (-1 when
    /// not known). A copy is taken so that a parser moving on does not change it.
    /// </summary>
    [Serializable]
    public class Locator
    {
        private readonly string m_publicId;
        private readonly string m_systemId;
        private readonly int m_lineNumber;
        private readonly int m_columnNumber;

        public Locator(string publicId, string systemId, int lineNumber, int columnNumber)
        {
            m_publicId = publicId;
            m_systemId = systemId;
            m_lineNumber = lineNumber;
            m_columnNumber = columnNumber;
        }

        public Locator(Locator locator)
            : this(locator.PublicId, locator.SystemId, locator.LineNumber, locator.ColumnNumber)
        {
        }

        public string PublicId { get { return m_publicId; } }
        public string SystemId { get { return m_systemId; } }
        public int LineNumber { get { return m_lineNumber; } }
        public int ColumnNumber { get { return m_columnNumber; } }
    }
}
