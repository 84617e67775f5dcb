using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using Pelvitia.XML.XBRL.Support;

using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Common.Internal;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;


namespace Pelvitia.XML.XBRL.XWand.Common.Impl {

/*
 * A serializable implementation of the XBRL DocumentFragmentHolder
 * interface, which delivers additional methods that are not specified by the
 * interface.
 */
[Serializable]
public sealed class DocumentFragmentHolderImpl :
    DocumentFragmentHolder, ISerializable {

	/*
	 * The DocumentFragment.
	 */
	[NonSerialized]
	XmlDocumentFragment m_elems;
	TaxonomySetImpl m_taxonomySet;
	InstanceImpl m_instance;

	/// <summary>
	/// Filled only during GetObjectData and cleared afterwards; it holds the fragment in byte form
	/// while serializing.
	/// </summary>
	sbyte[] m_buf;			/* Only for serialization */

	/// <summary>
	/// Either m_elems or m_value is the live form; each setter clears the other, and each getter
	/// builds its form from the other on demand.
	/// </summary>
	string m_value;



	/*
	 * Creates empty document fragment.
	 *
	 * @param taxonomySet The taxonomy set related to the tuple items
	 */
	public DocumentFragmentHolderImpl(TaxonomySetImpl taxonomySet) {
		m_taxonomySet = taxonomySet;
		m_instance = null;
	}

	/*
	 * Creates empty document fragment.
	 *
	 * @param instance The instance related to the tuple items
	 */
	public DocumentFragmentHolderImpl(InstanceImpl instance) {
		m_taxonomySet = null;
		m_instance = instance;
	}


	public XmlDocumentFragment Elements {
		get {
			lock(this) {
				// A fragment is built from the string only when none exists; the string becomes a
				// single text node, not parsed markup.
				if (m_elems == null && m_value != null) {
					// Exactly one of the taxonomy set and the instance is set by the constructors,
					// and the taxonomy set is preferred.
					XmlDocument domDoc =
					   (m_taxonomySet != null ?
						m_taxonomySet.EmptyDocument :
						m_instance.EmptyDocument);
					// Nodes are created under a lock on the shared empty document because several
					// holders may create nodes in it.
					lock(domDoc) {
						m_elems = domDoc.CreateDocumentFragment();
						XmlText text = domDoc.CreateTextNode(m_value);
						m_elems.AppendChild(text);
					}
				}
				return m_elems;
			}
		}
		set {
			lock(this) {
				this.m_elems = value;
				this.m_value = null;
			}
		}
	}

	public string ElementsAsString {
		get {
			lock(this) {
				if (m_value == null && m_elems != null) {
					// Serializing the fragment locks its owner document, the same lock used when
					// nodes are created.
					lock(m_elems.OwnerDocument) {
						m_value = XMLUtils.getString(m_elems);
					}
				}
				return m_value;
			}
		}
		set {
			lock(this) {
				this.m_value = value;
				this.m_elems = null;
			}
		}
	}

	/*
	 * Tests whether DocumentFragment has elements or not.
	 * @return True will be returned if DocumentFragment has elements
	 */
	public bool hasElements() {
		// This is false while only the string form is held, even if Elements would build a
		// fragment from it.
		return m_elems != null;
	}

	public bool hasString() {
		return m_value != null;
	}


	/* Serializable interface */

	public void GetObjectData(SerializationInfo stream, StreamingContext context) {
		if (m_elems != null) {
			// Convert DocumentFragment to byte array
			XBRLValidator validator = null;
			if (m_taxonomySet != null) {
				// The validator, when present, lets node types be resolved while the fragment is
				// converted to bytes.
				validator = m_taxonomySet.Validator;
			} else if (m_instance != null) {
				validator = m_instance.Validator;
			}
			XMLUtils.NodeTypeResolver nodeTypeResolver =
					(validator != null) ? new NodeTypeResolverImpl(validator)
										: null;

			m_buf = XMLUtils.convertDocumentFragmentToByteArray(m_elems,
																nodeTypeResolver);
		}
		// m_buf must be filled before the default write so that the fragment, which is not
		// serialized itself, travels as bytes.
		Support.Support.DefaultWriteObject(stream, context, this);
		// The buffer is cleared so that the byte copy is not kept after serialization.
		m_buf = null;
	}

	DocumentFragmentHolderImpl(SerializationInfo stream, StreamingContext context) {
		Support.Support.DefaultReadObject(stream, context, this);
		if (m_buf != null) {
			// Convert byte array to DocumentFragment
			XmlDocument domDoc =
				(m_instance != null ? m_instance.EmptyDocument
									: m_taxonomySet.EmptyDocument);
			m_elems = XMLUtils.convertByteArrayToDocumentFragment(domDoc, m_buf);
		}
		// The bytes are dropped once the fragment has been rebuilt.
		m_buf = null;
	}

}
}
