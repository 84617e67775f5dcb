/*
 * Models the built-in gYearMonth simple type together with the types users restrict from it.
 * toDateTime normalizes whitespace, tests the pattern when regex support is on, parses with
 * ISO8601DateFormat.parseYearMonth and applies the value and enumeration checks.
 * validateSimpleTypeXMLRepresentation relies on that parse and hands back either the canonical or
 * the normalized string as an XSQName. deriveByRestriction makes this instance the base of each
 * child, and getBuiltInType walks those bases back to the built-in code 11.
 */
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Helpers;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// This class represents gYearMonth.
    /// </summary>
    internal class XSCGYearMonthTypeDefinition : XSCDateTypeDefinition
    {
        /// <inheritdoc></inheritdoc>
        public XSCGYearMonthTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
            : base(namespaceNames)
        {
            // Base and primitive definition are both the anySimpleType instance on the built-in
            // type; deriveByRestriction overrides them on derived types.
            this.setName("gYearMonth");
            this.setTargetNamespace(ImplConstants.SCHEMA_FOR_SCHEMA_URI_2001);
            m_basetype = namespaceNameList.anySimpleTypeInstance;
            m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
            m_root = root;
        }

        /// <inheritdoc></inheritdoc>
        public XSCGYearMonthTypeDefinition(NamespaceNameList namespaceNames)
            : this(null, namespaceNames)
        {
        }

        /// <inheritdoc></inheritdoc>
        internal override XSDateTime parseDateTimeString(string facetValue)
        {
            return ISO8601DateFormat.parseYearMonth(facetValue);
        }
        /// <inheritdoc></inheritdoc>
        public override int getBasePrimitiveType()
        {
            // Constant code, equal to what getBuiltInType returns for the built-in instance, with
            // no lookup through base types.
            return 11;
        }
        /// <inheritdoc></inheritdoc>
        public override string toCanonicalRepresentation(XSDateTime dTime) 
        {
            return base.toCanonicalRepresentation(dTime);
        }
        /// <inheritdoc></inheritdoc>
        public override XSDateTime toDateTime(string facetValue) 
        {
            // Normalization comes before the pattern test, and parsing before the value and
            // enumeration checks, since those facets operate on the XSDateTime.
            string normalizedStr = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(
                facetValue, XSCDateTimeTypeDefinition.m_whiteSpace);

            // Governed by a static flag shared across simple types; with it off no pattern is
            // tested.
            if (XSCSimpleTypeDefinition.m_regexSupport)
            {
                checkValidationString(normalizedStr);
            }

            XSDateTime dTime = parseDateTimeString(normalizedStr);
                        
            checkValidationValue(dTime);

            // On an enumeration mismatch error 6187 is thrown with the type name, or
            // ANONYMOUS_TYPE_NAME if the name is null.
            if (isInEnumeration(dTime) == false)
            {
                throw new XMLSchemaException(6187,
                        new string[] { (getName() == null? ANONYMOUS_TYPE_NAME : getName()), 
                            "enumeration" });
            }

            return dTime;
        }
        /// <inheritdoc></inheritdoc>
        public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
        {
            string normalizedStr = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(
                str, XSCDateTimeTypeDefinition.m_whiteSpace);

            // Without a pattern facet the parsed value is returned in canonical form, and no value
            // or enumeration facet is checked on this branch.
            if (m_pattern == null)
            {
                return XSQName.valueOf(toCanonicalRepresentation(parseDateTimeString(normalizedStr)), nspm);
            }
            else 
            {
                // Here the raw string goes through toDateTime, which normalizes it itself; its
                // result is ignored and the normalized lexical text is returned unchanged.
                toDateTime(str);
                return XSQName.valueOf(normalizedStr, nspm);
            }
        }
        /// <inheritdoc></inheritdoc>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            // The root is null from this constructor; Clone copies this type's state, so the
            // overrides that follow must stay after it.
            XSCGYearMonthTypeDefinition typedef = new XSCGYearMonthTypeDefinition(namespaceNameList);
            typedef.Clone(this);
            typedef.m_basetype = this;
            // For derived types the primitive definition becomes the built-in gYearMonth instance.
            typedef.m_primitiveTypeDefinition = namespaceNameList.gYearMonthTypeInstance;
            typedef.m_derivedByUser = true;
            // Facet-info flags shift to the new type, which gets true, while this type is set to
            // false.
            typedef.m_maxfacetInfo = true;
            typedef.m_minfacetInfo = true;
            this.m_maxfacetInfo = false;
            this.m_minfacetInfo = false;
            return typedef;
        }
        /// <inheritdoc></inheritdoc>
        public override int getBuiltInType() 
        {
            // User types return their base definition's code, recursing until a built-in one
            // answers; a restriction of gYearMonth therefore reports 11.
            if (this.isBuiltIn()) 
            {
                return 11;
            }

            // Defined by user type
            XSCSimpleTypeDefinition bType = getBaseTypeDefinition();

            return bType.getBuiltInType();
        }
    }
}
