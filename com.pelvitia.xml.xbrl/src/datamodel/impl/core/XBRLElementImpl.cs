/*
 * Shared base for item, tuple and other elements, holding name, id, type, abstract flag,
 * documentation and the owning taxonomy information. The Name and Id setters keep the owning
 * document's name and id lookups consistent: once the element is in the document, a value already
 * held by a different element of the same taxonomy is rejected, otherwise the lookup entry is
 * removed, the field changed and the entry added back. setType checks both parts before storing
 * either.
 */
using System;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.processor.validator;

namespace com.pelvitia.xml.xbrl.datamodel.impl.core  {

	[Serializable]
	public abstract class XBRLElementImpl:XBRLElement {
		/// <returns> Returns the element, which type can be acquired with instanceof operator.
		/// 
		/// </returns>
		abstract public XBRLElementType ElementType {	get; }
		
		virtual public string Name {
			get {
				return this.name; 
			}
			set {
				   // Validation runs first, so an invalid name throws before any lookup or field
				   // changes.
				   XMLSchemaValidator.validateTypeDefinition(23, value, false);

				   XBRLDocument doc = taxInfo.OwnerDocument;
				   // Elements not yet in the document only store the name; no uniqueness check
				   // applies until then.
				   if(doc.containsElement(this))
				   {
				       XBRLElement e  = value==null ? null : doc.getElementByName(taxInfo, value);   
				       // Reassigning the element's own current name finds itself and is allowed;
				       // null skips the lookup entirely.
				       if(e!=null && e!=this)
				       {
				           string[] paramArray  = new string[]{value, taxInfo.SystemId};
				           object[] cause = new object[] {this, value};
				           
				           throw new XBRLDataException(20481, paramArray, cause);
				       }
				       else
				       {
				           ((XBRLDocumentImpl)doc).removeElemName(this);
				           // Assigned between remove and add, so the document drops the entry
				           // while the old name is still set and re-adds it under the new one.
				           this.name = value;
				           ((XBRLDocumentImpl)doc).addElemName(this);
				       }
				   }
				   else
				   {
				       this.name = value;
				   }
				}
			
		}

		virtual public string Id {
			get {
				return this.id; 
			}
			set {
				   // Same pattern as Name, with id uniqueness checked within the same taxonomy and
				   // the document's id lookup updated.
				   XMLSchemaValidator.validateTypeDefinition(26, value, false);
				   XBRLDocument doc = taxInfo.OwnerDocument;
				   if(doc.containsElement(this))
				   {
				       XBRLElement e  = value==null ? null : doc.getElementById(taxInfo, value);  
				       if(e!=null && e!=this)
				       {
				           string[] paramArray  = new string[]{value, taxInfo.SystemId};
				           object[] cause = new object[] {this, value};
				           
				           throw new XBRLDataException(20482, paramArray, cause);
				       }
				       else
				       {
				           ((XBRLDocumentImpl)doc).removeElemId(this);
				           this.id = value;
				           ((XBRLDocumentImpl)doc).addElemId(this);
				       }
				   }
				   else
				   {
				       this.id = value;
				   }
				}
			
		}

		virtual public string TypeLocalName {
			get { return typeLocalName; }
		}

		virtual public string TypeNamespaceURI {
			get { return typeNsURI; }
		}

		virtual public bool Abstract {
			get { return abst; }
			
			set { this.abst = value; }
		}

		virtual public string Documentation {
			get { return this.documentation; }
			
			set { this.documentation = value; }
		}

		virtual public TaxonomyInformation OwnerTaxonomyInformation {
			get { return this.taxInfo; }
		}

		private string name;
		private string id;
		private string typeLocalName;
		private string typeNsURI;
		private bool abst;
		private string documentation;
		private TaxonomyInformation taxInfo;

		public XBRLElementImpl(TaxonomyInformation taxInfo) {
			this.taxInfo = taxInfo;
			this.name = null;
			this.id = null;
			this.typeLocalName = null;
			this.typeNsURI = null;
			this.abst = false;
			this.documentation = null;
		}
        
		/// <exception cref="XBRLDataException">
		/// When the namespace URI or the local name is invalid.
		/// </exception>
		virtual public void  setType(string namespaceURI, string localName) {
		    // Both checks precede assignment, so an invalid local name leaves both type fields
		    // unchanged.
		    XMLSchemaValidator.validateTypeDefinition(29, namespaceURI, false);
		    XMLSchemaValidator.validateTypeDefinition(23, localName, false);
			this.typeNsURI = namespaceURI;
			this.typeLocalName = localName;
		}
		
	}
}
