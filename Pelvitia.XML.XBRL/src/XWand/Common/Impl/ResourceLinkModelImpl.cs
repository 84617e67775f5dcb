/*
 * Immutable view of one link information inside a resource link, together with the anchor and
 * resource it joins. Equality uses reference identity of anchor, resource and link information
 * against any ResourceLinkModel, and the hash code sums the hashes of the same three, so equal
 * models hash alike. overrideLink registers new link information with a decl and the link, and the
 * link's addLinkInformation creates the model that is returned.
 */
using System;

using Pelvitia.XML.XBRL.XWand.Common.Internal;

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	[Serializable]
	public sealed class ResourceLinkModelImpl
			: LinkModelImpl, ResourceLinkModel
	{
		public override Link Link
		{
			get
			{
				return m_resLink;
			}
		}

		public ResourceLink ResourceLink
		{
			get
			{
				return m_resLink;
			}
		}

		public Anchor Anchor
		{
			get
			{
				return m_anchor;
			}
		}

		public Resource Resource
		{
			get
			{
				return m_resource;
			}
		}

		public override LinkInformation LinkInformation
		{
			get
			{
				return m_linkInfo;
			}
		}

		/// <summary>
		/// Read from the link on each call, so it reflects link information added or removed since
		/// this model was built.
		/// </summary>
		public override LinkInformationList EquivalentAndSelfLinkInformationList
		{
			get
			{
				LinkInformationList curLinkInfos
					= m_resLink.getLinkInformationList(m_anchor, m_resource);
				return curLinkInfos.getEquivalentLinkInformationList(m_linkInfo);
			}
		}

		private ResourceLink m_resLink;
		private Anchor	m_anchor;
		private Resource	m_resource;
		private LinkInformation m_linkInfo;

		public ResourceLinkModelImpl(
							ResourceLink	resLink,
							Anchor		anchor,
							Resource		resource,
							LinkInformation	linkInfo)
		{
			// All four parts are required; a null throws NullReferenceException.
			if(resLink == null || anchor == null
			|| resource == null || linkInfo == null)
				throw new NullReferenceException();

			m_resLink	= resLink;
			m_anchor	= anchor;
			m_resource	= resource;
			m_linkInfo	= linkInfo;
		}

		public override LinkModel overrideLink(XLinkDecl xlDecl)
		{
			if(xlDecl == null)
				throw new NullReferenceException();

			ResourceLink	rl = this.ResourceLink;
			Anchor	anchor	= this.Anchor;
			Resource	resource	= this.Resource;

			// Registered with xlDecl first, because ResourceLinkImpl.addLinkInformation rejects
			// link information not yet registered to its XLinkDecl.
			LinkInformation newLinkInfo	= getOverridingLinkInformation(xlDecl, anchor);
			xlDecl.addLinkInformation(newLinkInfo);
			rl				.addLinkInformation(anchor, resource, newLinkInfo);

			return newLinkInfo.OwnerLinkModel;
		}

		public override bool Equals(object obj)
		{
			if(obj is ResourceLinkModel)
			{
				ResourceLinkModel that = (ResourceLinkModel)obj;
				// The owning link is not compared, only anchor, resource and link information.
				return (that.Anchor == Anchor)
					&& (that.Resource == Resource)
					&& (that.LinkInformation == LinkInformation);
			}

			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			int result = typeof(ResourceLinkModelImpl).GetHashCode();
			result += Anchor != null ? Anchor.GetHashCode() : 0;
			result += Resource != null ? Resource.GetHashCode() : 0;
			result += LinkInformation != null ? LinkInformation.GetHashCode() : 0;
			return result;
		}
	}
}
