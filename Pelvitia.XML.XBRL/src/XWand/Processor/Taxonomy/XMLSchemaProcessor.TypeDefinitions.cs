/*
 * Builds the type-definition model of a taxonomy schema from XML Schema DOM elements. It covers
 * simple content, simple types, complex content, facets, base references, anyAttribute wildcards,
 * mixed flags and annotations. embedSimpleContent and embedSimpleType share one path: take the
 * first nested simpleType, resolve the base attribute, turn each schema-namespace child into a
 * facet with createFacet, then validate the result with checkFacets. Exceptions thrown by model
 * setters are caught and passed to dataModelCreationError, so processing goes on with the next
 * item. Facet validation failures become XBRLProcessorException reports sent to errHandler.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Processor.Instance;
using Pelvitia.XML.XBRL.XWand.Processor.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy {
    public sealed partial class XMLSchemaProcessor : ProcessorBase {
        /// <summary>
        /// ERROR_NAME_OF_DERIVED_TYPE_NOT_SPECIFIED
        /// </summary>
        private void reportError_ERROR_NAME_OF_DERIVED_TYPE_NOT_SPECIFIED(XMLSchema schema, XmlElement simpleTypeElem) {
            // The schema's SystemId names the source document in the report, and line and column
            // are passed as -1.
            string sourceName = schema.SystemId;
            String[] params_Renamed = new String[0];
            // No message parameters are given; the offending simpleType element is the only
            // supplement object, so handlers find the location through it.
            Object[] suppleObjs_Renamed = new Object[]{simpleTypeElem};
            XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12340, params_Renamed, suppleObjs_Renamed, null, sourceName, -1, -1));
        }

        /// <summary>
        /// Fills a SimpleContent model from its restriction or extension element. The steps run in
        /// a fixed order: nested simpleType, base, then facets and attributes, then the facet
        /// check.
        /// </summary>
        private void embedSimpleContent(XMLSchema schema, SimpleContent conType, XmlElement elem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            // simpleType
            XmlNodeList childElems = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_SIMPLE_TYPE);
            if (childElems.Count > 0) {
                if (conType.Extension == false) {
                    // Only the first nested simpleType is used; any further ones are ignored here.
                    XmlElement childSimpleType = (XmlElement)childElems.Item(0);
                    // createSimpleType may return null, and in that case ChildSimpleType is left
                    // unset.
                    SimpleType st = createSimpleType(schema, childSimpleType, xbrlDocToDupPrefixSetMap);
                    if (st != null) {
                        try {
                            conType.ChildSimpleType = st;
                        } catch (System.SystemException ex) {
                            // A rejected assignment is reported against the content element and
                            // does not stop the rest of the embedding.
                            dataModelCreationError(ex, elem);
                        }
                    }
                } else {
                    //	            extension要素のchildrenに対しchildSimpleType属性は定義できない
                }
            }

            // base
            embedBaseAttribute(schema, conType, elem);

            // facet
            bool procQName = xbrlDocToDupPrefixSetMap.containsKey(schema) && xbrlDocToDupPrefixSetMap.get(schema).Count > 0 && isQName(conType);
            // procQName, computed just above, depends on the base that embedBaseAttribute has just
            // set, because isQName reads BaseNamespaceURI and BaseLocalName. It is true only when
            // this schema has a non-empty duplicate-prefix set and the base resolves to the QName
            // primitive.
            for (System.Xml.XmlNode node = elem.FirstChild; node != null; node = node.NextSibling) {
                // Comments and whitespace text have an empty namespace URI and fail this test, so
                // the cast below only sees nodes in the XML Schema namespace.
                if (node.NamespaceURI != null && node.LocalName != null && XBRLStringManager.isXmlSchemaNsURI(node.NamespaceURI)) {
                    XmlElement child = (XmlElement)node;
                    // Every child is offered to createFacet first. A null result means the element
                    // is not a facet, and it falls through to the attribute branches; the nested
                    // simpleType matches none of them and is skipped.
                    Facet f = createFacet(schema, child, procQName, xbrlDocToDupPrefixSetMap);
                    if (f != null) {
                        // For an extension, facets are still built (and enumeration prefixes may
                        // be rewritten) but are never attached.
                        if (conType.Extension == false) {
                            try {
                                conType.addFacet(f);

                            } catch (System.SystemException ex) {
                                dataModelCreationError(ex, elem);
                            }
                        } else {
                            //	            extension要素のchildrenに対しbaseType属性は定義できない
                        }
                    } else if (child.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE)) {
                        // Attribute declarations are added for both restriction and extension.
                        addAttrDecl(schema, conType, child, xbrlDocToDupPrefixSetMap);
                    } else if (conType.AnyAttr == null && child.LocalName.Equals(XBRLWords_Fields.W_ANYATTRIBUTE)) {
                        embedAnyAttribute(schema, conType, child);
                    } else if (child.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE_GROUP)) {
                        // Attribute group references are recorded with the reference maps so they
                        // can be resolved against their declarations.
                        embedAttrGroupRef(schema, conType, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap);
                    }
                }
            }

            // Facets are validated only for a restriction, because an extension never has any
            // attached.
            if (conType.Extension == false) {
                checkFacets(schema, conType);
            }
        }

        /// <summary>
        /// Runs the model's own facet validation through DerivedTypeInt. The cast fails with
        /// InvalidCastException if the type does not implement that interface. Only
        /// XBRLDataException is caught and converted; anything else propagates.
        /// </summary>
        private void checkFacets(XMLSchema schema, DerivedType type) {
            try {
                ((DerivedTypeInt) type).checkFacets();
            } catch (XBRLDataException e) {
                // For code 4218 the exception carries the offending facet as its first supplement
                // object. It is reported as 12809 with the facet name as the single parameter.
                if (e.Code == 4218) {
                    FacetInt fac = (FacetInt)e.SupplementObjects[0];
                    String sourceName = schema.SystemId;
                    String[] params_Renamed = new String[]{fac.FacetName};
                    Object[] suppleObjs_Renamed = new Object[]{fac};
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(12809, params_Renamed, suppleObjs_Renamed, null, sourceName, -1, -1));
                    
                } else {
                    // ERROR (fatal)
                    // Here, it is considered that this exception is a TaxonomyException covering
                    // multiple exceptions thrown by the checking of a facet, and such exceptions are
                    // regarded as low-level (not so important).
                    //
                    // As you see, we intentionally use the high-level error code when converting this
                    // low-level exception info.
                    int code = (type is SimpleType) ? 12808 : 12807;
                    // The remaining codes carry the low-level message as the parameter and the
                    // whole type as the supplement. The code is 12808 for a SimpleType and 12807
                    // for other derived types.
                    String sourceName = schema.SystemId;
                    String[] params_Renamed = new String[]{e.Message};
                    Object[] suppleObjs_Renamed = new Object[]{type};
                    XBRLErrorHandlerUtil.error(errHandler, new XBRLProcessorException(code, params_Renamed, suppleObjs_Renamed, null, sourceName, -1, -1));
                }
            }
        }

        /// <summary>
        /// Fills a SimpleType from its restriction element. It follows the same sequence as
        /// embedSimpleContent but has no extension case, so facets are always attached and always
        /// checked. Attribute, anyAttribute and attributeGroup children are not handled here.
        /// </summary>
        private void embedSimpleType(XMLSchema schema, SimpleType simpleType, XmlElement elem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            // simpleType
            XmlNodeList childElems = XMLUtils.getChildElementsByTagNameNS(elem, XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI, XBRLWords_Fields.W_SIMPLE_TYPE);
            if (childElems.Count > 0) {
                // Only the first nested simpleType is used as the child type.
                XmlElement childSimpleType = (XmlElement)childElems.Item(0);
                // A null result from createSimpleType leaves ChildSimpleType untouched.
                SimpleType st = createSimpleType(schema, childSimpleType, xbrlDocToDupPrefixSetMap);
                if (st != null) {
                    try {
                        simpleType.ChildSimpleType = st;
                    } catch (System.SystemException ex) {
                        dataModelCreationError(ex, elem);
                    }
                }
            }

            // base
            embedBaseAttribute(schema, simpleType, elem);

            // facet
            bool procQName = xbrlDocToDupPrefixSetMap.containsKey(schema) && xbrlDocToDupPrefixSetMap.get(schema).Count > 0 && isQName(simpleType);
            // Children that createFacet does not recognise, such as the nested simpleType or an
            // annotation, return null and are skipped.
            for (System.Xml.XmlNode node = elem.FirstChild; node != null; node = node.NextSibling) {
                if (node.NamespaceURI != null && node.LocalName != null && XBRLStringManager.isXmlSchemaNsURI(node.NamespaceURI)) {
                    XmlElement child = (XmlElement)node;
                    Facet f = createFacet(schema, child, procQName, xbrlDocToDupPrefixSetMap);
                    if (f != null) {
                        try {
                            simpleType.addFacet(f);
                        } catch (System.SystemException ex) {
                            // Unlike embedSimpleContent, a failed addFacet is reported against the
                            // facet element itself rather than the parent.
                            dataModelCreationError(ex, child);
                        }
                    }
                }
            }

            // The check runs even when no facets were added, so a base-only type is still
            // validated.
            checkFacets(schema, simpleType);
        }

        /// <summary>
        /// The owning schema is taken from the type itself and passed to the shared overload.
        /// </summary>
        private void embedAnnotations(DerivedType type, XmlElement typeElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            XMLSchema schema = type.OwnerXMLSchema;
            embedAnnotations(schema, type, typeElem, xbrlDocToDupPrefixSetMap);
        }

        /// <summary>
        /// The owning schema is taken from the attribute declaration and passed to the shared
        /// overload.
        /// </summary>
        private void embedAnnotations(AttrDecl attrDecl, XmlElement attrElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            XMLSchema schema = attrDecl.OwnerXMLSchema;
            embedAnnotations(schema, attrDecl, attrElem, xbrlDocToDupPrefixSetMap);
        }

        /// <summary>
        /// The owning schema is taken from the attribute group declaration and passed to the shared
        /// overload.
        /// </summary>
        private void embedAnnotations(AttrGroupDecl attrGroup, XmlElement agrElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            XMLSchema schema = attrGroup.OwnerXMLSchema;
            embedAnnotations(schema, attrGroup, agrElem, xbrlDocToDupPrefixSetMap);
        }

        /// <summary>
        /// Each annotation found by getAnnotations is added on its own. One that is rejected is
        /// reported with no element context, and the loop goes on with the rest.
        /// </summary>
        private void embedAnnotations(XMLSchema schema, AnnotationHolder annHolder, XmlElement elem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            Annotation[] anns = getAnnotations(schema, elem, xbrlDocToDupPrefixSetMap);
            for (int i = 0, imax = anns.Length; i < imax; i++) {
                try {
                    annHolder.addAnnotation(anns[i]);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, null);
                }
            }
        }

        /// <summary>
        /// Decides whether QName prefix processing applies to a derived type's values. It returns
        /// false when the owning taxonomy set has no validator or when no base local name is set.
        /// The cast to TaxonomySetImpl assumes the taxonomy set is that implementation.
        /// </summary>
        private bool isQName(DerivedType type) {
           TaxonomySet tax = type.OwnerXMLSchema.OwnerTaxonomySet;
           XBRLValidator validator = ((TaxonomySetImpl) tax).Validator;
	        // The base namespace may be null here, for example after an unresolved prefix; the
	        // validator is still asked with that value.
	        return validator != null && type.BaseLocalName != null && validator.getPrimitiveType(type.BaseNamespaceURI, type.BaseLocalName) == XBRLValidator.PRIMITIVE_TYPE_QNAME;
        }

        /// <summary>
        /// Maps a schema facet element to a facet model by its local name and returns null for any
        /// other name. The same call therefore also tells facets apart from attribute, group and
        /// annotation children.
        /// </summary>
        private Facet createFacet(XMLSchema schema, XmlElement facetElem, bool procQName, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap) {
            // prefixSet may be null when the schema has no entry in the map; it is only used by
            // the enumeration branch.
            SetSupport prefixSet = xbrlDocToDupPrefixSetMap.get(schema);
            // XmlElement.GetAttribute returns an empty string when value is absent, so the facet
            // setter receives "" rather than null.
            String value_Renamed = facetElem.GetAttribute(XBRLWords_Fields.W_VALUE);
            // fixed is compared with null below, so an absent attribute leaves the facet's Fixed
            // as created.
            String fixed_Renamed = XMLUtils.getAttribute(facetElem, XBRLWords_Fields.W_FIXED);

            if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MIN_EXCLUSIVE)) {
                MinExclusive facet = schema.createMinExclusive();
                try {
                    // If the setter rejects the value, the error is reported and the facet is
                    // still returned without that value.
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    // Only an exact match with W_TRUE gives true; any other value present gives
                    // false.
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MIN_INCLUSIVE)) {
                MinInclusive facet = schema.createMinInclusive();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MAX_EXCLUSIVE)) {
                MaxExclusive facet = schema.createMaxExclusive();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MAX_INCLUSIVE)) {
                MaxInclusive facet = schema.createMaxInclusive();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_TOTAL_DIGITS)) {
                TotalDigits facet = schema.createTotalDigits();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_FRACTION_DIGITS)) {
                FractionDigits facet = schema.createFractionDigits();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_LENGTH)) {
                Length facet = schema.createLength();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MIN_LENGTH)) {
                MinLength facet = schema.createMinLength();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_MAX_LENGTH)) {
                MaxLength facet = schema.createMaxLength();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_ENUMERATION)) {
                // for QName
                if (procQName || m_qNameResolver != null) {
                    value_Renamed = XBRLUtils.changePrefixIfNeeded(schema, facetElem, XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_VALUE, value_Renamed, procQName, prefixSet, null, errHandler, m_qNameResolver);
                }

                // Enumeration and pattern do not read the fixed attribute, unlike the other
                // facets.
                Enumeration facet = schema.createEnumeration();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_WHITE_SPACE)) {
                WhiteSpace facet = schema.createWhiteSpace();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                if (fixed_Renamed != null) {
                    facet.Fixed = fixed_Renamed.Equals(XBRLWords_Fields.W_TRUE);
                }
                return facet;
            } else if (facetElem.LocalName.Equals(XBRLWords_Fields.W_PATTERN)) {
                Pattern facet = schema.createPattern();
                try {
                    facet.Value = value_Renamed;
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, facetElem);
                }
                return facet;
            }
            // Reached for non-facet children such as attribute, anyAttribute, simpleType or
            // annotation.
            return null;
        }

        /// <summary>
        /// Resolves the base attribute into a namespace and local name on a content type. For
        /// base=" xs:decimal " the value trims to "xs:decimal", the local name is "decimal", the
        /// prefix is "xs", and the namespace is looked up from the declarations in scope at elem.
        /// </summary>
        private void embedBaseAttribute(XMLSchema schema, ContentType conType, XmlElement elem) {
            String base_Renamed = Utils.trim(elem.GetAttribute(XBRLWords_Fields.W_BASE));
            String localBase = XMLUtils.getLocalName(base_Renamed);
            String prefix = XMLUtils.getNamespacePrefix(base_Renamed);
            // The namespace is only looked up when a local name exists; an empty URI is then
            // treated as no namespace.
            String ns = localBase.Length > 0 ? XMLUtils.getNamespaceURI(elem, prefix) : null;
            if (ns != null && ns.Length == 0) {
                ns = null;
            }
            // A missing or empty base sets nothing and reports nothing.
            if (localBase.Length == 0) {
                // null
            } else if (ns == null) {
                // ERROR (fatal)
                reportError_ERROR_NO_NAMESPACE_DECL(schema, elem, prefix);
            }
            // Even after an unresolved-prefix report, the base is still set, with a null
            // namespace.
            if (localBase.Length > 0) {
                if (ns != null)
                    ns = String.Intern(ns);
                try {
                    // Both parts are interned before storing.
                    conType.setBase(ns, String.Intern(localBase));
                    // The prefix is registered with the schema only when the namespace was
                    // resolved.
                    if (ns != null)
                        registNamespacePrefix(schema, elem, prefix, ns);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
        }

        // For XML Schema 1.1 Candidate - restrictionType/mixed
        private void embedMixedAttributeOfComplexType(XMLSchema schema, ComplexContent conType, XmlElement elem) {
            // The flag changes only when mixed is present and not blank. An exact W_TRUE gives
            // true and any other text gives false; otherwise the model's default stays.
            String _mixed = Utils.trim(elem.GetAttribute(XBRLWords_Fields.W_MIXED));
            if (_mixed.Length > 0) {
                try {
                    conType.MixedOfComplexType = XBRLWords_Fields.W_TRUE.Equals(_mixed);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
        }

        // For XML Schema 1.1 Candidate - complexContent/restriction/mixed
        private void embedMixedAttributeOfComplexContent(XMLSchema schema, ComplexContent conType, XmlElement elem) {
            // Same rule as the complexType mixed flag, but the result goes to
            // MixedOfComplexContent, which is kept apart from it.
            String _mixed = Utils.trim(elem.GetAttribute(XBRLWords_Fields.W_MIXED));
            if (_mixed.Length > 0) {
                try {
                    conType.MixedOfComplexContent = XBRLWords_Fields.W_TRUE.Equals(_mixed);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
        }

        /// <summary>
        /// Same resolution as the ContentType overload, applied to a SimpleType's base. A separate
        /// overload exists because setBase is called on a different model type.
        /// </summary>
        private void embedBaseAttribute(XMLSchema schema, SimpleType simpleType, XmlElement elem) {
            String base_Renamed = Utils.trim(elem.GetAttribute(XBRLWords_Fields.W_BASE));
            String localBase = XMLUtils.getLocalName(base_Renamed);
            String prefix = XMLUtils.getNamespacePrefix(base_Renamed);
            String ns = localBase.Length > 0 ? XMLUtils.getNamespaceURI(elem, prefix) : null;
            if (ns != null && ns.Length == 0) {
                ns = null;
            }
            if (localBase.Length == 0) {
                // null
            } else if (ns == null) {
                // ERROR (fatal)
                reportError_ERROR_NO_NAMESPACE_DECL(schema, elem, prefix);
            }
            if (localBase.Length > 0) {
                if (ns != null)
                    ns = String.Intern(ns);
                try {
                    simpleType.setBase(ns, String.Intern(localBase));
                    if (ns != null)
                        registNamespacePrefix(schema, elem, prefix, ns);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
        }

        /// <summary>
        /// The wildcard model is attached to the content type before its attributes are read, so
        /// AnyAttr is already non-null while they are filled in.
        /// </summary>
        private void embedAnyAttribute(XMLSchema schema, ContentType conType, XmlElement elem) {
            AnyAttr anyAttr = schema.createAnyAttr();
            conType.AnyAttr = anyAttr;
            embedAnyAttribute_sub(schema, anyAttr, elem);
        }

        /// <summary>
        /// namespace and processContents are copied only when present, and interned. Absent ones
        /// keep the model defaults.
        /// </summary>
        private void embedAnyAttribute_sub(XMLSchema schema, AnyAttr anyAttr, XmlElement elem) {
            String ns = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_NAMESPACE);
            String proc = XMLUtils.getAttribute(elem, XBRLWords_Fields.W_PROCESS_CONTENTS);
            if (ns != null) {
                try {
                    anyAttr.Namespace = String.Intern(ns);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
            if (proc != null) {
                try {
                    anyAttr.ProcessContents = String.Intern(proc);
                } catch (System.SystemException ex) {
                    dataModelCreationError(ex, elem);
                }
            }
        }

        /// <summary>
        /// Fills a ComplexContent from its restriction or extension element. The base attribute is
        /// read here only when restriction is true.
        /// </summary>
        private void embedComplexContent(XMLSchema schema, ComplexContent conType, XmlElement elem, RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap, bool restriction) {
            if (restriction) {
                embedBaseAttribute(schema, conType, elem);
            }
            for (System.Xml.XmlNode node = elem.FirstChild; node != null; node = node.NextSibling) {
                if (node.NamespaceURI != null && node.LocalName != null && XBRLStringManager.isXmlSchemaNsURI(node.NamespaceURI)) {
                    XmlElement child = (XmlElement)node;

                    // Only the first choice, sequence or all becomes the model group; once
                    // ModelGroup is set, later ones match no branch and are dropped.
                    if (conType.ModelGroup == null && child.LocalName.Equals(XBRLWords_Fields.W_CHOICE)) {
                        Choice choice = schema.createChoice();
                        embedComplexContent_modelGroup(schema, conType, choice, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);

                    } else if (conType.ModelGroup == null && child.LocalName.Equals(XBRLWords_Fields.W_SEQUENCE)) {
                        Sequence sequence = schema.createSequence();
                        embedComplexContent_modelGroup(schema, conType, sequence, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);

                    } else if (conType.ModelGroup == null && child.LocalName.Equals(XBRLWords_Fields.W_ALL)) {
                        All all = schema.createAll();
                        embedComplexContent_modelGroup(schema, conType, all, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);

                    } else if (conType.GroupRef == null && child.LocalName.Equals(XBRLWords_Fields.W_GROUP)) {
                        // Likewise, only the first group reference is embedded while GroupRef is
                        // still null.
                        embedComplexContent_groupRef(schema, conType, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap);

                    } else if (child.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE)) {
                        addAttrDecl(schema, conType, child, xbrlDocToDupPrefixSetMap);

                    } else if (conType.AnyAttr == null && child.LocalName.Equals(XBRLWords_Fields.W_ANYATTRIBUTE)) {
                        // As with simple content, a second anyAttribute is ignored.
                        embedAnyAttribute(schema, conType, child);

                    } else if (child.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE_GROUP)) {
                        // Unlike the simple paths, no facet check follows this loop; complex
                        // content carries no facets here.
                        embedAttrGroupRef(schema, conType, child, elemRefToElemDeclIdMap, elemRefToElemRefElemMap);

                    } else if (child.LocalName.Equals(XBRLWords_Fields.W_ANNOTATION)) {
                        // DO NOTHING
                    }
                }
            }
        }
    }
}
