/*
 * Fixes the label arc's identity for the shared arc code: arc type, namespace and local name are
 * constants, so label arcs differ only in the XLink declaration given to the base constructor.
 */
using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// An arc from a concept to its label in a label link.
	/// </summary>
	[Serializable]
	public sealed class LabelArcImpl : ArcImpl, LabelArc
	{
		public LabelArcImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType ArcType
		{
			get { return LinkType.LINK_TYPE_LABEL; }
		}

		protected internal override string ExpandedName
		{
			// Uses the same local name constant as LocalName, prefixed with the linkbase namespace
			// tag.
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_LABELARC; }
		}

		public override string NamespaceURI
		{
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI; }
		}

		public override string LocalName
		{
			get { return XBRLWords_Fields.W_LABELARC; }
		}
	}
}
