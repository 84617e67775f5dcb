using System;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.validator;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.core  {

	/// <summary>
	/// An element that is neither an item nor a tuple. It carries its own substitution group.
	/// </summary>
	[Serializable]
	public class OtherElementImpl:XBRLElementImpl, OtherElement {
		override public XBRLElementType ElementType {
			get {
				return XBRLElementType.ELEMENT_TYPE_OTHER; 
			}
			
		}

		private string subGroupLocalName;
		private string subGroupNsURI;

		public OtherElementImpl(TaxonomyInformation taxInfo)
			: base(taxInfo) {
			subGroupLocalName = null;
			subGroupNsURI = null;
			setType(null, null);
		}
		
		public virtual string SubstitutionGroupLocalName {
			get { return subGroupLocalName; }
		}
		public virtual string SubstitutionGroupNamespaceURI {
			get { return subGroupNsURI; }
		}
    
		/// <param name="namespaceURI">Value of the namespace URI. 
		/// </param>
		/// <param name="localName">Value of the local name.
		/// 
		/// </param>
		/// <exception cref="XBRLDataException">
		/// If the substitution group is an xbrli item or tuple.
		/// </exception>
		public virtual void  setSubstitutionGroup(String namespaceURI, String localName) {
			// Both parts pass schema validation before the group is tested. Either failure leaves
			// the group unchanged.
			XMLSchemaValidator.validateTypeDefinition(29, namespaceURI, false);
			XMLSchemaValidator.validateTypeDefinition(23, localName, false);
			// The instance item and tuple groups are rejected only when both parts are non-null.
			if ((namespaceURI != null && localName != null && XBRLStringManager.isXbrlInsNsURI(namespaceURI)) && (XBRLStringManager.isNameItem(localName) || XBRLStringManager.isNameTuple(localName))) {
				// It cannot belong to xbrli item/tuple 
				throw new XBRLDataException(4111, null, null);
			}
			subGroupNsURI = namespaceURI;
			subGroupLocalName = localName;
		}

	}
}
