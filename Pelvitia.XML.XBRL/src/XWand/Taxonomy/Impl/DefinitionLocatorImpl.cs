/*
 * Definition link locator; it only reports LINK_TYPE_DEFINITION as its locator type, and all other
 * behaviour comes from LocatorImpl.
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
	/// A locator of a definition link.
	/// </summary>
	[Serializable]
	public sealed class DefinitionLocatorImpl : LocatorImpl, DefinitionLocator
	{
		public DefinitionLocatorImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType LocatorType
		{
			get { return LinkType.LINK_TYPE_DEFINITION; }
		}
	}
}
