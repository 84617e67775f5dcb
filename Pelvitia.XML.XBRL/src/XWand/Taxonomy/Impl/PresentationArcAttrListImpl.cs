using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// Attribute list for presentation arcs. The unqualified preferredLabel attribute is a
	/// modelled arc property, so it counts as valid but cannot be set as a user attribute.
	/// </summary>
	[Serializable]
	public sealed class PresentationArcAttrListImpl : ArcAttrListImpl
	{
		private static readonly HashSetSupport phLNSet;

		public PresentationArcAttrListImpl(PresentationArcImpl arc) : base(arc)
		{
		}

		public override bool isSettableAttribute(string namespaceURI, string localName)
		{
			if (isEmpty(namespaceURI) && localName != null && phLNSet.Contains(localName))
				return false;
			return base.isSettableAttribute(namespaceURI, localName);
		}

		public override bool isValidAttribute(string namespaceURI, string localName)
		{
			if (isEmpty(namespaceURI) && localName != null && phLNSet.Contains(localName))
				return true;
			return base.isValidAttribute(namespaceURI, localName);
		}

		static PresentationArcAttrListImpl()
		{
			phLNSet = new HashSetSupport();
			phLNSet.Add(XBRLWords_Fields.W_PREFERRED_LABEL);
		}
	}
}
