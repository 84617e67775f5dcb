/*
 * A documentation entry: language and value strings that can be read and set, plus extra
 * attributes through UserAttrs.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("C1D12BA5-BF3B-48bf-9031-352F2E80A266")]
    public interface Documentation
    {
        string Language { get; set; }
        string Value { get; set; }
        UserAttrList UserAttrs { get; }
    }
}
