/*
 * Arc of a definition link; it reports the definition link type and names itself definitionArc in
 * the XBRL linkbase namespace, and all other behaviour comes from ArcImpl.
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
	/// An arc of a definition link.
	/// </summary>
	[Serializable]
	public sealed class DefinitionArcImpl : ArcImpl, DefinitionArc
	{
		public DefinitionArcImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType ArcType
		{
			get { return LinkType.LINK_TYPE_DEFINITION; }
		}

		protected internal override string ExpandedName
		{
			// Built from the linkbase namespace tag and the same local name that LocalName
			// returns, so the two stay consistent.
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_DEFINITIONARC; }
		}

		public override string NamespaceURI
		{
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI; }
		}

		public override string LocalName
		{
			get { return XBRLWords_Fields.W_DEFINITIONARC; }
		}
	}
}
