/*
 * Extends RegisteredData with one more string, RegisterdRoleURI, alongside the inherited RoleURI.
 */
namespace Pelvitia.XML.XBRL.LRR
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("E2A84399-DE50-4f3f-BECA-D07FA65D62DA")]
    public interface RegisteredRole : RegisteredData
    {
        string RegisterdRoleURI { get; }
    }
}
