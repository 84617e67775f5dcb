/*
 * Filters one list of root domain members by role and finds members among those roots or below
 * them.
 */
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.Dimension.Util;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// The root domain members of all roles, each answering for its own XLinkRole.
	/// </summary>
	public class RootDomainMemberSetImpl : RootDomainMemberSet
	{
		private DomainMemberListImpl rootMembers;

		public RootDomainMemberSetImpl(DomainMemberListImpl rootMembers)
		{
			this.rootMembers = rootMembers;
		}

		public virtual DomainMemberList getRootDomainMembers(string xlinkRole)
		{
			// A new list is built on each call, in stored order; a null role keeps every root.
			DomainMemberListImpl list = new DomainMemberListImpl();
			for (int i = 0, n = rootMembers.size(); i < n; i++)
			{
				DomainMember dm = rootMembers.get(i);
				if (xlinkRole == null || xlinkRole.Equals(dm.XLinkRole))
				{
					list.add(dm);
				}
			}
			return list;
		}

		public virtual DomainMember getDomainMember(string xlinkRole, ElementDecl elementDecl)
		{
			DomainMemberList roots = getRootDomainMembers(xlinkRole);
			// All roots are checked first, comparing ElementDecl by reference. A root therefore
			// wins over a deeper member of the same element: if E is a root and also a child of an
			// earlier root, the root is returned.
			for (int i = 0, n = roots.size(); i < n; i++)
			{
				if (roots.get(i).ElementDecl == elementDecl)
				{
					return roots.get(i);
				}
			}
			for (int i = 0, n = roots.size(); i < n; i++)
			{
				// Below the roots the role passed is null, so descendants match whatever their
				// XLinkRole is.
				DomainMember dm = DimensionalTaxonomyUtils.getDomainMember(roots.get(i).Children, null, elementDecl, true);
				if (dm != null)
				{
					return dm;
				}
			}
			return null;
		}
	}
}
