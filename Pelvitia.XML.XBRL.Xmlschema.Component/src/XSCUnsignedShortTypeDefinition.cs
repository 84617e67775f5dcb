/*
 * Models the built-in unsignedShort type on the int-based integer machinery, with unsignedInt as
 * its base type and a range of 0 to MAX_VALUE_UNSIGNED_SHORT; the unsignedByte type builds on it.
 * Text goes through toInt, which applies whitespace handling, the optional pattern check, a
 * sign-checked parse, and the value and enumeration checks. deriveByRestriction and getBuiltInType
 * link user restrictions back to this type.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnsignedShortTypeDefinition:XSCIntDerivedTypeDefinition
    {
        // constructor
        internal XSCUnsignedShortTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames)
        {
            setName("unsignedShort");
            setTargetNamespace(XMLSchemaConstants.XML_SCHEMA_NS);
            this.m_basetype=this.namespaceNameList.unsignedIntTypeInstance;
            this.m_maxInclusive=XMLSchemaConstants.MAX_VALUE_UNSIGNED_SHORT;
            this.m_minInclusive=0;
            m_root = root;
        }
        public XSCUnsignedShortTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames)
        {
        }

        public override String toCanonicalRepresentation(int i)
        {
            return base.toCanonicalRepresentation(i);
        }

        /// <summary>
        /// The pattern is checked only while the shared m_regexSupport switch is on. An enumeration
        /// failure names the type, or uses ANONYMOUS_TYPE_NAME when the type has no name.
        /// </summary>
        public override int toInt(String str)
        {
            String str_app = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace);
            if(XSCSimpleTypeDefinition.m_regexSupport)
				checkValidationString(str_app);
            int ret = toIntNoValid(str_app);
            checkValidationValue(ret);
            if(!isInEnumeration(ret)){
                String[] key={getName(),"enumeration"};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6187,key);
            }
            return ret;
        }

        protected internal override int toIntNoValid(String str)
        {
            // Rejects empty text and any leading sign before the inherited parse, so "+10" fails
            // with SCERR6174; the unsignedByte subclass inherits this check.
            if(str.Length==0||str[0]=='+'||str[0]=='-')
            {
                String[] key={getName()};
                if (key[0] == null) key[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(XMLSchemaException.SCERR6174,key);
             }
            return base.toIntNoValid(str);
        }

		/// <summary>
		/// Without a pattern, only the sign-checked parse runs and the canonical form is returned.
		/// With a pattern, full toInt validation runs and the whitespace-processed input is
		/// returned as written.
		/// </summary>
		public override XSQName validateSimpleTypeXMLRepresentation(String str, NamespacePrefixMap nspm) {
			if(m_pattern == null ){
				return XSQName.valueOf(toCanonicalRepresentation(toIntNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace))), nspm);
			}
			toInt(str);
			return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCIntTypeDefinition.m_whiteSpace), nspm);
        }

        /// <summary>
        /// Returns a copy chained to this type as its base; the min and max facet-info flags move
        /// from this instance to the copy.
        /// </summary>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            XSCUnsignedShortTypeDefinition ret=new XSCUnsignedShortTypeDefinition(namespaceNameList);
            ret.Clone(this);
            ret.m_basetype=this;
            ret.m_primitiveTypeDefinition=this.namespaceNameList.unsignedShortTypeInstance;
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
              return XSCSimpleTypeDefinition.BUILTIN_TYPE_UNSIGNEDSHORT;
            }
            XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
            return basetype.getBuiltInType();
        }

    }
}
