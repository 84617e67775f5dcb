/*
 * Declares a position in source text: public and system identifiers, line and column.
 */
namespace Pelvitia.XML.XBRL.XPath2.DM
{
    public interface SourceLocator
    {
        string PublicId { get; }
        string SystemId { get; }
        int LineNumber { get; }
        int ColumnNumber { get; }
    }
}
