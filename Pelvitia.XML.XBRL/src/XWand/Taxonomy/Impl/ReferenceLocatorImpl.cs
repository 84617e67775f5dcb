/*
 * Locator for reference links. It reports the reference link type and returns
 * RoleType_Fields.USED_ON_REFERENCE as its ExpandedNameExt. It also publishes the ten reference
 * role URIs XBRL 2.1 defines.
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
	/// A locator of a reference link.
	/// </summary>
	[Serializable]
	public sealed class ReferenceLocatorImpl : LocatorImpl, ReferenceLocator
	{
		private const string ROLE_PREFIX = "http://www.xbrl.org/2003/role/";

		/// <summary>
		/// The reference roles XBRL 2.1 defines (5.2.3.2.1).
		/// </summary>
		public static readonly string[] REFERENCE_ROLE_VALUES = {
			ROLE_PREFIX + "reference",
			ROLE_PREFIX + "definitionRef",
			ROLE_PREFIX + "disclosureRef",
			ROLE_PREFIX + "mandatoryDisclosureRef",
			ROLE_PREFIX + "recommendedDisclosureRef",
			ROLE_PREFIX + "unspecifiedDisclosureRef",
			ROLE_PREFIX + "presentationRef",
			ROLE_PREFIX + "measurementRef",
			ROLE_PREFIX + "commentaryRef",
			ROLE_PREFIX + "exampleRef"
		};

		public ReferenceLocatorImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType LocatorType
		{
			get { return LinkType.LINK_TYPE_REFERENCE; }
		}

		protected internal override string ExpandedNameExt
		{
			get { return RoleType_Fields.USED_ON_REFERENCE; }
		}
	}
}
