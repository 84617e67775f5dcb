/*
 * Receives schema validation problems at two severities, error and fatal error, each passed as a
 * SchemaValidatorException.
 */
using Pelvitia.XML.XBRL.Sax;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// 
    /// ErrorHandler for SchemaValidator.
    /// </summary>
    public interface SchemaValidatorErrorHandler
    {
        void error(SchemaValidatorException exc);
        void fatalError(SchemaValidatorException exc);
        
    }
}
