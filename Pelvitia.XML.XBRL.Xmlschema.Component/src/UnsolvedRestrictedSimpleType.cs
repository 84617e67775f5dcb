/*
 * Builds a simple type derived by restriction once its base type can be found. resolve gets the
 * base either from a nested unresolved type or by looking up the recorded base name, and may try
 * resolveBaseType first. If the base is missing, complex or not derivable, it reports an error and
 * installs a placeholder type instead. Otherwise it derives the new type, names it, applies the
 * facets allowed by the base's variety, copies ids and foreign attributes, and hands the result to
 * setSimpleType, which attaches it to the owning component or redefining schema. setIdValues and
 * setNonSchemaNsAttributes must run before resolve, because resolve reads what they store.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component {
    /// <summary>
    /// Holds everything parsed from a restriction so the derived type can be built later;
    /// m_namespaceURI and m_localName name the base type, and m_targetQName names the type being
    /// defined.
    /// </summary>
    public class UnsolvedRestrictedSimpleType : UnsolvedSimpleType {
        /// <summary>
        /// The component that receives the finished type: an element or attribute declaration, or a
        /// schema when inside a redefinition.
        /// </summary>
        private XMLSchemaComponent m_target;
        /// <summary>
        /// A nested anonymous base type still to be resolved; when non-null it is used instead of
        /// the base name.
        /// </summary>
        private UnsolvedSimpleType m_unsolved;
        private int m_final = 0;
        private string m_idValue;
        private Attributes m_nonSchemaNsAttributes;
        /// <summary>
        /// m_fixed, m_facets, m_locates and m_facetAnnotation are parallel arrays indexed by the
        /// XSCRestrictedSimpleTypeDefinitionFactory facet constants; a null entry in m_facets means
        /// that facet was not given.
        /// </summary>
        private bool[] m_fixed;
        private string[] m_idValues;
        private Attributes[] m_nonSCNsAtts;
        private string[] m_facets;
        private Locator[] m_locates;
        private XSCAnnotation[] m_facetAnnotation;
        /// <summary>
        /// Starts as an empty list so it is never null; setIdValues replaces it, as it does
        /// m_enumIdValues.
        /// </summary>
        private ArrayList m_ptrnIdValues = new ArrayList(10);
        private ArrayList m_ptrnNonSCNsAtts;
        /// <summary>
        /// The pattern and enumeration lists must be non-null, because the facet setters read their
        /// Count directly; errors for a whole set are reported at the first entry's locator.
        /// </summary>
        private ArrayList m_patterns;
        private ArrayList m_patternLocates;
        private ArrayList m_patternAnnotation;
        private ArrayList m_enumIdValues = new ArrayList(10);
        private ArrayList m_enumNonSCNsAtts;
        private ArrayList m_enums;
        private ArrayList m_enumLocates;
        private ArrayList m_enumAnnotation;
        private XSCAnnotation m_annotation;
        /// <summary>
        /// m_isRedefineBase marks the type that a redefinition restricts, and m_isRedefined marks
        /// the redefining type itself; together they decide the build position set in
        /// setSimpleType.
        /// </summary>
        private bool m_isRedefineBase;
        private bool m_isRedefined;

        public virtual bool Redefined {
            get {
                return m_isRedefined;
            }

        }


        /// <summary>
        /// Only stores its arguments; nothing is looked up or checked until resolve runs.
        /// </summary>
        public UnsolvedRestrictedSimpleType(XMLSchemaComponent target, String[] targetqName, String[] expandedName, 
                UnsolvedSimpleType unsolved, int Final, bool[] fixed_Renamed, String[] facets, Locator[] locates, 
                XSCAnnotation[] facetAnno, ArrayList patterns, ArrayList patternLocates, ArrayList patternAnno, 
                ArrayList enums, ArrayList enumLocates, ArrayList enumAnno, XSCAnnotation annotation, bool isRedefineBase, 
                bool isRedefined, Locator locator, NamespaceNameList namespaceNameList) :  base(namespaceNameList) {
            m_target = target;
            m_targetQName = targetqName;
            // expandedName is the base type's {namespace, local name} pair; it is null when the
            // base comes from the nested unsolved type.
            if (expandedName != null) {
                m_namespaceURI = namespaceNameList.intern(expandedName[0]);
                m_localName = expandedName[1];
            }
            m_unsolved = unsolved;
            m_final = Final;
            m_annotation = annotation;
            m_fixed = fixed_Renamed;
            m_facets = facets;
            m_locates = locates;
            m_facetAnnotation = facetAnno;
            m_patterns = patterns;
            m_patternLocates = patternLocates;
            m_patternAnnotation = patternAnno;
            m_enums = enums;
            m_enumLocates = enumLocates;
            m_enumAnnotation = enumAnno;
            m_annotation = annotation;
            m_isRedefineBase = isRedefineBase;
            m_isRedefined = isRedefined;
            m_locator = locator;
        }

        /// <summary>
        /// Always returns true, even after errors, so callers can treat the type as settled; every
        /// error path still leaves a placeholder in m_simple.
        /// </summary>
        public override bool resolve(XSCSchema dummySchema, XMLSchemaParser parser) {
            // 2004.02.26 take namespace up 
			String namespaceUp = namespaceNameList[m_namespaceURI];
			// A second call returns at once; INPROGRESS marks the type while its base is being
			// resolved.
			if (m_resolved == RESOLVED) {
                return true;
            } else {
                m_resolved = INPROGRESS;
            }
            XSCDataTypeDefinition dataType = null;
            XSCSchema schema = null;
            // No nested base: find the base by its qualified name.
            if (m_unsolved == null) {
                //Unsolvedでない時
                if (!"http://www.w3.org/2001/XMLSchema".Equals(m_namespaceURI)) {
                    schema = getReferencedSchema();
                    if (schema == null) {
                        // A base with no namespace gets the local-name-only error; otherwise both
                        // namespace and name are reported.
                        if (namespaceUp == null){
                            parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE_LOCAL, new String[]{m_localName}, m_locator);
                        }else{
                            parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE, new String[]{namespaceUp, m_localName}, m_locator);
                        }
                        //未定義の名前空間等
                        setUnknownSimpleTypeDefinition(null, parser);
                        m_resolved = RESOLVED;
                        return true;
                    }
                } else {
                    // Built-in types are looked up in this type's own schema.
                    schema = m_schema;
                }
				dataType = schema.getTypeDefinitionVector(namespaceUp,m_localName);                
            } else {
                schema = m_schema;
                // The nested base is resolved first; a false result leads to the unknown
                // placeholder.
                if (m_unsolved.resolve(schema, parser)) {
                    dataType = m_unsolved.m_simple;
                } else {
                    setUnknownSimpleTypeDefinition(null, parser);
                    m_resolved = RESOLVED;
                    return true;
                }
            }

            // The base is not defined yet, so resolveBaseType is called first and the lookup is
            // then repeated, falling back to getTypeDefinition.
            if (dataType == null) {
                try {
					// 2004.02.26 take namespace up
					resolveBaseType(namespaceUp, m_localName, schema, parser);
				} catch (XMLSchemaException e) {
                    // Inside a redefinition the exception is not reported, and resolution
                    // continues with the lookups below.
                    if (!m_isRedefined) {
                        parser.OnError(e.ErrorCode,e.Message,m_locator);
                        setUnknownSimpleTypeDefinition(null, parser);
                        m_resolved = RESOLVED;
                        return true;
                    }
				}
				dataType = schema.getTypeDefinitionVector(namespaceUp,m_localName);

                if (dataType == null) {
					dataType = getTypeDefinition(schema);
                }
            }

            // After every lookup has failed, the undefined-type error is reported and the type
            // becomes an unknown placeholder.
            if (dataType == null) {
                if (namespaceUp == null){
                    parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE_LOCAL, new String[]{m_localName}, m_locator);
                }else{
                    parser.OnError(XSCErrorCodes.CROSS_UNDEFINED_TYPE, new String[]{namespaceUp, m_localName}, m_locator);
                }
                setUnknownSimpleTypeDefinition(null, parser);
                m_resolved = RESOLVED;
                return true;
            } else if (dataType.isComplexTypeDefinition()) {
                parser.OnError(XSCErrorCodes.ST_PROPS_CORRECT_3,m_locator);
                m_simple = new XSCAnySimpleType(parser.namespaceNameList);
                m_simple.setName(m_targetQName != null ? m_targetQName[1] : null);
                m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                setSimpleType(null, null, parser);
                m_resolved = RESOLVED;
                return true;
            } else {
                // A redefinition's base must already be built; setSimpleType sets BUILT on types
                // marked as redefinition bases.
                if (m_isRedefined && ((XSCSimpleTypeDefinition) dataType).getBuildPosition() != BUILT) {
                    if (((XSCSimpleTypeDefinition) dataType).getTargetNamespace() == null) {
                        String[] noChange = {((XSCSimpleTypeDefinition) dataType).getName()};
                        parser.OnError(XSCErrorCodes.SRC_REDEFINE_7, noChange, m_locator);
                    } else {
                        String[] noChange = {((XSCSimpleTypeDefinition) dataType).getTargetNamespace(), ((XSCSimpleTypeDefinition) dataType).getName()};
                        parser.OnError(XSCErrorCodes.SRC_REDEFINE_7_A, noChange, m_locator);
                    }
                }

                // The base's final value is a bit set: with RESTRICT|LIST, masking by RESTRICT
                // yields RESTRICT and the error is reported, but derivation still goes on.
                if ((((XSCSimpleTypeDefinition) dataType).getFinal() & XSCConst.RESTRICT) == XSCConst.RESTRICT) {
                    parser.OnError(XSCErrorCodes.ST_PROPS_CORRECT_2,m_locator);
                }

                // A null result means the base cannot be derived from by restriction.
                m_simple = ((XSCSimpleTypeDefinition) dataType).deriveByRestriction();
                if (m_simple==null){
                    String baseName = ((XSCSimpleTypeDefinition) dataType).getName();
                    // Unnamed or unknown bases give an empty argument; for the "ja" message
                    // language the base name gets a leading space.
                    if (baseName==null || dataType is XSCUnknownSimpleTypeDefinition){
                        parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE2, new String[]{""},m_locator);
                    }else if ("ja".Equals(parser.m_langName)){
                        parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE2, new String[]{" "+baseName},m_locator);
                    }else{
                        parser.OnError(XSCErrorCodes.CVC_SIMPLE_TYPE2, new String[]{baseName},m_locator);
                    }
                    m_simple = new XSCAnySimpleType(parser.namespaceNameList);
                    m_simple.setName(m_targetQName != null ? m_targetQName[1] : null);
                    m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                    // The real base is passed with a null schema, so inside a redefinition the
                    // placeholder is added to the target schema but replaces nothing.
                    setSimpleType(null,(XSCSimpleTypeDefinition) dataType, parser);
                    m_resolved = RESOLVED;
                    return true;
                }

                // A named type takes namespace and name from m_targetQName; an anonymous one takes
                // the parser's current target namespace and no name.
                if (m_targetQName != null) {
                    m_simple.setTargetNamespace(m_targetQName[0]);
                    m_simple.setName(m_targetQName[1]);
                } else {
                    m_simple.setTargetNamespace(parser.m_context.m_targetNamespace);
                    m_simple.setName(null);
                }
                // final and annotation are set on the derived copy, so they belong to the new type
                // and not to the base.
                m_simple.setFinal(m_final);
                m_simple.setAnnotation(m_annotation);

                // The base's variety decides which facets may be set; a variety other than these
                // three gets no facets.
                if (((XSCSimpleTypeDefinition) dataType).getVariety() == XSCVariety.ATOMIC) {
                    setAtomicFacets(m_simple, parser);
                } else if (((XSCSimpleTypeDefinition) dataType).getVariety() == XSCVariety.LIST) {
                    setListFacets(m_simple, parser);
                } else if (((XSCSimpleTypeDefinition) dataType).getVariety() == XSCVariety.UNION) {
                    setUnionFacets(m_simple, parser);
                }
                
                // Ids and foreign attributes come after the facets, because setAttributesForFacets
                // works on the facet objects the setters have just created.
                m_simple.setId(m_idValue);
                m_simple.setNonSchemaNsAttributes(m_nonSchemaNsAttributes);
                XSCRestrictedSimpleTypeDefinitionFactory.setAttributesForFacets(m_simple.getFacets(), m_idValues, m_ptrnIdValues, m_enumIdValues, m_nonSCNsAtts, m_ptrnNonSCNsAtts, m_enumNonSCNsAtts);

                // Passing both the schema and the base lets a redefinition replace the old
                // definition in that schema.
                setSimpleType(schema, (XSCSimpleTypeDefinition) dataType, parser);
                m_resolved = RESOLVED;
                return true;
            }
        }

        /// <summary>
        /// Attaches m_simple to its target and checks the declaration that now uses it; schema and
        /// baseType are null on placeholder paths.
        /// </summary>
        private void setSimpleType(XSCSchema schema, XSCSimpleTypeDefinition baseType, XMLSchemaParser parser) {
            // Redefined types are first marked out of the model; if the same type is also a
            // redefinition base, the BUILT mark at the end overrides this.
            if (m_isRedefined) {
                m_simple.setBuildPosition(OUTOFMODEL);
            }
            try {
                // Inside a redefinition the schema target receives the type directly, and the
                // owning declarations are not validated.
                if (m_isRedefined && m_target is XSCSchema) { //Redefineの内部にいる時
                    if (baseType != null) {
                        ((XSCSchema)m_target).addTypeDefinition(m_simple);
                        // The new definition replaces the one of the same name in the referenced
                        // schema, and the base then loses its name.
                        if (schema != null) {
                            schema.replaceTypeDefinition(m_simple);
                            baseType.setName(null);
                        }
                    } else {
                        // With no base, as for an unknown placeholder, the factory attaches the
                        // type as in the normal case.
                        XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
                    }
                } else {
                    XSCSimpleTypeDefinitionFactory.setSimpleType(m_target, m_simple);
                    
                    // Once the type is attached, the declaration that uses it is validated; an
                    // attribute declaration inside an attribute use is checked through the use.
                    if (m_target is XSCElementDeclaration) {
                        validateElementDecl((XSCElementDeclaration)m_target, parser);
                    } else if (m_target is XSCAttributeDeclaration) {
                        XMLSchemaComponent parent = ((XSCAttributeDeclaration)m_target).Parent;
                        if (parent is XSCAttributeUse) {
                            validateAttributeUse((XSCAttributeUse)parent, parser);
                        } else {
                            validateAttributeDecl((XSCAttributeDeclaration)m_target, parser);
                        }
                    }
                }
            }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locator);
            }
            // Marks a redefinition base as built, which the build-position check in resolve
            // expects.
            if (m_isRedefineBase){
                m_simple.setBuildPosition(BUILT);
            }
        }
        
        /// <summary>
        /// Applies each facet that was given, with its fixed flag and annotation; one facet failing
        /// is reported at that facet's own locator and the rest are still applied.
        /// </summary>
        private void setAtomicFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser) {
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null) {
              try {
                  derived.setLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH] != null) {
              try {
                  derived.setMinLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH],m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH] != null) {
              try {
                  derived.setMaxLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE] != null) {
              try {                
                 derived.setWhiteSpaceFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE] != null) {
              try {
                  derived.setMaxInclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE] != null) {
              try {
                  derived.setMaxExclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE] != null) {
              try {
                  derived.setMinExclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE] != null) {
              try {
                  derived.setMinInclusiveFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS] != null) {
              try {
                derived.setTotalDigitsFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS]);
              }
          }
          if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS] != null) {
              try {
                  derived.setFractionDigitsFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS], m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS]);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS]);
              }
          }
          // All patterns are applied as one set; a failure is reported at the first pattern's
          // locator.
          if (m_patterns.Count != 0) {
              try {
                  derived.setPatternFacet(m_patterns, m_patternAnnotation);
              }catch (XMLSchemaException e){
                parser.OnError(e.ErrorCode,e.Message,(Locator)m_patternLocates[0]);
              }
          }
          // Enumeration is rejected when the base primitive type is boolean; otherwise all values
          // are applied together.
          if (m_enums.Count != 0) {
              if (derived.getBasePrimitiveType() != XSCPrimitiveType.BOOLEAN) {
                  try {
                      derived.setEnumerationFacet(m_enums, m_enumAnnotation);
                  }catch (XMLSchemaException e){
                    parser.OnError(e.ErrorCode,e.Message,(Locator)m_enumLocates[0]);
                  }
              } else {
                  parser.OnError(XSCErrorCodes.ENUMERATION_VALID_RESTRICTION_1,(Locator)m_enumLocates[0]);
              }
          }
        }
        
        /// <summary>
        /// Lists accept the length facets, whiteSpace, patterns and enumerations; the remaining
        /// facets are reported and not applied.
        /// </summary>
        private void setListFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser) {
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null) {
                try {
                    derived.setLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH] != null) {
                try {
                    derived.setMinLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH],m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH]);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH] != null) {
                try {
                    derived.setMaxLengthFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH]);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE] != null) {
                try {
                    derived.setWhiteSpaceFacet(m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE], m_fixed[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE],m_facetAnnotation[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE]);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE]);
                }
            }
            if (m_patterns.Count != 0) {
                try {
                    derived.setPatternFacet(m_patterns, m_patternAnnotation);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,(Locator)m_patternLocates[0]);
                }
            }
            if (m_enums.Count != 0) {
                if (derived.getBasePrimitiveType() != XSCPrimitiveType.BOOLEAN) {
                    try {
                        derived.setEnumerationFacet(m_enums,m_enumAnnotation);
                    }catch (XMLSchemaException e){
                      parser.OnError(e.ErrorCode,e.Message,(Locator)m_enumLocates[0]);
                    }
                } else {
                    parser.OnError(XSCErrorCodes.ENUMERATION_VALID_RESTRICTION_1,(Locator)m_enumLocates[0]);
                }
            }
            // Range and digit facets are reported as inapplicable to a list, each at its own
            // locator.
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS] != null) {
                parser.OnError(XSCErrorCodes.INAPPLICABLE_FACET_METHOD,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS]);
            }            
        }
        
        /// <summary>
        /// Unions accept only patterns and enumerations; every other facet that was given is
        /// reported at its own locator.
        /// </summary>
        private void setUnionFacets(XSCSimpleTypeDefinition derived, XMLSchemaParser parser) {
            if (m_patterns.Count != 0) {
                try {
                    derived.setPatternFacet(m_patterns, m_patternAnnotation);
                }catch (XMLSchemaException e){
                  parser.OnError(e.ErrorCode,e.Message,(Locator)m_patternLocates[0]);
                }
            }
            if (m_enums.Count != 0) {
                if (derived.getBasePrimitiveType() != XSCPrimitiveType.BOOLEAN) {
                    try {
                        derived.setEnumerationFacet(m_enums, m_enumAnnotation);
                    }catch (XMLSchemaException e){
                      parser.OnError(e.ErrorCode,e.Message,(Locator)m_enumLocates[0]);
                    }
                } else {
                    parser.OnError(XSCErrorCodes.ENUMERATION_VALID_RESTRICTION_1,(Locator)m_enumLocates[0]);
                }
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.LENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_LENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_LENGTH]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.WHITE_SPACE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_INCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MAX_EXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_EXCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.MIN_INCLUSIVE]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.TOTAL_DIGITS]);
            }
            if (m_facets[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS] != null) {
                parser.OnError(XSCErrorCodes.REVISE_FACET_PROHIBITED,m_locates[XSCRestrictedSimpleTypeDefinitionFactory.FRACTION_DIGITS]);
            }
        }

        /// <summary>
        /// Installs an unknown type under the target's name so later steps still find a type; the
        /// namespace comes from m_schema, not from the parser context.
        /// </summary>
        private void setUnknownSimpleTypeDefinition(XSCSchema schema, XMLSchemaParser parser) {
            m_simple = new XSCUnknownSimpleTypeDefinition(m_schema, parser.namespaceNameList);
            m_simple.setName(m_targetQName != null ? m_targetQName[1] : null);
            // The passed schema is forwarded with a null base, so setSimpleType uses the factory
            // path even inside a redefinition.
            m_simple.setTargetNamespace(m_schema.getTargetNamespace());
            setSimpleType(schema, null, parser);
        }


        /// <summary>
        /// facetIdValues is indexed like m_facets; the lists are indexed like the pattern and
        /// enumeration lists.
        /// </summary>
        internal void setIdValues(String idValue, String[] facetIdValues, ArrayList patternIdValues, ArrayList enumIdValues) {
            m_idValue = idValue;
            m_idValues = facetIdValues;
            m_ptrnIdValues = patternIdValues;
            m_enumIdValues = enumIdValues;

        }

        /// <summary>
        /// The arrays and lists follow the same indexing as those in setIdValues; resolve hands
        /// both groups to setAttributesForFacets.
        /// </summary>
        internal void setNonSchemaNsAttributes(Attributes atts, Attributes[] facetAtts, ArrayList patternAtts, ArrayList enumAtts) {
            m_nonSchemaNsAttributes = atts;
            m_nonSCNsAtts = facetAtts;
            m_ptrnNonSCNsAtts = patternAtts;
            m_enumNonSCNsAtts = enumAtts;
        }



    }
}
