/*
 * Holds and enforces the facets of a simple type restricted from the built-in int type. Schema
 * loading calls the set…Facet methods, which parse each facet string, check it against bounds
 * already present, and store it in per-facet value, Specified, Fixed and annotation fields. The
 * checks treat existing bounds as inherited while m_maxfacetInfo or m_minfacetInfo is true, and as
 * set in the same definition otherwise. Every successful setter raises m_facetset, so getFacets
 * rebuilds its cached FacetCollection on the next call. Instance strings pass through toInt:
 * whitespace, then patterns up the base chain, then checkValidationValue, then isInEnumeration.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component {
    /// <summary> This is the base class of any user defined Derived Simple Scheme type definition component,
    /// in case the base type is "int", "integer", or "long".
    /// 
    /// </summary>
    /// <seealso cref="XSCSimpleTypeDefinition">
    /// </seealso>
    /// <seealso cref="XSCTypeDefinition">
    /// </seealso>
    internal class XSCIntDerivedTypeDefinition : XSCIntTypeDefinition {
        
        /// <summary> Holds the value of "fractionDigits" facet of concrete type.</summary>
        protected internal new const int m_fractionDigits = 0;
        
        /// <summary> Holds the value of "totalDigits" facet of concrete type.
        /// -1:totalDigits is none.</summary>
        protected internal int m_totalDigits;
        
        /// <summary> Holds the value of "totalDigits" facet is fixed or not.</summary>
        protected internal bool m_totalDigitsFixed;
        
        /// <summary> Holds the annotation about "totalDigits".</summary>
        protected internal XSCAnnotation m_totalDigitsAnnotation;
        
        /// <summary> Holds the value of "fractionDigits" facet is fixed or not.</summary>
        protected internal bool m_fractionDigitsFixed;
        
        /// <summary> Holds the annotation about "fractionDigits".</summary>
        protected internal XSCAnnotation m_fractionDigitsAnnotation;
        
        /// <summary> Holds the value of "maxInclusive" facet is fixed or not.</summary>
        protected internal bool m_maxInclusiveFixed;
        
        /// <summary> Holds the annotation about "maxInclusive".</summary>
        protected internal XSCAnnotation m_maxInclusiveAnnotation;
        
        /// <summary> Holds the value of "maxExclusive" facet of concrete type.</summary>
        protected internal int m_maxExclusive;
        
        /// <summary> Holds the value of "maxExclusive" facet is fixed or not.</summary>
        protected internal bool m_maxExclusiveFixed;
        
        /// <summary> Holds the annotation about "maxExclusive".</summary>
        protected internal XSCAnnotation m_maxExclusiveAnnotation;
        
        /// <summary> Holds the value of "minInclusive" facet is fixed or not.</summary>
        protected internal bool m_minInclusiveFixed;
        
        /// <summary> Holds the annotation about "minInclusive".</summary>
        protected internal XSCAnnotation m_minInclusiveAnnotation;
        
        /// <summary> Holds the value of "minExclusive" facet of concrete type.</summary>
        protected internal int m_minExclusive;
        
        /// <summary> Holds the value of "minExclusive" facet is fixed or not.</summary>
        protected internal bool m_minExclusiveFixed;
        
        /// <summary> Holds the annotation about "minExclusive".</summary>
        protected internal XSCAnnotation m_minExclusiveAnnotation;
        
        /// <summary> Holds the value of whether "maxInclusive" facet is Specified / default.</summary>
        protected internal new bool m_maxInclusiveSpecified;
        
        /// <summary> Holds the value of whether "maxExclusive" facet is Specified / default.</summary>
        protected internal new bool m_maxExclusiveSpecified;
        
        /// <summary> Holds the value of whether "minInclusive" facet is Specified / default.</summary>
        protected internal new bool m_minInclusiveSpecified;
        
        /// <summary> Holds the value of whether "minExclusive" facet is Specified / default.</summary>
        protected internal new bool m_minExclusiveSpecified;
        
        /// <summary> Holds the logic value of whether "maxInclusive" facet is default value.</summary>
        protected internal new bool m_maxInclusiveRange = true;
        
        /// <summary> Holds the logic value of whether "minInclusive" facet is default value.</summary>
        protected internal new bool m_minInclusiveRange = true;

        /// <summary> Holds the "pattern" object list in concrete type. </summary>
        protected internal System.Collections.ArrayList m_pattern;
        
        /// <summary> Holds the annotation about "pattern".</summary>
        protected internal System.Collections.ArrayList m_patternAnnotation;
        
        /// <summary> The memory cache of the regular pattern object list.</summary>
        protected internal System.Collections.ArrayList m_repPattern;
        
        /// <summary> Holds the "enumeration" object list in concrete type. </summary>
        protected internal int[] m_enumeration;
        
        /// <summary> Holds the annotation about "enumeration".</summary>
        protected internal System.Collections.ArrayList m_enumerationAnnotation;
        
        /// <summary> Memory cache of facet list. </summary>
        private FacetCollection m_facetlist;
        
        /// <summary>
        /// Runs first in the internal constructor and sets totalDigits to -1. That sentinel is what
        /// getFacets, setTotalDigitsFacet and checkValidationValue test to mean that no totalDigits
        /// facet exists.
        /// </summary>
        private void  InitBlock() {
            m_totalDigits = - 1;
        }
        
        /// <summary> Holds the value of "maxInclusive" facet of concrete type.</summary>
        protected internal new int m_maxInclusive = int.MaxValue;
        
        /// <summary> Holds the value of "minInclusive" facet of concrete type.</summary>
        protected internal new int m_minInclusive = int.MinValue;

        /// <summary>
        /// Starts every facet as absent apart from the default range bounds, int.MinValue and
        /// int.MaxValue, which are reported while m_minInclusiveRange and m_maxInclusiveRange stay
        /// true. The base type is fixed to the int instance of the given name list, and root may be
        /// null.
        /// </summary>
        internal XSCIntDerivedTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames) {
            InitBlock();
            m_basetype = namespaceNameList.intTypeInstance;
            m_root = root;
        }

        /// <summary>
        /// Same as the internal constructor, with no schema root.
        /// </summary>
        public XSCIntDerivedTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames) {
        }
        
        /// <summary>
        /// Builds the facet list in a fixed order: totalDigits, fractionDigits, maxInclusive,
        /// maxExclusive, minInclusive, minExclusive, patterns, enumerations, whiteSpace. Example: a
        /// fresh definition given totalDigits 5 and then maxExclusive 100 yields TotalDigits(5),
        /// FractionDigits(0), MaxExclusive(100), MinInclusive(int.MinValue) and WhiteSpace.
        /// maxInclusive is omitted because setMaxExclusiveFacet cleared both its flags.
        /// </summary>
        public override FacetCollection getFacets() {
            // Rebuilds only if no list exists yet or a setter has raised m_facetset since the last
            // build. Otherwise the same collection instance is handed back, so every caller shares
            // one object.
            if (m_facetlist == null || m_facetset) {
                m_facetlist = new FacetCollection();
                XSCConstraintFacet f;
                // Reported only when a totalDigits facet was set here or copied by Clone.
                if (m_totalDigits != - 1) {
                    f = new XSCTotalDigits();
                    ((XSCTotalDigits) f).setValue(m_totalDigits);
                    ((XSCTotalDigits) f).setFixed(m_totalDigitsFixed);
                    ((XSCTotalDigits) f).setAnnotation(m_totalDigitsAnnotation);
                    m_facetlist.Add(f);
                }
                // Always present with value 0, because setFractionDigitsFacet rejects every other
                // value.
                f = new XSCFractionDigits();
                ((XSCFractionDigits) f).setValue(0);
                ((XSCFractionDigits) f).setFixed(m_fractionDigitsFixed);
                ((XSCFractionDigits) f).setAnnotation(m_fractionDigitsAnnotation);
                m_facetlist.Add(f);
                // Reported when set explicitly, or when no upper-bound facet has been set yet, in
                // which case it carries the default bound held in m_maxInclusive. After
                // setMaxExclusiveFacet both conditions are false, so only maxExclusive appears.
                if (m_maxInclusiveSpecified || ! m_maxInclusiveSpecified && m_maxInclusiveRange) {
                    f = new XSCIntMaxInclusive();
                    ((XSCIntMaxInclusive) f).setValue(m_maxInclusive);
                    ((XSCIntMaxInclusive) f).setFixed(m_maxInclusiveFixed);
                    ((XSCIntMaxInclusive) f).setAnnotation(m_maxInclusiveAnnotation);
                    m_facetlist.Add(f);
                }
                if (m_maxExclusiveSpecified) {
                    f = new XSCIntMaxExclusive();
                    ((XSCIntMaxExclusive) f).setValue(m_maxExclusive);
                    ((XSCIntMaxExclusive) f).setFixed(m_maxExclusiveFixed);
                    ((XSCIntMaxExclusive) f).setAnnotation(m_maxExclusiveAnnotation);
                    m_facetlist.Add(f);
                }
                // Lower-bound counterpart of the maxInclusive rule: the default minimum is
                // reported until setMinInclusiveFacet or setMinExclusiveFacet runs.
                if (m_minInclusiveSpecified || ! m_minInclusiveSpecified && m_minInclusiveRange) {
                    f = new XSCIntMinInclusive();
                    ((XSCIntMinInclusive) f).setValue(m_minInclusive);
                    ((XSCIntMinInclusive) f).setFixed(m_minInclusiveFixed);
                    ((XSCIntMinInclusive) f).setAnnotation(m_minInclusiveAnnotation);
                    m_facetlist.Add(f);
                }
                if (m_minExclusiveSpecified) {
                    f = new XSCIntMinExclusive();
                    ((XSCIntMinExclusive) f).setValue(m_minExclusive);
                    ((XSCIntMinExclusive) f).setFixed(m_minExclusiveFixed);
                    ((XSCIntMinExclusive) f).setAnnotation(m_minExclusiveAnnotation);
                    m_facetlist.Add(f);
                }
                // Emits one pattern facet per stored string. m_patternAnnotation is read at the
                // same index, so it must hold at least as many entries as m_pattern; the pattern
                // setters keep the two lists the same length.
                if (m_pattern != null) {
                    int length = m_pattern.Count;
                    for (int i = 0; i < length; i++) {
                        f = new XSCPattern();
                        ((XSCPattern) f).setValue((System.String) m_pattern[i]);
                        ((XSCPattern) f).setAnnotation((XSCAnnotation) m_patternAnnotation[i]);
                        m_facetlist.Add(f);
                    }
                }
                // Emits one enumeration facet per stored value, with the same value-type code that
                // evaluateString uses. m_enumerationAnnotation is indexed in step and must be at
                // least as long as m_enumeration.
                if (m_enumeration != null) {
                    int length = m_enumeration.Length;
                    for (int i = 0; i < length; i++) {
                        f = new XSCEnumeration();
                        ((XSCEnumeration) f).setValue(m_enumeration[i]);
                        ((XSCEnumeration) f).setValueType(5);
                        ((XSCEnumeration) f).setAnnotation((XSCAnnotation) m_enumerationAnnotation[i]);
                        m_facetlist.Add(f);
                    }
                }
                // Always appended last, so whiteSpace is present even when no facet was ever set.
                f = new XSCWhiteSpace();
                ((XSCWhiteSpace) f).setValue(m_whiteSpace);
                ((XSCWhiteSpace) f).setFixed(m_whiteSpaceFixed);
                ((XSCWhiteSpace) f).setAnnotation(m_whiteSpaceAnnotation);
                m_facetlist.Add(f);
                // Cleared only after the whole list is built, so the next call reuses it until a
                // setter raises the flag again.
                m_facetset = false;
            }
            return m_facetlist;
        }

        /// <summary>
        /// The annotation is stored only after the value setter returns, so a rejected value leaves
        /// the previous annotation in place.
        /// </summary>
        internal override void setTotalDigitsFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setTotalDigitsFacet(facetValue, fixed_Renamed);
            m_totalDigitsAnnotation = annotation;
        }

        /// <summary>
        /// Parses the value, then enforces four rules in order: it must equal a fixed value, be
        /// non-negative, and not widen an existing totalDigits. Finally, a fixed facet cannot
        /// become non-fixed. Example: with an existing unfixed value 5, "3" is accepted and "7"
        /// raises 6169.
        /// </summary>
        internal override void setTotalDigitsFacet(System.String facetValue, bool fixed_Renamed) {
            System.Int32 tD;
            try {
                // Parsing goes through the positiveInteger type. Any parse failure is rethrown as
                // 6172, carrying the facet name and the expected type name.
                tD = namespaceNameList.positiveIntegerTypeInstance.toInt(facetValue);
            } catch (XMLSchemaException) {
                System.String[] messages = new System.String[2];
                messages[0] = "totalDigits";      // S4.1.5
                messages[1] = "positiveInteger";
                throw new XMLSchemaException(6172, messages);
            }
            // When the old value is fixed, only an identical value gets past this check.
            if (m_totalDigitsFixed && tD != m_totalDigits) {
                System.String[] messages = new System.String[1];
                messages[0] = "totalDigits";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            if (tD < 0) {         // C4
                throw new XMLSchemaException(6041);
            }
            // totalDigits may only stay the same or shrink once one is present.
            if (m_totalDigits != - 1 && tD > m_totalDigits) {         // S4.3.2
                throw new XMLSchemaException(6169);
            }
            m_totalDigits = tD;
            // The value is stored before this check. If it throws, the stored value is unchanged
            // anyway, because a fixed facet only gets here with an identical value. Example: fixed
            // 5 redeclared as "5" with fixed false raises 5970.
            if (! fixed_Renamed && m_totalDigitsFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_totalDigitsFixed = fixed_Renamed;
            // Marks the cached facet list stale for getFacets.
            m_facetset = true;
        }

        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setFractionDigitsFacet(facetValue, fixed_Renamed);
            m_fractionDigitsAnnotation = annotation;
        }

        /// <summary>
        /// Accepts only the value 0. Example: "0" passes, while "2" raises 6042 naming the type, or
        /// ANONYMOUS_TYPE_NAME for an anonymous type. The value itself is never stored because the
        /// field is a constant 0; only the fixed flag and the stale-cache flag change.
        /// </summary>
        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed) {
            System.Int32 fD;
            try {
                // Parsing goes through the nonNegativeInteger type, so "-1" or "x" becomes 6172
                // rather than reaching the value checks.
                fD = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
            } catch (XMLSchemaException) {
                System.String[] messages = new System.String[2];
                messages[0] = "fractionDigits";      // S4.1.5
                messages[1] = "nonNegativeInteger";
                throw new XMLSchemaException(6172, messages);
            }
            // Compared against the constant 0, so when the facet is fixed, a non-zero value
            // reports 6034 before the 6042 check below.
            if (m_fractionDigitsFixed && fD != m_fractionDigits) {
                System.String[] messages = new System.String[1];
                messages[0] = "fractionDigits";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            if (fD != 0) {
                System.String[] messages = {
                    this.getName()
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6042, messages);
            }
            if (! fixed_Renamed && m_fractionDigitsFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_fractionDigitsFixed = fixed_Renamed;
            m_facetset = true;
        }

        internal override void setMaxInclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setMaxInclusiveFacet(facetValue, fixed_Renamed);
            m_maxInclusiveAnnotation = annotation;
        }

        /// <summary>
        /// Sets maxInclusive. The m_maxfacetInfo and m_minfacetInfo flags pick which rule set and
        /// error codes apply to the existing bounds. Same-definition conflicts give 6060, 6079 or
        /// 6076; inherited bounds may only be narrowed, giving 6036, 6037, 6039 or 6040. The new
        /// bound replaces any maxExclusive, so at most one upper bound is active.
        /// </summary>
        internal override void setMaxInclusiveFacet(System.String facetValue, bool fixed_Renamed) {
            // Parsing skips this type's own facet checks. A bound outside earlier limits is
            // therefore caught by the comparisons below, not by the parse.
            System.Int32 iI = toIntNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
            if (m_maxInclusiveFixed && iI != m_maxInclusive) {
                System.String[] messages = new System.String[1];
                messages[0] = "maxInclusive";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            // With the flag false, a maxExclusive already present was set in this same definition,
            // and both upper bounds together raise 6060.
            if (!m_maxfacetInfo && m_maxExclusiveSpecified) {
                throw new XMLSchemaException(6060);
            }
            // The lower bound was set in this definition. maxInclusive must be at least
            // minInclusive and strictly above minExclusive. Example: minExclusive 10 with "10"
            // raises 6076, while "11" passes.
            if (!m_minfacetInfo) {
                if (m_minInclusiveSpecified && iI < m_minInclusive) {
                    throw new XMLSchemaException(6079);
                } else if (m_minExclusiveSpecified && iI <= m_minExclusive) {
                    throw new XMLSchemaException(6076);
                }
            }
            // Inherited upper bounds may only be lowered. Example: inherited maxExclusive 100
            // makes "100" raise 6036 and "99" pass. Inherited maxInclusive 50 makes "60" raise
            // 6037, while "50" passes.
            if (m_maxfacetInfo) {
                if (m_maxExclusiveSpecified && iI >= m_maxExclusive) {
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxInclusive";
                    messages[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, messages);
                } else if (m_maxInclusiveSpecified && iI > m_maxInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxInclusive";
                    messages[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, messages);
                }
            }
            // Same conditions as the same-definition lower-bound check, but with the codes for
            // inherited bounds, 6039 and 6040.
            if (m_minfacetInfo) {
                if (m_minExclusiveSpecified && iI <= m_minExclusive) {
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxInclusive";
                    messages[1] = "minExclusive";
                    throw new XMLSchemaException(6039, messages);
                } else if (m_minInclusiveSpecified && iI < m_minInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxInclusive";
                    messages[1] = "minInclusive";
                    throw new XMLSchemaException(6040, messages);
                }
            }
            // Clears the default-range flag so getFacets stops reporting the default maximum. It
            // also drops any maxExclusive, and clears m_maxfacetInfo so a later upper bound in
            // this definition hits the 6060 check. These fields are already updated if the 5970
            // check below throws.
            m_maxInclusiveRange = false;
            m_maxInclusive = iI;
            m_maxInclusiveSpecified = true;
            m_maxExclusiveSpecified = false;
            if (! fixed_Renamed && m_maxInclusiveFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_maxInclusiveFixed = fixed_Renamed;
            m_facetset = true;
            m_maxfacetInfo = false;
        }

        internal override void setMaxExclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setMaxExclusiveFacet(facetValue, fixed_Renamed);
            m_maxExclusiveAnnotation = annotation;
        }

        /// <summary>
        /// Mirror of setMaxInclusiveFacet for an exclusive upper bound, with the comparisons
        /// shifted by one where exclusivity demands it. The new value replaces any maxInclusive.
        /// </summary>
        internal override void setMaxExclusiveFacet(System.String facetValue, bool fixed_Renamed) {
            System.Int32 iVal = toIntNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
            if (m_maxExclusiveFixed && iVal != m_maxExclusive) {
                System.String[] messages = new System.String[1];
                messages[0] = "maxExclusive";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            // An upper bound already set in this definition as maxInclusive conflicts, raising
            // 6060.
            if (!m_maxfacetInfo && m_maxInclusiveSpecified) {
                throw new XMLSchemaException(6060);
            }
            // The lower bound was set in this definition. Example: minInclusive 10 with
            // maxExclusive "10" raises 6078, since the value space would be empty; "11" passes. A
            // minExclusive 10 allows maxExclusive "10" and rejects "9" with 6077.
            if (!m_minfacetInfo) {
                if (m_minInclusiveSpecified && iVal <= m_minInclusive) {
                    throw new XMLSchemaException(6078);
                } else if (m_minExclusiveSpecified && iVal < m_minExclusive) {
                    throw new XMLSchemaException(6077);
                }
            }
            // Inherited upper bounds may only be lowered. A value equal to the inherited
            // maxExclusive passes, and so does a value equal to the inherited maxInclusive.
            // Example: inherited maxInclusive 50 with maxExclusive "50" narrows the top to 49.
            if (m_maxfacetInfo) {
                if (m_maxExclusiveSpecified && iVal > m_maxExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxExclusive";
                    messages[1] = "maxExclusive";
                    throw new XMLSchemaException(6037, messages);
                } else if (m_maxInclusiveSpecified && iVal > m_maxInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxExclusive";
                    messages[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, messages);
                }
            }
            // Against inherited lower bounds the exclusive maximum must be strictly greater.
            // Example: inherited minInclusive 0 with "0" raises 6039.
            if (m_minfacetInfo) {
                if (m_minExclusiveSpecified && iVal <= m_minExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxExclusive";
                    messages[1] = "minExclusive";
                    throw new XMLSchemaException(6039, messages);
                } else if (m_minInclusiveSpecified && iVal <= m_minInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "maxExclusive";
                    messages[1] = "minInclusive";
                    throw new XMLSchemaException(6039, messages);
                }
            }
            // Clears the default upper-bound flag, makes this the only active upper bound, and
            // clears m_maxfacetInfo for later same-definition checks.
            m_maxInclusiveRange = false;
            m_maxExclusive = iVal;
            m_maxExclusiveSpecified = true;
            m_maxInclusiveSpecified = false;
            if (! fixed_Renamed && m_maxExclusiveFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_maxExclusiveFixed = fixed_Renamed;
            m_facetset = true;
            m_maxfacetInfo = false;
        }

        internal override void setMinInclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setMinInclusiveFacet(facetValue, fixed_Renamed);
            m_minInclusiveAnnotation = annotation;
        }

        /// <summary>
        /// Sets minInclusive under the same two-mode scheme as the max setters, with the new value
        /// replacing any minExclusive. Inherited lower bounds may only be raised.
        /// </summary>
        internal override void setMinInclusiveFacet(System.String facetValue, bool fixed_Renamed) {
            System.Int32 iI = toIntNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
            if (m_minInclusiveFixed && iI != m_minInclusive) {
                System.String[] messages = new System.String[1];
                messages[0] = "minInclusive";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            // A minExclusive set in this definition conflicts and raises 6080. Otherwise, upper
            // bounds from this definition are checked.
            if (!m_minfacetInfo && m_minExclusiveSpecified) {
                throw new XMLSchemaException(6080);
            } else if (!m_maxfacetInfo) {
                if (m_maxInclusiveSpecified && iI > m_maxInclusive) {
                    throw new XMLSchemaException(6079);
                } else if (m_maxExclusiveSpecified && iI >= m_maxExclusive) {
                    throw new XMLSchemaException(6078);
                }
            }
            // Inherited upper bounds use the inherited-bound codes. A minInclusive at or above
            // maxExclusive gives 6036, and one above maxInclusive gives 6037.
            if (m_maxfacetInfo) {
                if (m_maxExclusiveSpecified && iI >= m_maxExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minInclusive";
                    messages[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, messages);
                } else if (m_maxInclusiveSpecified && iI > m_maxInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minInclusive";
                    messages[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, messages);
                }
            }
            // Inherited lower bounds may only be raised. Example: inherited minExclusive 0 makes
            // "0" raise 6039 and "1" pass. Inherited minInclusive 0 makes "-1" raise 6040.
            if (m_minfacetInfo) {
                if (m_minExclusiveSpecified && iI <= m_minExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minInclusive";
                    messages[1] = "minExclusive";
                    throw new XMLSchemaException(6039, messages);
                } else if (m_minInclusiveSpecified && iI < m_minInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minInclusive";
                    messages[1] = "minInclusive";
                    throw new XMLSchemaException(6040, messages);
                }
            }
            // Clears the default lower-bound flag and drops any minExclusive. Clearing
            // m_minfacetInfo routes later lower bounds in this definition to the 6080 check.
            m_minInclusiveRange = false;
            m_minInclusive = iI;
            m_minInclusiveSpecified = true;
            m_minExclusiveSpecified = false;
            if (! fixed_Renamed && m_minInclusiveFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_minInclusiveFixed = fixed_Renamed;
            m_facetset = true;
            m_minfacetInfo = false;
        }

        internal override void setMinExclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation) {
            setMinExclusiveFacet(facetValue, fixed_Renamed);
            m_minExclusiveAnnotation = annotation;
        }

        /// <summary>
        /// Sets minExclusive under the same scheme as setMinInclusiveFacet, with comparisons
        /// adjusted for an exclusive lower bound. The new value replaces any minInclusive.
        /// </summary>
        internal override void setMinExclusiveFacet(System.String facetValue, bool fixed_Renamed) {
            System.Int32 iI = toIntNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
            if (m_minExclusiveFixed && iI != m_minExclusive) {
                System.String[] messages = new System.String[1];
                messages[0] = "minExclusive";      // S4.3.2
                throw new XMLSchemaException(6034, messages);
            }
            // A minInclusive already set in this definition conflicts and raises 6080.
            if (!m_minfacetInfo && m_minInclusiveSpecified) {
                throw new XMLSchemaException(6080);
            } else if (!m_maxfacetInfo) {
                if (m_maxInclusiveSpecified && iI >= m_maxInclusive) {
                    throw new XMLSchemaException(6076);
                } else if (m_maxExclusiveSpecified && iI > m_maxExclusive) {
                    throw new XMLSchemaException(6077);
                }
            }
            // Inherited upper bounds: a value at or above maxExclusive gives 6036, and one above
            // maxInclusive gives 6037.
            if (m_maxfacetInfo) {
                if (m_maxExclusiveSpecified && iI >= m_maxExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minExclusive";
                    messages[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, messages);
                } else if (m_maxInclusiveSpecified && iI > m_maxInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minExclusive";
                    messages[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, messages);
                }
            }
            // Inherited lower bounds may only be raised. A value equal to an inherited
            // minExclusive or minInclusive passes, and anything lower raises 6040.
            if (m_minfacetInfo) {
                if (m_minExclusiveSpecified && iI < m_minExclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minExclusive";
                    messages[1] = "minExclusive";
                    throw new XMLSchemaException(6040, messages);
                } else if (m_minInclusiveSpecified && iI < m_minInclusive) {      // S4.3.2
                    System.String[] messages = new System.String[2];
                    messages[0] = "minExclusive";
                    messages[1] = "minInclusive";
                    throw new XMLSchemaException(6040, messages);
                }
            }
            // This setter clears m_minInclusiveRange too, so getFacets stops emitting the default
            // minimum once any lower bound is set.
            m_minInclusiveRange = false;
            m_minExclusive = iI;
            m_minExclusiveSpecified = true;
            m_minInclusiveSpecified = false;
            if (! fixed_Renamed && m_minExclusiveFixed) {      // S4.3.2
                throw new XMLSchemaException(5970);
            }
            m_minExclusiveFixed = fixed_Renamed;
            m_facetset = true;
            m_minfacetInfo = false;
        }

        /// <summary>
        /// Without regex support the lists are stored as given and nothing is translated. With
        /// support, each pattern is translated by XSRegex.toJavaRegex into m_repPattern. Only
        /// translated patterns and their annotations are kept, so the three lists stay aligned by
        /// index.
        /// </summary>
        internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation) {
            XMLSchemaException onlyOne = null;
            if (! m_regexSupport) {
                m_pattern = facetValue;
                m_patternAnnotation = annotation;
            } else {         // C64
                int size = facetValue.Count;
                // An empty list leaves m_repPattern as it was, while m_pattern becomes an empty,
                // non-null list.
                if (size != 0) {
                    m_repPattern = new System.Collections.ArrayList(10);
                }
                System.Collections.ArrayList tmppat = new System.Collections.ArrayList(10);
                System.Collections.ArrayList tmpann = new System.Collections.ArrayList(10);
                // Each Add runs only after translation succeeds, so a failing pattern adds nothing
                // to any list. annotation must have at least as many entries as facetValue.
                for (int i = 0; i < size; i++) {
                    try {
                        System.String regEx = (System.String) facetValue[i];
                        m_repPattern.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex.toJavaRegex(regEx));
                        tmppat.Add(regEx);
                        tmpann.Add(annotation[i]);
                    } catch (XMLSchemaException ex) {
                        // Remembers the first failure and keeps processing the remaining patterns.
                        if (onlyOne == null) {
                            onlyOne = ex;
                        }
                    }
                }
                m_pattern = tmppat;
                m_patternAnnotation = tmpann;
            }
            // Raised before the stored error is thrown, so the patterns that translated stay in
            // force and the facet cache is rebuilt.
            m_facetset = true;
            if (onlyOne != null) {
                throw onlyOne;
            }
        }
        
        internal override void setPatternFacet(System.Collections.ArrayList facetValue) {
            // Supplies one null annotation per pattern, so getFacets can index m_patternAnnotation
            // for every pattern. A null list passes a null annotation list through.
            setPatternFacet(facetValue, facetValue == null ? null : new System.Collections.ArrayList(new object[facetValue.Count]));
        }

        /// <summary>
        /// The annotation list is stored even when the values are null or empty and the value
        /// setter changed nothing.
        /// </summary>
        internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation) {
            setEnumerationFacet(facetValue);
            m_enumerationAnnotation = annotation;
        }

        /// <summary>
        /// A null or empty list returns without touching m_enumeration or raising m_facetset.
        /// </summary>
        internal override void setEnumerationFacet(System.Collections.ArrayList facetValue) {
            if (facetValue == null) {
                return ;
            }
            int size = facetValue.Count;
            if (size == 0) {
                return ;
            }
            int[] tmpenm = new int[size];
            // Each value goes through this.toInt, so it must satisfy every facet in force at this
            // moment. That includes the previous enumeration, because m_enumeration is replaced
            // only after the loop. Example: previous {1,2,3} and new {2,4} makes 4 raise 6187.
            // Facets set later are not re-applied to these values.
            for (int i = 0; i < size; i++) {
                // Every entry must be an XSQName, or the cast throws. Any failure leaves the old
                // enumeration in place.
                tmpenm[i] = _evaluateString((Pelvitia.XML.XBRL.Xmlschema.Util.XSQName) facetValue[i]);
            }
            m_enumeration = tmpenm;
            m_facetset = true;
        }

        /// <summary>
        /// Converts the qualified-name text with the full validating toInt.
        /// </summary>
        private int _evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName qname) {
            return this.toInt(qname.QualifiedName);
        }

        //===================================================
        // methods
        //===================================================

        internal override BaseTypeDependValue evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName str) {
            // Builds a standalone enumeration facet that is not added to this type. It uses the
            // same value-type code as the facets built in getFacets.
            XSCEnumeration tmpenm = new XSCEnumeration();
            tmpenm.setValue(_evaluateString(str));
            tmpenm.setValueType(5);
            return tmpenm;
        }

        /// <summary>
        /// Runs the value-range and enumeration checks but no pattern check, then formats the
        /// number. An enumeration miss raises 6187 with the type name and "enumeration".
        /// </summary>
        public override System.String toCanonicalRepresentation(System.Int32 i) {
            checkValidationValue(i);
            if (! isInEnumeration(i)) {
                System.String[] messages = new System.String[2];
                messages[0] = this.getName();
                messages[1] = "enumeration";
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // The two-section custom format prints at least one digit, no group separators and no
            // plus sign. Example: 42 gives "42", -7 gives "-7" and 0 gives "0".
            System.String buf = "#0;-#0";
            return i.ToString(buf);
        }

        /// <summary>
        /// Full lexical-to-value path: whitespace normalisation, pattern matching when regex
        /// support is on, parsing, the facet checks in checkValidationValue, and finally the
        /// enumeration. Example: with minExclusive 0, maxInclusive 10 and enumeration {2,4}, "4"
        /// returns 4, "0" raises 6187 for minExclusive, and "3" raises 6187 for enumeration.
        /// </summary>
        public override System.Int32 toInt(System.String str) {
            System.String lStr = applyWhiteSpaceFacet(str, m_whiteSpace);
            if (m_regexSupport) {
                checkValidationString(lStr);
            }
            // Parsing happens only after the pattern check, so pattern errors are reported before
            // range or enumeration errors.
            System.Int32 itmp = toIntNoValid(lStr);
            checkValidationValue(itmp);
            if (! isInEnumeration(itmp)) {
                System.String[] messages = new System.String[2];
                messages[0] = this.getName();
                messages[1] = "enumeration";
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            return itmp;
        }

        public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm) {
            // パターンファセットがなければ、値を正規化して返す
            // パターンファセットの定義がある場合は、文字列を返す（値は返さない）
            if (m_pattern == null) {
                // Validates range, totalDigits and enumeration through toCanonicalRepresentation,
                // and returns the canonical number string as an XSQName.
                return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(toIntNoValid(applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
            } else {
                // Called only for its exceptions, and its result is discarded. The returned text
                // is the whitespace-normalised input, so the lexical form that matched the
                // patterns is kept.
                toInt(str);
                return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first violation is thrown. Explicit facets raise
        /// 6187 with the type name, or ANONYMOUS_TYPE_NAME, and the facet name. The default-range
        /// checks at the end raise 6064 or 6085, carrying the built-in ancestor's name, the bound
        /// and the value.
        /// </summary>
        internal virtual void checkValidationValue(System.Int32 value_Renamed) {
            //    checkvalidationXXXX は、整数型専用
            // C3 totalDigits
            if (m_totalDigits != - 1) {
                // The digit count is the decimal string length, minus one for a leading minus
                // sign. Example: totalDigits 3 accepts -123 (4 characters less the sign is 3) and
                // rejects 1000 (4 > 3).
                System.String val_ = System.Convert.ToString(value_Renamed);
                int intlen = val_.Length;
                if (val_[0] == '-') {
                    --intlen;         // 負号
                }
                if ((val_.IndexOf('.')) != - 1) {
                    --intlen;
                }
                if (intlen > m_totalDigits) {            // S4.3.2
                    System.String[] messages = {
                        this.getName(),
                        "totalDigits"
                    };
                    if (messages[0] == null) {
                        messages[0] = ANONYMOUS_TYPE_NAME;
                    }
                    throw new XMLSchemaException(6187, messages);
                }
            }
            // C4 fractionDigits
            System.String val = System.Convert.ToString(value_Renamed);
            if ((val.IndexOf('.')) != - 1) {
                System.String[] messages = {
                    this.getName(),
                    "fractionDigits"
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // C5 maxInclusive
            if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive) {      // S4.3.2
                System.String[] messages = {
                    this.getName(),
                    "maxInclusive"
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // C6 maxExclusive
            if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive /*S4.3.2*/) {
                System.String[] messages = {
                    this.getName(),
                    "maxExclusive"
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // C7 minInclusive
            if (m_minInclusiveSpecified && value_Renamed < m_minInclusive) {      // S4.3.2
                System.String[] messages = {
                    this.getName(),
                    "minInclusive"
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // C8 minExclusive
            if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive /*S4.3.2*/) {
                System.String[] messages = {
                    this.getName(),
                    "minExclusive"
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6187, messages);
            }
            // Applies only while no upper-bound facet has been set (range flag true and not
            // specified). The value is compared with the bound held in m_maxInclusive.
            if (! m_maxInclusiveSpecified && m_maxInclusiveRange && value_Renamed > m_maxInclusive) {
                XSCSimpleTypeDefinition tmptd = this;
                // Walks up the base chain to the first built-in type, so the message names that
                // type rather than the derived one. This relies on the chain reaching a built-in
                // type.
                for (; ! tmptd.isBuiltIn(); tmptd = tmptd.getBaseTypeDefinition())
                    ;
                System.String[] messages = {
                    tmptd.getName(),
                    System.Convert.ToString(m_maxInclusive),
                    System.Convert.ToString(value_Renamed)
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6064, messages);
            }
            // Lower-bound counterpart, raising 6085 when the value is below the default minimum.
            if (! m_minInclusiveSpecified && m_minInclusiveRange && value_Renamed < m_minInclusive) {
                XSCSimpleTypeDefinition tmptd = this;
                for (; ! tmptd.isBuiltIn(); tmptd = tmptd.getBaseTypeDefinition())
                    ;
                System.String[] messages = {
                    tmptd.getName(),
                    System.Convert.ToString(m_minInclusive),
                    System.Convert.ToString(value_Renamed)
                };
                if (messages[0] == null) {
                    messages[0] = ANONYMOUS_TYPE_NAME;
                }
                throw new XMLSchemaException(6085, messages);
            }
        }

        /// <summary>
        /// A null enumeration accepts every value, while an empty array would reject every value.
        /// Otherwise this is a linear scan. Example: {2,4} accepts 4 and rejects 3.
        /// </summary>
        internal virtual bool isInEnumeration(System.Int32 value_Renamed) {
            if (m_enumeration == null) {
                return true;
            }
            int length = m_enumeration.Length;
            for (int i = 0; i < length; i++) {
                if (m_enumeration[i] == value_Renamed) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the base definition's patterns first by recursing, then this level's translated
        /// patterns through validationPattern. A string therefore has to pass the patterns at every
        /// derivation level of this class.
        /// </summary>
        internal virtual void checkValidationString(System.String str) {
            if (! m_regexSupport) {
                return;
            }
            XSCSimpleTypeDefinition piCSTD = getBaseTypeDefinition();
            // Recursion stops at the first base definition that is not of this class, such as the
            // built-in int.
            if (piCSTD is XSCIntDerivedTypeDefinition) {
                ((XSCIntDerivedTypeDefinition) piCSTD).checkValidationString(str);
            }
            validationPattern(str, m_repPattern);
        }

        /// <summary>
        /// Copies every facet field by reference, so the pattern lists, the translated patterns and
        /// the enumeration array are shared with sc. The setters here assign new lists or arrays
        /// instead of changing them, so a later set on the copy leaves sc as it was. m_facetlist is
        /// not copied, so the copy builds its own list on its first getFacets call.
        /// </summary>
        internal virtual void Clone(XSCIntDerivedTypeDefinition sc) {
            m_totalDigits = sc.m_totalDigits;
            m_maxInclusive = sc.m_maxInclusive;
            m_maxExclusive = sc.m_maxExclusive;
            m_minInclusive = sc.m_minInclusive;
            m_minExclusive = sc.m_minExclusive;
            m_pattern = sc.m_pattern;
            m_repPattern = sc.m_repPattern;
            m_enumeration = sc.m_enumeration;
            m_totalDigitsFixed = sc.m_totalDigitsFixed;
            m_fractionDigitsFixed = sc.m_fractionDigitsFixed;
            m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
            m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
            m_minInclusiveFixed = sc.m_minInclusiveFixed;
            m_minExclusiveFixed = sc.m_minExclusiveFixed;
            m_totalDigitsAnnotation = sc.m_totalDigitsAnnotation;
            m_fractionDigitsAnnotation = sc.m_fractionDigitsAnnotation;
            m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
            m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
            m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
            m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
            m_patternAnnotation = sc.m_patternAnnotation;
            m_enumerationAnnotation = sc.m_enumerationAnnotation;
            m_maxInclusiveSpecified = sc.m_maxInclusiveSpecified;
            m_maxExclusiveSpecified = sc.m_maxExclusiveSpecified;
            m_minInclusiveSpecified = sc.m_minInclusiveSpecified;
            m_minExclusiveSpecified = sc.m_minExclusiveSpecified;
            m_maxInclusiveRange = sc.m_maxInclusiveRange;
            m_minInclusiveRange = sc.m_minInclusiveRange;
            // The base part is copied after the fields of this class.
            base.Clone(sc);
        }

        /// <summary>
        /// Copies the facet fields only when sc is of this class at run time. For any other int
        /// type definition only the base part is copied, and these fields keep the values they had.
        /// </summary>
        internal override void Clone(XSCIntTypeDefinition sc) {
            if (sc is XSCIntDerivedTypeDefinition) {
                XSCIntDerivedTypeDefinition tmpsc = (XSCIntDerivedTypeDefinition) sc;
                m_totalDigits = tmpsc.m_totalDigits;
                m_maxInclusive = tmpsc.m_maxInclusive;
                m_maxExclusive = tmpsc.m_maxExclusive;
                m_minInclusive = tmpsc.m_minInclusive;
                m_minExclusive = tmpsc.m_minExclusive;
                m_pattern = tmpsc.m_pattern;
                m_repPattern = tmpsc.m_repPattern;
                m_enumeration = tmpsc.m_enumeration;
                m_totalDigitsFixed = tmpsc.m_totalDigitsFixed;
                m_fractionDigitsFixed = tmpsc.m_fractionDigitsFixed;
                m_maxInclusiveFixed = tmpsc.m_maxInclusiveFixed;
                m_maxExclusiveFixed = tmpsc.m_maxExclusiveFixed;
                m_minInclusiveFixed = tmpsc.m_minInclusiveFixed;
                m_minExclusiveFixed = tmpsc.m_minExclusiveFixed;
                m_totalDigitsAnnotation = tmpsc.m_totalDigitsAnnotation;
                m_fractionDigitsAnnotation = tmpsc.m_fractionDigitsAnnotation;
                m_maxInclusiveAnnotation = tmpsc.m_maxInclusiveAnnotation;
                m_maxExclusiveAnnotation = tmpsc.m_maxExclusiveAnnotation;
                m_minInclusiveAnnotation = tmpsc.m_minInclusiveAnnotation;
                m_minExclusiveAnnotation = tmpsc.m_minExclusiveAnnotation;
                m_patternAnnotation = tmpsc.m_patternAnnotation;
                m_enumerationAnnotation = tmpsc.m_enumerationAnnotation;
                m_maxInclusiveSpecified = tmpsc.m_maxInclusiveSpecified;
                m_maxExclusiveSpecified = tmpsc.m_maxExclusiveSpecified;
                m_minInclusiveSpecified = tmpsc.m_minInclusiveSpecified;
                m_minExclusiveSpecified = tmpsc.m_minExclusiveSpecified;
                m_minInclusiveRange = tmpsc.m_minInclusiveRange;
                m_maxInclusiveRange = tmpsc.m_maxInclusiveRange;
            }
            base.Clone(sc);
        }
    }
}
