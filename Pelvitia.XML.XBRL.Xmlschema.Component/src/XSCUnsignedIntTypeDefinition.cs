/*
 * Models the built-in unsignedInt type on the long-based integer machinery, with unsignedLong as
 * its base type and a range of 0 to MAX_VALUE_UNSIGNED_INT. Text goes through toLong, which
 * applies whitespace handling, the optional pattern check, a sign-checked parse, the value check
 * and the enumeration check. deriveByRestriction and getBuiltInType tie user restrictions back to
 * this type.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnsignedIntTypeDefinition:XSCLongDerivedTypeDefinition
    {
        // constructor
        internal XSCUnsignedIntTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames)
        {
            setName("unsignedInt");
            setTargetNamespace(XMLSchemaConstants.XML_SCHEMA_NS);
            this.m_basetype=this.namespaceNameList.unsignedLongTypeInstance;
            this.m_maxInclusive=XMLSchemaConstants.MAX_VALUE_UNSIGNED_INT;
            this.m_minInclusive = 0;
            m_root = root;
        }
        public XSCUnsignedIntTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames)
        {
        }

        /// <summary>
        /// Widens the int to long and goes through the long overload, so int and long values share
        /// one canonical form.
        /// </summary>
        public override String toCanonicalRepresentation(int i)
        {
            return toCanonicalRepresentation((long)i);
        }

        public override String toCanonicalRepresentation(long l)
        {
            return base.toCanonicalRepresentation(l);
        }

        /// <summary>
        /// The pattern is checked only while the shared m_regexSupport switch is on. Parsing
        /// happens in toLongNoValid, before checkValidationValue and the enumeration test, and a
        /// null type name is reported as ANONYMOUS_TYPE_NAME.
        /// </summary>
        public override long toLong(String str)
        {
            String str_app = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCLongTypeDefinition.m_whiteSpace);
            if(XSCSimpleTypeDefinition.m_regexSupport)
                checkValidationString(str_app);
            long ret = toLongNoValid(str_app);
            checkValidationValue(ret);
            if(!isInEnumeration(ret)){
                String[] key={getName(),"enumeration"};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6187,key);
            }
            return ret;
        }

        protected internal override long toLongNoValid(String str)
        {
            // Empty text or a leading sign is rejected before the inherited parse, so "+5" and
            // "-0" fail with SCERR6174 even though their values are within the range.
            if(str.Length==0||str[0]=='+'||str[0]=='-')
            {
                String[] key={getName()};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6174,key);
            }
            return base.toLongNoValid(str);
        }
        
		/// <summary>
		/// Without a pattern, only the sign-checked parse runs and the canonical form of the value
		/// is returned. With a pattern, full toLong validation runs and the whitespace-processed
		/// input is returned as written.
		/// </summary>
		public override XSQName validateSimpleTypeXMLRepresentation(String str, NamespacePrefixMap nspm) {
			if(m_pattern == null ){
				return XSQName.valueOf(toCanonicalRepresentation(toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCLongTypeDefinition.m_whiteSpace))), nspm);
			}
			toLong(str);
			return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCLongTypeDefinition.m_whiteSpace), nspm);
        }

        /// <summary>
        /// Returns a copy whose base type is this instance. The min and max facet-info flags are
        /// set on the copy and cleared on this instance, so the call changes the receiver as well.
        /// </summary>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            XSCUnsignedIntTypeDefinition ret=new XSCUnsignedIntTypeDefinition(namespaceNameList);
            ret.Clone(this);
            ret.m_basetype=this;
            ret.m_primitiveTypeDefinition=this.namespaceNameList.unsignedIntTypeInstance;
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
              return XSCSimpleTypeDefinition.BUILTIN_TYPE_UNSIGNEDINT;
            }
            XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
            return basetype.getBuiltInType();
        }

    }
}
