using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    internal class XSCIntegerTypeDefinition : XSCDecimalTypeDefinition
    {
        override internal short XSDisplay
        {
            get
            {
                return XSDIntegerTypeDefinition;
            }

        }
        /// <summary> Build in type
        ///  
        /// </summary>
        /// <param name="root">schema document root
        /// </param>
        /// <param name="namespaceNames">name space name list
        /// </param>
        internal XSCIntegerTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
            : base(namespaceNames)
        {
            // Set the parent of the built-in simple simple type. schema=root
            setName("integer");
            setTargetNamespace("http://www.w3.org/2001/XMLSchema");
            // Integer is a restriction of decimal, so decimal is both its base type and its
            // primitive type.
            m_basetype = namespaceNameList.decimalTypeInstance;
            m_primitiveTypeDefinition = namespaceNameList.decimalTypeInstance;
            // fractionDigits is fixed at 0 here, and setFractionDigitsFacet rejects any other
            // value.
            m_fractionDigits = 0;
            m_root = root;
        }

        public XSCIntegerTypeDefinition(NamespaceNameList namespaceNames)
            : this(null, namespaceNames)
        {
        }

        /// <summary>
        /// Set the fractionDigits facet applying value and bool by an argument.
        /// And, it always sets the relevant part of fractionDigits facet information to the argument. 
        /// </summary>
        /// <param name="facetValue">Value of fractionDigits facet
        /// </param>
        /// <param name="fixed_Renamed">Fractiondigits.fixed
        /// </param>
        /// <param name="annotation">Fractiondigits.annotation
        /// </param>
        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
        {
            setFractionDigitsFacet(facetValue, fixed_Renamed);

            // Is set to an instance.
            m_fractionDigitsAnnotation = annotation; // Fractiondigits.annotation
        }

        /// <summary> Set a value to an fractionDigits facet.
        /// </summary>
        /// <param name="facetValue">Value of fractionDigits facet
        /// </param>
        /// <param name="fixed_Renamed">Fractiondigits.fixed
        /// </param>
        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed)
        {
            System.String[] args;
            System.Int32 val_Renamed;
            try
            {
                // The facet value has to parse as a nonNegativeInteger. Any parse failure is
                // reported under one message that names the facet.
                val_Renamed = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
            }
            catch (XMLSchemaException)
            {
                args = new System.String[] { "fractionDigits", "nonNegativeInteger" };
                throw new XMLSchemaException(MlmXmlMessages.E6172, args);
            }

            // Once fractionDigits facet is fixed, an error occurs when specifying
            // the other value.
            // In addition it doesn't apply the value passed by the argument.
            if (m_fractionDigitsFixed && m_fractionDigits != val_Renamed)
            {
                args = new System.String[] { "fractionDigits" };
                throw new XMLSchemaException(MlmXmlMessages.E6034, args);
            }

            // The value of the fractionDigits facet of integer must be zero.
            if (val_Renamed != 0)
            {
                args = new System.String[] { getName() };
                if (args[0] == null) { args[0] = ANONYMOUS_TYPE_NAME; }
                throw new XMLSchemaException(MlmXmlMessages.E6042, args);
            }

            // Once fractionDigits facet is fixed, an error occurs when the
            // following information of the fixed facet is validated.
            if (fixed_Renamed == false && m_fractionDigitsFixed == true)
            {
                throw new XMLSchemaException(MlmXmlMessages.E5970);
            }
            else
            {
                m_fractionDigitsFixed = fixed_Renamed;
            }

            // A facet is set.
            m_facetset = true;
        }

        /// <summary> Translates the value of the specified Object binding word type into a character string.
        /// </summary>
        /// <param name="i"> Object value of the conversion origin
        /// </param>
        /// <returns> The character string after the conversion
        /// </returns>
        /// <exception cref=""> cref="XMLSchemaException" analyzes a fault occurrence when useful.
        /// </exception>
        /// <seealso cref="XSCAtomicSimpleTypeDefinition.toCanonicalRepresentation">
        /// </seealso>
        public override System.String toCanonicalRepresentation(System.Int32 i)
        {
            return (base.toCanonicalRepresentation(i));
        }

        /// <summary> Translates the value of the specified Object binding word type into a character string.
        /// </summary>
        /// <param name="d"> Object value of the conversion origin
        /// </param>
        /// <returns> The character string after the conversion
        /// </returns>
        /// <exception cref=""> cref="XMLSchemaException" analyzes a fault occurrence when useful.
        /// </exception>
        /// <seealso cref="XSCAtomicSimpleTypeDefinition.toCanonicalRepresentation">
        /// </seealso>
        public override System.String toCanonicalRepresentation(decimal d)
        {
            return (base.toCanonicalRepresentation(d));
        }

        /// <summary> Translate the character string into a value of the type of the object binding word.
        /// </summary>
        /// <param name="str">Translation original character string
        /// </param>
        /// <returns>The value of the type of Object binding word
        /// </returns>
        /// <exception cref="Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException">XMLSchemaException when a fault occurs
        /// </exception>
        public override System.Int32 toInt(System.String str)
        {
            decimal bigDecimal = toDecimal(str);
            // A value outside the Int32 range raises E6174 and is never truncated; for example,
            // 2147483648 is rejected.
            if (decimal.Compare(bigDecimal, System.Int32.MaxValue) <= 0 && decimal.Compare(bigDecimal, System.Int32.MinValue) >= 0)
            {
                return decimal.ToInt32(bigDecimal);
            }
            else
            {
                System.String[] args = new System.String[] { getName() };
                if (args[0] == null) { args[0] = ANONYMOUS_TYPE_NAME; }
                throw new XMLSchemaException(MlmXmlMessages.E6174, args);
            }
        }

        /// <summary> Translate the character string into a value of the type of the object binding word.
        /// </summary>
        /// <param name="str">Translation original character string
        /// </param>
        /// <returns>The value of the type of Object binding word
        /// </returns>
        /// <exception cref="Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException">XMLSchemaException when a fault occurs
        /// </exception>
        public override decimal toDecimal(System.String str)
        {
            // Whitespace is normalised before the pattern check. The pattern runs only when regex
            // support is enabled.
            System.String aws_str = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, XSCDecimalTypeDefinition.m_whiteSpace);
            if (XSCSimpleTypeDefinition.m_regexSupport)
            {
                checkValidationString(aws_str);
            }
            decimal val_Renamed = toDecimalNoValid(aws_str);
            // Range facets are checked before enumeration, so a value that breaks both reports the
            // range error.
            checkValidationValue(val_Renamed);
            if (!(isInEnumeration(val_Renamed)))
            {
                System.String[] args = new System.String[] { getName(), "enumeration" };
                if (args[0] == null) { args[0] = ANONYMOUS_TYPE_NAME; }
                throw new XMLSchemaException(MlmXmlMessages.E6187, args);
            }
            return (val_Renamed);
        }

        /// <summary> Translate the character string into a value of the type of the object binding word.
        /// </summary>
        /// <param name="str">Translation original character string
        /// </param>
        /// <returns>The value of the type of Object binding word
        /// </returns>
        /// <exception cref="Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException">XMLSchemaException when a fault occurs
        /// </exception>
        protected internal override decimal toDecimalNoValid(System.String str)
        {
            // The method with an empty character string argument apart.
            if (str.Length == 0 || str.IndexOf('.') != -1)
            {
                System.String[] args = new System.String[] { getName() };
                if (args[0] == null) { args[0] = ANONYMOUS_TYPE_NAME; }
                throw new XMLSchemaException(MlmXmlMessages.E6174, args);
            }
            return (base.toDecimalNoValid(str));
        }
        /// <summary> Validates the string as an XML representation of this type.
        /// </summary>
        /// <param name="str">String that is about to be validated as a value of this type</param>
        /// <param name="nspm">Map of namespace prefix that str may contain</param>
        /// <returns>Stores the result to the first key of XSQName.</returns>
        public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
        {
            // When other qualification types are not set.
            if ((System.Object)m_pattern == (System.Object)null)
            {
                return XSQName.valueOf(this.toCanonicalRepresentation(toDecimalNoValid(applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
            }
            // Validate the contents of m_pattern.
            this.toDecimal(str);
            return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
        }

        /// <summary> Derive by the type definition restriction.
        /// </summary>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            XSCIntegerTypeDefinition baseSimpleTypeDefinition = new XSCIntegerTypeDefinition(namespaceNameList);
            // The copy becomes the derived type. Its base is this instance and its primitive is
            // decimal, as for integer itself.
            baseSimpleTypeDefinition.Clone(this);

            // AnyType this-Noto pointer seen from the base simple type definition
            baseSimpleTypeDefinition.m_basetype = this;
            baseSimpleTypeDefinition.m_primitiveTypeDefinition = namespaceNameList.decimalTypeInstance;

            // Property derived by restriction is set to true.
            baseSimpleTypeDefinition.m_derivedByUser = true;
            // The new type is marked as holding the max and min facet information, and this base
            // type gives that marking up, so each range facet is owned by only one type in the
            // chain.
            baseSimpleTypeDefinition.m_maxfacetInfo = true;
            baseSimpleTypeDefinition.m_minfacetInfo = true;

            m_maxfacetInfo = false;
            m_minfacetInfo = false;

            // Base simple type definition is returned.
            return baseSimpleTypeDefinition;
        }

        /// <summary> Enumip -S the whole built-in data types of XSD.
        /// </summary>
        /// <returns> Support-S the value that shows.
        /// </returns>
        /// <seealso cref="XMLSchemaConstants">
        /// </seealso>
        public override System.Int32 getBuiltInType()
        {
            if (isBuiltIn())
            {
                // 33 is the built-in code for integer. A user-derived type takes the code of its
                // base, so the chain ends at a built-in type.
                return 33;
            }
            else
            {
                XSCSimpleTypeDefinition baseSimpleTypeDefinition = this.getBaseTypeDefinition();
                return baseSimpleTypeDefinition.getBuiltInType();
            }
        }
    }
}
