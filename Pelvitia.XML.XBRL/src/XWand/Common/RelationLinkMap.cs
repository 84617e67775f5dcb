/*
 * A role-keyed index: it checks whether a role is present, lists the root links for a role, and
 * gives the child or parent models of a RelationLink within a role.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    [Guid("539E9C6C-8368-435e-BE66-A2521309EC57")]
    public interface RelationLinkMap
    {
        bool containsRole(string role);
        LinkList getRootRelationLinks(string role);
        /// <summary>
        /// Here the role comes first, unlike RelationLink.getChildModels, where the filter comes
        /// first and an arcrole follows.
        /// </summary>
        LinkModelList getChildModels(string role, RelationLink relLink);
        LinkModelList getParentModels(string role, RelationLink relLink);
        IEnumerator Roles { get; }
        /// <summary>
        /// Using RoleSet raises an Obsolete warning; Roles offers a non-generic IEnumerator.
        /// </summary>
        [Obsolete]
        ICollection RoleSet { get; }
    }
}
