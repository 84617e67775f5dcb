using System;

using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.Xsc;
using S=Pelvitia.XML.XBRL.Support;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// Implementation class of ContentType.
	/// </summary>
	[Serializable]
	public abstract class ContentTypeImpl : DerivedTypeImpl, ContentType {
		private AttrDeclListImpl m_attrDeclList = null;
		private AttrGroupRefListImpl m_attrGroupRefList = null;
		private AnyAttr anyAttr;
		private bool m_extension;
	
		public abstract ContentTypeType getContentType();
	
		public virtual AttrDeclList AttrDecls {
			get {
				if (m_attrDeclList != null)
					return m_attrDeclList;
				else {
					// The list is created lazily under a lock, and the second null check keeps two
					// threads from each creating one.
					lock (this) {
						if (m_attrDeclList == null) {
							m_attrDeclList = new AttrDeclListImpl();
						}
						return m_attrDeclList;
					}
				}
			}
		}
	
		public void addAttrDecl(AttrDecl attrDecl) {
			insertAttrDecl(attrDecl, null);
		}

		/// <summary>
		/// Insert the specified <c>AttrDecl</c> before the specified AttrDecl.
		/// </summary>
		public void insertAttrDecl(AttrDecl attrDecl, AttrDecl refAttrDecl) {
			if (attrDecl == null) {
				throw new System.NullReferenceException();
			}
			if (m_attrDeclList == null) {
				m_attrDeclList = new AttrDeclListImpl();
			}
			if (attrDecl.OwnerXMLSchema != OwnerXMLSchema) {
				throw new XBRLDataException(4138);
			}

			if (refAttrDecl != null && !m_attrDeclList.contains(refAttrDecl)) {
				throw new XBRLDataException(4099);
			}

			// Check name duplication

			string name = attrDecl.Name;
			// Anonymous declarations skip the duplicate check; a named one may not share its name
			// with any other declaration in the list.
			if (name != null) {
				for (int i = 0, l = m_attrDeclList.size(); i < l; i++) {
					AttrDecl el = m_attrDeclList.get(i);
					if (el != attrDecl && name.Equals(el.Name)) {
						string[] msgParams = new string[]{name};
						object[] exObj = new object[]{el};
						throw new XBRLDataException(4151,
								msgParams, exObj);
					}
				}
			}

			// An AttrDecl already in the list is moved rather than added; inserting it before
			// itself changes nothing.
			if (m_attrDeclList.contains(attrDecl)) {
				if (attrDecl == refAttrDecl) {
					return;
				}
				// The element is removed before the target index is taken, e.g. inserting c before
				// a in [a, b, c] removes c, finds a at 0 and gives [c, a, b].
				m_attrDeclList.remove(attrDecl);
			} else { // set modified
				 // Only a newly added declaration raises the modified flag; moving one within the
				 // list does not.
				 setModified(true);
			}

			int position = refAttrDecl == null ? m_attrDeclList.size() : m_attrDeclList.indexOf(refAttrDecl);
			m_attrDeclList.add(position, attrDecl);
		}

		/// <summary>
		/// Remove the specified <c>AttrDecl</c> from the list of this object.
		/// </summary>
		public bool removeAttrDecl(AttrDecl attrDecl) {
			if (attrDecl == null) {
				return false;
			}
			if (m_attrDeclList == null) {
				m_attrDeclList = new AttrDeclListImpl();
			}
			bool removed = m_attrDeclList.remove(attrDecl);
			if (removed){ // set modified
				setModified(true);
			}
			return removed;
		}

		public virtual AttrGroupRefList AttrGroupRefs {
			get {
				if (m_attrGroupRefList != null)
					return m_attrGroupRefList;
				else {
					lock (this) {
						if (m_attrGroupRefList == null) {
							m_attrGroupRefList = new AttrGroupRefListImpl();
						}
						return m_attrGroupRefList;
					}
				}
			}
		}

		public void addAttrGroupRef(AttrGroupRef attrGroupRef) {
			insertAttrGroupRef(attrGroupRef, null);
		}

		/// <summary>
		/// Insert the specified <c>AttrGroupRef</c> before the specified AttrGroupRef.
		/// </summary>
		public void insertAttrGroupRef(AttrGroupRef attrGroupRef, AttrGroupRef refAttrGroupRef) {
			if (attrGroupRef == null) {
				throw new System.NullReferenceException();
			}
			if (m_attrGroupRefList == null) {
				m_attrGroupRefList = new AttrGroupRefListImpl();
			}

			if (refAttrGroupRef != null && !m_attrGroupRefList.contains(refAttrGroupRef)) {
				throw new XBRLDataException(4099);
			}

			// Same move rule as for attribute declarations, but group references get no schema or
			// duplicate check.
			if (m_attrGroupRefList.contains(attrGroupRef)) {
				if (attrGroupRef == refAttrGroupRef) {
					return;
				}
				m_attrGroupRefList.remove(attrGroupRef);
			} else { // set modified
				setModified(true);
			}

			int position = refAttrGroupRef == null ? m_attrGroupRefList.size() : m_attrGroupRefList.indexOf(refAttrGroupRef);
			m_attrGroupRefList.add(position, attrGroupRef);
		}

		/// <summary>
		/// Remove the specified <c>AttrGroupRef</c> from the list of this object.
		/// </summary>
		public bool removeAttrGroupRef(AttrGroupRef attrGroupRef) {
			if (attrGroupRef == null) {
				return false;
			}
			if (m_attrGroupRefList == null) {
				m_attrGroupRefList = new AttrGroupRefListImpl();
			}
			bool removed = m_attrGroupRefList.remove(attrGroupRef);
			if (removed){ // set modified
				setModified(true);
			}
			return removed;
		}

		public virtual AnyAttr AnyAttr {
			get {
				return anyAttr;
			}
			set {
				if (anyAttr != value) {
					setModified(true);
				}
				anyAttr = value;
			}
		}
	
		public virtual bool Extension {
			get {
				return m_extension;
			}
			set {
				if (m_extension != value) {
					setModified(true);
				}
				m_extension = value;
			}
		}
	
		protected internal ContentTypeImpl(XMLSchema schema, bool contentSimple) : base(schema, contentSimple) {
			// The field is already false, so this call does not raise the modified flag during
			// construction.
			Extension = false;
		}
	
		/// <summary>
		///  <h5>Precondition : in constructor</h5>
		/// <c>super.typeNode</c> has been set. <br></br>
		/// checks whether the name is valid, as a prefix,
		/// it can't set Anomaly in a 'xsi' domain.
		/// </summary>
		/// <param name="name"><c>Name</c> of this type.</param>
		/// <exception cref="Pelvitia.XML.XBRL.XWand.Common.Impl.XBRLIllegalArgumentException">
		/// If tye given <c>Name</c> is invalid <br></br>
		/// With restraint of NCName, <c>FAILED_VALIDATION</c><br></br>
		/// It is possible to demand all capital with setting in transcendence case,
		/// <c>NAME_IS_IN_TRANSCENDENCE</c><br></br>
		/// If a reserved word was set, <c>RESERVATION_OF_XML_SCHEMA_GRAMMARS</c>
		/// </exception>
		protected internal override void checkName(string name) {
			XMLSchemaInt owner = (XMLSchemaInt)OwnerXMLSchema;
			// The name is checked by the owner schema only once this type is registered among its
			// content types.
			if (owner.ContentTypes.contains(this))
				owner.checkContentType(this,name);
		}

		protected internal override bool acceptBaseType(int baseType, SchemaCorpus corpus) {
			// Only 257 and 258 nodes are accepted as a base.
			return baseType != -1 && (corpus.getNodeType(baseType) == 257 || corpus.getNodeType(baseType) == 258);
		}

		/// <summary>
		/// Determines if the modified flag has been set to the object.
		/// In consecutive modification cases, creates <c>Increases--Modified--ElementList</c>
		/// for examining whether the modified flag has been set to each modified object.
		/// </summary>
		/// <returns>Returns <c>true</c> if the modified flag has been set,
		/// or returns <c>false</c> in the opposite case.</returns>
		/// <seealso cref="Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl.isModified()"/>
		public override bool isModified(){
			return isModified(null);
		}
	
		/// <summary>
		/// Determines if the modified flag has been set to the object.
		/// </summary>
		/// <param name="procSet"><c>SetSupport</c> corresponding to the <c>Increases--Modified--ElementList</c>
		/// being a list of the whole modified object being examined just before.</param>
		/// <returns><c>true</c> if the object has been modified,
		/// or <c>false</c> in the opposite case.</returns>
		public override bool isModified(S.SetSupport procSet){
			XMLSchema oSchema = OwnerXMLSchema;
			TaxonomySetImpl ts = (TaxonomySetImpl)oSchema.OwnerTaxonomySet;
			if (! ts.isModified(procSet)) {
				return false;
			} else if (base.isModified(procSet)) {
				return true;
			}
	
			AttrDeclList attrList = AttrDecls;
			for (int i = 0, l = attrList.size(); i < l; i++) {
				AttrDecl obj = attrList.get(i);
				if (XMLSchemaUtils.isModified(obj, procSet)) {
					setModified(true);
					return true;
				}
			}
			AttrGroupRefList attrGrpRefList = AttrGroupRefs;
			for (int i = 0, l = attrGrpRefList.size(); i < l; i++) {
				AttrGroupRef obj = attrGrpRefList.get(i);
				if (XMLSchemaUtils.isModified(obj, procSet)) {
					setModified(true);
					return true;
				}
			}
			AnyAttr aAttr = this.AnyAttr;
			if (XMLSchemaUtils.isModified(aAttr, procSet)) {
				setModified(true);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets or unsets the modified flag of this object and subordinates.
		/// </summary>
		public override void setModified(bool modified) {
			setModified(modified, null);
		}

		/// <summary>
		/// Sets or unsets the modified flag of this object and subordinates.
		/// </summary>
		public override void setModified(bool modified, S.SetSupport procSet) {
			if (modified && modified == m_modified) {
				return;
			}
			XMLSchema oSchema = OwnerXMLSchema;
			TaxonomySetImpl tSet = (TaxonomySetImpl)oSchema.OwnerTaxonomySet;
			if (tSet.isLoading()) {
				return;
			}
			base.setModified(modified, procSet);
			// Clearing the flag also clears it on every attribute declaration, group reference and
			// any-attribute.
			if (!modified) {
				AttrDeclList attrList = AttrDecls;
				for (int i = 0, l = attrList.size(); i < l; i++) {
					AttrDecl obj = attrList.get(i);
					XMLSchemaUtils.setModified(obj, modified, procSet);
				}
				AttrGroupRefList attrGrpRefList = AttrGroupRefs;
				for (int i = 0, l = attrGrpRefList.size(); i < l; i++) {
					AttrGroupRef obj = attrGrpRefList.get(i);
					XMLSchemaUtils.setModified(obj, modified, procSet);
				}
				AnyAttr aAttr = this.AnyAttr;
				XMLSchemaUtils.setModified(aAttr, modified, procSet);
			}
		}
	}
}
