/*
 * Represents a footnote link that belongs to one non-null instance. It accepts only footnote link
 * information, user-element anchors from that same instance, and footnote resources, and rejects
 * anything else with an XBRLDataException.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class FootnoteLinkImpl : ResourceLinkImpl, FootnoteLink
	{

		private Instance instance;


		public FootnoteLinkImpl(Instance instance)
		{
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			this.instance = instance;
		}


		public Instance OwnerInstance
		{
			get
			{
				return instance;
			}
		}

		public override LinkType LinkType
		{
			get
			{
				return LinkType.LINK_TYPE_FOOTNOTE;
			}
		}

		public void addFootnote(UserElement userElem, Footnote footnote)
		{
			addResource(userElem, footnote);
		}

		protected internal override void checkLinkInformation(LinkInformation linkInfo)
		{
			LinkType lt = linkInfo.LinkType;
			if (lt != LinkType.LINK_TYPE_FOOTNOTE)
			{
				throw new XBRLDataException(4100, null, null);
			}
		}

		/// <summary>
		/// Besides the type check, the anchor must report this link's instance as its owner (4195),
		/// and its root element, found by InstanceUtils, must be that same instance (4111).
		/// </summary>
		protected internal override void checkAnchor(Anchor anchor)
		{
			if (anchor.AnchorType != AnchorType.ANCHOR_TYPE_USER_ELEMENT)
			{
				throw new XBRLDataException(4101, null, null);
			}
			UserElement userElem = (UserElement) anchor;
			if (userElem.OwnerInstance != OwnerInstance)
			{
				throw new XBRLDataException(4195, null, null);
			}
			Instance xbrl = OwnerInstance;
			if (InstanceUtils.getRootElement(userElem) != xbrl)
			{
				throw new XBRLDataException(4111, null, null);
			}
		}

		protected internal override void checkResource(Resource resource)
		{
			if (resource.ResourceType != ResourceEnumType.RESOURCE_TYPE_FOOTNOTE)
			{
				throw new XBRLDataException(4102, null, null);
			}
		}
	}
}
