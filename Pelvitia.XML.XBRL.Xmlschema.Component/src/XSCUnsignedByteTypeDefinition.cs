/*
 * Models the built-in unsignedByte type as a subclass of the unsignedShort type, narrowing the
 * upper bound to 255 and otherwise reusing that type's integer parsing. Values go through toInt,
 * while deriveByRestriction and getBuiltInType link user restrictions back to this type.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCUnsignedByteTypeDefinition:XSCUnsignedShortTypeDefinition
    {
        // constructor
        internal XSCUnsignedByteTypeDefinition(XSCSchema root,NamespaceNameList namespaceNames):base(namespaceNames)
        {
            // The base constructor has already run the unsignedShort constructor with a null root,
            // so these lines overwrite its name, base type and upper bound. Its m_minInclusive of
            // 0 is kept, which leaves a range of 0 to 255.
            setName("unsignedByte");
            setTargetNamespace(XMLSchemaConstants.XML_SCHEMA_NS);
            this.m_basetype=this.namespaceNameList.unsignedShortTypeInstance;
            this.m_maxInclusive=255;
            m_root = root;
        }
        public XSCUnsignedByteTypeDefinition(NamespaceNameList namespaceNames):this(null,namespaceNames)
        {
        }

        public override String toCanonicalRepresentation(int i)
        {
            return base.toCanonicalRepresentation(i);
        }

        /// <summary>
        /// Uses the sign check inherited from the unsignedShort toIntNoValid, so "+7" fails before
        /// checkValidationValue runs; a null type name is reported as ANONYMOUS_TYPE_NAME.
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
        /// Returns a copy chained to this type as its base; the min and max facet-info flags end up
        /// true on the copy and are cleared on this instance.
        /// </summary>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            XSCUnsignedByteTypeDefinition ret=new XSCUnsignedByteTypeDefinition(namespaceNameList);
            ret.Clone(this);
            ret.m_basetype=this;
            ret.m_primitiveTypeDefinition=this.namespaceNameList.unsignedByteTypeInstance;
            ret.m_derivedByUser=true;
            ret.m_maxfacetInfo=true;
            ret.m_minfacetInfo=true;
            m_maxfacetInfo=false;
            m_minfacetInfo=false;
            return ret;
        }

        /// <summary>
        /// A restriction of a restriction walks m_basetype twice before a built-in type answers
        /// with its constant.
        /// </summary>
        public override int getBuiltInType(){
            if(isBuiltIn()){
              return XSCSimpleTypeDefinition.BUILTIN_TYPE_UNSIGNEDBYTE;
            }
            XSCSimpleTypeDefinition basetype = getBaseTypeDefinition();
            return basetype.getBuiltInType();
        }

    }
}
