namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl
{
	using System;
	using Pelvitia.XML.XBRL.Support;
	using Pelvitia.XML.XBRL.XWand.Common;
	using Pelvitia.XML.XBRL.XWand.Common.Impl;
	using Pelvitia.XML.XBRL.XWand.Helper;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
	using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;

	using XBRLWords = XWand.Helper.XBRLWords_Fields;
	using XBRLValidator = XWand.Helper.XBRLValidator;
	using XBRLNamespaceURIs = XWand.Helper.XBRLNamespaceURIs_Fields;

	/// <summary>
	/// The attributes of an xs:element other than those the declaration models itself (name,
	/// id, type, substitutionGroup, abstract, nillable, ref and the XBRL periodType and balance).
	/// </summary>
	[Serializable]
	public sealed class ElementDeclAttrListImpl : UserAttrListImpl
	{
		/// <summary>Unqualified attributes an xs:element may carry.</summary>
		private static readonly HashSetSupport okLNSet = new HashSetSupport();
		/// <summary>Unqualified attributes kept by the declaration itself.</summary>
		private static readonly HashSetSupport phLNSet = new HashSetSupport();
		/// <summary>XBRL instance attributes kept by the declaration itself.</summary>
		private static readonly HashSetSupport phXbrliLNSet = new HashSetSupport();

		static ElementDeclAttrListImpl()
		{
			string[] ok = { XBRLWords.W_ABSTRACT, XBRLWords.W_BLOCK, XBRLWords.W_DEFAULT, XBRLWords.W_FINAL,
				XBRLWords.W_FIXED, XBRLWords.W_FORM, XBRLWords.W_ID, XBRLWords.W_MAX_OCCURS, XBRLWords.W_MIN_OCCURS,
				XBRLWords.W_NAME, XBRLWords.W_NILLABLE, XBRLWords.W_REF, XBRLWords.W_SUBGROUP, XBRLWords.W_TYPE };
			for (int i = 0; i < ok.Length; i++) okLNSet.Add(ok[i]);
			string[] ph = { XBRLWords.W_ABSTRACT, XBRLWords.W_ID, XBRLWords.W_NAME, XBRLWords.W_NILLABLE,
				XBRLWords.W_REF, XBRLWords.W_SUBGROUP, XBRLWords.W_TYPE };
			for (int i = 0; i < ph.Length; i++) phLNSet.Add(ph[i]);
			phXbrliLNSet.Add(XBRLWords.W_PERIODTYPE);
			phXbrliLNSet.Add(XBRLWords.W_BALANCE);
		}

		private ElementDecl m_elemDecl;

		/// <summary>A null declaration gives a list used only to ask which attributes are settable.</summary>
		public ElementDeclAttrListImpl(ElementDecl elemDecl)
		{
			m_elemDecl = elemDecl;
		}

		protected internal override string OwnerNamespaceURI
		{
			get { return XBRLNamespaceURIs.XML_SCHEMA_NS_URI; }
		}

		protected internal override string OwnerLocalName
		{
			get { return XBRLWords.W_ELEMENT; }
		}

		protected internal override XBRLValidator Validator
		{
			get { return m_elemDecl != null ? ((XMLSchemaInt)m_elemDecl.OwnerXMLSchema).Validator : null; }
		}

		protected internal override XBRLDataProperties DataProperties
		{
			get { return m_elemDecl != null ? ((XMLSchemaInt)m_elemDecl.OwnerXMLSchema).DataProperties : null; }
		}

		protected internal override XBRLDocument OwnerDocument
		{
			get { return m_elemDecl != null ? m_elemDecl.OwnerXMLSchema : null; }
		}

		protected internal override TaxonomySet TaxonomySet
		{
			get { return m_elemDecl != null ? m_elemDecl.OwnerXMLSchema.OwnerTaxonomySet : null; }
		}

		public override bool isSettableAttribute(string namespaceURI, string localName)
		{
			if (localName != null &&
				((isEmpty(namespaceURI) && phLNSet.Contains(localName)) ||
				 (XBRLStringManager.isXbrlInsNsURI(namespaceURI) && phXbrliLNSet.Contains(localName)) ||
				 (XBRLStringManager.isXmlNsURI(namespaceURI) && XBRLWords.W_BASE.Equals(localName))))
			{
				return false;
			}
			return base.isSettableAttribute(namespaceURI, localName);
		}

		/// <summary>No attribute in the XML Schema namespace; unqualified ones only from the xs:element set.</summary>
		public override bool isValidAttribute(string namespaceURI, string localName)
		{
			if (XBRLStringManager.isXmlSchemaNsURI(namespaceURI)
				|| (isEmpty(namespaceURI) && localName != null && !okLNSet.Contains(localName)))
			{
				return false;
			}
			return true;
		}
	}
}
