/*
 * Defines the locator used in footnote links: it reports the footnote link type, allows a single
 * footnote role value, and supplies the footnote used-on value as its name extension.
 */
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;
using System;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{

	[Serializable]
	public sealed class FootnoteLocatorImpl : LocatorImpl, FootnoteLocator
	{

		public static readonly String[] FOOTNOTE_ROLE_VALUES = {FootnoteLocator_Fields.ROLE_FOOTNOTE};


		public FootnoteLocatorImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType LocatorType
		{
			get
			{
				return LinkType.LINK_TYPE_FOOTNOTE;
			}
		}

		protected internal override String ExpandedNameExt
		{
			get
			{
				return RoleType_Fields.USED_ON_FOOTNOTE;
			}
		}
	}
}
