/*
 * Checks XBRL content against XML Schema types through an XBRLValidator, and checks the token
 * structure of xsi:schemaLocation values. Each public validateX method builds an unattached
 * wrapper element in the fragment's owner document, with xlink attributes for labels, footnotes
 * and titles. It then passes the wrapper and the fragment through validate_sub to the
 * four-argument validate. Both validate overloads hand the validator the document's namespace
 * bindings, and turn the first reported error into a thrown XBRLDataException. The schemaLocation
 * checks do not throw: they report warnings through the supplied error handler.
 */
using System;
using System.Xml;
using System.Collections;

using Pelvitia.XML.XBRL.Xsc;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Processor;

namespace Pelvitia.XML.XBRL.XWand.Helper
{
    /// <summary>
    /// XWand Validation Utilities
    /// </summary>
    public abstract class ValidationUtils : XBRLNamespaceURIs, XBRLWords
    {
        #region public methods
        public static void validateSegment(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            // The wrapper comes from the fragment's owner document but is never inserted into it.
            // It exists only so that the validator has a parent element name and attributes to
            // check the fragment's children against.
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_SEGMENT, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
            validate_sub(xbrlDoc, node, validator, elem);
        }

        public static void validateScenario(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_SEGMENT, XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI);
            validate_sub(xbrlDoc, node, validator, elem);
        }

