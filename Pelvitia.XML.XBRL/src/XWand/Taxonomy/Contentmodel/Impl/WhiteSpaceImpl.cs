using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    /// <summary>
    /// Internal implementation for the white-space facets.
    /// </summary>
    /// <since>1.0</since>
    [System.Serializable]
    public sealed class WhiteSpaceImpl : FacetImpl, WhiteSpace, Facet
    {
        /// <summary>
        /// Ids of the primitive types this facet may be applied to. The property below returns this
        /// same shared array, so callers must not modify it.
        /// </summary>
        private static readonly int[] WHITESPACE_AFFILIATES = new int[] {
            2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20
        };
        /// <summary>Return the type associated with this facet.</summary>
        /// <returns>the type associated with this facet</returns>
        /// <since>1.0</since>
        public override FacetType FacetType
        {
            get
            {
                return Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.FacetType.FACET_TYPE_WHITE_SPACE;
            }
        }
        /// <summary>Return the array of integer representing the primitive type Ids having the affinity with this facet.</summary>
        /// <returns>the array of integer representing the primitive type Ids having the affinity with this facet</returns>
        /// <since>1.0</since>
        override internal protected int[] AffiliatedPrimitiveTypeIds
        {
            get
            {
                return WHITESPACE_AFFILIATES;
            }
        }
        /// <summary>Construct an internal implementation for the white-space facets.</summary>
        /// <param name="schema">the ownerXMLSchema</param>
        /// <since>1.0</since>
        public WhiteSpaceImpl(XMLSchema schema)
            : base(schema)
        {
        }
        /// <summary>Validate the faceti values ffor syntax and format.</summary>
        /// <param name="value_Renamed">the facet value string to be validated.</param>
        /// <returns>the messages as to the result of validation of the faceti values</returns>
        /// <since>1.0</since>
        override internal protected System.String validateSyntax(System.String value_Renamed)
        {
            // Checks only the spelling of the facet value. Whether it fits the base type is
            // checked in validateValue.
            XBRLValidator validator = Validator;
            return validator.validateWhiteSpace(value_Renamed);
        }
        /// <summary>Validate the affiliation with the specified type.</summary>
        /// <param name="derivedType">derived type</param>
        /// <since>1.0</since>
        override internal protected void validateAffinity(DerivedTypeInt derivedType)
        {
            // -1 means there is no base simple type, so there is nothing to check against.
            int baseSimpleTypeId = derivedType.BaseSimpleType;
            if (baseSimpleTypeId != -1)
            {
                SchemaCorpus sc = derivedType.SchemaCorpus;
                switch (sc.getVarietyOfSimpleType(baseSimpleTypeId))
                {
                    // For this variety, the facet is allowed only if the primitive type behind the
                    // base type is in WHITESPACE_AFFILIATES.
                    case 2:
                        {
                            int pId = getPrimitiveTypeIdOfAtomic(baseSimpleTypeId, sc);
                            if (isAffiliatedPrimitiveTypeId(pId))
                                return; // OK
                            else
                                break;
                        }

                    // These varieties always end in the affinity error below.
                    case 1:
                    case 4:
                        {
                            break;
                        }
                    // This variety is accepted without any further check.
                    case 3:
                        return;

                    // Any other variety value is not expected here and raises an exception, not a
                    // facet error.
                    default:
                        throw new XBRLDataException(0, new System.String[] { this.GetType().FullName }, null);
                }
                reportFacetTypeAffinityErrorWrtBaseType(derivedType);
            }
        }
        /// <summary>Validate the facet value.</summary>
        /// <param name="value_Renamed">the facet value string to be validated.</param>
        /// <param name="derivedType">derived type</param>
        /// <returns>the table of facet definitions validated.</returns>
        /// <since>1.0</since>
        override internal protected System.Object validateValue(System.String value_Renamed, DerivedTypeInt derivedType)
        {
            // Returns null when either argument is null, or when validation yields no typed value.
            System.Object vv = null;
            if (derivedType != null && value_Renamed != null)
            {
                XBRLValidator validator = Validator;
                SimpleTypeValidationInfo info = new SimpleTypeValidationInfo();
                validator.validateWhiteSpace(value_Renamed, info, null);
                vv = info.TypedValue;
                // Maps the keyword to a level: preserve 0, replace 1, collapse 2. Any other text
                // keeps -1, which matches no case below, so no base-type error is raised for it
                // here.
                int wsValue = -1;
                value_Renamed = System.String.Intern(value_Renamed);
                if (XBRLWords_Fields.W_PRESERVE.Equals(value_Renamed))
                    wsValue = 0;
                else if (XBRLWords_Fields.W_COLLAPSE.Equals(value_Renamed))
                    wsValue = 2;
                else if (XBRLWords_Fields.W_REPLACE.Equals(value_Renamed))
                    wsValue = 1;
                // wsfv is the base type's own level, and is compared on the same 0..2 scale as
                // wsValue. A derived type may keep or tighten that level but never loosen it.
                int wsfv;
                int baseSimpleTypeId = derivedType.BaseSimpleType;
                if (baseSimpleTypeId != -1)
                {
                    SchemaCorpus sc = derivedType.SchemaCorpus;
                    wsfv = sc.getWhitespaceFacetValueOfSimpleType(baseSimpleTypeId);
                    if (wsfv != -1)
                    {
                        bool inheritable = true;
                        // Examples: base 2 with derived 1 fails, base 1 with derived 0 fails, and
                        // base 1 with derived 2 passes. Collapse (2) never fails, so it has no
                        // case.
                        switch (wsValue)
                        {
                            case 0:
                                if (wsfv == 1 || wsfv == 2)
                                {
                                    inheritable = false;
                                }
                                break;
                            case 1:
                                if (wsfv == 2)
                                {
                                    inheritable = false;
                                }
                                break;
                        }
                        if (!inheritable)
                            reportFacetValueErrorWrtBaseType(value_Renamed, derivedType);
                    }
                }
            }
            // This cast assumes the validator stores an AtomicTypedValue in info.
            return vv != null ? ((AtomicTypedValue)vv).Value : null;
        }
    }
}
