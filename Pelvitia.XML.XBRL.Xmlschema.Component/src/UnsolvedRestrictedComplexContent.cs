/*
 * Resolves the base type named by a complex-content restriction and fills in the target complex
 * type definition from it. The constructor only stores the target, the base's expanded name, the
 * restricting particle, the attribute uses, the attribute group names, the prohibited names, the
 * wildcard and the annotation. resolve then works through these steps in order: it finds and
 * checks the base, sets the content model, and merges attribute group uses into the local uses.
 * After that it matches those uses against the type's existing uses, applies prohibitions, checks
 * required uses and settles the attribute wildcard. Most errors are reported through
 * parser.OnError, and resolution then either goes on or falls back to an anyType or unknown base.
 * resolve returns false only when it defers the work and resets its state to 0.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component {
    using System;
    using System.Collections;
    using Pelvitia.XML.XBRL.Sax;
    using Pelvitia.XML.XBRL.Xmlschema.Parser;


    /// <para> This Class provides to bring information  of 
    /// UnsolvedRestrictedComplexContent. </para>
    public class UnsolvedRestrictedComplexContent : UnsolvedComplexType {

        /// <summary>
        /// Error code reported when attribute wildcards cannot be intersected
        /// </summary>
        private const short E_ATTR_WILDCARD_INTERSECTION = 5968;

        /// <summary>
        /// Content type that requires an empty particle instead of empty content
        /// </summary>
        private const int MIXED_CONTENT_TYPE = 4;

        /// <summary>
        /// Compositor of the model group of an empty particle
        /// </summary>
        private const int EMPTY_PARTICLE_COMPOSITOR = 3;

        /// <summary>
        /// XSCParticle about Particle
        /// </summary>
        private XSCParticle            m_particle;

        /// <summary>
        /// Stock AttributeUse
        /// </summary>
        private ArrayList            m_attrUseVec = null;

        /// <summary>
        /// AttributeGroup that has been Stocked
        /// </summary>
        private ArrayList            m_attrGroupVec = null;

        /// <summary>
        /// Cancel QName that has been stocked
        /// </summary>
        private ArrayList            m_prohibitedQName = null;

        /// <summary>
        /// XSCWildcard about Wildcard
        /// </summary>
        private XSCWildcard            m_wildcard;

        /// <summary>
        /// XSCAnnotation about Annotation
        /// </summary>
        private XSCAnnotation    m_annotation;

        /// <para> This constructor initializes attribute Variable. </para>
        /// 
        /// <param name="target"> XSCComplexTypeDefinition about 
        /// Processing Object </param>
        /// <param name="expandedName"> String[]about Expansion name </param>
        /// <param name="particle"> XSCParticle about Particle  </param>
        /// <param name="attrUseVec"> ArrayList of AttributeUse </param>
        /// <param name="attrGroupVec"> ArrayList of AttributeGroup </param>
        /// <param name="prohibitedQName"> ArrayList that has been stocked
        ///  in the cancellation QName </param>
        /// <param name="wildcard"> XSCWildcard about Wildcard </param>
        /// <param name="annotation"> XSCAnnotation about Annotation </param>
        /// <param name="isRedefineBase"> Whether this is the base of a redefinition </param>
        /// <param name="isRedefined"> Whether this is redefined </param>
        /// <param name="locator"> Locator object </param>
        public UnsolvedRestrictedComplexContent(XSCComplexTypeDefinition target,
            String[] expandedName, XSCParticle particle, 
            ArrayList attrUseVec, ArrayList attrGroupVec, 
            ArrayList prohibitedQName, XSCWildcard wildcard, 
            XSCAnnotation annotation, Boolean isRedefineBase,
            Boolean isRedefined, Locator locator)
            : base(target.namespaceNameList) {
            // m_complex is the definition being built; every later step writes its results there
            // rather than into this object.
            m_complex = target;
            // expandedName needs at least two entries: index 0 is the base type's namespace, kept
            // as its interned key in namespaceNameList, and index 1 is its local name. A shorter
            // array throws IndexOutOfRangeException here.
            m_namespaceURI = namespaceNameList.intern(expandedName[0]);
            m_localName = expandedName[1];
            m_particle = particle;
            // The lists are kept by reference, not copied, so the inserts resolve makes into the
            // attribute use list are visible to whoever passed that list in.
            m_attrUseVec = attrUseVec;
            // resolve reads each entry of the group list and of the prohibited list as a String[]
            // holding the namespace and then the local name; a null namespace means no namespace.
            m_attrGroupVec = attrGroupVec;
            m_prohibitedQName = prohibitedQName;
            m_wildcard = wildcard;
            m_annotation = annotation;
            // These flags change error handling in resolve: a redefined type may name itself as
            // its base, and it keeps going after resolveBaseType throws.
            m_isRedefineBase = isRedefineBase;
            m_isRedefined = isRedefined;
            m_locator = locator;
        }

        /// <summary>
        ///  This method resolves forecast processing
        /// </summary>
        /// <param name="dummySchema"> XSCSchema about handling Schema </param>
        /// <param name="parser"> XMLSchemaParser Object </param>
        /// <returns> The processing results true: The processing is successful.
        ///            false: A failure of the process. </returns>
        public override Boolean resolve(XSCSchema dummySchema,
                    XMLSchemaParser parser) {
            // The namespace is looked up before the RESOLVED check, so namespaceNameList must
            // still hold the key even on a repeat call.
            String uri = namespaceNameList[m_namespaceURI];
            // Only the RESOLVED state short-circuits, so a run that left the state at 0 repeats
            // every step below on the next call.
            if (m_resolved == RESOLVED) {
                return true;
            }
            // The state stays NOW_RESOLVING until one of the return points sets it to RESOLVED, or
            // back to 0 when the work is deferred.
            m_resolved = NOW_RESOLVING;
            XSCSchema schema = null;
            // A base outside the XML Schema namespace is looked up in a referenced schema, while
            // the schema namespace uses m_schema directly. If no schema is found, the type gets
            // unknown complex content and the call still returns true, since the error has already
            // been reported.
            if (!(XMLSchemaParser.XMLSCHEMA_NAMESPACE_URI.Equals(uri))) {
                schema = getReferencedSchema();
                if (schema == null) {
                    parser.OnError(XMLSchemaMessages.E_decl_not_resolved,
                                   m_locator);
                    setUnknownComplexContent(null, parser);
                    m_resolved = RESOLVED;
                    return true;
                }
            } else {
                schema = m_schema;
            }
            // This detects a type that restricts itself: same local name and same target
            // namespace, where two null namespaces also count as equal. Outside a redefinition
            // this is SRC_CT2, and the type falls back to an anyType base with a dummy particle.
            if (m_complex.getName() != null
                    && m_localName.Equals(m_complex.getName())) {

                if ((uri == null && uri == m_complex.getTargetNamespace())
                        || (uri != null
                        && uri.Equals(m_complex.getTargetNamespace()))) {

                    if (m_isRedefined == false) {
                        parser.OnError(XMLSchemaMessages.SRC_CT2, m_locator);
                        m_complex.setBaseTypeDefinition(
                            new XSCAnyType(parser.namespaceNameList));
                        setDummyParticle(m_complex, schema);
                        replaceComplexType(null, null, parser);
                        m_resolved = RESOLVED;
                        return true;
                    }
                }
            }
            // The schema's type table is tried first; getTypeDefinition(schema) is consulted only
            // when the table has no entry for this namespace and local name.
            XSCDataTypeDefinition baseType = schema.getTypeDefinitionVector(uri,
                    m_localName);
            if (baseType == null) {
                baseType = getTypeDefinition(schema);
            }
            // A reference to anyType in the schema namespace always gets a fresh XSCAnyType,
            // replacing whatever either lookup returned.
            if (XMLSchemaParser.XMLSCHEMA_NAMESPACE_URI.Equals(uri)
                    && ANY_TYPE.Equals(m_localName)) {
                baseType = new XSCAnyType(parser.namespaceNameList);
            }
            // An unknown base name ends resolution with unknown complex content, in the same way
            // as a missing referenced schema above.
            if (baseType == null) {
                parser.OnError(XMLSchemaMessages.E_decl_not_resolved, m_locator);
                setUnknownComplexContent(null, parser);
                m_resolved = RESOLVED;
                return true;
            }
            // Restricting complex content from a simple type is SRC_CT1. Like the other fatal base
            // errors, it is reported, the type falls back to anyType, and resolution is marked
            // finished.
            if (baseType.isSimpleTypeDefinition()) {
                parser.OnError(XMLSchemaMessages.SRC_CT1, m_locator);
                m_complex.setBaseTypeDefinition(
                    new XSCAnyType(parser.namespaceNameList));
                setDummyParticle(m_complex, schema);
                replaceComplexType(null, null, parser);
                m_resolved = RESOLVED;
                return true;
            }
            // For a redefined type, a base whose getBuildPosition is not BUILD_DIRECTLY is
            // reported with the base's name, plus its namespace when it has one. Resolution still
            // continues afterwards.
            if (m_isRedefined == true) {
                if (((XSCComplexTypeDefinition)baseType).getBuildPosition()!=
                                    XMLSchemaComponent.BUILD_DIRECTLY) {
                    if (((XSCComplexTypeDefinition)baseType).getTargetNamespace()
                            == null) {
                        String[] expandedName = {
                            ((XSCComplexTypeDefinition)baseType).getName()
                        };
                        parser.OnError(
                                   XMLSchemaMessages.P_REDEFINE_NOT_DIRECT,
                                   expandedName, m_locator);
                    } else {
                        String[] expandedName = {
                            ((XSCComplexTypeDefinition)baseType).getTargetNamespace(),
                            ((XSCComplexTypeDefinition)baseType).getName()
                        };
                        parser.OnError(
                                  XMLSchemaMessages.P_REDEFINE_NOT_DIRECT_NS,
                                  expandedName, m_locator);
                    }
                }
            }
            // A base with no base of its own is resolved in place through resolveBaseType before
            // its content is inspected.
            XSCDataTypeDefinition baseofbase =
                                ((XSCComplexTypeDefinition)baseType).getBaseTypeDefinition();
            if (baseofbase == null) {
                try {
                    resolveBaseType(
                        ((XSCComplexTypeDefinition)baseType).getTargetNamespace(),
                        ((XSCComplexTypeDefinition)baseType).getName(),
                        schema, parser);
                } catch (XMLSchemaException e) {
                    // Only outside a redefinition does an exception end resolution here. For a
                    // redefined type the exception is dropped, and the second null check below
                    // decides what happens.
                    if (m_isRedefined == false) {
                        parser.OnError(e.ErrorCode, e.Message, m_locator);
                        m_complex.setBaseTypeDefinition(
                            new XSCAnyType(parser.namespaceNameList));
                        setDummyParticle(m_complex, schema);
                        m_resolved = RESOLVED;
                        return true;
                    }
                }
            }
            // This is read again because resolveBaseType may have set it. If it is still null, the
            // chain could not be resolved and the type's base becomes an
            // XSCUnknownComplexTypeDefinition.
            baseofbase = ((XSCComplexTypeDefinition)baseType).
                                getBaseTypeDefinition();
            if (baseofbase == null) {
                parser.OnError(XMLSchemaMessages.E_decl_not_resolved,
                               m_locator);
                XSCUnknownComplexTypeDefinition unknowncomplex =
                        new XSCUnknownComplexTypeDefinition(
                            schema, parser.namespaceNameList);
                m_complex.setBaseTypeDefinition(unknowncomplex);
                setDummyParticle(m_complex, schema);
                replaceComplexType(null, null, parser);
                m_resolved = RESOLVED;
                return true;
            }
            // Complex content cannot restrict a base with simple content (SRC_CT_1_2_2). This is
            // detected either from the base's content type or from the base's own base being a
            // simple type.
            if (((XSCComplexTypeDefinition)baseType).getContentType() ==
                                XMLSchemaComponent.CONTENT_TYPE_SIMPLE
                || baseofbase.isSimpleTypeDefinition()) {
                parser.OnError(XMLSchemaMessages.SRC_CT_1_2_2, m_locator);
                m_complex.setBaseTypeDefinition(
                    new XSCAnyType(parser.namespaceNameList));
                setDummyParticle(m_complex, schema);
                replaceComplexType(null, null, parser);
                m_resolved = RESOLVED;
                return true;
            }
            // getFinal is a bit mask. A base that is final for restriction is reported, but the
            // derivation is still built.
            if ((((XSCComplexTypeDefinition)baseType).getFinal() 
                    & XMLSchemaComponent.DERIVATION_RESTRICTION) 
                    == XMLSchemaComponent.DERIVATION_RESTRICTION) {
                parser.OnError(
                                   XMLSchemaMessages.P_DERIVE_BASE_FINAL,
                                   m_locator);

            }
            // Either call can defer the whole resolution: checkCompleteComplex returning true, or
            // copyAttributeUses returning false, resets the state to 0 and returns false before
            // the base is set. An XMLSchemaException from either call is only reported, and
            // resolution continues.
            try {
                if (checkCompleteComplex((XSCComplexTypeDefinition)baseType,
                                                parser)) {
                    m_resolved = 0;
                    return false;
                } else if (!XSCComplexTypeDefinitionFactory.copyAttributeUses(
                    (XSCComplexTypeDefinition)baseType, m_complex,
                    parser.m_context.m_root)) {
                    m_resolved = 0;
                    return false;
                }
            } catch (XMLSchemaException e) {
                parser.OnError(e.ErrorCode, e.Message, m_locator);
            }
            m_complex.setBaseTypeDefinition(baseType);
            XSCComplexTypeDefinition baseComplex
                            = (XSCComplexTypeDefinition)baseType;
            // The base can be empty if its content type is CONTENT_TYPE_EMPTY, or if its content
            // model is an XSCParticle whose Emptiable is true. Any other content model counts as
            // not emptiable.
            Boolean isEmptible = false;
            if (baseComplex.getContentType()
                    == XMLSchemaComponent.CONTENT_TYPE_EMPTY) {
                isEmptible = true;
            } else {
                XMLSchemaComponent baseContentModel
                                    = baseComplex.getContentModel();
                if (baseContentModel is XSCParticle) {
                    if (((XSCParticle)baseContentModel).Emptiable) {
                        isEmptible = true;
                    }
                }
            }
            // With no particle, or a particle without a term, the restriction has empty content.
            // That is SRC_CT_1_4 unless the base can be empty, and setParticle installs the empty
            // content in both cases.
            if (m_particle == null) {
                if (!isEmptible) {
                    parser.OnError(XMLSchemaMessages.SRC_CT_1_4, m_locator);
                }
                setParticle(schema);
            } else {
                XMLSchemaComponent term = m_particle.getTerm();
                if (term == null) {
                    if (!isEmptible) {
                        parser.OnError(XMLSchemaMessages.SRC_CT_1_4, m_locator);
                    }
                    setParticle(schema);
                } else if (term is XSCModelGroup) {
                    // A sequence or all group with zero particles is empty whatever its
                    // occurrence. A choice with zero particles counts as empty only when minOccurs
                    // is 0, so an empty choice with minOccurs 1 is kept as the content model.
                    int compositor = ((XSCModelGroup)term).getCompositor();
                    Boolean isTermEmpty = false;
                    if (compositor == XSCModelGroup.COMPOSITOR_SEQUENCE
                            || compositor == XSCModelGroup.COMPOSITOR_ALL) {
                        if (((XSCModelGroup)term).ParticlesVector.Count == 0) {
                            isTermEmpty = true;
                        }
                    } else if (compositor == XSCModelGroup.COMPOSITOR_CHOICE) {
                        if (m_particle.getMinOccurs() == 0
                            && ((XSCModelGroup)term).ParticlesVector.Count == 0) {
                            isTermEmpty = true;
                        }
                    }
                    if (isTermEmpty) {
                        if (!isEmptible) {
                            parser.OnError(XMLSchemaMessages.SRC_CT_1_4,
                                           m_locator);
                        }
                        setParticle(schema);
                    } else {
                        // A non-empty particle is installed as given, and a pair of the type and
                        // its locator is appended to parser.m_context.m_restrictedComplex.
                        m_complex.setContentModel(m_particle);
                        parser.m_context.m_restrictedComplex.Add(new Object[] {
                            m_complex,m_locator
                        });
                    }
                }
            }
            // The annotation is added after the content model and before any attribute work.
            m_complex.addAnnotation(m_annotation);
            // Attribute groups are walked from last to first. Each group's uses are copied,
            // checked against m_attrUseVec and inserted at its front, so the list grows during
            // this loop and each group is also checked against uses already taken from other
            // groups.
            int size = this.m_attrGroupVec.Count;
            XSCWildcard baseWildcard = null;
            while (--size >= 0) {
                String[] nameArray = (String[])this.m_attrGroupVec[size];
                // nameArray[0] is the group's namespace and nameArray[1] its local name. The
                // referenced schema's table is tried first, then getAttributeGroupDefinition,
                // which runs even when no schema was found.
                XSCSchema referSchema = getReferencedSchema(nameArray[0]);
                XSCAttributeGroupDefinition attrGroup = null;
                if (referSchema != null) {
                    attrGroup = referSchema.getAttributeGroupDefinitionVector(
                            nameArray[0], nameArray[1]);
                }
                if (attrGroup == null) {
                    attrGroup = getAttributeGroupDefinition(
                            nameArray[0], nameArray[1], referSchema);
                }
                // A missing group is reported with its local name only (SRC_ATT_GROUP3) when it
                // has no namespace, and with both parts (SRC_ATT_GROUP4) otherwise. The group is
                // then skipped and the loop moves on.
                if (attrGroup == null) {
                    if (nameArray[0] == null) {
                        String[] expandedNameArray = { nameArray[1] };
                        parser.OnError(XMLSchemaMessages.SRC_ATT_GROUP3,
                                expandedNameArray, m_locator);
                    } else {
                        parser.OnError(XMLSchemaMessages.SRC_ATT_GROUP4,
                                       nameArray, m_locator);
                    }
                } else {
                    ArrayList attrUse = attrGroup.AttributeUse;

                    int useSize = attrUse.Count;
                    // tmpUseArray receives copies of the group's uses made for m_complex. A false
                    // result from the copy defers resolution, as the base copy above does.
                    XSCAttributeUse[] tmpUseArray
                            = new XSCAttributeUse[useSize];
                    if (useSize > 0) {
                        try {
                            if (!XSCComplexTypeDefinitionFactory.
                                    copyAttributeUses(m_complex, attrUse,
                                                      tmpUseArray,
                                                      referSchema)) {
                                m_resolved = 0;
                                return false;
                            }
                        } catch (XMLSchemaException e) {
                            parser.OnError(e.ErrorCode, e.Message, m_locator);
                        }
                    }
                    for (int useCnt = 0; useCnt < useSize; useCnt++) {
                        String localName
                            = tmpUseArray[useCnt].getAttributeDeclaration
                                  ().getName();
                        String uriName
                            = tmpUseArray[useCnt].getAttributeDeclaration
                                  ().getTargetNamespace();
                        // A group use whose name and namespace match any use already in
                        // m_attrUseVec is reported (SRC_CT3 without a namespace, SRC_CT4 with one)
                        // and dropped. For example, if the restriction declares "a" locally and a
                        // group also has "a", only the local "a" remains.
                        int vecSize = m_attrUseVec.Count;
                        for (int vecCnt = 0; vecCnt < vecSize; vecCnt++) {
                            XSCAttributeUse tmpAttrUse
                                = (XSCAttributeUse)m_attrUseVec[vecCnt];
                            XSCAttributeDeclaration decl =
                                tmpAttrUse.getAttributeDeclaration();
                            if (decl != null) {
                                if (localName.Equals(decl.getName())) {
                                    if ((uriName == null 
                                            && uriName
                                               == decl.getTargetNamespace())
                                            || (uriName != null
                                            && uriName.Equals(
                                            decl.getTargetNamespace()))) {
                                        if (uriName == null) {
                                            String[] qName = { localName };
                                            parser.OnError(XMLSchemaMessages.
                                                           SRC_CT3, qName,
                                                           m_locator);
                                        } else {
                                            String[] qName = {
                                                uriName, localName
                                            };
                                            parser.OnError(
                                                XMLSchemaMessages.SRC_CT4, qName,
                                                m_locator);
                                        }
                                        tmpUseArray[useCnt] = null;
                                        break;
                                    }
                                }
                            }
                        }
                        if (tmpUseArray[useCnt] != null) {
                            // Each accepted use goes to the front of the list, so a group's uses
                            // end up in reverse order, ahead of everything added before them.
                            m_attrUseVec.Insert(0, tmpUseArray[useCnt]);
                        }
                    }
                    // Group wildcards accumulate in baseWildcard. The first one is taken through
                    // XSCWildcardFactory.makeClone, and each later one is intersected into it; a
                    // failed intersection is reported with E_ATTR_WILDCARD_INTERSECTION.
                    XSCWildcard wC = attrGroup.getAttributeWildcard();
                    if (wC != null) {
                        if (baseWildcard != null) {
                            try {
                                baseWildcard.intersection(wC);
                            } catch (XMLSchemaException) {
                                parser.OnError(
                                    E_ATTR_WILDCARD_INTERSECTION,
                                    m_locator);
                            }
                        } else {
                            baseWildcard = XSCWildcardFactory.makeClone(wC,
                                    schema);
                        }
                    }
                }
            }
            // Each use in m_attrUseVec, from last to first, is matched by name and namespace
            // against the uses m_complex already holds. A match is checked with
            // checkRestrictedAttrDecl and removed from that list, so the restricting use takes its
            // place when it is added below.
            int vecno = m_attrUseVec.Count;
            while (--vecno >= 0) {
                XSCAttributeUse tmpAttrUse
                    = (XSCAttributeUse)m_attrUseVec[vecno];
                XSCAttributeDeclaration decl = tmpAttrUse.getAttributeDeclaration();
                String localname = decl.getName();
                String uriname = decl.getTargetNamespace();
                ArrayList useVec = m_complex.getAttributeUse();
                int useSize = useVec.Count;
                int innercnt;
                for (innercnt = 0; innercnt < useSize; innercnt++) {
                    XSCAttributeUse baseAttrUse
                        = (XSCAttributeUse)useVec[innercnt];
                    XSCAttributeDeclaration baseDecl
                        = baseAttrUse.getAttributeDeclaration();
                    if (baseDecl != null) {
                        if (localname.Equals(baseDecl.getName())) {
                            if ((uriname == null 
                                    && uriname == baseDecl.
                                    getTargetNamespace())
                                 || (uriname != null
                                 && uriname.Equals(baseDecl.getTargetNamespace()))) {
                                parser.m_context.checkRestrictedAttrDecl(
                                    tmpAttrUse, baseAttrUse, m_locator);
                                useVec.RemoveAt(innercnt);
                                break;
                            }
                        }
                    }
                }
                // innercnt equals useSize only when no match was found. The use must then be
                // allowed by the base type's attribute wildcard, or SRC_CT5 (no namespace) or
                // SRC_CT6 is reported; in either case the use is still added.
                if (innercnt == useSize) {
                    XSCWildcard baseTypeAttrWC = baseComplex.getAttributeWildcard();
                    if (!isAttrIncludeWildcard(tmpAttrUse, baseTypeAttrWC)) {
                        if (uriname == null) {
                            parser.OnError(XMLSchemaMessages.SRC_CT5,
                                           new String[] {localname}, m_locator);
                        } else {
                            parser.OnError(XMLSchemaMessages.SRC_CT6,
                                           new String[] {uriname, localname},
                                           m_locator);
                        }
                    }
                }
                if (tmpAttrUse != null) {
                    m_complex.addAttributeUsePair(tmpAttrUse);
                }
            }
            // Prohibitions work on a clone of the type's uses. For each prohibited name, the first
            // match found scanning from the end is removed. The type's pairs are then cleared and
            // the survivors re-added in order. For example, prohibiting {null, "lang"} removes a
            // no-namespace "lang" use but keeps a "lang" that has a namespace.
            if (m_prohibitedQName.Count != 0) {
                //clone
                vecno = m_prohibitedQName.Count;
                ArrayList copyVec = (ArrayList)m_complex.getAttributeUse().Clone();
                while (--vecno >= 0) {
                    String[] prohibitedName
                        = (String[])m_prohibitedQName[vecno];
                    int useSize = copyVec.Count;
                    while (--useSize >= 0) {
                        XSCAttributeDeclaration attrDecl
                            = ((XSCAttributeUse)copyVec[useSize]).getAttributeDeclaration();
                        if (attrDecl != null) {
                            String uriname = attrDecl.getTargetNamespace();
                            if (prohibitedName[1].Equals(attrDecl.getName())) {
                                if ((prohibitedName[0] == null
                                        && prohibitedName[0] == uriname)
                                    || (prohibitedName[0] != null
                                    && prohibitedName[0].Equals(uriname))) {
                                    copyVec.RemoveAt(useSize);
                                    break;
                                }
                            }
                        }
                    }
                }
                m_complex.setAttributeUsePairs(new XSCAttributeUse[0]);
                int len = copyVec.Count;
                for (int cnt = 0; cnt < len; cnt++) {
                    m_complex.addAttributeUsePair((XSCAttributeUse)copyVec[cnt]);
                }
            }
            // Every required use of the base must still be present, by name and namespace. One
            // removed by a prohibition above, for example, is reported as
            // P_REQUIRED_ATTRUSE_MISSING with its local name only.
            ArrayList baseUseVec = baseComplex.getAttributeUse();
            ArrayList thisUseVec = m_complex.getAttributeUse();
            vecno = baseUseVec.Count;
            while (--vecno >= 0) {
                XSCAttributeUse baseAttrUse = (XSCAttributeUse)baseUseVec[vecno];
                if (baseAttrUse.isRequired()) {
                    String localname = baseAttrUse.getAttributeDeclaration().getName();
                    String uriname = baseAttrUse.getAttributeDeclaration().getTargetNamespace();
                    int useSize = thisUseVec.Count;
                    while (--useSize >= 0) {
                        XSCAttributeDeclaration attrDecl
                            = ((XSCAttributeUse)thisUseVec[useSize]).
                                getAttributeDeclaration();
                        if (localname.Equals(attrDecl.getName())) {
                            if ((uriname == null
                                    && uriname == attrDecl.getTargetNamespace())
                                || (uriname != null
                                && uriname.Equals(attrDecl.getTargetNamespace()))) {
                                break;
                            }
                        }
                    }
                    // useSize falls below zero only when the inner scan ends without finding a
                    // match.
                    if (useSize < 0) {
                        parser.OnError(XMLSchemaMessages.P_REQUIRED_ATTRUSE_MISSING,
                                       new String[] {localname}, m_locator);
                    }
                }
            }
            // Set attribute wildcard 
            m_complex.setAttributeWildcard(m_wildcard);
            // The local wildcard is set first. If there are group wildcards and no local one, the
            // accumulated group wildcard is used with its annotation cleared. If there are both,
            // the local wildcard is intersected with the group one.
            if (baseWildcard != null) {
                if (m_wildcard == null) {
                    baseWildcard.setAnnotation(null);
                    m_complex.setAttributeWildcard(baseWildcard);
                } else {
                    try {
                        m_complex.getAttributeWildcard()
                            .intersection(baseWildcard);
                    } catch (XMLSchemaException) {
                        parser.OnError(E_ATTR_WILDCARD_INTERSECTION,
                                       m_locator);
                    }
                }
            }
            // A wildcard on the derived type needs one on the base. Without a base wildcard, the
            // error is reported and the derived wildcard is removed. With one, the derived
            // wildcard must pass baseAttrWC.isNSSubset, otherwise SRC_CT7 is reported.
            XSCWildcard baseAttrWC = baseComplex.getAttributeWildcard();
            if (baseAttrWC == null) {
                if (m_complex.getAttributeWildcard() != null) {
                    parser.OnError(XMLSchemaMessages.
                                   P_RESTRICTION_ELEM_BASE_NOT_HAVE_ANY_ATTR,
                                   m_locator);
                    m_complex.setAttributeWildcard(null);
                }
            } else {
                if ((baseWildcard = m_complex.getAttributeWildcard()) != null) {
                    try {
                        if (!baseAttrWC.isNSSubset(
                                m_complex.getAttributeWildcard())) {
                            parser.OnError(XMLSchemaMessages.SRC_CT7, m_locator);
                        }
                    } catch (XMLSchemaException e) {
                        parser.OnError(e.ErrorCode, e.Message, m_locator);
                    }
                }
            }
            // Only this normal end passes the schema and base to replaceComplexType; the fallback
            // paths above pass nulls.
            replaceComplexType(schema, baseType, parser);
            m_resolved = RESOLVED;
            return true;
        }
        /// <summary>
        /// Set up a particle
        /// </summary>
        /// <param name="schema"> XSCSchema about XSCSchema </param>
        private void setParticle(XSCSchema schema) {
            // When the content type equals MIXED_CONTENT_TYPE, empty content is represented by a
            // particle with minOccurs and maxOccurs of 0, wrapping a model group with compositor
            // EMPTY_PARTICLE_COMPOSITOR. Any exception from the occurrence setters is ignored.
            if (m_complex.getContentType() == MIXED_CONTENT_TYPE) {
                //set null Particle
                XSCParticle particle
                            = new XSCParticle(schema, m_complex, namespaceNameList);
                try {
                    particle.setMinOccurs(0);
                    particle.setMaxOccurs(0);
                } catch (XMLSchemaException) {
                }
                XSCModelGroup modelGroup 
                            = new XSCModelGroup(schema, particle, namespaceNameList);
                modelGroup.setCompositor(EMPTY_PARTICLE_COMPOSITOR);
                particle.setTerm(modelGroup);
                m_complex.setContentModel(particle);
            } else {
                // For any other content type, the content type becomes CONTENT_TYPE_EMPTY and no
                // content model is kept.
                m_complex.setContentModel(XMLSchemaComponent.CONTENT_TYPE_EMPTY,
                                          null);
            }
        }
    }
}
