/*
 * Leaves all its members abstract, so a subclass must supply position, last position, current
 * date-time, fallback time zone, error handler, trace sink, URI, node resolver, variable lookup
 * and extension contexts.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    internal abstract class AbstractExprContext : ExprContext
    {
        public abstract int Position { get; }
        public abstract int LastPosition { get; }
        public abstract AtomicDateTimeValue CurrentDateTime { get; }
        public abstract int FallbackTimeZone { get; }
        public abstract ExprErrorHandler ErrorHandler { get; }
        public abstract TraceSink TraceSink { get; }
        public abstract Uri URI { get; }
        public abstract NodeResolver NodeResolver { get; }
        public abstract Variant getVariableValue(Name name, Item item);
        public abstract ExtensionContext getExtensionContext(String namespace_Renamed);
    }
}
