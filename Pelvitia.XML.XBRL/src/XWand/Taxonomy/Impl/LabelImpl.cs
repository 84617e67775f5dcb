/*
 * Wraps a label resource around a fragment holder made for the owning taxonomy set; every content
 * member forwards to that one holder, so the Label and DocumentFragmentHolder properties read and
 * write the same state.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>
	/// A label resource. Its content is kept as an XML fragment (mixed content is allowed) and is
	/// also offered as a string.
	/// </summary>
	[Serializable]
	public sealed class LabelImpl : ResourceImpl, Label, DocumentFragmentHolder
	{
		private readonly DocumentFragmentHolder m_docFragHolder;

		public LabelImpl(TaxonomySetImpl taxonomySet, XBRLValidator validator, XBRLDataProperties xdProps) : base(validator, xdProps)
		{
			// The field is readonly, so every accessor below reaches this same holder for the
			// label's whole lifetime.
			m_docFragHolder = new DocumentFragmentHolderImpl(taxonomySet);
		}

		public override ResourceEnumType ResourceType
		{
			get { return ResourceEnumType.RESOURCE_TYPE_LABEL; }
		}

		public XmlDocumentFragment LabelElements
		{
			get { return m_docFragHolder.Elements; }
			set { m_docFragHolder.Elements = value; }
		}

		public string LabelElementsAsString
		{
			get { return m_docFragHolder.ElementsAsString; }
			set { m_docFragHolder.ElementsAsString = value; }
		}

		/// <summary>
		/// Implements DocumentFragmentHolder through the same holder as LabelElements, so setting
		/// either property changes what both return.
		/// </summary>
		public XmlDocumentFragment Elements
		{
			get { return m_docFragHolder.Elements; }
			set { m_docFragHolder.Elements = value; }
		}

		public string ElementsAsString
		{
			get { return m_docFragHolder.ElementsAsString; }
			set { m_docFragHolder.ElementsAsString = value; }
		}

		public bool hasElements()
		{
			return m_docFragHolder.hasElements();
		}

		public bool hasString()
		{
			return m_docFragHolder.hasString();
		}

		public override string ToString()
		{
			// Returns the holder's string form of the content instead of the type name.
			return LabelElementsAsString;
		}
	}
}
