/*
 * A LinkModel for a parent and child pair. Link and LinkInformation are redeclared with the same
 * types, hiding LinkModel's.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("AF1944DE-7632-4068-B7F5-88F7B1C7D2E3")]
    public interface RelationLinkModel : LinkModel
    {
        Link Link { get; }
        LinkInformation LinkInformation { get; }
        RelationLink ParentRelationLink { get; }
        RelationLink ChildRelationLink { get; }
    }
}
