/*
 * Builds schema model objects from XML Schema DOM elements: attribute declarations, global simple
 * and complex types, model groups, attribute groups with their references, and annotations. Each
 * embed method reads values from the source element and sets them on the matching model object.
 * Exceptions from setters go to dataModelCreationError and processing moves on. Missing names and
 * unbound prefixes are reported to errHandler as XBRLProcessorException codes. Attribute group
 * references are not resolved here; each AttrGroupRef is recorded with its QName and its source
 * element in the two maps passed through, and xbrlDocToDupPrefixSetMap lets changePrefixIfNeeded
 * rewrite prefixes in default and fixed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Processor.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Processor.Taxonomy
{
    using XML = System.Xml;

    public sealed partial class XMLSchemaProcessor : ProcessorBase
    {
        /// <summary>
        /// All attributes are read, and all errors reported, before any property is set. Nothing
        /// returns early, so a declaration with neither name nor ref still receives its other
        /// values, its annotations and its inline simpleType.
        /// </summary>
        private void embedAttrDecl(XMLSchema schema, AttrDecl attrDecl,
                XML.XmlElement attrElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // Only the first inline simpleType child is used further down; any others are ignored.
            XML.XmlNodeList simpleTypeElems = XMLUtils.getChildElementsByTagNameNS(attrElem,
                                     XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                                     XBRLWords_Fields.W_SIMPLE_TYPE);
            // Each of these values is set on attrDecl only when it is non-null, so properties with
            // no source value are left untouched.
            String valDefault = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_DEFAULT);
            String valFixed = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_FIXED);
            String valForm = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_FORM);
            String valName = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_NAME);
            String valId = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_ID);

            // ref and type are trimmed QNames that are split into prefix and local name. The URI
            // is looked up only when a local name exists, so an absent ref leaves refUri null.
            // Example: ref="p:foo" gives prefix p, local name foo, and the URI that p is bound to
            // in the scope of attrElem.
            String ref_Renamed = Utils.trim(
                attrElem.GetAttribute(XBRLWords_Fields.W_REF));
            String refLocalName = XMLUtils.getLocalName(ref_Renamed);
            String refPrefix = XMLUtils.getNamespacePrefix(ref_Renamed);
            String refUri = refLocalName.Length > 0
                ? XMLUtils.getNamespaceURI(attrElem, refPrefix)
                : null;

            String type = Utils.trim(
                attrElem.GetAttribute(XBRLWords_Fields.W_TYPE));
            String typeLocalName = XMLUtils.getLocalName(type);
            String typePrefix = XMLUtils.getNamespacePrefix(type);
            String typeUri = typeLocalName.Length > 0
                ? XMLUtils.getNamespaceURI(attrElem, typePrefix)
                : null;

            String use = XMLUtils.getAttribute(attrElem,
                                     XBRLWords_Fields.W_USE);

            // The QName-type test on the declared type runs only when there is a default or fixed
            // value and the map has a non-empty duplicate-prefix set for this schema. Otherwise
            // isQNameDefVal stays false.
            bool isQNameDefVal = false;
            if ((valDefault != null || valFixed != null) &&
                xbrlDocToDupPrefixSetMap.containsKey(schema) &&
                xbrlDocToDupPrefixSetMap.get(schema).Count > 0)
            {
                isQNameDefVal = isQNameDecl(schema, attrElem);
            }

            // An empty looked-up URI is treated like a missing binding. The checks below therefore
            // report a missing namespace declaration for it, and setRef and setType receive null.
            if (refUri != null && refUri.Length == 0)
            {
                refUri = null;
            }
            if (typeUri != null && typeUri.Length == 0)
            {
                typeUri = null;
            }

            // 12819: ERROR: Name and ref of attribute declaration are both not specified.
            if (valName == null && refLocalName.Length == 0)
            {
                // Reporting this error does not stop processing; the rest of the declaration is
                // still filled in.
                reportError_ERROR_NAME_AND_REF_OF_ATTR_DECL_NOT_SPECIFIED(
                        schema, attrElem);
            }
            if (refUri == null && refLocalName.Length > 0)
            {
                // 12323: ERROR: No namespace declaration for the specified prefix.
                reportError_ERROR_NO_NAMESPACE_DECL(schema, attrElem, refPrefix);
            }
            if (typeUri == null && typeLocalName.Length > 0)
            {
                // 12323: ERROR: No namespace declaration for the specified prefix.
                reportError_ERROR_NO_NAMESPACE_DECL(schema, attrElem, typePrefix);
            }

            if (valDefault != null)
            {
                // The prefix is rewritten when the declared type is a QName type under duplicate
                // prefixes, or whenever a QName resolver is set. Empty values are passed through
                // unchanged.
                if ((isQNameDefVal || m_qNameResolver != null) && valDefault.Length > 0)
                {
                    valDefault = changePrefixIfNeeded(schema, attrElem,
                            XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_DEFAULT,
                            valDefault, isQNameDefVal, xbrlDocToDupPrefixSetMap);
                }
                // A setter failure is logged against attrElem, and the remaining attributes are
                // still set.
                try
                {
                    attrDecl.Default = (valDefault);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (valFixed != null)
            {
                if ((isQNameDefVal || m_qNameResolver != null) && valFixed.Length > 0)
                {
                    valFixed = changePrefixIfNeeded(schema, attrElem,
                            XBRLWords_Fields.W_EMPTY, XBRLWords_Fields.W_FIXED,
                                valFixed, isQNameDefVal, xbrlDocToDupPrefixSetMap);
                }
                try
                {
                    attrDecl.Fixed = (valFixed);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (valForm != null)
            {
                try
                {
                    // form and use values are interned, as are the ref and type URIs and local
                    // names below, so equal strings share one instance.
                    attrDecl.Form = string.Intern(valForm);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (valName != null)
            {
                try
                {
                    attrDecl.Name = (valName);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (valId != null)
            {
                try
                {
                    attrDecl.Id = (valId);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (use != null)
            {
                try
                {
                    attrDecl.Use = string.Intern(use);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            // ref is set even when its URI is null, which gives a reference with no namespace. The
            // prefix is registered only when a URI was found.
            if (refLocalName.Length > 0)
            {
                if (refUri != null)
                {
                    refUri = string.Intern(refUri);
                }
                try
                {
                    attrDecl.setRef(refUri, string.Intern(refLocalName));
                    if (refUri != null)
                    {
                        registNamespacePrefix(schema, attrElem, refPrefix, refUri);
                    }
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            if (typeLocalName.Length > 0)
            {
                // setType receives a null URI when the type prefix had no binding. The prefix is
                // registered only for a resolved URI, as with ref.
                try
                {
                    if (typeUri != null)
                    {
                        typeUri = string.Intern(typeUri);
                    }
                    attrDecl.setType(typeUri, string.Intern(typeLocalName));
                    if (typeUri != null)
                    {
                        registNamespacePrefix(schema, attrElem, typePrefix, typeUri);
                    }
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, attrElem);
                }
            }

            // Annotations are embedded after every attribute and before the inline simpleType.
            embedAnnotations(attrDecl, attrElem, xbrlDocToDupPrefixSetMap);

            if (simpleTypeElems.Count > 0)
            {
                XML.XmlElement simpleTypeElem = (XML.XmlElement)simpleTypeElems.Item(0);
                SimpleType simpleType = this.createSimpleType(schema, simpleTypeElem,
                    xbrlDocToDupPrefixSetMap);
                // A null result from createSimpleType leaves no inline type on the declaration.
                // When both a type attribute and an inline simpleType exist, both are set on
                // attrDecl without any conflict check here.
                if (simpleType != null)
                {
                    try
                    {
                        attrDecl.SimpleType = (simpleType);
                    }
                    catch (SystemException e)
                    {
                        dataModelCreationError(e, attrElem);
                    }
                }
            }
        }

        private bool isQNameDecl(XMLSchema schema, XML.XmlElement elem)
        {
            bool doesExist = false;
            // The validator comes from the owning taxonomy set. With no validator, or when the
            // element's type or base type cannot be determined, the result is false.
            XBRLValidator validator = ((TaxonomySetImpl)schema.OwnerTaxonomySet).Validator;
            if (validator != null)
            {
                QName elemFullType = XMLUtils.getTypeOrBaseType(elem);
                if (elemFullType != null)
                {
                    // True only when the primitive type that the validator derives from the type
                    // QName is the QName primitive.
                    doesExist =
                       validator.getPrimitiveType(elemFullType.NamespaceURI, elemFullType.LocalName) ==
                                             XBRLValidator.PRIMITIVE_TYPE_QNAME;
                }
            }
            return doesExist;
        }

        private void reportError_ERROR_NAME_AND_REF_OF_ATTR_DECL_NOT_SPECIFIED(
                        XMLSchema schema, XML.XmlElement attrElem)
        {
            String schemaId = schema.SystemId;
            // Error 12819 carries no string arguments and uses the attribute element as its object
            // argument. The schema's system id is the location, and line and column are given as
            // -1.
            string[] args = new string[0];
            object[] objArgs = {
                attrElem };
            XBRLErrorHandlerUtil.error(errHandler,
                new XBRLProcessorException(12819, args, objArgs, null, schemaId, -1, -1));
        }

        // Subroutines to embed specific parts
        private void embedSimpleTypes(XMLSchema schema, XmlDocument xsDoc,
                        XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // Only children of the schema root are taken, so simpleTypes nested inside other
            // declarations are not added here as global types.
            XML.XmlElement schemaElem = xsDoc.DocumentElement;

            // select all global SimpleType elements.
            XML.XmlNodeList namedSimpleTypeElems =
                XMLUtils.getChildElementsByTagNameNS(schemaElem,
                             XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                             XBRLWords_Fields.W_SIMPLE_TYPE);

            for (int n = 0, num = namedSimpleTypeElems.Count; n < num; n++)
            {
                XML.XmlElement simpleTypeElem = (XML.XmlElement)namedSimpleTypeElems.Item(n);
                SimpleType simpleType = this.createSimpleType(schema, simpleTypeElem,
                                                              xbrlDocToDupPrefixSetMap);
                if (simpleType != null)
                {
                    try
                    {
                        schema.addSimpleType(simpleType);
                    }
                    catch (XBRLDataException e)
                    {
                        // On a duplicate error (4139 or 4140) the type is added a second time
                        // without its name, so it still reaches the schema unnamed. After any
                        // other XBRLDataException the type is left out. If the second add throws,
                        // that exception propagates out of this method.
                        dataModelCreationError(e, simpleTypeElem);
                        if (e.Code == 4139 || e.Code == 4140)
                        {
                            // 4139: ERROR: Same SimpleType name already in map. (Set without name)
                            // 4140: ERROR: SimpleType was already added to map. (Set without name)
                            simpleType.Name = (null);
                            schema.addSimpleType(simpleType);
                        }
                    }
                }
            }
        }

        // subroutines to embed specific parts
        private void embedContentTypes(XMLSchema schema, XML.XmlDocument xsDoc,
                           RefToQNameMap elemRefToElemDeclIdMap, IDictionary elemRefToElemRefElemMap,
                           XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            XML.XmlElement schemaElem = xsDoc.DocumentElement;

            XML.XmlNodeList complexTypeElems =
                XMLUtils.getChildElementsByTagNameNS(schemaElem,
                             XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                             XBRLWords_Fields.W_COMPLEX_TYPE);

            for (int i = 0, iend = complexTypeElems.Count; i < iend; i++)
            {
                XML.XmlElement complexTypeElem = (XML.XmlElement)complexTypeElems.Item(i);
                // Each global complexType is built with no owner arguments. The same recovery as
                // in embedSimpleTypes applies: after 4139 or 4140 the content type is added again
                // without its name.
                ContentType contentType = this.createContentType(schema, null, null,
                    complexTypeElem, elemRefToElemDeclIdMap, elemRefToElemRefElemMap,
                    xbrlDocToDupPrefixSetMap);
                if (contentType != null)
                {
                    try
                    {
                        schema.addContentType(contentType);
                    }
                    catch (XBRLDataException e)
                    {
                        dataModelCreationError(e, complexTypeElem);
                        if (e.Code == 4139 || e.Code == 4140)
                        {
                            // 4139: ERROR: Same ContentType name already in map. (Set without name)
                            // 4140: ERROR: ContentType was already added to map. (Set without name)
                            contentType.Name = (null);
                            schema.addContentType(contentType);
                        }
                    }
                }
            }
        }

        private void embedGroupDecls(XMLSchema schema, XmlDocument xsDoc,
                                RefToQNameMap elemRefToElemDeclIdMap,
                                IDictionary elemRefToElemRefElemMap,
                                XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            XML.XmlElement schemaElem = xsDoc.DocumentElement;

            XML.XmlNodeList grElems =
                XMLUtils.getChildElementsByTagNameNS(schemaElem,
                             XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                             XBRLWords_Fields.W_GROUP);

            // Each global group element becomes its own GroupDecl. References found inside are
            // recorded in the shared maps for later resolution.
            for (int i = 0, iend = grElems.Count; i < iend; i++)
            {
                XML.XmlElement grElem = (XML.XmlElement)grElems.Item(i);
                embedGroupDecl(schema, grElem, elemRefToElemDeclIdMap,
                               elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
            }
        }

        private void embedGroupDecl(XMLSchema schema, XML.XmlElement grElem,
                                RefToQNameMap elemRefToElemDeclIdMap,
                                IDictionary elemRefToElemRefElemMap,
                                XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // The group is added to the schema before its name is read, so a group whose name is
            // missing or rejected is still present. If the add itself fails, the group is still
            // filled in.
            GroupDecl group = schema.createGroupDecl();
            try
            {
                schema.addGroupDecl(group);
            }
            catch (SystemException e)
            {
                dataModelCreationError(e, grElem);
            }

            embedName(group, grElem);
            embedAnnotations(group, grElem, xbrlDocToDupPrefixSetMap);

            // Only child nodes in the XML Schema namespace are cast to XmlElement. Each
            // model-group kind is taken only while group.ModelGroup is still null, so once one has
            // been set, a later choice, sequence or all is skipped.
            for (XML.XmlNode elemChild = grElem.FirstChild;
                 elemChild != null;
                 elemChild = elemChild.NextSibling)
            {
                if (elemChild.NamespaceURI != null &&
                    elemChild.LocalName != null &&
                    XBRLStringManager.isXmlSchemaNsURI(elemChild.NamespaceURI))
                {
                    XML.XmlElement elem = (XML.XmlElement)elemChild;

                    if (group.ModelGroup == null &&
                        elem.LocalName.Equals(XBRLWords_Fields.W_CHOICE))
                    {
                        Choice choice = schema.createChoice();
                        this.embedComplexContent_modelGroup(schema, group,
                            choice, elem, elemRefToElemDeclIdMap,
                            elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
                    }
                    else if (group.ModelGroup == null &&
                        elem.LocalName.Equals(XBRLWords_Fields.W_SEQUENCE))
                    {
                        Sequence sequence = schema.createSequence();
                        this.embedComplexContent_modelGroup(schema, group,
                            sequence, elem, elemRefToElemDeclIdMap,
                            elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
                    }
                    else if (group.ModelGroup == null &&
                        elem.LocalName.Equals(XBRLWords_Fields.W_ALL))
                    {
                        All all = schema.createAll();
                        this.embedComplexContent_modelGroup(schema, group,
                            all, elem, elemRefToElemDeclIdMap,
                            elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
                    }
                }
            }
        }

        private void embedName(GroupDecl group, XML.XmlElement grElem)
        {
            // A missing name is reported and the group stays unnamed; any present value, even an
            // empty one, goes to the setter.
            String valName = XMLUtils.getAttribute(grElem,
                                     XBRLWords_Fields.W_NAME);
            if (valName == null)
            {
                // 12343: ERROR: Name attribute of group declaration is not specified.
                this.reportError_ERROR_NAME_OF_GROUP_DECL_NOT_SPECIFIED(group, grElem);
            }

            if (valName != null)
            {
                try
                {
                    group.Name = (valName);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, grElem);
                }
            }
        }

        private void reportError_ERROR_NAME_OF_GROUP_DECL_NOT_SPECIFIED(
                GroupDecl group, XML.XmlElement grElem)
        {
            // The schema used for the error location comes from the group's owner, not from a
            // parameter.
            XMLSchema schema = group.OwnerXMLSchema;
            String schemaId = schema.SystemId;
            string[] args = new string[0];
            object[] objArgs = { grElem };
            // Error 12343 carries no string arguments and uses the group element as its object
            // argument.
            XBRLErrorHandlerUtil.error(errHandler,
                new XBRLProcessorException(12343, args, objArgs, null, schemaId, -1, -1));
        }

        private void embedAttrGroupDecls(XMLSchema schema, XmlDocument xsDoc,
                                RefToQNameMap elemRefToElemDeclIdMap,
                                IDictionary elemRefToElemRefElemMap,
                                XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // Each global attributeGroup becomes its own AttrGroupDecl. Nested attributeGroup
            // children become references that are recorded in the maps.
            XML.XmlElement schemaElem = xsDoc.DocumentElement;

            // select all global AttrGroupDecl elements.
            XML.XmlNodeList agrElems =
                XMLUtils.getChildElementsByTagNameNS(schemaElem,
                             XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                             XBRLWords_Fields.W_ATTRIBUTE_GROUP);

            for (int i = 0, iend = agrElems.Count; i < iend; i++)
            {
                XML.XmlElement agrElem = (XML.XmlElement)agrElems.Item(i);
                embedAttrGroupDecl(schema, agrElem, elemRefToElemDeclIdMap,
                                   elemRefToElemRefElemMap, xbrlDocToDupPrefixSetMap);
            }
        }

        private void embedAttrGroupDecl(XMLSchema schema, XML.XmlElement agrElem,
                                RefToQNameMap elemRefToElemDeclIdMap,
                                IDictionary elemRefToElemRefElemMap,
                                XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // As with groups, the attribute group is added to the schema before its name and
            // children are read, so it is kept even if later steps report errors.
            AttrGroupDecl attrGroup = schema.createAttrGroupDecl();
            try
            {
                schema.addAttrGroupDecl(attrGroup);
            }
            catch (SystemException e)
            {
                dataModelCreationError(e, agrElem);
            }

            this.embedName(attrGroup, agrElem);
            this.embedAnnotations(attrGroup, agrElem, xbrlDocToDupPrefixSetMap);

            for (XML.XmlNode elemChild = agrElem.FirstChild;
                 elemChild != null;
                 elemChild = elemChild.NextSibling)
            {
                if (elemChild.NamespaceURI != null &&
                    elemChild.LocalName != null &&
                    XBRLStringManager.isXmlSchemaNsURI(elemChild.NamespaceURI))
                {
                    XML.XmlElement elem = (XML.XmlElement)elemChild;

                    // Only the first anyAttribute child is used while AnyAttr is still null.
                    // Attribute and attributeGroup children are taken in document order with no
                    // such limit.
                    if (attrGroup.AnyAttr == null &&
                        elem.LocalName.Equals(XBRLWords_Fields.W_ANYATTRIBUTE))
                    {
                        AnyAttr anyAttr = schema.createAnyAttr();
                        try
                        {
                            // AnyAttr is assigned before embedAnyAttribute_sub fills it. A failure
                            // in either step is logged against the attribute group element, not
                            // the anyAttribute child.
                            attrGroup.AnyAttr = (anyAttr);
                            this.embedAnyAttribute_sub(schema, anyAttr, elem);
                        }
                        catch (SystemException e)
                        {
                            dataModelCreationError(e, agrElem);
                        }
                    }
                    else if (elem.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE))
                    {
                        AttrDecl attrDecl = schema.createAttrDecl();
                        try
                        {
                            // The declaration joins the group before embedAttrDecl runs, so an
                            // exception escaping embedAttrDecl leaves a partly filled declaration
                            // in the group.
                            attrGroup.addAttrDecl(attrDecl);
                            this.embedAttrDecl(schema, attrDecl, elem, xbrlDocToDupPrefixSetMap);
                        }
                        catch (SystemException e)
                        {
                            dataModelCreationError(e, agrElem);
                        }
                    }
                    else if (elem.LocalName.Equals(XBRLWords_Fields.W_ATTRIBUTE_GROUP))
                    {
                        this.embedAttrGroupRef(schema, attrGroup, elem,
                                               elemRefToElemDeclIdMap, elemRefToElemRefElemMap);
                    }
                }
            }
        }

        private void embedName(AttrGroupDecl attrGroup, XML.XmlElement grElem)
        {
            String valName = XMLUtils.getAttribute(grElem,
                                     XBRLWords_Fields.W_NAME);
            if (valName == null)
            {
                // 12345: ERROR: Name attribute of attribute group declaration is not specified.
                this.reportError_ERROR_NAME_OF_ATTR_GROUP_DECL_NOT_SPECIFIED(attrGroup, grElem);
            }

            if (valName != null)
            {
                try
                {
                    attrGroup.Name = (valName);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, grElem);
                }
            }
        }

        private void reportError_ERROR_NAME_OF_ATTR_GROUP_DECL_NOT_SPECIFIED(
                AttrGroupDecl attrGroup, XML.XmlElement grElem)
        {
            XMLSchema schema = attrGroup.OwnerXMLSchema;
            String schemaId = schema.SystemId;
            string[] args = new string[0];
            object[] objArgs = { grElem };
            // Error 12345 has the same shape as 12343, but for attribute groups.
            XBRLErrorHandlerUtil.error(errHandler,
                new XBRLProcessorException(12345, args, objArgs, null, schemaId, -1, -1));
        }

        private void embedAttrGroupRef(XMLSchema schema, AttrGroupDecl attrGroup,
                            XML.XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap,
                            IDictionary elemRefToElemRefElemMap)
        {
            AttrGroupRef attrGroupRef = schema.createAttrGroupRef();

            String ref_Renamed = Utils.trim(
                cElem.GetAttribute(XBRLWords_Fields.W_REF));
            String refLocalName = XMLUtils.getLocalName(ref_Renamed);
            String refPrefix = XMLUtils.getNamespacePrefix(ref_Renamed);
            // Unlike embedAttrDecl, an unbound or absent ref yields an empty URI here, not null.
            String refUri = (refLocalName.Length > 0)
                ? Utils.getNonNullString(XMLUtils.getNamespaceURI(cElem, refPrefix))
                : XBRLWords_Fields.W_EMPTY;

            if (refUri.Length == 0 && refLocalName.Length > 0)
            {
                // 12323: ERROR: No namespace declaration for the specified prefix.
                this.reportError_ERROR_NO_NAMESPACE_DECL(schema, cElem, refPrefix);
            }

            // The prefix is registered even when the URI is empty or there is no ref at all.
            this.registNamespacePrefix(schema, cElem, refPrefix, refUri);

            // Regardless of attributing ref or not, add component.
            attrGroup.addAttrGroupRef(attrGroupRef);

            // The QName is stored for later resolution, and cElem is kept so that errors found
            // then can point to the source element. Example: ref="ag:common" with ag bound to U
            // records (U, common). With no ref, the entry is an empty URI and an empty local name.
            elemRefToElemDeclIdMap.putQName(attrGroupRef, refUri, refLocalName);
            elemRefToElemRefElemMap[attrGroupRef] = cElem;
        }

        /// <summary>
        /// Same steps as the overload above, except that the reference is added to a content type
        /// instead of an attribute group.
        /// </summary>
        private void embedAttrGroupRef(XMLSchema schema, ContentType conType,
                            XML.XmlElement cElem, RefToQNameMap elemRefToElemDeclIdMap,
                            IDictionary elemRefToElemRefElemMap)
        {
            AttrGroupRef attrGroupRef = schema.createAttrGroupRef();

            String ref_Renamed = Utils.trim(
                cElem.GetAttribute(XBRLWords_Fields.W_REF));
            String refLocalName = XMLUtils.getLocalName(ref_Renamed);
            String refPrefix = XMLUtils.getNamespacePrefix(ref_Renamed);
            String refUri = (refLocalName.Length > 0)
                ? Utils.getNonNullString(XMLUtils.getNamespaceURI(cElem, refPrefix))
                : XBRLWords_Fields.W_EMPTY;

            if (refUri.Length == 0 && refLocalName.Length > 0)
            {
                // 12323: ERROR: No namespace declaration for the specified prefix.
                this.reportError_ERROR_NO_NAMESPACE_DECL(schema, cElem, refPrefix);
            }

            this.registNamespacePrefix(schema, cElem, refPrefix, refUri);

            // Regardless of attributing ref or not, add component.
            conType.addAttrGroupRef(attrGroupRef);

            elemRefToElemDeclIdMap.putQName(attrGroupRef, refUri, refLocalName);
            elemRefToElemRefElemMap[attrGroupRef] = cElem;
        }

        /// <summary>
        /// Collects the documentation and appinfo children of every annotation child of elem, in
        /// document order. Other element names, non-schema namespaces and non-element nodes are
        /// skipped. An element with no annotations yields an empty array.
        /// </summary>
        private Annotation[] getAnnotations(XMLSchema schema, XML.XmlElement elem,
                        XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            ArrayList annotList = new ArrayList();
            XML.XmlNodeList annotElems =
                XMLUtils.getChildElementsByTagNameNS(elem,
                             XBRLNamespaceURIs_Fields.XML_SCHEMA_NS_URI,
                             XBRLWords_Fields.W_ANNOTATION);

            for (int n = 0, num = annotElems.Count; n < num; n++)
            {
                XML.XmlElement annotElem = (XML.XmlElement)annotElems.Item(n);
                for (XML.XmlNode elemChild = annotElem.FirstChild;
                     elemChild != null;
                     elemChild = elemChild.NextSibling)
                {
                    if (elemChild.NodeType == XmlNodeType.Element)
                    {
                        XML.XmlElement compElem = (XML.XmlElement)elemChild;
                        if (XBRLStringManager.isXmlSchemaNsURI(compElem.NamespaceURI))
                        {
                            if (XBRLWords_Fields.W_DOCUMENTATION.Equals(compElem.LocalName))
                            {
                                XSDocumentation documentation = schema.createXSDocumentation();
                                this.embedDocumentation(schema, documentation, compElem, xbrlDocToDupPrefixSetMap);
                                annotList.Add(documentation);
                            }
                            else if (XBRLWords_Fields.W_APPINFO.Equals(compElem.LocalName))
                            {
                                Appinfo appinfo = schema.createAppinfo();
                                this.embedAppinfo(schema, appinfo,
                                    compElem, xbrlDocToDupPrefixSetMap);
                                annotList.Add(appinfo);
                            }
                        }
                    }
                }
            }

            // The array is sized from the list count, so CopyTo fills it exactly.
            Annotation[] annotations = new Annotation[annotList.Count];
            annotList.CopyTo(annotations);
            return annotations;
        }

        private void embedAppinfo(XMLSchema schema, Appinfo appinfo, XML.XmlElement appElem,
                                XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            // Appinfo needs nothing beyond the shared annotation content.
            embedAnnotation(schema, appinfo, appElem, xbrlDocToDupPrefixSetMap);
        }

        private void embedDocumentation(XMLSchema schema, XSDocumentation documentation,
                            XML.XmlElement docElem, XBRLDocToDupPrefixSetMap xbrlDocToDupPrefixSetMap)
        {
            this.embedAnnotation(schema, documentation, docElem,
                                 xbrlDocToDupPrefixSetMap);

            // The language is read as xml:lang in the XML namespace, not as a plain lang
            // attribute. It is set only when present, and it is interned.
            String valLang = XMLUtils.getAttributeNS(docElem,
                                     XBRLNamespaceURIs_Fields.XML_NS_URI,
                                     XBRLWords_Fields.W_LANG);
            if (valLang != null)
            {
                try
                {
                    documentation.Language = string.Intern(valLang);
                }
                catch (SystemException e)
                {
                    dataModelCreationError(e, docElem);
                }
            }
        }
    }
}
