using System;

using Pelvitia.XML.XBRL.XWand;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {
/*
 * A serializable implementation of the <code>Documentation</code> interface.
 */
[Serializable]
public sealed class DocumentationImpl : Documentation {

	/*
	 * The value of the <code>xml:lang</code> attribute.
	 */
	string lang;

	/*
	 * An XML element as a string.
	 */
	string value_Renamed;

	/*
	 * The user attribute list 
	 */
	UserAttrList m_atts;

	/*
	 * The taxonomy set that the owner taxonomy and its owner document will
	 * associated with.
	 */
	TaxonomySet m_taxonomySet;


	/*
	 * This property defines the language code. (value of
	 * <code>xml:lang</code> attribute of a
	 * <code>&lt;xsd:documentation&gt;</code> element) The language code must
	 * be expressed as a string of characters that agree with the definition
	 * of the <code>xsd:language</code> datatype of <b>XML Schema</b>. See
	 * the definition of the <code>xsd:language</code> datatype for more
	 * details.
	 */
	public string Language {
		set {

			// Both lookups cast the taxonomy set to TaxonomySetImpl, so a set of any other type
			// fails here before the value is stored.
			XBRLValidator validator = Validator;
			XBRLDataProperties xdProps = DataProperties;

			// With no validator the value is stored exactly as given, unchecked and not
			// normalized.
			if (validator != null) {
				string s = validator.validate(value,
											  XBRLValidator.XML_SCHEMA_NS_URI,
											  "language");
				// A null result from the validator keeps the caller's string; only a non-null
				// result with normalization enabled replaces it with the interned normalized form.
				if (s != null && xdProps.NormalizeValueEnabled) {
					value = String.Intern(s);
				}
			}
			lang = value;
		}

		get {
			return lang;
		}

	}

	/*
	 * This property defines the value of a documentation element. The value
	 * is expressed in the form of an XML element in the [physical]
	 * description of the {@link XBRLDocument} containing the documentation.
	 * The element containing this value is expressed by the
	 * <code>&lt;xsd:documentation&gt;</code> XML element. See the definition
	 * of the <code>&lt;xsd:documentation&gt;</code> element for more
	 * details.
	 */
	public string Value {
		set {
			this.value_Renamed = value;
		}

		get {
			return value_Renamed;
		}

	}

	/*
	 * This property defines the attributes that the owner Documentation has.
	 */
	public UserAttrList UserAttrs {
		get {
			// The first read is unlocked; the lock and second null check make sure only one
			// attribute list is created when two threads race on first access.
			if (m_atts != null) {
				return m_atts;
			} else {
				lock(this) {
					if (m_atts == null) {
						// The list is tied to the same taxonomy set as this documentation, and its
						// second argument is always null.
						m_atts = new DocumentationAttrListImpl(
																m_taxonomySet,
																null);
					}
					return m_atts;
				}
			}
		}
	}


	internal XBRLValidator Validator {
		get {
			return ((TaxonomySetImpl)(object) m_taxonomySet).Validator;
		}

	}

	internal XBRLDataProperties DataProperties {
		get {
			return ((TaxonomySetImpl)(object) m_taxonomySet).DataProperties;
		}

	}


	/*
	 * Creates a serializable implementation.
	 * 
	 * @param taxonomySet The taxonomy set that the owner taxonomy and the
	 * owner document will associated with.
	 */
	public DocumentationImpl(TaxonomySet taxonomySet) {
		// The taxonomy set must be a TaxonomySetImpl, because the Validator and DataProperties
		// lookups cast it to that type.
		this.m_taxonomySet = taxonomySet;
	}

}
}
