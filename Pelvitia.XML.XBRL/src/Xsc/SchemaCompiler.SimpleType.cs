/*
 * Writes one simple-type node of the corpus array m_nodes from an XSCSimpleTypeDefinition: its
 * variety, its built-in ancestor or list item type, the most derived facet of each kind, a default
 * whiteSpace, trailing pattern, enumeration and member entries, and finally the flag word. Facet
 * and pattern values go into side tables through addIntValue, addStringValue and the addVariant
 * methods, and the node keeps only their positions. Types the node refers to are compiled
 * recursively through doType while the current type sits on nodePath. The helpers walk the base
 * chain and stop at null or at a type that is its own base.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xsc
{
    public sealed partial class SchemaCompiler
    {
        /// <summary>
        /// Fills the simple-type node nd (words +7 on; doType has set +1..+6). Layout, as
        /// SchemaCorpus reads it: +7 variety (1 ur, 2 atomic, 3 list, 4 union); +8 the built-in
        /// type an atomic type comes from (itself for a built-in) or the item type of a list;
        /// +9 flags (1 built-in, 2 primitive, 4 numeric, 8 list content, 16 enumeration content);
        /// +10/+11/+12 length/minLength/maxLength (m_ints positions); +13 whiteSpace value;
        /// +14..+17 maxInclusive, maxExclusive, minExclusive, minInclusive (variants); +18/+19
        /// totalDigits/fractionDigits (m_ints positions); +20/+21/+22 the counts of patterns,
        /// enumerations and member types, which follow from +23 on (patterns as m_strings
        /// positions, enumerations as variants, members as type nodes). Absent values are -1.
        /// </summary>
        private void _doSimpleType(XSCSimpleTypeDefinition xscSType, int nd, Stack nodePath)
        {
            // The node kind is written first; doType has already filled words +1..+6.
            m_nodes[nd] = SchemaCorpus.SIMPLE_TYPE_NODE;

            // These are collected up front because their lengths go into +20..+22 and fix where
            // each run of entries starts from +23 on.
            string[] patterns = getPatterns(xscSType);
            XSCEnumeration[] enums = getEnumerations(xscSType);
            XSCSimpleTypeDefinition[] members = getMemberTypes(xscSType);

            // Setting +8..+19 to -1 both marks absent values and lets the facet loop below keep
            // only the first value it finds for each slot.
            for (int i = 8; i <= 19; i++)
                m_nodes[nd + i] = -1;
            m_nodes[nd + 20] = patterns.Length;
            m_nodes[nd + 21] = enums.Length;
            m_nodes[nd + 22] = members.Length;

            // An out-of-range variety falls back to ur.
            int variety = xscSType.getVariety();
            if (variety < SchemaCorpus.UR_SIMPLE_TYPE || variety > SchemaCorpus.UNION_SIMPLE_TYPE)
                variety = SchemaCorpus.UR_SIMPLE_TYPE;
            // anySimpleType has no base simple type.
            if (xscSType.getBaseTypeDefinition() == null || xscSType.getBaseTypeDefinition() == xscSType)
                variety = SchemaCorpus.UR_SIMPLE_TYPE;
            m_nodes[nd + 7] = variety;

            // The type stays on nodePath while nested doType calls run, and the finally block pops
            // it even when a call throws.
            nodePath.Push(xscSType);
            try
            {
                // Bits are collected locally and stored in +9 only at the end.
                int flags = 0;
                bool isBuiltin = isBuiltinSimpleTypeDefinition(xscSType);
                if (isBuiltin)
                    flags |= 1;

                switch (variety)
                {
                    case SchemaCorpus.ATOMIC_SIMPLE_TYPE:
                        {
                            XSCSimpleTypeDefinition builtin = getBuiltinAncestor(xscSType);
                            // When the type is itself built-in, the node points to itself, so
                            // doType is not called on the type being filled.
                            int builtinNode = (builtin == null) ? -1
                              : (builtin == xscSType ? nd : doType(builtin, nodePath));
                            m_nodes[nd + 8] = builtinNode;
                            int serial = builtinNode != -1 ? m_nodes[builtinNode + 3] : -1;
                            // Bit 2 requires the type itself to be built-in, so a user restriction
                            // of a built-in type never gets it even when its ancestor's serial
                            // lies in 2..20.
                            if (builtin == xscSType && serial >= 2 && serial <= 20)
                                flags |= 2;
                            int primitive = primitiveSerial(xscSType);
                            if (primitive == 4 || primitive == 5 || primitive == 6)
                                flags |= 4;
                        }
                        break;

                    case SchemaCorpus.LIST_SIMPLE_TYPE:
                        {
                            // When getItemTypeDefinition throws XMLSchemaException, item stays
                            // null and +8 becomes -1. Union types have no case here and keep +8 at
                            // -1.
                            XSCSimpleTypeDefinition item = null;
                            try
                            {
                                item = xscSType.getItemTypeDefinition();
                            }
                            catch (XMLSchemaException)
                            {
                            }
                            m_nodes[nd + 8] = (item != null) ? doType(item, nodePath) : -1;
                        }
                        break;
                }

                // Facets (the most derived one of each kind).
                for (XSCSimpleTypeDefinition t = xscSType, prev = null; t != null && t != prev; prev = t, t = t.getBaseTypeDefinition())
                {
                    FacetCollection facets = t.getFacets();
                    for (int i = 0, n = facets.Count; i < n; i++)
                    {
                        // Entries that are not XSCFacet are skipped. Pattern and enumeration
                        // facets have no case; they come from getPatterns and getEnumerations.
                        XSCFacet facet = facets[i] as XSCFacet;
                        if (facet == null)
                            continue;
                        switch (facet.getFacetType())
                        {
                            case XSCConstraintFacet.FACET_LENGTH:
                                if (m_nodes[nd + 10] == -1)
                                    m_nodes[nd + 10] = addIntValue(((XSCLength)facet).getValue());
                                break;
                            case XSCConstraintFacet.FACET_MINLENGTH:
                                if (m_nodes[nd + 11] == -1)
                                    m_nodes[nd + 11] = addIntValue(((XSCMinLength)facet).getValue());
                                break;
                            case XSCConstraintFacet.FACET_MAXLENGTH:
                                if (m_nodes[nd + 12] == -1)
                                    m_nodes[nd + 12] = addIntValue(((XSCMaxLength)facet).getValue());
                                break;
                            case XSCConstraintFacet.FACET_WHITESPACE:
                                // An unknown whiteSpace value yields -1, which leaves the slot
                                // open for a base type or for the default below.
                                if (m_nodes[nd + 13] == -1)
                                    m_nodes[nd + 13] = toWhitespaceValue(((XSCWhiteSpace)facet).getValue());
                                break;
                            case XSCConstraintFacet.FACET_MAXINCLUSIVE:
                                // doRangeFacet returns -1 on failure, so a base type's facet of
                                // the same kind can still fill the slot.
                                if (m_nodes[nd + 14] == -1)
                                    m_nodes[nd + 14] = doRangeFacet((XSCRangeFacet)facet);
                                break;
                            case XSCConstraintFacet.FACET_MAXEXCLUSIVE:
                                if (m_nodes[nd + 15] == -1)
                                    m_nodes[nd + 15] = doRangeFacet((XSCRangeFacet)facet);
                                break;
                            case XSCConstraintFacet.FACET_MINEXCLUSIVE:
                                if (m_nodes[nd + 16] == -1)
                                    m_nodes[nd + 16] = doRangeFacet((XSCRangeFacet)facet);
                                break;
                            case XSCConstraintFacet.FACET_MININCLUSIVE:
                                if (m_nodes[nd + 17] == -1)
                                    m_nodes[nd + 17] = doRangeFacet((XSCRangeFacet)facet);
                                break;
                            case XSCConstraintFacet.FACET_TOTALDIGITS:
                                if (m_nodes[nd + 18] == -1)
                                    m_nodes[nd + 18] = addIntValue(((XSCTotalDigits)facet).getValue());
                                break;
                            case XSCConstraintFacet.FACET_FRACTIONDIGITS:
                                if (m_nodes[nd + 19] == -1)
                                    m_nodes[nd + 19] = addIntValue(((XSCFractionDigits)facet).getValue());
                                break;
                        }
                    }
                }
                // Only a type with no whiteSpace facet anywhere on its chain gets the default,
                // which may itself be -1.
                if (m_nodes[nd + 13] == -1)
                    m_nodes[nd + 13] = defaultWhitespace(xscSType, variety);

                // Patterns, then enumerations, then members sit back to back. With 2 patterns, 1
                // enumeration and 1 member, they land at +23 and +24, at +25, and at +26.
                int p = nd + 23;
                for (int i = 0; i < patterns.Length; i++)
                    m_nodes[p + i] = addStringValue(patterns[i], false);
                p += patterns.Length;
                for (int i = 0; i < enums.Length; i++)
                    m_nodes[p + i] = doVariantFacet(enums[i]);
                p += enums.Length;
                for (int i = 0; i < members.Length; i++)
                    m_nodes[p + i] = (members[i] != null) ? doType(members[i], nodePath) : -1;

                // The flags are stored before each check because the checks read the node, so
                // isEnumSimpleType also sees bit 8.
                m_nodes[nd + 9] = flags;
                if (isListableSimpleType(nd, m_nodes))
                    flags |= 8;
                m_nodes[nd + 9] = flags;
                if (isEnumSimpleType(nd, m_nodes))
                    flags |= 16;
                m_nodes[nd + 9] = flags;
            }
            finally
            {
                nodePath.Pop();
            }
        }

        private static bool isBuiltinSimpleTypeDefinition(XSCSimpleTypeDefinition t)
        {
            // Only named types in the XML Schema namespace count as built-in; an anonymous type
            // returns false.
            if (!XMLSCHEMA_URI.Equals(t.getTargetNamespace()))
                return false;
            string name = t.getName();
            if (name == null)
                return false;
            if (name == "anySimpleType" || name == "anyAtomicType")
                return true;
            return Array.IndexOf(BUILTIN_SIMPLE_TYPE_NAMES, name) >= 0
              || Array.IndexOf(XPATH_DATATYPES_SIMPLE_TYPE_NAMES, name) >= 0;
        }

        // The nearest built-in type up the base chain (the type itself when built-in).
        private static XSCSimpleTypeDefinition getBuiltinAncestor(XSCSimpleTypeDefinition t)
        {
            // Returns null when no type on the chain is built-in.
            for (XSCSimpleTypeDefinition prev = null; t != null && t != prev; prev = t, t = t.getBaseTypeDefinition())
            {
                if (isBuiltinSimpleTypeDefinition(t))
                    return t;
            }
            return null;
        }

        // The builtin serial of the primitive type an atomic type comes from (2..20), or -1.
        private static int primitiveSerial(XSCSimpleTypeDefinition t)
        {
            for (XSCSimpleTypeDefinition prev = null; t != null && t != prev; prev = t, t = t.getBaseTypeDefinition())
            {
                if (isBuiltinSimpleTypeDefinition(t))
                {
                    // The serial is the type's index in BUILTIN_SIMPLE_TYPE_NAMES plus 2, so index
                    // 0 gives 2. A built-in type found only in the XPath table, or past serial 20,
                    // does not stop the walk, which moves on to its base.
                    int i = Array.IndexOf(BUILTIN_SIMPLE_TYPE_NAMES, t.getName());
                    if (i >= 0 && i + 2 <= 20)
                        return i + 2;
                }
            }
            return -1;
        }

        /// <summary>
        /// Converts the facet's constants to the corpus constants; any other value gives -1.
        /// </summary>
        private static int toWhitespaceValue(int xscValue)
        {
            switch (xscValue)
            {
                case XSCWhiteSpace.PRESERVE: return SchemaCorpus.WHITESPACE_PRESERVE;
                case XSCWhiteSpace.REPLACE: return SchemaCorpus.WHITESPACE_REPLACE;
                case XSCWhiteSpace.COLLAPSE: return SchemaCorpus.WHITESPACE_COLLAPSE;
                default: return -1;
            }
        }

        // The whiteSpace of a type that states none: string keeps, normalizedString replaces,
        // everything else atomic or list collapses; unions and anySimpleType leave it to the members.
        private static int defaultWhitespace(XSCSimpleTypeDefinition t, int variety)
        {
            switch (variety)
            {
                case SchemaCorpus.LIST_SIMPLE_TYPE:
                    return SchemaCorpus.WHITESPACE_COLLAPSE;
                case SchemaCorpus.ATOMIC_SIMPLE_TYPE:
                    {
                        XSCSimpleTypeDefinition b = getBuiltinAncestor(t);
                        string name = b != null ? b.getName() : null;
                        // anyAtomicType is also preserved, and a built-in ancestor such as token
                        // collapses even when the user type restricts it directly.
                        if (name == "string" || name == "anyAtomicType")
                            return SchemaCorpus.WHITESPACE_PRESERVE;
                        if (name == "normalizedString")
                            return SchemaCorpus.WHITESPACE_REPLACE;
                        return SchemaCorpus.WHITESPACE_COLLAPSE;
                    }
                // Union and ur types return -1, so +13 stays absent.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Stores the facet's bound as a variant chosen by its value type and returns its position.
        /// Any other value type is stored as a string, or gives -1 when that string is null.
        /// </summary>
        private int doRangeFacet(XSCRangeFacet facet)
        {
            try
            {
                switch (facet.getValueType())
                {
                    case BaseTypeDependValue_Fields.FLOAT_TYPE:
                        return addVariantFloatValue(facet.getFloatValue());
                    case BaseTypeDependValue_Fields.DOUBLE_TYPE:
                        return addVariantDoubleValue(facet.getDoubleValue());
                    case BaseTypeDependValue_Fields.DECIMAL_TYPE:
                        return addVariantDecimalValue(facet.getDecimalValue());
                    case BaseTypeDependValue_Fields.INT_TYPE:
                        return addVariantIntValue(facet.getIntValue());
                    case BaseTypeDependValue_Fields.LONG_TYPE:
                        return addVariantLongValue(facet.getLongValue());
                    case BaseTypeDependValue_Fields.DATETIME_TYPE:
                        return addVariantDateTimeValue(facet.getDateTimeValue());
                    case BaseTypeDependValue_Fields.DURATION_TYPE:
                        return addVariantDurationValue(facet.getDurationValue());
                    default:
                        string s = facet.getStringValue();
                        return s != null ? addVariantStringValue(s) : -1;
                }
            }
            catch (XMLSchemaException)
            {
                // An XMLSchemaException from a getter gives -1, treated in the facet loop like an
                // absent value.
                return -1;
            }
        }
    }
}
