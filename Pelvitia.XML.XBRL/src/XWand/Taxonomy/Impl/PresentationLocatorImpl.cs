/*
 * Locator for presentation links: to LocatorImpl it adds only the presentation link type. Unlike
 * the label and reference locators, it does not override ExpandedNameExt.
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
	/// A locator of a presentation link.
	/// </summary>
	[Serializable]
	public sealed class PresentationLocatorImpl : LocatorImpl, PresentationLocator
	{
		public PresentationLocatorImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType LocatorType
		{
			get { return LinkType.LINK_TYPE_PRESENTATION; }
		}
	}
}
