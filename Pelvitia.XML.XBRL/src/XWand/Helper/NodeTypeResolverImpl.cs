/*
 * Decides whether an XML element or attribute holds an xs:QName value, serving as the node type
 * resolver that XMLUtils uses. Nodes whose namespace is in one of the static ignore sets are never
 * QName. In the XBRL instance, linkbase and dimension 2006 namespaces the answer rests on names
 * alone. Every other node is judged by the primitive type the validator reports. The validator is
 * required at construction, and the static sets are only read after the static constructor fills
 * them.
 */
using System;
using System.Xml;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Util;




namespace Pelvitia.XML.XBRL.XWand.Helper {
  public class NodeTypeResolverImpl: XMLUtils.NodeTypeResolver {

    private static readonly SetSupport IGNORABLE_ATTR_NS_URI_SET;

    private static readonly SetSupport IGNORABLE_ELEM_NS_URI_SET;

    private static readonly SetSupport XBRL_INS_LN_SET;
    private XBRLValidator m_validator;
    /// <summary>
    /// Rejecting null here lets isQNameType call m_validator without a null check.
    /// </summary>
    public NodeTypeResolverImpl(XBRLValidator validator) {
      if (validator == null) {
        throw new NullReferenceException();
      }
      m_validator = validator;
    }


    public virtual bool isQNameType(XmlNode node) {

      if (node.NodeType == XmlNodeType.Element) {

        XmlElement elem = (XmlElement)node;

        string nsURI = elem.NamespaceURI;

        if (IGNORABLE_ELEM_NS_URI_SET.Contains(nsURI)) {
          return false;
        }
        string localName = elem.LocalName;
        // In these three namespaces only the W_MEASURE, W_USED_ON or explicitMember element yields
        // true, and the validator is never asked.
        if (XBRLStringManager.isXbrlInsNsURI(nsURI)) {

          return XBRLWords_Fields.W_MEASURE.Equals(localName);

        }
        if (XBRLStringManager.isXbrlLinkbaseNsURI(nsURI)) {

          return XBRLWords_Fields.W_USED_ON.Equals(localName);

        }
        if (XBRLStringManager.isXbrlDi2006NsURI(nsURI)) {

          return "explicitMember".Equals(localName);

        }
        return (m_validator.getPrimitiveTypeOfElem(elem)
            == XBRLValidator.PRIMITIVE_TYPE_QNAME);
      }
      if (node.NodeType == XmlNodeType.Attribute) {

        XmlAttribute attr = (XmlAttribute)node;

        string nsURI = attr.NamespaceURI;

        if (IGNORABLE_ATTR_NS_URI_SET.Contains(nsURI)) {
          return false;
        }
        XmlElement ownerElem = attr.OwnerElement;

        // A detached attribute skips the owner checks and goes straight to the validator.
        if (ownerElem != null) {

          // Special handling for context:id, unit:id and xbrli:identifier:id:
          // These attributes has xs:ID type, not xs:QName type.

          string elemNsURI = ownerElem.NamespaceURI;
          string elemLocalName = ownerElem.LocalName;

          if (XBRLStringManager.isXbrlInsNsURI(elemNsURI)) {
            // Attributes of other instance elements fall through to the validator.
            if(XBRL_INS_LN_SET.Contains(elemLocalName)) {
              return false;
            }
          } else if (
            XBRLStringManager.isXbrlDi2006NsURI(elemNsURI)) {

            // Any attribute not in an ignored namespace counts as a QName here, whatever its name.
            return true;
          }
        }
        return (m_validator.getPrimitiveTypeOfAttr(attr)
            == XBRLValidator.PRIMITIVE_TYPE_QNAME);
      }
      // Text, comments and other node kinds are never QName.
      return false;
    }

    static NodeTypeResolverImpl() {

      IGNORABLE_ELEM_NS_URI_SET = new HashSetSupport();

      IGNORABLE_ATTR_NS_URI_SET = new HashSetSupport();

      XBRL_INS_LN_SET = new HashSetSupport();

      IGNORABLE_ELEM_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
      IGNORABLE_ELEM_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XBRL_REF_2004_NS_URI);
      IGNORABLE_ELEM_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XBRL_REF_2006_NS_URI);
      IGNORABLE_ELEM_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XBRL_GNL_2008_NS_URI);

      IGNORABLE_ATTR_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XMLNS_NS_URI);
      IGNORABLE_ATTR_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XML_SCHEMA_INSTANCE_NS_URI);
      IGNORABLE_ATTR_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XLINK_NS_URI);
      IGNORABLE_ATTR_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
      IGNORABLE_ATTR_NS_URI_SET.Add(
          XBRLNamespaceURIs_Fields.XBRL_DT_2005_NS_URI);

      XBRL_INS_LN_SET.Add(XBRLWords_Fields.W_CONTEXT);
      XBRL_INS_LN_SET.Add(XBRLWords_Fields.W_UNIT);
      XBRL_INS_LN_SET.Add(XBRLWords_Fields.W_IDENTIFIER);
    }
  }
}
