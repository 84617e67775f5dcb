/*
 * Receives schema compiler problems at three severities; XMLSchemaPool's linkage handler logs each
 * one and throws on fatal errors.
 */
namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// 
    /// ErrorHandler for SchemaCompiler. 
    /// </summary>
    public interface SchemaCompilerErrorHandler
    {
        void warning(SchemaCompilerException exc);
        void error(SchemaCompilerException exc);
        void fatalError(SchemaCompilerException exc);
    }
}
