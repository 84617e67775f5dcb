/*
 * Locator for label links. It reports the label link type and returns
 * RoleType_Fields.USED_ON_LABEL as its ExpandedNameExt. It also publishes the label role URIs XBRL
 * 2.1 defines, each built from one shared prefix.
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
	/// A locator of a label link.
	/// </summary>
	[Serializable]
	public sealed class LabelLocatorImpl : LocatorImpl, LabelLocator
	{
		private const string ROLE_PREFIX = "http://www.xbrl.org/2003/role/";

		/// <summary>
		/// The label roles XBRL 2.1 defines (5.2.2.2.2).
		/// </summary>
		public static readonly string[] LABEL_ROLE_VALUES = {
			ROLE_PREFIX + "label",
			ROLE_PREFIX + "terseLabel",
			ROLE_PREFIX + "verboseLabel",
			ROLE_PREFIX + "positiveLabel",
			ROLE_PREFIX + "positiveTerseLabel",
			ROLE_PREFIX + "positiveVerboseLabel",
			ROLE_PREFIX + "negativeLabel",
			ROLE_PREFIX + "negativeTerseLabel",
			ROLE_PREFIX + "negativeVerboseLabel",
			ROLE_PREFIX + "zeroLabel",
			ROLE_PREFIX + "zeroTerseLabel",
			ROLE_PREFIX + "zeroVerboseLabel",
			ROLE_PREFIX + "totalLabel",
			ROLE_PREFIX + "periodStartLabel",
			ROLE_PREFIX + "periodEndLabel",
			ROLE_PREFIX + "documentation",
			ROLE_PREFIX + "definitionGuidance",
			ROLE_PREFIX + "disclosureGuidance",
			ROLE_PREFIX + "presentationGuidance",
			ROLE_PREFIX + "measurementGuidance",
			ROLE_PREFIX + "commentaryGuidance",
			ROLE_PREFIX + "exampleGuidance"
		};

		/// <summary>
		/// Everything about the XLink declaration is handled by LocatorImpl; this class keeps no
		/// state of its own.
		/// </summary>
		public LabelLocatorImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		public override LinkType LocatorType
		{
			get { return LinkType.LINK_TYPE_LABEL; }
		}

		protected internal override string ExpandedNameExt
		{
			get { return RoleType_Fields.USED_ON_LABEL; }
		}
	}
}
