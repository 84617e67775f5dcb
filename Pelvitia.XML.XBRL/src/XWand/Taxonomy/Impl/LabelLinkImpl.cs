using System;
using System.Runtime.Serialization;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// The label link of a taxonomy set: the labels of each concept, with their roles and languages.
	/// </summary>
	[Serializable]
	public sealed class LabelLinkImpl : ResourceLinkImpl, LabelLink
	{
		private const string STANDARD_LABEL_ROLE = "http://www.xbrl.org/2003/role/label";

		private TaxonomySet m_taxonomySet;

		public LabelLinkImpl(TaxonomySet taxonomySet)
		{
			if (taxonomySet == null)
				throw new NullReferenceException();
			m_taxonomySet = taxonomySet;
		}

		public override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_LABEL; }
		}

		public TaxonomySet OwnerTaxonomySet
		{
			get { return m_taxonomySet; }
		}

		/// <summary>
		/// The standard label (role http://www.xbrl.org/2003/role/label) of the concept in the
		/// language, or null.
		/// </summary>
		public Label getStandardLabel(Anchor anchor, string lang)
		{
			return getLabel(anchor, null, null, STANDARD_LABEL_ROLE, lang);
		}

		/// <summary>
		/// The first label of the concept with the label role and language (null for any), or null.
		/// </summary>
		public Label getLabel(Anchor anchor, string resRole, string lang)
		{
			return getLabel(anchor, null, null, resRole, lang);
		}

		/// <summary>
		/// The first label of the concept in links of the role, through arcs of the arcrole, with
		/// the label role and language (null for any), or null.
		/// </summary>
		public Label getLabel(Anchor anchor, string role, string arcrole, string resRole, string lang)
		{
			if (anchor == null || !hasResources(anchor))
				return null;
			LinkModelList models = getResourceModels(anchor, ResourceLink_Fields.FILTER_ORDERING, role, arcrole, resRole, lang);
			return models.size() > 0 ? (Label) ((ResourceLinkModel) models.get(0)).Resource : null;
		}

		public void addLabel(Anchor anchor, Label label)
		{
			addResource(anchor, label);
		}

		/// <summary>
		/// Makes a label of the text and language and joins it to the concept in the extended
		/// link, with the label role given.
		/// </summary>
		public ResourceLinkModel addLabel(Anchor anchor, string labelValue, string lang, XLinkDecl xlDecl, string destResRole)
		{
			Label label = m_taxonomySet.createLabel(labelValue, lang);
			return addResource(anchor, label, xlDecl, XBRLStringManager.ARCROLE_CONCEPT_LABEL, destResRole);
		}

		protected internal override void checkLinkInformation(LinkInformation linkInfo)
		{
			if (linkInfo.LinkType != LinkType.LINK_TYPE_LABEL)
				throw new XBRLDataException(4100, null, null);
		}

		/// <summary>
		/// Labels belong to concepts: the anchor must be an element declaration of this taxonomy set.
		/// </summary>
		protected internal override void checkAnchor(Anchor anchor)
		{
			if (anchor.AnchorType != AnchorType.ANCHOR_TYPE_ELEMENT_DECL)
				throw new XBRLDataException(4101, null, null);
			if (((ElementDecl) anchor).OwnerXMLSchema.OwnerTaxonomySet != m_taxonomySet)
				throw new XBRLDataException(4109, null, null);
		}

		protected internal override void checkResource(Resource resource)
		{
			if (resource.ResourceType != ResourceEnumType.RESOURCE_TYPE_LABEL)
				throw new XBRLDataException(4102, null, null);
		}
	}
}
