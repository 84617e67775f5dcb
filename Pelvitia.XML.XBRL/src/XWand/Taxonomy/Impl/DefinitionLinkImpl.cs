using System;
using System.Runtime.Serialization;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A node of the definition network of a taxonomy set.
	/// The link is anchored at an element declaration.
	/// </summary>
	[Serializable]
	public sealed class DefinitionLinkImpl : RelationLinkImpl, DefinitionLink
	{
		private TaxonomySet m_taxonomySet;

		public DefinitionLinkImpl(TaxonomySet taxonomySet)
		{
			if (taxonomySet == null)
				throw new NullReferenceException();
			m_taxonomySet = taxonomySet;
		}

		private DefinitionLinkImpl(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override LinkType LinkType
		{
			get { return LinkType.LINK_TYPE_DEFINITION; }
		}

		public TaxonomySet OwnerTaxonomySet
		{
			get { return m_taxonomySet; }
		}

		/// <summary>
		/// The concept this node stands for.
		/// </summary>
		public ElementDecl ElementDecl
		{
			get { return Anchor as ElementDecl; }
			set { Anchor = value; }
		}

		protected internal override LinkList RootRelationLinks
		{
			get { return m_taxonomySet.RootDefinitionLinks; }
		}

		protected internal override RelationLink createRelationLink()
		{
			return m_taxonomySet.createDefinitionLink();
		}

		protected internal override bool removeRootRelationLink(RelationLink relLink)
		{
			return m_taxonomySet.removeRootDefinitionLink((DefinitionLink) relLink);
		}

		protected internal override bool isLoading()
		{
			return ((TaxonomySetImpl) m_taxonomySet).isLoading();
		}

		/// <summary>
		/// Only definition relationships can join definition nodes.
		/// </summary>
		protected internal override void checkLinkInformation(LinkInformation linkInfo)
		{
			if (linkInfo.LinkType != LinkType.LINK_TYPE_DEFINITION)
				throw new XBRLDataException(4100, null, null);
		}
	}
}
