using System;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	/// <summary>An xs:documentation annotation of a schema component.</summary>
	[Serializable]
	public sealed class XSDocumentationImpl : AnnotationImpl, XSDocumentation
	{
		private string m_lang;

		public override AnnotationType AnnotationType
		{
			get { return AnnotationType.ANNOTATION_TYPE_DOCUMENTATION; }
		}

		public XSDocumentationImpl(XMLSchema schema) : base(schema)
		{
		}

		public string Language
		{
			get { return m_lang; }
			set { m_lang = value; }
		}

		/// <summary>
		/// The content is checked like appinfo content: only with a validator and while the
		/// related taxonomy set is unmodified.
		/// </summary>
		protected internal override void checkChildren(XmlDocumentFragment node)
		{
			TaxonomySetImpl taxonomySet = XBRLUtils.getRelatedTaxonomySet(m_schema);
			XBRLValidator validator = Validator;
			if (validator != null && taxonomySet != null && !taxonomySet.isModified())
			{
				ValidationUtils.validateXSDocumentation(m_schema, node, validator);
			}
		}
	}

	/// <summary>
	/// The xs:documentation entries of an annotation list, read through to that list so it
	/// always shows its current content.
	/// </summary>
	[Serializable]
	public sealed class XSDocumentationListImpl : XSDocumentationList
	{
		private AnnotationList m_annotations;

		public XSDocumentationListImpl(AnnotationList annotations)
		{
			m_annotations = annotations;
		}

		public XSDocumentation get(int index)
		{
			for (int i = 0, n = m_annotations.size(), k = 0; i < n; i++)
			{
				XSDocumentation doc = m_annotations.get(i) as XSDocumentation;
				if (doc != null)
				{
					if (k == index) return doc;
					k++;
				}
			}
			throw new ArgumentOutOfRangeException("index");
		}

		public int size()
		{
			int k = 0;
			for (int i = 0, n = m_annotations.size(); i < n; i++)
			{
				if (m_annotations.get(i) is XSDocumentation) k++;
			}
			return k;
		}

		public bool contains(XSDocumentation ld)
		{
			return m_annotations.contains(ld);
		}
	}
}
