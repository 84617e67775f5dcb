/*
 * Models the built-in unsignedLong type on the decimal-based nonNegativeInteger machinery, with an
 * upper bound of 18446744073709551615, the largest 64-bit unsigned value, held as a decimal.
 * toDecimal is the validating path; toLong reuses it and then narrows the result to a signed long.
 * The canonical-representation overloads all defer to the base type.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnsignedLongTypeDefinition:XSCNonNegativeIntegerTypeDefinition
    {
        // constructor
        internal XSCUnsignedLongTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames)
        {
            setName("unsignedLong");
            setTargetNamespace(XMLSchemaConstants.XML_SCHEMA_NS);
            this.m_basetype=this.namespaceNameList.nonNegativeIntegerTypeInstance;

            this.m_maxInclusive=Decimal.Parse("18446744073709551615");
            this.m_isMaxInclusiveEffective=true;
            this.m_root = root;
        }
        public XSCUnsignedLongTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames)
        {
        }

        public override String toCanonicalRepresentation(long l)
        {
            return base.toCanonicalRepresentation(l);
        }

        public override String toCanonicalRepresentation(int i)
        {
            return base.toCanonicalRepresentation(i);
        }

        public override String toCanonicalRepresentation(decimal d)
        {
            return base.toCanonicalRepresentation(d);
        }
        
		public override long toLong(String str)
        {
            // Values above long.MaxValue pass toDecimal but fail here; for example,
            // 9223372036854775808 is accepted as an unsignedLong yet throws SCERR6174 because it
            // does not fit in a long.
            decimal value = toDecimal(str);
            if(Decimal.Compare(value, new decimal(long.MaxValue)) ==1 || Decimal.Compare(value, new decimal(long.MinValue)) == -1){
                String[] key={getName()};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6174,key);
            }
            return Decimal.ToInt64(value);
        }

        /// <summary>
        /// Applies whitespace handling, the pattern check (only while m_regexSupport is on), the
        /// sign-checked parse, checkValidationValue and the enumeration test, in that order; a null
        /// name is reported as ANONYMOUS_TYPE_NAME.
        /// </summary>
        public override decimal toDecimal(String str)
        {
            String str_app = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace);
            if(XSCSimpleTypeDefinition.m_regexSupport)
                checkValidationString(str_app);
            decimal ret = toDecimalNoValid(str_app);
            checkValidationValue(ret);
            if(!isInEnumeration(ret)){
                String[] key={getName(),"enumeration"};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6187,key);
            }
            return ret;
        }
        
		protected internal override decimal toDecimalNoValid(String str)
        {
            // Applies the whitespace facet here as well, so the sign check works on processed text
            // whichever caller passes the string in.
            str = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace);
            // Empty text or a leading sign fails, for example "+1" or "-0", even though both
            // values are non-negative.
            if(str.Length==0||str[0]=='+'||str[0]=='-')
            {
                String[] key={getName()};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6174,key);
            }
            return base.toDecimalNoValid(str);
        }

		/// <summary>
		/// Without a pattern, only the sign-checked parse runs and the canonical decimal form is
		/// returned. With a pattern, full toDecimal validation runs and the whitespace-processed
		/// input is returned as written.
		/// </summary>
		public override XSQName validateSimpleTypeXMLRepresentation(String str, NamespacePrefixMap nspm) {
			if(m_pattern == null ){
				return XSQName.valueOf(toCanonicalRepresentation(toDecimalNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace))), nspm);
			}
			toDecimal(str);
			return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace), nspm);
        }

        /// <summary>
        /// Returns a copy chained to this type as its base; the min and max facet-info flags are
        /// set on the copy and cleared on this instance.
        /// </summary>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            XSCUnsignedLongTypeDefinition ret=new XSCUnsignedLongTypeDefinition(namespaceNameList);
            ret.Clone(this);
            ret.m_basetype=this;
            ret.m_primitiveTypeDefinition=this.namespaceNameList.unsignedLongTypeInstance;
            ret.m_derivedByUser=true;
            ret.m_maxfacetInfo=true;
            ret.m_minfacetInfo=true;
            m_maxfacetInfo=false;
            m_minfacetInfo=false;
            return ret;
        }

        /// <summary>
        /// A user restriction delegates up the m_basetype chain until a built-in type answers with
        /// its constant.
        /// </summary>
        public override int getBuiltInType(){
            if(isBuiltIn()){
              return XSCSimpleTypeDefinition.BUILTIN_TYPE_UNSIGNEDLONG;
            }
            XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
            return basetype.getBuiltInType();
        }

        /// <summary>
        /// Always reports a bounded, finite type, whatever facets a restriction adds.
        /// </summary>
        public override bool isBounded(){
            return true;
        }

        public override int getCardinality(){
            return XSCSimpleTypeDefinition.FINITE;
        }

    }
}
