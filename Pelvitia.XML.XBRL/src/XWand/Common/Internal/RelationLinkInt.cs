/*
 * Internal relation-link contract with four groups of members: adding and removing parent links,
 * finding a related link by anchor with a filter, role and arcrole, and running loop and
 * descendant checks. Each lookup and check takes a set argument that the caller supplies.
 */
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role.Internal;
namespace Pelvitia.XML.XBRL.XWand.Common.Internal {
	public interface RelationLinkInt : RelationLink, Link {
		void addParent(RelationLink parent);
		bool removeParent(RelationLink parent);
		RelationLink getRelationLinkByAnchor_sub(Anchor anchor,RelationLinkFilter filter,string role,string arcrole,SetSupport path);
		void checkArcLoop(HashSetSupport visitedLinks,ArcNetworkSet networkSet);
		void checkDescendantAndSelf(HashSetSupport path);
	}
}