        public static void validateLabel(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_LABEL, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
            // The prefix, the colon constant and the local name are joined into one qualified
            // attribute name, and the attribute is bound to the XLink namespace. The same pair of
            // attributes is set on the footnote wrapper.
            XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XLINK + XBRLWords_Fields.COLON + XBRLWords_Fields.W_TYPE, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_RESOURCE);
            XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XLINK + XBRLWords_Fields.COLON + XBRLWords_Fields.W_LABEL, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_LABEL);
            validate_sub(xbrlDoc, node, validator, elem);
        }

        public static void validateFootnote(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_FOOTNOTE, XBRLNamespaceURIs_Fields.XBRL_LINKBASE_NS_URI);
            XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XLINK + XBRLWords_Fields.COLON + XBRLWords_Fields.W_TYPE, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_RESOURCE);
            XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XLINK + XBRLWords_Fields.COLON + XBRLWords_Fields.W_LABEL, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_LABEL);
            validate_sub(xbrlDoc, node, validator, elem);
        }

        public static void validateTitle(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator, String namespaceURI, String qName)
        {
            // A wrapper is built only when both the namespace and the qualified name are given.
            // Otherwise each child element of the fragment is validated alone against its own
            // declared type. Text, comment and other non-element children are skipped.
            if (namespaceURI != null && qName != null)
            {
                XmlDocument doc = node.OwnerDocument;
                XmlElement elem = doc.CreateElement(qName, namespaceURI);
                XMLUtils.SetAttribute(elem, XBRLWords_Fields.W_XLINK + XBRLWords_Fields.COLON + XBRLWords_Fields.W_TYPE, XBRLNamespaceURIs_Fields.XLINK_NS_URI, XBRLWords_Fields.W_TITLE);
                validate_sub(xbrlDoc, node, validator, elem);
            }
            else
            {
                for (XmlNode c = node.FirstChild; c != null; c = c.NextSibling)
                {
                    if (c.NodeType == XmlNodeType.Element)
                    {
                        XmlElement elem = (XmlElement)c;
                        validate(xbrlDoc, elem, validator);
                    }
                }
            }
        }

        public static void validateXSDocumentation(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_DOCUMENTATION, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            validate_sub(xbrlDoc, node, validator, elem);
        }

        public static void validateAppinfo(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlElement elem = doc.CreateElement(XBRLWords_Fields.W_APPINFO, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI);
            validate_sub(xbrlDoc, node, validator, elem);
        }
        #endregion

        #region private methods
        private static void validate_sub(XBRLDocument xbrlDoc, XmlDocumentFragment node, XBRLValidator validator, XmlElement elem)
        {
            validate(xbrlDoc, elem, node, validator);
        }
        #endregion

        #region public validate methods
        /// <summary>
        /// Validates content(node)'s value-space
        /// against node's type(qname) declared in XML Schema (XSC).
        /// </summary>
        /// <exception cref="XBRLDataException"></exception>
        public static void validate(XBRLDocument xbrlDoc, XmlElement elem, XBRLValidator validator)
        {
            // With no XBRLDocument, null is passed in place of the namespace binding map.
            IDictionary nsMap = (xbrlDoc != null) ? XBRLUtils.getNamespaceBindMap(xbrlDoc) : null;
            IList validationExceptions = validator.validate(elem, null, nsMap);
            if (validationExceptions.Count > 0)
            {
                // Only the first entry of the returned list is reported, and any later errors are
                // dropped. The casts require that entry to be an XSCValidationException whose
                // inner exception is a SchemaValidatorException.
                XSCValidationException sce = (XSCValidationException)validationExceptions[0];
                SchemaValidatorException sve = (SchemaValidatorException)(Object)sce.InnerException;
                Object src = sce.SourceObj;
                // When the error carries no XmlNode as its source, the element that was passed in
                // is named as the failing node instead.
                XmlNode erroredNode = (src is XmlNode) ? (XmlNode)src : elem;
                String nsURI = Utils.getNonNullString(erroredNode.NamespaceURI);
                String nodeName = erroredNode.LocalName;
                String[] msgArgs = { nsURI, nodeName, sve.Message };
                Object[] errObjs = { erroredNode };
                // The message arguments are, in order: namespace URI, local name, and the
                // validator's message. The node itself is attached as the error object.
                throw new XBRLDataException(36864, msgArgs, errObjs);
            }
        }
        public static void validate(XBRLDocument xbrlDoc, XmlElement pElem, XmlDocumentFragment cElems, XBRLValidator validator)
        {
            IDictionary nsMap = (xbrlDoc != null) ? XBRLUtils.getNamespaceBindMap(xbrlDoc) : null;
            // The wrapper goes in as the parent and the fragment as its content, so the fragment's
            // children are checked as content of the wrapper's type.
            IList validationExceptions = validator.validate(pElem, cElems, null, nsMap);
            if (validationExceptions.Count > 0 )
            {
                XSCValidationException sce = (XSCValidationException)validationExceptions[0];
                SchemaValidatorException sve = (SchemaValidatorException)(Object)sce.InnerException;
                Object src = sce.SourceObj;
                // Here the fallback is the fragment itself. A document fragment has an empty
                // namespace URI and the local name "#document-fragment", so the message names no
                // real element.
                XmlNode erroredNode = (src is XmlNode) ? (XmlNode)src : cElems;
                String nsURI = Utils.getNonNullString(erroredNode.NamespaceURI);
                String nodeName = erroredNode.LocalName;
                String[] msgArgs = { nsURI, nodeName, sve.Message };
                Object[] errObjs = { erroredNode };
                throw new XBRLDataException(36864, msgArgs, errObjs);
            }
        }
        #endregion

        #region Common XLINK Method
        /// <summary>
        /// Validate xsi:schemaLocation attribute's value goodly.
        /// </summary>
        public static void validateSchemaLocation(XBRLDocument xbrlDoc, String schemaLocation, XBRLErrorHandler errHandler)
        {
            // A schemaLocation value must split into namespace/location pairs. If the split yields
            // three tokens, 3 % 2 is 1 and a warning is raised. Raising it reads xbrlDoc.SystemId,
            // so xbrlDoc must not be null on that path.
            String[] parts = Utils.split(schemaLocation);
            if (parts.Length % 2 != 0)
            {
                String[] msgArgs = { schemaLocation };
                Object[] errObjs = { xbrlDoc };
                XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8226, msgArgs, errObjs, null, xbrlDoc.SystemId, -1, -1));
            }
        }

        /// <summary>
        /// Validate xsi:schemaLocation attribute's value goodly.
        /// </summary>
        public static void validateSchemaLocation(String sysId, XmlElement docElem, String schemaLocation,
            XBRLValidator validator, XBRLErrorHandler errHandler)
        {
            String[] parts = Utils.split(schemaLocation);
            if (parts.Length % 2 != 0)
            {
                // An odd token count only warns here. Checking then continues with the complete
                // pairs.
                reportWarning_WARNING_INVALID_SCHEMA_LOCATION_ATTRIBUTE_VALUE(sysId, docElem, schemaLocation, errHandler);
            }
            // Without a validator, only the even-count check is made.
            if (validator != null)
            {
                try
                {
                    // Integer division drops an unpaired last token. For five tokens max is 2, so
                    // tokens 0 to 3 are checked and token 4 is not.
                    int max = parts.Length / 2;
                    for (int i = 0; i < max; i++)
                    {
                        /* (1) check anyURI according to datatype of XML Schema (xs:anyURI) */
                        String baseURI = parts[i * 2];
                        // The first token of each pair is checked against the xs:anyURI datatype.
                        validator.validate(baseURI, XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                        /* (2) check the schema's system identifier */
                        String systemId = parts[i * 2 + 1];
                        // The second token is checked against the validator's own systemId type in
                        // the FUJ_XBRL_URI namespace.
                        validator.validate(systemId, XBRLValidator.FUJ_XBRL_URI, "systemId");
                    }
                }
                catch (XBRLDataException)
                {
                    // The first failing token ends the loop. That pair and the rest are not
                    // checked further, and one warning is issued. With an odd count as well, the
                    // same value can therefore be warned about twice.
                    reportWarning_WARNING_INVALID_SCHEMA_LOCATION_ATTRIBUTE_VALUE(sysId, docElem, schemaLocation, errHandler);
                }
            }
        }

        /// <summary>
        /// Unlike the first overload, this warning attaches the document element as the error
        /// object and takes the system identifier directly. Line and column are passed as -1.
        /// </summary>
        private static void reportWarning_WARNING_INVALID_SCHEMA_LOCATION_ATTRIBUTE_VALUE(String sysId, XmlElement docElem, String schemaLocation,
            XBRLErrorHandler errHandler)
        {
            String[] msgArgs = { schemaLocation };
            Object[] errObjs = { docElem };
            XBRLErrorHandlerUtil.warning(errHandler, new XBRLProcessorException(8226, msgArgs, errObjs, null, sysId, -1, -1));
        }
        #endregion
    }
}
