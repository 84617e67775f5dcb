/*
 * Keeps a schema element's attribute list in step with its XMLSchema object. Setting or removing a
 * no-namespace attribute named W_ATTR_FORM_DEF, W_ELEM_FORM_DEF, W_BLOCK_DEF, W_FINAL_DEF or
 * W_VERSION first updates the matching XMLSchema property, then hands the change to the base list.
 * Static name sets decide which attributes callers may set and which count as valid on this
 * element.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using StringManager   = Pelvitia.XML.XBRL.XWand.Helper.XBRLStringManager;
using Utils           = Pelvitia.XML.XBRL.XWand.Helper.XBRLUtils;
using W               = Pelvitia.XML.XBRL.XWand.Helper.XBRLWords_Fields;
using NsURI           = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields;
using Validator       = Pelvitia.XML.XBRL.XWand.Helper.XBRLValidator;
using XBRLDataProperties = Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLDataProperties;


namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Impl {
	[Serializable()]
	public sealed class XMLSchemaAttrListImpl : Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLDocAttrListImpl {
		protected internal override string OwnerNamespaceURI {
			get { return NsURI.XML_SCHEMA_NS_URI; }
		}
		protected internal override string OwnerLocalName {
			get { return W.W_SCHEMA; }
		}

    /// <summary>
    /// Holds no-namespace local names that isSettableAttribute refuses.
    /// </summary>
    private static readonly HashSetSupport phLNSet    = new HashSetSupport();
    /// <summary>
    /// Holds local names that isSettableAttribute refuses in the namespace StringManager.isXmlNsURI
    /// accepts.
    /// </summary>
    private static readonly HashSetSupport phXmlLNSet = new HashSetSupport();
    /// <summary>
    /// Holds the only no-namespace local names isValidAttribute accepts.
    /// </summary>
    private static readonly HashSetSupport okLNSet    = new HashSetSupport();

    /// <summary>
    /// Receives the schema whose properties mirror the attributes. It is assigned once, in the
    /// constructor.
    /// </summary>
    private XMLSchema m_schema = null;

    /// <summary>
    /// W_TARGETNAMESPACE is in both phLNSet and okLNSet, so it counts as valid but cannot be set
    /// through this list.
    /// </summary>
    static XMLSchemaAttrListImpl() {
      phLNSet.Add(W.W_TARGETNAMESPACE);
      phXmlLNSet.Add(W.W_LANG);

      okLNSet.Add(W.W_ATTR_FORM_DEF);
      okLNSet.Add(W.W_BLOCK_DEF);
      okLNSet.Add(W.W_ELEM_FORM_DEF);
      okLNSet.Add(W.W_FINAL_DEF);
      okLNSet.Add(W.W_ID);
      okLNSet.Add(W.W_TARGETNAMESPACE);
      okLNSet.Add(W.W_VERSION);
    }

    public XMLSchemaAttrListImpl(XMLSchema schema, Validator validator,
        XBRLDataProperties xdProps
    ): base(schema, validator, xdProps) {
      m_schema = schema;
    }

		public override void setAttribute(
				string namespaceURI, string localName, string value) {
      // A property is written only when Utils.equals finds the new value differs. The base call
      // below runs in every case, so the list stores the value even when the property is left
      // unchanged.
      if(isEmpty(namespaceURI)) {
        if(localName.Equals(W.W_ATTR_FORM_DEF)
            && !Utils.equals(value, m_schema.AttributeFormDefault)) {
          m_schema.AttributeFormDefault = value;
        } else if(localName.Equals(W.W_ELEM_FORM_DEF)
            && !Utils.equals(value, m_schema.ElementFormDefault)) {
          m_schema.ElementFormDefault = value;
        } else if(localName.Equals(W.W_BLOCK_DEF)
            && !Utils.equals(value, m_schema.BlockDefault)) {
          m_schema.BlockDefault = value;
        } else if(localName.Equals(W.W_FINAL_DEF)
            && !Utils.equals(value, m_schema.FinalDefault)) {
          m_schema.FinalDefault = value;
        } else if(localName.Equals(W.W_VERSION)
            && !Utils.equals(value, m_schema.Version)) {
          m_schema.Version = value;
        }
      }
      base.setAttribute(namespaceURI, localName, value);
    }

		public override void removeAttribute(int index) {
      // The name and namespace are read before base.removeAttribute(index) runs, so they describe
      // the entry being removed.
      string namespaceURI = getNamespaceURI(index);
      string localName = getLocalName(index);
      if(isEmpty(namespaceURI)) {
        // The two form defaults are set to null unless they already equal FORM_UNQUALIFIED; the
        // other three are set to null unless they are already null.
        if(localName.Equals(W.W_ATTR_FORM_DEF)
            && !Utils.equals(XMLSchema_Fields.FORM_UNQUALIFIED, m_schema.AttributeFormDefault)) {
          m_schema.AttributeFormDefault = null;
        } else if(localName.Equals(W.W_ELEM_FORM_DEF)
            && !Utils.equals(XMLSchema_Fields.FORM_UNQUALIFIED, m_schema.ElementFormDefault)) {
          m_schema.ElementFormDefault = null;
        } else if(localName.Equals(W.W_BLOCK_DEF)
            && !Utils.equals(null, m_schema.BlockDefault)) {
          m_schema.BlockDefault = null;
        } else if(localName.Equals(W.W_FINAL_DEF)
            && !Utils.equals(null, m_schema.FinalDefault)) {
          m_schema.FinalDefault = null;
        } else if(localName.Equals(W.W_VERSION)
            && !Utils.equals(null, m_schema.Version)) {
          m_schema.Version = null;
        }
      }
      base.removeAttribute(index);
    }

		public override bool isSettableAttribute(
				string namespaceURI, string localName) {
      // A null local name skips both set lookups, so the base class decides.
      if((isEmpty(namespaceURI) && localName != null && phLNSet.Contains(localName))
          || (StringManager.isXmlNsURI(namespaceURI) && localName != null && phXmlLNSet.Contains(localName))) {
        return false;
      }
      return base.isSettableAttribute(namespaceURI, localName);
    }

		public override bool isValidAttribute(
				string namespaceURI, string localName) {
      // Any name in the XML Schema namespace is invalid. A no-namespace name must be in okLNSet. A
      // name in any other namespace, or a null local name with no namespace, passes.
      if(StringManager.isXmlSchemaNsURI(namespaceURI)
          || (isEmpty(namespaceURI) && localName != null && !okLNSet.Contains(localName))) {
        return false;
      }
      return true;
    }

  } // class

} // namespace
