/*
 * Narrows the shared resource-link code to references: the check overrides reject a link of
 * another type with error 4100, a non-concept anchor with 4101, a concept from another taxonomy
 * set with 4109, and a non-reference resource with 4102.
 */
using System;
using System.Runtime.Serialization;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// The reference link of a taxonomy set: the references of each concept.
	/// </summary>
	[Serializable]
	public sealed class ReferenceLinkImpl : ResourceLinkImpl, ReferenceLink
	{

		private TaxonomySet m_taxonomySet;

		public ReferenceLinkImpl(TaxonomySet taxonomySet)
		{
			// The owner is required since checkAnchor compares each concept's taxonomy set against
			// it; a null owner is refused at construction instead.
			if (taxonomySet == null)
				throw new NullReferenceException();
			m_taxonomySet = taxonomySet;
		}

		public override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_REFERENCE; }
		}

		public TaxonomySet OwnerTaxonomySet
		{
			get { return m_taxonomySet; }
		}

		public void addReference(Anchor anchor, Reference reference)
		{
			addResource(anchor, reference);
		}

		protected internal override void checkLinkInformation(LinkInformation linkInfo)
		{
			if (linkInfo.LinkType != LinkType.LINK_TYPE_REFERENCE)
				throw new XBRLDataException(4100, null, null);
		}

		/// <summary>
		/// References belong to concepts: the anchor must be an element declaration of this taxonomy set.
		/// </summary>
		protected internal override void checkAnchor(Anchor anchor)
		{
			if (anchor.AnchorType != AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
				throw new XBRLDataException(4101, null, null);
			// The type test above must come first: it turns a non-element anchor into error 4101
			// rather than an InvalidCastException from this cast.
			if (((ElementDecl) anchor).OwnerXMLSchema.OwnerTaxonomySet != m_taxonomySet)
				throw new XBRLDataException(4109, null, null);
		}

		protected internal override void checkResource(Resource resource)
		{
			if (resource.ResourceType != ResourceEnumType.RESOURCE_TYPE_REFERENCE)
				throw new XBRLDataException(4102, null, null);
		}
	}
}
