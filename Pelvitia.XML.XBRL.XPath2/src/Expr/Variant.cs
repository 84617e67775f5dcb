/*
 * Declares an expression result whose kind is tested through the Boolean, Numeric, String and
 * ItemIterator properties. It converts to a string, a boolean, a number or an item iterator; only
 * the boolean conversion takes a context.
 */
using System;
using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface Variant
    {
        AtomicStringValue convertToString();
        AtomicBooleanValue convertToBoolean(ExprContext context);
        Variant makePermanent();
        ItemIterator convertToItemIterator();
        AtomicNumericValue convertToNumber();
        bool Boolean { get; }
        bool Numeric { get; }
        bool String { get; }
        bool ItemIterator { get; }
    }
}
