/*
 * A resource exposes its kind as a ResourceEnumType and a language string that can be read and
 * set.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("D402E5EB-BA8A-4376-9705-E41C8B99C65C")]
    public interface Resource
    {
        ResourceEnumType ResourceType { get; }
        string Language { get; set; }
    }
}
