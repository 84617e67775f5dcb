/*
 * The base type for RelationLink and ResourceLink; it exposes only LinkType, which both of them
 * redeclare.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("31879370-CCEA-4866-A174-6DAA85B63530")]
    public interface Link
    {
        LinkType LinkType { get; }
    }
}
