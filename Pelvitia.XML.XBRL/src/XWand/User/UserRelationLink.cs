/*
 * Declares a user relation link that looks up relation links by resource and gives its owning
 * instance and taxonomy set.
 */
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using System;
namespace Pelvitia.XML.XBRL.XWand.User
{
	using Pelvitia.XML.XBRL.XWand.Common;

	/// <summary>
	/// A relation link of a user-defined extended link.
	/// </summary>
	public interface UserRelationLink : RelationLink
	{
		LinkList getRelationLinksByResource(Resource resource);
		/// <summary>
		/// Narrows the lookup of the overload above by a filter, a role and an arcrole.
		/// </summary>
		LinkList getRelationLinksByResource(Resource resource, RelationLinkFilter filter, String role, String arcrole);
		Instance.Instance OwnerInstance {get;}
		TaxonomySet OwnerTaxonomySet {get;}
	}
}
