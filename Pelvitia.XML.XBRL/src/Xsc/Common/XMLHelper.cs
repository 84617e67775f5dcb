using Pelvitia.XML.XBRL.Xmlschema.Parser;

namespace Pelvitia.XML.XBRL.Xsc.Common
{
    /// <summary>
    /// Helpers for reporting parser errors from the schema compiler.
    /// </summary>
    internal sealed class XMLHelper
    {
        private XMLHelper() {}

        /// <summary>
        /// The position a schema parser error was found at.
        /// </summary>
        internal static Locator toLocator(FjParseException e)
        {
            return new Locator(e.PublicId, e.SystemId, e.LineNumber, e.ColumnNumber);
        }
    }
}
