/*
 * Narrows the attribute list of a simple or complex type to the attributes that type may carry. It
 * reads the validator, data properties, schema and taxonomy set from the type it was made for. The
 * owner element name depends on whether that type is a ContentType.
 */
namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	using System;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

	using XBRLWords = XWand.Helper.XBRLWords_Fields;
	using XBRLValidator = XWand.Helper.XBRLValidator;
	using XBRLNamespaceURIs = XWand.Helper.XBRLNamespaceURIs_Fields;

	/// <summary>
	/// The attributes of an xs:simpleType or xs:complexType other than its name, which the type
	/// keeps itself.
	/// </summary>
	[Serializable]
	public sealed class DerivedTypeAttrListImpl : UserAttrListImpl
	{
		/// <summary>
		/// Local names allowed without a namespace; the static constructor fills the set once.
		/// </summary>
		private static readonly HashSetSupport okLNSet = new HashSetSupport();

		static DerivedTypeAttrListImpl()
		{
			// The name attribute is included, so it counts as valid even though
			// isSettableAttribute refuses it.
			string[] ok = { "abstract", XBRLWords.W_BLOCK, XBRLWords.W_FINAL, XBRLWords.W_ID, "mixed", XBRLWords.W_NAME };
			for (int i = 0; i < ok.Length; i++) okLNSet.Add(ok[i]);
		}

		/// <summary>
		/// Every owner property reads through this type, so it must not be null.
		/// </summary>
		private DerivedTypeImpl m_type;

		public DerivedTypeAttrListImpl(DerivedTypeImpl type)
		{
			m_type = type;
		}

		protected internal override string OwnerNamespaceURI
		{
			get { return XBRLNamespaceURIs.XML_SCHEMA_NS_URI; }
		}

		protected internal override string OwnerLocalName
		{
			// A ContentType gives complexType; any other type gives simpleType.
			get { return (m_type is ContentType) ? XBRLWords.W_COMPLEX_TYPE : XBRLWords.W_SIMPLE_TYPE; }
		}

		protected internal override XBRLValidator Validator
		{
			get { return m_type.Validator; }
		}

		protected internal override XBRLDataProperties DataProperties
		{
			get { return m_type.DataProperties; }
		}

		protected internal override XBRLDocument OwnerDocument
		{
			get { return m_type.OwnerXMLSchema; }
		}

		protected internal override TaxonomySet TaxonomySet
		{
			get { return m_type.OwnerXMLSchema.OwnerTaxonomySet; }
		}

		public override bool isSettableAttribute(string namespaceURI, string localName)
		{
			// An unqualified name cannot be set through this list.
			if (isEmpty(namespaceURI) && XBRLWords.W_NAME.Equals(localName))
			{
				return false;
			}
			return base.isSettableAttribute(namespaceURI, localName);
		}

		public override bool isValidAttribute(string namespaceURI, string localName)
		{
			// Attributes in the XML Schema namespace are invalid; unqualified ones are valid only
			// if listed, so ("", "abstract") passes and ("", "nillable") fails; attributes in any
			// other namespace pass.
			if (XBRLStringManager.isXmlSchemaNsURI(namespaceURI)
				|| (isEmpty(namespaceURI) && localName != null && !okLNSet.Contains(localName)))
			{
				return false;
			}
			return true;
		}
	}
}
