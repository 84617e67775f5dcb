/*
 * Pairs one parent relation link and one child relation link with the link information for the arc
 * between them, and exposes the child as this model's Link. The constructor rejects any null part,
 * and no member reassigns the three fields afterwards. Overriding a link builds new link
 * information from a declaration and registers it on both the declaration and the parent's list
 * for this child. Equality and hashing are both built from the same three parts.
 */
using System;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class RelationLinkModelImpl:LinkModelImpl, RelationLinkModel
	{
		/// <summary>
		/// The parent's per-child information list is where equivalent entries are looked up and
		/// where overriding entries are added.
		/// </summary>
		private RelationLink m_parent;
		private RelationLink m_child;
		private LinkInformation m_linkInfo;

		/* ========================================= */
		/* Implementation of RelationLinkModel inteface */

		public override Link Link
		{
			get
			{
				return m_child;
			}
		}

		public RelationLink ParentRelationLink
		{
			get
			{
				return m_parent;
			}
		}

		public RelationLink ChildRelationLink
		{
			get
			{
				return m_child;
			}
		}

		public override LinkInformation LinkInformation
		{
			get
			{
				return m_linkInfo;
			}
		}

		public override LinkInformationList EquivalentAndSelfLinkInformationList
		{
			get
			{
				// Looks up every link information the parent holds for this child, then keeps only
				// the entries equivalent to this model's own information.
				LinkInformationList list = m_parent.getLinkInformationList(m_child);
				return list.getEquivalentLinkInformationList(m_linkInfo);
			}
		}

		public RelationLinkModelImpl(RelationLink parent, RelationLink child, LinkInformation linkInfo)
		{
			if (parent == null || child == null || linkInfo == null)
			{
				throw new NullReferenceException();
			}
			m_parent = parent;
			m_child = child;
			m_linkInfo = linkInfo;
		}

		public override LinkModel overrideLink(XLinkDecl xlDecl)
		{
			if (xlDecl == null)
			{
				throw new NullReferenceException();
			}

			RelationLink parent = ParentRelationLink;
			RelationLink child = ChildRelationLink;

			// The overriding information is derived from the declaration and the parent's anchor,
			// not from the child.
			LinkInformation newLinkInfo = getOverridingLinkInformation(xlDecl, parent.Anchor);

			xlDecl.addLinkInformation(newLinkInfo);
			parent.addLinkInformation(child, newLinkInfo);

			// The result is the model owned by the new information, not this instance, which is
			// left unchanged.
			return newLinkInfo.OwnerLinkModel;
		}

		public override bool Equals(System.Object obj)
		{
			if ((obj is RelationLinkModel))
			{
				RelationLinkModel rm = (RelationLinkModel) obj;
				// On these interface types == compares references, so two models are equal only
				// when they share the same parent, child and information objects.
				return (rm.ParentRelationLink == ParentRelationLink) && (rm.ChildRelationLink == ChildRelationLink) && (rm.LinkInformation == LinkInformation);
			}
			else
			{
				return base.Equals(obj);
			}
		}

		public override int GetHashCode()
		{
			int _hashCode = typeof(RelationLinkModelImpl).GetHashCode();
			if (ParentRelationLink != null)
			{
				// The part hashes are summed onto the type's hash, so models that share the same
				// three objects get the same value, as Equals requires.
				_hashCode += ParentRelationLink.GetHashCode();
			}
			if (ChildRelationLink != null)
			{
				_hashCode += ChildRelationLink.GetHashCode();
			}
			if (LinkInformation != null)
			{
				_hashCode += LinkInformation.GetHashCode();
			}
			return _hashCode;
		}
	}
}
