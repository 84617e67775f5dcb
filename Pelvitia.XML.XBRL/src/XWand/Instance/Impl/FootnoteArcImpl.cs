/*
 * Describes the arc of an XBRL footnote link: it reports the footnote link type and the
 * footnoteArc name in the linkbase namespace, and inherits the rest of its arc behaviour from
 * ArcImpl.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class FootnoteArcImpl : ArcImpl, FootnoteArc
	{

		/// <summary>
		/// Pairs the fact-to-footnote arcrole with the definition that allows no cycles.
		/// </summary>
		public static readonly String[] FOOTNOTE_ARCROLE_STD_DEFINITIONS = {FootnoteArc_Fields.ARCROLE_FACT_FOOTNOTE, ArcroleType_Fields.CYCLES_ALLOWED_NONE};


		public FootnoteArcImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType ArcType
		{
			get
			{
				return LinkType.LINK_TYPE_FOOTNOTE;
			}
		}

		protected internal override String ExpandedName
		{
			get
			{
				return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_FOOTNOTEARC;
			}
		}

		public override String NamespaceURI
		{
			get
			{
				return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI;
			}
		}

		public override String LocalName
		{
			get
			{
				return XBRLWords_Fields.W_FOOTNOTEARC;
			}
		}
	}
}
