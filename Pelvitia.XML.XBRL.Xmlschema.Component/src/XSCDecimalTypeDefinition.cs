/*
 * Models the XML Schema decimal simple type and the types restricted from it. Facet setters check
 * each new totalDigits, fractionDigits, bound, pattern, enumeration or whiteSpace facet against
 * the current state and then store it. toDecimal and its callers turn a lexical string into a
 * decimal and check it against that stored state. Restriction goes through deriveByRestriction,
 * which copies the facets into a new instance and marks its bounds as inherited, so the next bound
 * facet is checked against the parent's bounds rather than the child's own. Setters mark the state
 * dirty through m_facetset, and getFacets rebuilds its cached list only after such a change; bound
 * values use -1 as a placeholder, so the m_is...Effective flags, not the values, tell whether a
 * bound exists.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component;

using System;
using System.Globalization;
using System.Text;
using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
using XSRegex = Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex;
using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;


internal class XSCDecimalTypeDefinition : XSCAtomicSimpleTypeDefinition
{
    /// <summary>
    /// Builds the instance for the built-in decimal type. InitBlock must run first so both digit
    /// facets start as -1 (absent) and not as the int default 0, which the checks would read as a
    /// real fractionDigits of 0.
    /// </summary>
    internal XSCDecimalTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
        : base(namespaceNames)
    {
        InitBlock();
        setName("decimal");
        setTargetNamespace("http://www.w3.org/2001/XMLSchema");
        // The built-in decimal has anySimpleType as both base and primitive type;
        // deriveByRestriction later sets a child's primitive type to the decimal instance instead.
        m_basetype = namespaceNameList.anySimpleTypeInstance;
        m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
        m_root = root;
    }

    /// <summary>
    /// Creates an instance with no schema root; deriveByRestriction uses it and then overwrites its
    /// facet state and base type.
    /// </summary>
    public XSCDecimalTypeDefinition(NamespaceNameList namespaceNames)
        : this(null, namespaceNames)
    {
    }

    /// <summary>
    /// Rebuilds the list only when none exists yet or a setter has set m_facetset since the last
    /// build; otherwise the cached list is returned as is, so repeated callers get the same
    /// instance. Facets are added in a fixed order: totalDigits, fractionDigits, the four bounds,
    /// one entry per pattern, one per enumeration value, and whiteSpace last.
    /// </summary>
    public override FacetCollection getFacets()
    {
        if (m_facetlist == null || m_facetset)
        {
            m_facetlist = new FacetCollection();
            XSCConstraintFacet constraintFacet;
            if (m_totalDigits != -1)
            {
                constraintFacet = new XSCTotalDigits();
                ((XSCTotalDigits)constraintFacet).setValue(m_totalDigits);
                ((XSCTotalDigits)constraintFacet).setFixed(m_totalDigitsFixed);
                ((XSCTotalDigits)constraintFacet).setAnnotation(m_totalDigitsAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            if (m_fractionDigits != -1)
            {
                constraintFacet = new XSCFractionDigits();
                ((XSCFractionDigits)constraintFacet).setValue(m_fractionDigits);
                ((XSCFractionDigits)constraintFacet).setFixed(m_fractionDigitsFixed);
                ((XSCFractionDigits)constraintFacet).setAnnotation(m_fractionDigitsAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            // A bound is listed only when its effective flag is set, because the stored value of
            // an inactive bound is just the -1 placeholder.
            if (m_isMaxInclusiveEffective)
            {
                constraintFacet = new XSCDecimalMaxInclusive();
                ((XSCDecimalMaxInclusive)constraintFacet).setValue(m_maxInclusive);
                ((XSCDecimalMaxInclusive)constraintFacet).setFixed(m_maxInclusiveFixed);
                ((XSCDecimalMaxInclusive)constraintFacet).setAnnotation(m_maxInclusiveAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            if (m_isMaxExclusiveEffective)
            {
                constraintFacet = new XSCDecimalMaxExclusive();
                ((XSCDecimalMaxExclusive)constraintFacet).setValue(m_maxExclusive);
                ((XSCDecimalMaxExclusive)constraintFacet).setFixed(m_maxExclusiveFixed);
                ((XSCDecimalMaxExclusive)constraintFacet).setAnnotation(m_maxExclusiveAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            if (m_isMinInclusiveEffective)
            {
                constraintFacet = new XSCDecimalMinInclusive();
                ((XSCDecimalMinInclusive)constraintFacet).setValue(m_minInclusive);
                ((XSCDecimalMinInclusive)constraintFacet).setFixed(m_minInclusiveFixed);
                ((XSCDecimalMinInclusive)constraintFacet).setAnnotation(m_minInclusiveAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            if (m_isMinExclusiveEffective)
            {
                constraintFacet = new XSCDecimalMinExclusive();
                ((XSCDecimalMinExclusive)constraintFacet).setValue(m_minExclusive);
                ((XSCDecimalMinExclusive)constraintFacet).setFixed(m_minExclusiveFixed);
                ((XSCDecimalMinExclusive)constraintFacet).setAnnotation(m_minExclusiveAnnotation);
                m_facetlist.Add(constraintFacet);
            }

            if (m_pattern != null)
            {
                int size = m_pattern.Count;
                for (int i = 0; i < size; i++)
                {
                    constraintFacet = new XSCPattern();
                    ((XSCPattern)constraintFacet).setValue((string)m_pattern[i]);
                    ((XSCPattern)constraintFacet).setAnnotation(m_patternAnnotation == null ? null : (XSCAnnotation)m_patternAnnotation[i]);
                    m_facetlist.Add(constraintFacet);
                }
            }

            if (m_enumeration != null)
            {
                int size = m_enumeration.Length;
                for (int i = 0; i < size; i++)
                {
                    // Value type 4 is the same code that getBasePrimitiveType and
                    // getEnumerationType return for this type.
                    constraintFacet = new XSCEnumeration();
                    ((XSCEnumeration)constraintFacet).setValue(m_enumeration[i]);
                    ((XSCEnumeration)constraintFacet).setValueType(4);
                    ((XSCEnumeration)constraintFacet).setAnnotation(m_enumerationAnnotation == null ? null : (XSCAnnotation)m_enumerationAnnotation[i]);
                    m_facetlist.Add(constraintFacet);
                }
            }

            // whiteSpace is listed even when no facet was given, since decimal's whiteSpace comes
            // from the static m_whiteSpace and is present on every instance.
            constraintFacet = new XSCWhiteSpace();
            ((XSCWhiteSpace)constraintFacet).setValue(m_whiteSpace);
            ((XSCWhiteSpace)constraintFacet).setFixed(m_whiteSpaceFixed);
            ((XSCWhiteSpace)constraintFacet).setAnnotation(m_whiteSpaceAnnotation);
            m_facetlist.Add(constraintFacet);

            // Clearing the flag after the rebuild makes later calls return the cached list until
            // the next setter runs.
            m_facetset = false;
        }

        return m_facetlist;
    }

    /// <summary>
    /// The annotation is stored only after the value setter returns, so a rejected facet leaves the
    /// earlier annotation in place; the other annotated overloads follow the same order.
    /// </summary>
    internal override void setTotalDigitsFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setTotalDigitsFacet(facetValue, fixed0);
        m_totalDigitsAnnotation = annotation;
    }

    /// <summary>
    /// Parses the value through the positiveInteger type, and any parse failure is reported as 6172
    /// naming the facet and that type. A fixed facet may only be restated with its current value
    /// (6034). The new value must be at least fractionDigits (6041) and, once totalDigits exists,
    /// must not grow: with 5 in place, 3 is accepted and 7 gives 6169.
    /// </summary>
    internal override void setTotalDigitsFacet(string facetValue, bool fixed0)
    {
        int facetInstanceValue;
        try
        {
            facetInstanceValue = namespaceNameList.positiveIntegerTypeInstance.toInt(facetValue);
        }
        catch (XMLSchemaException)
        {
            string[] errorText1 =
            {
                "totalDigits",
                "positiveInteger"
            };
            throw new XMLSchemaException(6172,
                errorText1);
        }

        if (m_totalDigitsFixed && facetInstanceValue != m_totalDigits)
        {
            string[] errorText2 = { "totalDigits" };
            throw new XMLSchemaException(6034, errorText2);
        }
        else
        {
            if (m_fractionDigits != -1 && facetInstanceValue < m_fractionDigits)
            {
                throw new XMLSchemaException(
                    6041);
            }

            if (m_totalDigits != -1 && facetInstanceValue > m_totalDigits)
            {
                throw new XMLSchemaException(6169);
            }

            // Storing before the fixed check changes nothing for a fixed facet, which reaches this
            // point only with its current value. Turning a fixed facet back into a non-fixed one
            // then fails with 5970.
            m_totalDigits = facetInstanceValue;
            if (!fixed0 && m_totalDigitsFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_totalDigitsFixed = fixed0;
            m_facetset = true;
        }
    }

    internal override void setFractionDigitsFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setFractionDigitsFacet(facetValue, fixed0);
        m_fractionDigitsAnnotation = annotation;
    }

    /// <summary>
    /// Follows the same sequence as setTotalDigitsFacet but parses as nonNegativeInteger, so 0 is
    /// accepted. With totalDigits 3, a fractionDigits of 4 gives 6041; with fractionDigits 2
    /// already in place, 3 gives 6248 while 1 is accepted.
    /// </summary>
    internal override void setFractionDigitsFacet(string facetValue, bool fixed0)
    {
        int facetInstanceValue;
        try
        {
            facetInstanceValue = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
        }
        catch (XMLSchemaException)
        {
            string[] errorText1 =
            {
                "fractionDigits",
                "nonNegativeInteger"
            };
            throw new XMLSchemaException(6172,
                errorText1);
        }

        if (m_fractionDigitsFixed && m_fractionDigits != facetInstanceValue)
        {
            string[] errorText2 = { "fractionDigits" };
            throw new XMLSchemaException(6034, errorText2);
        }
        else
        {
            if (m_totalDigits != -1 && m_totalDigits < facetInstanceValue)
            {
                throw new XMLSchemaException(
                    6041);
            }

            if (m_fractionDigits != -1 && facetInstanceValue > m_fractionDigits)
            {
                throw new XMLSchemaException(6248);
            }

            m_fractionDigits = facetInstanceValue;
            if (!fixed0 && m_fractionDigitsFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_fractionDigitsFixed = fixed0;
            m_facetset = true;
        }
    }

    internal override void setMaxInclusiveFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setMaxInclusiveFacet(facetValue, fixed0);
        m_maxInclusiveAnnotation = annotation;
    }

    /// <summary>
    /// Parses with toDecimalNoValid after collapsing whitespace, so the type's current facets do
    /// not judge the new bound as if it were an instance value. m_maxfacetInfo and m_minfacetInfo
    /// tell whether the current upper and lower bounds were inherited through deriveByRestriction
    /// (true) or were already set on this type (false), and each branch below applies the rule for
    /// that case.
    /// </summary>
    internal override void setMaxInclusiveFacet(string facetValue, bool fixed0)
    {
        decimal facetInstanceValue = toDecimalNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
        if (m_maxInclusiveFixed && facetInstanceValue != m_maxInclusive)
        {
            string[] errorText1 = { "maxInclusive" };
            throw new
                XMLSchemaException(6034, errorText1);
        }
        else
        {
            // With no inherited upper bound, an active maxExclusive must have been set on this
            // same type, and having both upper bounds together gives 6060.
            if (!m_maxfacetInfo && m_isMaxExclusiveEffective)
            {
                throw new XMLSchemaException(
                    6060);
            }

            // A lower bound set on this type must not pass the new maximum: with minInclusive 5,
            // maxInclusive 4 gives 6079; with minExclusive 5, maxInclusive 5 gives 6076.
            if (!m_minfacetInfo)
            {
                if (m_isMinInclusiveEffective && facetInstanceValue < m_minInclusive)
                {
                    throw new XMLSchemaException(
                        6079);
                }

                if (m_isMinExclusiveEffective && facetInstanceValue <= m_minExclusive)
                {
                    throw new XMLSchemaException(
                        6076);
                }
            }

            // An inherited upper bound may only be narrowed: with an inherited maxExclusive of 10,
            // maxInclusive 10 gives 6036 and 9.5 passes; with an inherited maxInclusive of 10, 11
            // gives 6037 and 10 passes.
            if (m_maxfacetInfo)
            {
                if (m_isMaxExclusiveEffective && facetInstanceValue >= m_maxExclusive)
                {
                    string[] errorText2 = { "maxInclusive", "maxExclusive" };
                    throw new
                        XMLSchemaException(6036, errorText2);
                }
                else if (m_isMaxInclusiveEffective && facetInstanceValue > m_maxInclusive)
                {
                    string[] errorText2 = { "maxInclusive", "maxInclusive" };
                    throw new
                        XMLSchemaException(6037, errorText2);
                }
            }

            // Against an inherited lower bound the new maximum must stay above minExclusive (6039)
            // and at or above minInclusive (6040).
            if (m_minfacetInfo)
            {
                if (m_isMinExclusiveEffective && facetInstanceValue <= m_minExclusive)
                {
                    string[] errorText2 = { "maxInclusive", "minExclusive" };
                    throw new
                        XMLSchemaException(6039,
                            errorText2);
                }
                else if (m_isMinInclusiveEffective && facetInstanceValue < m_minInclusive)
                {
                    string[] errorText2 = { "maxInclusive", "minInclusive" };
                    throw new
                        XMLSchemaException(6040, errorText2);
                }
            }

            // The new bound replaces any maxExclusive, whose value returns to the -1 placeholder
            // with its flag cleared, so at most one upper bound is active. m_maxInclusiveRange
            // turns false, so values above this bound are reported as a maxInclusive facet failure
            // instead of the built-in range error.
            m_maxInclusiveRange = false;
            m_maxInclusive = facetInstanceValue;
            m_maxExclusive = -1;
            m_isMaxInclusiveEffective = true;
            m_isMaxExclusiveEffective = false;

            if (!fixed0 && m_maxInclusiveFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_maxInclusiveFixed = fixed0;
            m_facetset = true;
            // Clearing m_maxfacetInfo makes any later upper bound on this type go through the
            // same-type checks, so a following maxExclusive gives 6060.
            m_maxfacetInfo = false;
        }
    }

    internal override void setMaxExclusiveFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setMaxExclusiveFacet(facetValue, fixed0);
        m_maxExclusiveAnnotation = annotation;
    }

    /// <summary>
    /// Mirrors setMaxInclusiveFacet for an exclusive upper bound. Against bounds set on this type:
    /// with minInclusive 5, maxExclusive 5 gives 6078; with minExclusive 5, maxExclusive 4 gives
    /// 6077. Against inherited bounds it may equal but not exceed an inherited maxExclusive or
    /// maxInclusive (6037), and it must lie above an inherited minExclusive or minInclusive (6039).
    /// </summary>
    internal override void setMaxExclusiveFacet(string facetValue, bool fixed0)
    {
        decimal facetInstanceValue = toDecimalNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
        if (m_maxExclusiveFixed && facetInstanceValue != m_maxExclusive)
        {
            string[] errorText1 = { "maxExclusive" };
            throw new XMLSchemaException(6034, errorText1);
        }
        else
        {
            if (!m_maxfacetInfo && m_isMaxInclusiveEffective)
            {
                throw new XMLSchemaException(
                    6060);
            }

            if (!m_minfacetInfo)
            {
                if (m_isMinInclusiveEffective && facetInstanceValue <= m_minInclusive)
                {
                    throw new XMLSchemaException(
                        6078);
                }
                else if (m_isMinExclusiveEffective && facetInstanceValue < m_minExclusive)
                {
                    throw new XMLSchemaException(
                        6077);
                }
            }

            if (m_maxfacetInfo)
            {
                if (m_isMaxExclusiveEffective && facetInstanceValue > m_maxExclusive)
                {
                    string[] errorText2 = { "maxExclusive", "maxExclusive" };
                    throw new XMLSchemaException(6037, errorText2);
                }

                if (m_isMaxInclusiveEffective && facetInstanceValue > m_maxInclusive)
                {
                    string[] errorText2 = { "maxExclusive", "maxInclusive" };
                    throw new XMLSchemaException(6037, errorText2);
                }
            }

            if (m_minfacetInfo)
            {
                if (m_isMinExclusiveEffective && facetInstanceValue <= m_minExclusive)
                {
                    string[] errorText2 = { "maxExclusive", "minExclusive" };
                    throw new XMLSchemaException(6039, errorText2);
                }

                if (m_isMinInclusiveEffective && facetInstanceValue <= m_minInclusive)
                {
                    string[] errorText2 = { "maxExclusive", "minInclusive" };
                    throw new XMLSchemaException(6039, errorText2);
                }
            }

            // m_maxInclusiveRange is left as it is; checkValidationValue reads it only while
            // maxInclusive is active, which this assignment turns off.
            m_maxExclusive = facetInstanceValue;
            m_maxInclusive = -1;
            m_isMaxExclusiveEffective = true;
            m_isMaxInclusiveEffective = false;

            if (!fixed0 && m_maxExclusiveFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_maxExclusiveFixed = fixed0;
            m_facetset = true;
            m_maxfacetInfo = false;
        }
    }

    internal override void setMinInclusiveFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setMinInclusiveFacet(facetValue, fixed0);
        m_minInclusiveAnnotation = annotation;
    }

    /// <summary>
    /// Lower-bound counterpart of setMaxInclusiveFacet; a lower bound of the other kind already set
    /// on this type gives 6080. Against bounds set here, a value above maxInclusive gives 6079 and
    /// one at or above maxExclusive gives 6078. Against inherited bounds: at or above maxExclusive
    /// gives 6036, above maxInclusive 6037, at or below minExclusive 6039, below minInclusive 6040.
    /// So with an inherited minInclusive of 0, -1 fails and 2 passes.
    /// </summary>
    internal override void setMinInclusiveFacet(string facetValue, bool fixed0)
    {
        decimal facetInstanceValue = toDecimalNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
        if (m_minInclusiveFixed && facetInstanceValue != m_minInclusive)
        {
            string[] errorText1 = { "minInclusive" };
            throw new XMLSchemaException(6034, errorText1);
        }
        else
        {
            if (!m_minfacetInfo && m_isMinExclusiveEffective)
            {
                throw new XMLSchemaException(
                    6080);
            }

            if (!m_maxfacetInfo)
            {
                if (m_isMaxInclusiveEffective && facetInstanceValue > m_maxInclusive)
                {
                    throw new XMLSchemaException(
                        6079);
                }
                else if (m_isMaxExclusiveEffective && facetInstanceValue >= m_maxExclusive)
                {
                    throw new XMLSchemaException(
                        6078);
                }
            }

            if (m_maxfacetInfo)
            {
                if (m_isMaxExclusiveEffective && facetInstanceValue >= m_maxExclusive)
                {
                    string[] errorText2 = { "minInclusive", "maxExclusive" };
                    throw new XMLSchemaException(6036, errorText2);
                }

                if (m_isMaxInclusiveEffective && facetInstanceValue > m_maxInclusive)
                {
                    string[] errorText2 = { "minInclusive", "maxInclusive" };
                    throw new XMLSchemaException(6037, errorText2);
                }
            }

            if (m_minfacetInfo)
            {
                if (m_isMinExclusiveEffective && facetInstanceValue <= m_minExclusive)
                {
                    string[] errorText2 = { "minInclusive", "minExclusive" };
                    throw new XMLSchemaException(6039, errorText2);
                }

                if (m_isMinInclusiveEffective && facetInstanceValue < m_minInclusive)
                {
                    string[] errorText2 = { "minInclusive", "minInclusive" };
                    throw new XMLSchemaException(6040, errorText2);
                }
            }

            // Replaces any minExclusive and switches errors for this bound to the facet form, as
            // setMaxInclusiveFacet does for the upper side.
            m_minInclusiveRange = false;
            m_minInclusive = facetInstanceValue;
            m_minExclusive = -1;
            m_isMinInclusiveEffective = true;
            m_isMinExclusiveEffective = false;

            if (!fixed0 && m_minInclusiveFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_minInclusiveFixed = fixed0;
            m_facetset = true;
            m_minfacetInfo = false;
        }
    }

    internal override void setMinExclusiveFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setMinExclusiveFacet(facetValue, fixed0);
        m_minExclusiveAnnotation = annotation;
    }

    /// <summary>
    /// Against bounds set on this type the new value must be below maxInclusive (6076) and not
    /// above maxExclusive (6077). Against inherited bounds it must be below maxExclusive (6036),
    /// not above maxInclusive (6037), and not below minExclusive or minInclusive (6040), so a value
    /// equal to an inherited minInclusive is accepted.
    /// </summary>
    internal override void setMinExclusiveFacet(string facetValue, bool fixed0)
    {
        decimal facetInstanceValue = toDecimalNoValid(applyWhiteSpaceFacet(facetValue, m_whiteSpace));
        if (m_minExclusiveFixed && facetInstanceValue != m_minExclusive)
        {
            string[] errorText1 = { "minExclusive" };
            throw new XMLSchemaException(6034, errorText1);
        }
        else
        {
            if (!m_minfacetInfo && m_isMinInclusiveEffective)
            {
                throw new XMLSchemaException(
                    6080);
            }

            if (!m_maxfacetInfo)
            {
                if (m_isMaxInclusiveEffective && facetInstanceValue >= m_maxInclusive)
                {
                    throw new XMLSchemaException(
                        6076);
                }
                else if (m_isMaxExclusiveEffective && facetInstanceValue > m_maxExclusive)
                {
                    throw new XMLSchemaException(
                        6077);
                }
            }

            if (m_maxfacetInfo)
            {
                if (m_isMaxExclusiveEffective && facetInstanceValue >= m_maxExclusive)
                {
                    string[] errorText2 = { "minExclusive", "maxExclusive" };
                    throw new XMLSchemaException(6036, errorText2);
                }
                else if (m_isMaxInclusiveEffective && facetInstanceValue > m_maxInclusive)
                {
                    string[] errorText2 = { "minExclusive", "maxInclusive" };
                    throw new XMLSchemaException(6037, errorText2);
                }
            }

            if (m_minfacetInfo)
            {
                if (m_isMinExclusiveEffective && facetInstanceValue < m_minExclusive)
                {
                    string[] errorText2 = { "minExclusive", "minExclusive" };
                    throw new XMLSchemaException(6040, errorText2);
                }
                else if (m_isMinInclusiveEffective && facetInstanceValue < m_minInclusive)
                {
                    string[] errorText2 = { "minExclusive", "minInclusive" };
                    throw new XMLSchemaException(6040, errorText2);
                }
            }

            m_minExclusive = facetInstanceValue;
            m_minInclusive = -1;
            m_isMinExclusiveEffective = true;
            m_isMinInclusiveEffective = false;

            if (!fixed0 && m_minExclusiveFixed)
            {
                throw new XMLSchemaException(5970);
            }

            m_minExclusiveFixed = fixed0;
            m_facetset = true;
            m_minfacetInfo = false;
        }
    }

    /// <summary>
    /// Without regex support the lists are stored as given and m_repPattern is not touched. With
    /// it, each pattern is translated by XSRegex.toJavaRegex; a pattern that fails is dropped
    /// together with its annotation, the others are still stored, and the first failure is rethrown
    /// only after the state has been updated and marked dirty. If the second of three patterns
    /// fails, m_pattern already holds the first and third when the exception reaches the caller.
    /// </summary>
    internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
    {
        XMLSchemaException exce = null;
        if (!m_regexSupport)
        {
            m_pattern = facetValue;
            m_patternAnnotation = annotation;
        }
        else
        {
            int size = facetValue.Count;
            if (size != 0)
            {
                // A fresh list is needed because Clone shares m_repPattern with the base type by
                // reference, and appending to the shared list would change the base type's
                // patterns. The list is replaced only when at least one pattern is given.
                m_repPattern = new System.Collections.ArrayList(10);
            }

            System.Collections.ArrayList pattern = new System.Collections.ArrayList(10);
            System.Collections.ArrayList patternAnnotation = new System.Collections.ArrayList(10);
            for (int i = 0; i < size; i++)
            {
                try
                {
                    string val = (string)facetValue[i];
                    m_repPattern.Add(XSRegex.toJavaRegex(val));
                    pattern.Add(val);
                    // annotation, when given, needs an entry at each index of facetValue.
                    patternAnnotation.Add(annotation == null ? null : annotation[i]);
                }
                catch (XMLSchemaException e)
                {
                    if (exce == null)
                    {
                        exce = e;
                    }
                }
            }

            m_pattern = pattern;
            m_patternAnnotation = patternAnnotation;
        }

        m_facetset = true;
        if (exce != null)
        {
            throw exce;
        }
    }

    internal override void setPatternFacet(System.Collections.ArrayList facetValue)
    {
        setPatternFacet(facetValue, null);
    }

    internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
    {
        setEnumerationFacet(facetValue);
        m_enumerationAnnotation = annotation;
    }

    /// <summary>
    /// A null or empty list leaves any earlier enumeration in place. Each value goes through
    /// toDecimal, so it must satisfy the facets already in force, including an enumeration
    /// inherited through Clone: with an inherited enumeration {1, 2}, a new list {2, 3} fails on 3.
    /// m_enumeration is replaced only after all values parse, so a failure keeps the old array.
    /// </summary>
    internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
    {
        if (facetValue == null)
        {
            return;
        }

        int size = facetValue.Count;
        if (size == 0)
        {
            return;
        }

        decimal[] enumeration = new decimal[size];
        for (int i = 0; i < size; i++)
        {
            enumeration[i] = _evaluateString((XSQName)facetValue[i]);
        }

        m_enumeration = enumeration;
        m_facetset = true;
    }

    /// <summary>
    /// Parses the qualified name's text with full facet, pattern and enumeration validation.
    /// </summary>
    private decimal _evaluateString(XSQName qname)
    {
        return toDecimal(qname.QualifiedName);
    }

    /// <summary>
    /// Wraps a validated value in an XSCEnumeration tagged with the same type code 4 that getFacets
    /// gives enumeration facets.
    /// </summary>
    internal override BaseTypeDependValue evaluateString(XSQName str)
    {
        XSCEnumeration value = new XSCEnumeration();
        value.setValue(_evaluateString(str));
        value.setValueType(4);
        return value;
    }

    internal override void setWhiteSpaceFacet(string facetValue, bool fixed0, XSCAnnotation annotation)
    {
        setWhiteSpaceFacet(facetValue, fixed0);
        m_whiteSpaceAnnotation = annotation;
    }

    /// <summary>
    /// Decimal allows only collapse: any other value, after trimming, gives 6175, while null
    /// passes. The value itself is never stored because m_whiteSpace is a static constant, so only
    /// the fixed flag changes; making a fixed facet non-fixed gives 5970.
    /// </summary>
    internal override void setWhiteSpaceFacet(string facetValue, bool fixed0)
    {
        if (facetValue != null && !facetValue.Trim().Equals("collapse"))
        {
            throw new XMLSchemaException(6175);
        }

        if (m_whiteSpaceFixed && !fixed0)
        {
            throw new XMLSchemaException(5970);
        }

        m_whiteSpaceFixed = fixed0;
        m_facetset = true;
    }

    public override int getBasePrimitiveType()
    {
        return 4;
    }

    /// <summary>
    /// Checks the value against the digit and bound facets and the enumeration, but not against
    /// patterns, which apply to lexical text. Values with more fraction digits than allowed were
    /// already rejected, so the chosen format never rounds.
    /// </summary>
    public override string toCanonicalRepresentation(decimal d)
    {
        checkValidationValue(d);
        if (!isInEnumeration(d))
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName(), "enumeration" };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME, "enumeration" };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6187,
                errorText);
        }

        string format;
        // Unset fractionDigits allows up to 29 optional places, more than decimal's maximum scale
        // of 28, and trailing zeros are dropped while one place is always kept: 5 gives 5.0, 1.250
        // gives 1.25 and -0.5 gives -0.5. With fractionDigits 0, 12 gives 12; with fractionDigits
        // 2, 3 gives 3.0 and 3.5 gives 3.5.
        if (m_fractionDigits == -1)
        {
            string zeroFormat = new string('#', 28);
            format = "#0.0" + zeroFormat + ";-#0.0" + zeroFormat;
        }
        else if (m_fractionDigits == 0)
        {
            format = "#0;-#0";
        }
        else
        {
            string zeroFormat = new string('#', m_fractionDigits - 1);
            format = "#0.0" + zeroFormat + ";-#0.0" + zeroFormat;
        }

        return d.ToString(format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Widening long or int to decimal is exact, so these overloads share the decimal path and its
    /// checks.
    /// </summary>
    public override string toCanonicalRepresentation(long l)
    {
        return toCanonicalRepresentation((decimal)l);
    }

    public override string toCanonicalRepresentation(int i)
    {
        return toCanonicalRepresentation((decimal)i);
    }

    /// <summary>
    /// Full path from lexical text to value: collapse whitespace, check patterns on the collapsed
    /// text when regex support is on, parse, then check the digit and bound facets and finally the
    /// enumeration, throwing at the first failure. For example " 1.50 " with enumeration {1.5}
    /// collapses to 1.50, parses to 1.50 and is accepted because the comparison is numeric.
    /// </summary>
    public override decimal toDecimal(string str)
    {
        string facetNormalizedValue = applyWhiteSpaceFacet(str, m_whiteSpace);
        if (m_regexSupport)
        {
            checkValidationString(facetNormalizedValue);
        }

        decimal ret = toDecimalNoValid(facetNormalizedValue);
        checkValidationValue(ret);
        if (!isInEnumeration(ret))
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName(), "enumeration" };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME, "enumeration" };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6187,
                errorText);
        }

        return ret;
    }

    /// <summary>
    /// Parses without any facet check. A lowercase e sends the text through double, so 1.5e2 gives
    /// 150 but with only double precision; an uppercase E stays on the decimal path, where 1.5E2
    /// also gives 150. Empty text, a format error, or a value outside decimal's range (1e40 through
    /// the double cast, 1E40 through decimal.Parse) all become 6174 naming the type. A null
    /// argument is not caught, since str.Length throws NullReferenceException.
    /// </summary>
    protected internal virtual decimal toDecimalNoValid(string str)
    {
        try
        {
            if (str.Length != 0)
            {
                if (str.IndexOf("e") >= 0)
                {
                    double dValue = double.Parse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                    return (decimal)dValue;
                }
                else
                {
                    // NumberStyles.Float takes only blanks, a leading sign, digits, a point and an
                    // exponent. Patterns, when present, are checked before this in toDecimal.
                    return decimal.Parse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                }
            }
            else
            {
                string[] errorText;
                if (getName() != null)
                {
                    string[] errorText1 = { getName() };
                    errorText = errorText1;
                }
                else
                {
                    string[] errorText1 = { ANONYMOUS_TYPE_NAME };
                    errorText = errorText1;
                }

                throw new XMLSchemaException(6174,
                    errorText);
            }
        }
        catch (FormatException)
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName() };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6174,
                errorText);
        }
        catch (OverflowException)
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName() };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6174,
                errorText);
        }
    }

    /// <summary>
    /// Validates fully through toDecimal, then accepts only values within long's range.
    /// decimal.ToInt64 truncates toward zero, so 12.7 gives 12 and -12.7 gives -12; a value beyond
    /// the range gives 6174.
    /// </summary>
    public override long toLong(string str)
    {
        decimal d = toDecimal(str);
        if (d.CompareTo(long.MaxValue) != 1 && d.CompareTo(long.MinValue) != -1)
        {
            return decimal.ToInt64(d);
        }
        else
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName() };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6174,
                errorText);
        }
    }

    /// <summary>
    /// Same as toLong with int's range, so 2147483648 gives 6174 and 7.9 gives 7.
    /// </summary>
    public override int toInt(string str)
    {
        decimal d = toDecimal(str);
        if (d.CompareTo(int.MaxValue) != 1 && d.CompareTo(int.MinValue) != -1)
        {
            return decimal.ToInt32(d);
        }
        else
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName() };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6174,
                errorText);
        }
    }

    /// <summary>
    /// Without patterns, returns the canonical form: the text is parsed without checks, then
    /// toCanonicalRepresentation runs the facet and enumeration checks, so " +1.50 " becomes 1.5.
    /// With patterns, the full toDecimal check runs and the collapsed lexical text is returned as
    /// written, so " +1.50 " stays +1.50.
    /// </summary>
    public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
    {
        if (m_pattern == null)
        {
            return XSQName.valueOf(toCanonicalRepresentation(toDecimalNoValid(applyWhiteSpaceFacet(str, m_whiteSpace))),
                nspm);
        }
        else
        {
            toDecimal(str);
            return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
        }
    }

    /// <summary>
    /// Creates the restricted child. Clone copies the facet values and flags, then the child's max
    /// and min facet flags are set so its first bound facets are compared with these inherited
    /// bounds and may only narrow them. m_facetlist and m_facetset are not copied, so the child
    /// builds its own list on its first getFacets call.
    /// </summary>
    protected internal override XSCSimpleTypeDefinition deriveByRestriction()
    {
        XSCDecimalTypeDefinition st = new XSCDecimalTypeDefinition(namespaceNameList);
        st.Clone(this);
        st.m_basetype = this;
        st.m_primitiveTypeDefinition = namespaceNameList.decimalTypeInstance;
        st.m_derivedByUser = true;
        st.m_maxfacetInfo = true;
        st.m_minfacetInfo = true;

        // clear MaxInclusive/MinInclusive facet information.
        m_maxfacetInfo = false;
        m_minfacetInfo = false;
        return st;
    }

    /// <summary>
    /// Delegates to the base type one step per call until a built-in type is reached, whose code is
    /// returned.
    /// </summary>
    public override int getBuiltInType()
    {
        if (isBuiltIn())
        {
            return 4;
        }
        else
        {
            XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
            return basetype.getBuiltInType();
        }
    }

    public override int getOrdered()
    {
        return 1;
    }

    /// <summary>
    /// True only when one lower and one upper bound are both active, whether inclusive or
    /// exclusive.
    /// </summary>
    public override bool isBounded()
    {
        if (((m_isMinInclusiveEffective || m_isMinExclusiveEffective) && (m_isMaxInclusiveEffective || m_isMaxExclusiveEffective)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 2 when totalDigits is set, or when a lower bound, an upper bound and fractionDigits
    /// are all set; any other combination returns 1. Bounds 0 and 10 alone give 1, and adding
    /// fractionDigits 2 gives 2.
    /// </summary>
    public override int getCardinality()
    {
        if (m_totalDigits != -1 || ((m_isMinInclusiveEffective || m_isMinExclusiveEffective) && (m_isMaxInclusiveEffective || m_isMaxExclusiveEffective) && m_fractionDigits != -1))
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    public override bool isNumeric()
    {
        return true;
    }

    /// <summary>
    /// Checks in a fixed order (totalDigits, fractionDigits, maxInclusive, minInclusive,
    /// maxExclusive, minExclusive) and throws at the first failure, naming the type, or
    /// ANONYMOUS_TYPE_NAME when it has none, together with the facet.
    /// </summary>
    internal virtual void checkValidationValue(decimal decimalValue)
    {
        if (m_totalDigits != -1)
        {
            // The sign is removed with Math.Abs so it is not counted. The point is subtracted from
            // the length, so 123.45 gives five digits. Below one, the zeros before the first
            // nonzero digit are not counted, so 0.05 gives one.
            string val = Math.Abs(decimalValue).ToString(CultureInfo.InvariantCulture);
            if (val.StartsWith("0.", StringComparison.Ordinal))
            {
                val = val.Substring(2).TrimStart('0');
            }

            int point = val.IndexOf(".");
            int size = point < 0 ? val.Length : val.Length - 1;
            if (size > m_totalDigits)
            {
                string[] errorText;
                if (getName() != null)
                {
                    string[] errorText1 = { getName(), "totalDigits" };
                    errorText = errorText1;
                }
                else
                {
                    string[] errorText1 = { ANONYMOUS_TYPE_NAME, "totalDigits" };
                    errorText = errorText1;
                }

                throw new XMLSchemaException(6187, errorText);
            }
        }

        // Counts the characters after the point in the invariant string, so 3.125 has three and an
        // integer has none; with fractionDigits 2, 3.125 fails.
        if (m_fractionDigits != -1)
        {
            string val = decimalValue.ToString(CultureInfo.InvariantCulture);
            int point = val.IndexOf(".");
            int size = point < 0 ? 0 : val.Length - point - 1;
            if (size > m_fractionDigits)
            {
                string[] errorText;
                if (getName() != null)
                {
                    string[] errorText1 = { getName(), "fractionDigits" };
                    errorText = errorText1;
                }
                else
                {
                    string[] errorText1 = { ANONYMOUS_TYPE_NAME, "fractionDigits" };
                    errorText = errorText1;
                }

                throw new XMLSchemaException(6187, errorText);
            }
        }

        if (m_isMaxInclusiveEffective && decimalValue > m_maxInclusive)
        {
            // m_maxInclusiveRange stays true until a maxInclusive facet is set, and Clone carries
            // it to derived types. While it is true, the failure is reported under 6064 as the
            // range of the nearest built-in ancestor, found by walking base types, together with
            // the bound and the value.
            if (m_maxInclusiveRange)
            {
                XSCSimpleTypeDefinition primitive = this;
                while (!primitive.isBuiltIn())
                {
                    primitive = primitive.getBaseTypeDefinition();
                }

                string[] errorText1 =
                {
                    primitive.getName(), m_maxInclusive.ToString(),
                    decimalValue.ToString()
                };
                string[] errorText = errorText1;
                if (errorText[0] == null)
                {
                    errorText[0] = ANONYMOUS_TYPE_NAME;
                }

                throw new XMLSchemaException(6064, errorText);
            }
            else
            {
                string[] errorText;
                if (getName() != null)
                {
                    string[] errorText1 = { getName(), "maxInclusive" };
                    errorText = errorText1;
                }
                else
                {
                    string[] errorText1 = { ANONYMOUS_TYPE_NAME, "maxInclusive" };
                    errorText = errorText1;
                }

                throw new XMLSchemaException(6187, errorText);
            }
        }

        // Lower-bound counterpart of the range report above, raised under 6085.
        if (m_isMinInclusiveEffective && decimalValue < m_minInclusive)
        {
            if (m_minInclusiveRange)
            {
                XSCSimpleTypeDefinition primitive = this;
                while (!primitive.isBuiltIn())
                {
                    primitive = primitive.getBaseTypeDefinition();
                }

                string[] errorText1 =
                {
                    primitive.getName(), m_minInclusive.ToString(),
                    decimalValue.ToString()
                };
                string[] errorText = errorText1;
                if (errorText[0] == null)
                {
                    errorText[0] = ANONYMOUS_TYPE_NAME;
                }

                throw new XMLSchemaException(6085, errorText);
            }
            else
            {
                string[] errorText;
                if (getName() != null)
                {
                    string[] errorText1 = { getName(), "minInclusive" };
                    errorText = errorText1;
                }
                else
                {
                    string[] errorText1 = { ANONYMOUS_TYPE_NAME, "minInclusive" };
                    errorText = errorText1;
                }

                throw new XMLSchemaException(6187, errorText);
            }
        }

        // Exclusive bounds have no range form in this code and report the facet by name.
        if (m_isMaxExclusiveEffective && decimalValue >= m_maxExclusive)
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName(), "maxExclusive" };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME, "maxExclusive" };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6187, errorText);
        }

        if (m_isMinExclusiveEffective && decimalValue <= m_minExclusive)
        {
            string[] errorText;
            if (getName() != null)
            {
                string[] errorText1 = { getName(), "minExclusive" };
                errorText = errorText1;
            }
            else
            {
                string[] errorText1 = { ANONYMOUS_TYPE_NAME, "minExclusive" };
                errorText = errorText1;
            }

            throw new XMLSchemaException(6187, errorText);
        }
    }

    /// <summary>
    /// Runs the base type's check first when the base is also a decimal type, so patterns from each
    /// decimal ancestor apply before this type's own. The recursion stops at a base that is not a
    /// decimal type or has no regex support. validationPattern receives the translated forms in
    /// m_repPattern, not the raw strings.
    /// </summary>
    internal virtual void checkValidationString(string str)
    {
        if (!m_regexSupport)
        {
            return;
        }

        XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
        if (baseType is XSCDecimalTypeDefinition)
        {
            ((XSCDecimalTypeDefinition)baseType).checkValidationString(str);
        }

        validationPattern(str, m_repPattern);
    }

    /// <summary>
    /// No enumeration lets every value pass. The comparison is numeric, so 1.50 matches an entry of
    /// 1.5 whatever its scale.
    /// </summary>
    internal virtual bool isInEnumeration(decimal value0)
    {
        if (m_enumeration == null)
        {
            return true;
        }

        int size = m_enumeration.Length;
        for (int i = 0; i < size; i++)
        {
            if (value0 == m_enumeration[i])
            {
                return true;
            }
        }

        return false;
    }

    internal override int getEnumerationType()
    {
        return 4;
    }

    private void InitBlock()
    {
        m_totalDigits = -1;
        m_fractionDigits = -1;
    }

    /// <summary>
    /// Bound values; -1 is only a placeholder and is read solely when the matching m_is...Effective
    /// flag is true, so -1 itself remains a usable bound.
    /// </summary>
    protected internal decimal m_maxInclusive = -1;
    protected internal decimal m_maxExclusive = -1;
    protected internal decimal m_minInclusive = -1;
    protected internal decimal m_minExclusive = -1;
    /// <summary>
    /// True until a facet of that kind is set; it selects the built-in range error over the facet
    /// error in checkValidationValue.
    /// </summary>
    private bool m_maxInclusiveRange = true;
    private bool m_minInclusiveRange = true;
    /// <summary>
    /// -1 means absent, as set by InitBlock; any other value is the parsed facet.
    /// </summary>
    protected internal int m_totalDigits;
    protected internal bool m_totalDigitsFixed;
    protected internal XSCAnnotation m_totalDigitsAnnotation = null;
    protected internal int m_fractionDigits;
    protected internal bool m_fractionDigitsFixed;
    protected internal XSCAnnotation m_fractionDigitsAnnotation = null;
    protected internal bool m_isMaxInclusiveEffective;
    protected internal bool m_maxInclusiveFixed;
    protected internal XSCAnnotation m_maxInclusiveAnnotation = null;
    protected internal bool m_isMaxExclusiveEffective;
    protected internal bool m_maxExclusiveFixed;
    protected internal XSCAnnotation m_maxExclusiveAnnotation = null;
    protected internal bool m_isMinInclusiveEffective;
    protected internal bool m_minInclusiveFixed;
    protected internal XSCAnnotation m_minInclusiveAnnotation = null;
    protected internal bool m_isMinExclusiveEffective;
    protected internal bool m_minExclusiveFixed;
    protected internal XSCAnnotation m_minExclusiveAnnotation = null;
    /// <summary>
    /// Raw pattern strings, kept parallel to m_patternAnnotation.
    /// </summary>
    protected internal System.Collections.ArrayList m_pattern = null;
    /// <summary>
    /// Patterns translated by XSRegex.toJavaRegex and used only with regex support; after Clone
    /// this list may be the same object as the base type's.
    /// </summary>
    protected internal System.Collections.ArrayList m_repPattern = null;
    protected internal System.Collections.ArrayList m_patternAnnotation = null;
    /// <summary>
    /// Parsed enumeration values; null means no enumeration facet.
    /// </summary>
    protected internal decimal[] m_enumeration;
    protected internal System.Collections.ArrayList m_enumerationAnnotation = null;
    protected internal bool m_whiteSpaceFixed;
    protected internal XSCAnnotation m_whiteSpaceAnnotation = null;
    /// <summary>
    /// Cache built by getFacets; m_facetset marks it stale after a setter runs.
    /// </summary>
    protected internal FacetCollection m_facetlist = null;
    protected internal bool m_facetset = false;
    /// <summary>
    /// True on a fresh child of deriveByRestriction while its upper (or lower) bounds still come
    /// from the parent; the first bound facet on that side compares against them and then clears
    /// the flag.
    /// </summary>
    protected internal bool m_maxfacetInfo = false;
    protected internal bool m_minfacetInfo = false;

    /// <summary>
    /// Shared by all instances and never changed, which is why setWhiteSpaceFacet has no value to
    /// store.
    /// </summary>
    protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;

    /// <summary>
    /// Copies facet state from sc field by field. Lists and the enumeration array are copied by
    /// reference, so both instances share them until a setter assigns a new reference. The facet
    /// cache, its dirty flag and the max and min facet flags are not copied; deriveByRestriction
    /// sets the last two itself.
    /// </summary>
    internal virtual void Clone(XSCDecimalTypeDefinition sc)
    {
        m_totalDigits = sc.m_totalDigits;
        m_fractionDigits = sc.m_fractionDigits;
        m_maxInclusive = sc.m_maxInclusive;
        m_maxExclusive = sc.m_maxExclusive;
        m_minInclusive = sc.m_minInclusive;
        m_minExclusive = sc.m_minExclusive;
        m_isMaxInclusiveEffective = sc.m_isMaxInclusiveEffective;
        m_isMaxExclusiveEffective = sc.m_isMaxExclusiveEffective;
        m_isMinInclusiveEffective = sc.m_isMinInclusiveEffective;
        m_isMinExclusiveEffective = sc.m_isMinExclusiveEffective;
        m_pattern = sc.m_pattern;
        m_repPattern = sc.m_repPattern;
        m_enumeration = sc.m_enumeration;
        m_totalDigitsFixed = sc.m_totalDigitsFixed;
        m_fractionDigitsFixed = sc.m_fractionDigitsFixed;
        m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
        m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
        m_minInclusiveFixed = sc.m_minInclusiveFixed;
        m_minExclusiveFixed = sc.m_minExclusiveFixed;
        m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
        m_totalDigitsAnnotation = sc.m_totalDigitsAnnotation;
        m_fractionDigitsAnnotation = sc.m_fractionDigitsAnnotation;
        m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
        m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
        m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
        m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
        m_patternAnnotation = sc.m_patternAnnotation;
        m_enumerationAnnotation = sc.m_enumerationAnnotation;
        m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
        m_maxInclusiveRange = sc.m_maxInclusiveRange;
        m_minInclusiveRange = sc.m_minInclusiveRange;
        base.Clone(sc);
    }
}
