using System;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Role;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// An arc of a presentation link; it may name the label role (preferredLabel) to show the
	/// child with.
	/// </summary>
	[Serializable]
	public sealed class PresentationArcImpl : ArcImpl, PresentationArc
	{
		private string m_preferredLabel;

		public PresentationArcImpl(XLinkDeclInt xlDecl) : base(xlDecl)
		{
		}

		/// <summary>
		/// The role of the label to show the child with (XBRL 2.1 5.2.4.2.1), null when not given.
		/// </summary>
		public string PreferredLabel
		{
			get { return m_preferredLabel; }
			set
			{
				m_preferredLabel = value;
				attrChanged();
			}
		}

		public override UserAttrList UserAttrs
		{
			get
			{
				if (m_atts != null)
					return m_atts;
				lock (this)
				{
					if (m_atts == null)
						m_atts = new PresentationArcAttrListImpl(this);
					return m_atts;
				}
			}
		}

		public override LinkType ArcType
		{
			get { return LinkType.LINK_TYPE_PRESENTATION; }
		}

		protected internal override string ExpandedName
		{
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_TAG + XBRLWords_Fields.W_PRESENTATIONARC; }
		}

		public override string NamespaceURI
		{
			get { return XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI; }
		}

		public override string LocalName
		{
			get { return XBRLWords_Fields.W_PRESENTATIONARC; }
		}

		public override Arc clone(XLinkDecl xlDecl)
		{
			PresentationArc pa = (PresentationArc) base.clone(xlDecl);
			pa.PreferredLabel = PreferredLabel;
			return pa;
		}

		protected internal override string getSignature_sub(string xlDeclSig, string uaSig)
		{
			// Arcs that differ only in their preferred label are different relationships.
			return base.getSignature_sub(xlDeclSig, uaSig) + "^" + m_preferredLabel;
		}
	}
}
