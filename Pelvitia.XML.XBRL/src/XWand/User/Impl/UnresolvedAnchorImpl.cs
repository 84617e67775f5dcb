/*
 * Holds an anchor whose target is given only as a system identifier and an optional fragment
 * identifier, tied to either a taxonomy set or an instance. The constructor puts its owner object
 * into one of two fields. The validator and data properties it receives control how SystemId is
 * normalized when it is assigned. ToString renders the pair as an xlink:href attribute.
 */
using System;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

using Pelvitia.XML.XBRL.Support;

using _Fields = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;

namespace Pelvitia.XML.XBRL.XWand.User.Impl
{
	[Serializable]
	public class UnresolvedAnchorImpl : UnresolvedAnchor, Anchor
	{
		private TaxonomySet m_taxonomySet = null;
		private Instance.Instance m_instance = null;

		protected internal XBRLValidator m_validator = null;
		protected internal XBRLDataProperties m_xdProps = null;

		private String m_sysId = null;
		private String m_fid = null;

		public virtual String SystemId
		{
			get
			{
				return m_sysId;
			}

			set
			{
				// Without a validator the value is stored unchanged. With one, the normalized form
				// replaces the value only when normalization is enabled, so m_xdProps must then be
				// non-null.
				if (m_validator != null)
				{
					String nmzValue = m_validator.validate(value,
						XBRLValidator.FUJ_XBRL_URI, "systemId");
					if (nmzValue != null && m_xdProps.NormalizeValueEnabled)
					{
						value = nmzValue;
					}
				}
				m_sysId = value;
			}
		}

		public virtual String FragmentIdentifier
		{
			get
			{
				return m_fid;
			}
			set
			{
				m_fid = value;
			}
		}

		public virtual TaxonomySet OwnerTaxonomySet
		{
			get
			{
				return m_taxonomySet;
			}
		}

		public virtual Instance.Instance OwnerInstance
		{
			get
			{
				return m_instance;
			}
		}

		public virtual AnchorType AnchorType
		{
			get
			{
				return AnchorType.ANCHOR_TYPE_UNSPECIFIED;
			}
		}

		public UnresolvedAnchorImpl(Object xbrlObj, XBRLValidator validator, XBRLDataProperties xdProps)
		{
			// Any other owner type, including null, leaves both OwnerTaxonomySet and OwnerInstance
			// null.
			if (xbrlObj is TaxonomySet)
			{
				m_taxonomySet = (TaxonomySet)xbrlObj;
				m_instance = null;
			}
			else if (xbrlObj is Instance.Instance)
			{
				m_taxonomySet = null;
				m_instance = (Instance.Instance)xbrlObj;
			}
			else
			{
				m_taxonomySet = null;
				m_instance = null;
			}

			m_validator = validator;
			m_xdProps = xdProps;
		}

		public override String ToString()
		{
			// For example, system id a.xsd with fragment f1 gives xlink:href="a.xsd#f1". A
			// fragment with no system id falls back to the base object text.
			if (m_sysId != null)
			{
				if (m_fid != null)
				{
					return "xlink:href=\"" + m_sysId + "#" + m_fid + "\"";
				}
				else
				{
					return "xlink:href=\"" + m_sysId + "\"";
				}
			}
			return base.ToString();
		}
	}
}
