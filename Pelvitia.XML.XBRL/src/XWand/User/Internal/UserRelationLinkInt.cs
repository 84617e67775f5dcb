/*
 * Declares data-model-only operations of a user relation link, combining the public user link
 * interface with the internal relation link one and adding two helpers that take a filter, role,
 * arcrole, link list and path set.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using System;
namespace Pelvitia.XML.XBRL.XWand.User.Internal
{
	using Pelvitia.XML.XBRL.XWand.User;
	using Pelvitia.XML.XBRL.XWand.Common.Internal;

	/// <summary>
	/// Operations on a user relation link that only the data model uses.
	/// </summary>
	public interface UserRelationLinkInt : UserRelationLink, RelationLinkInt
	{
		/// <summary>
		/// Returns nothing, so any result can only reach the caller through the list and path
		/// objects it passes in.
		/// </summary>
		void embedRelationLinksByResource_sub( Resource resource, RelationLinkFilter filter, String role, String arcrole, LinkListImpl list, SetSupport path);
		/// <summary>
		/// Same as the resource form, except the resource is given by its namespace URI and local
		/// name.
		/// </summary>
		void embedRelationLinksByResourceName_sub( String namespaceURI, String localName, RelationLinkFilter filter, String role, String arcrole, LinkListImpl list, SetSupport path);
	}
}
