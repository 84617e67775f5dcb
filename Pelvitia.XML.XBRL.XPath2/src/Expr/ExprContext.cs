/*
 * Declares the context an expression evaluates in: position and last position, current date-time,
 * fallback time zone, error handler, trace sink, a URI and a document resolver. It also gives
 * variable values by name and extension contexts by namespace.
 */
#pragma warning disable 108


using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface ExprContext
    {
        int Position { get; }
        int LastPosition { get; }
        AtomicDateTimeValue CurrentDateTime { get; }
        int FallbackTimeZone { get; }
        ExprErrorHandler ErrorHandler { get; }
        TraceSink TraceSink { get; }
        Uri URI { get; }
        NodeResolver NodeResolver { get; }

        Variant getVariableValue(Name name, Item item);
        ExtensionContext getExtensionContext(string namespace_Renamed);
    }
}
