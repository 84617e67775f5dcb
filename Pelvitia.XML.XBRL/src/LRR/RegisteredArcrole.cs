/*
 * Describes one registered arcrole: everything RegisteredData offers, plus an attribute list, its
 * own URI string and three flags stored as short.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("BD0F48C4-C9D2-4d87-ADDE-3A56CC2D7687")]
    public interface RegisteredArcrole : RegisteredData
    {
        LRRAttributeList Attributes { get; }
        string RegisterdArcroleURI { get; }
        /// <summary>
        /// CyclesAllowed, SourceAbstract and TargetAbstract are raw short values with no enum, so
        /// callers compare numbers directly.
        /// </summary>
        short CyclesAllowed { get; }
        short SourceAbstract { get; }
        short TargetAbstract { get; }
    }
}
