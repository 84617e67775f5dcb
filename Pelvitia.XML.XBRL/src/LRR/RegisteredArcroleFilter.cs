/*
 * A one-method predicate that gives a bool for each RegisteredArcrole it is handed.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("A294BA18-DF65-47da-AA20-E47EF60DDB8C")]
    public interface RegisteredArcroleFilter
    {
        bool accept(RegisteredArcrole regArcrole);
    }
}
