using System;
using Pelvitia.XML.XBRL.Xmlschema;
using Pelvitia.XML.XBRL.Xmlschema.Util;
using Pelvitia.XML.XBRL.Xmlschema.Component;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	  /// <summary>
	  /// <h5>Description</h5>
	  /// <p>
	  /// This is the component interface for the schema component <code>floatderivedtype</code> which is an user defined.<br>
	  /// This interface is the XSCFloatDerivedTypeDefinition(ComponentType=float, Variety=user defined)  component and can have the following facets.<br>
	  /// This component is the descendant(inheritance) of the XSCFloatTypeDefinition component.<br>
	  /// It can have following facets.<br>
	  /// <ul>
	  /// <li><b><code>maxInclusive</code></b><br> 
	  /// A float facet that means the maximum value that this type can take (value less than or equal to the facet value is allowed).<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setMaxInclusiveFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface  XSCFloatMaxInclusive <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// <li><b><code>maxExclusive</code></b><br> 
	  /// A float facet that means the maximum value that this type can take (value less than the facet value is allowed).<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setMaxExclusiveFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface  XSCFloatMaxExclusive <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// <li><b><code>minInclusive</code></b><br> 
	  /// A float facet that means the minimum value that this type can take (value greater than or equal to the facet value is allowed).<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setMinInclusiveFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface  XSCFloatMinInclusive <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// <li><b><code>minExclusive</code></b><br> 
	  /// A float facet that means the minimum value that this type can take (a value greater than the facet value is allowed).<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setMinExclusiveFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface XSCFloatMinExclusive <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// <li><b><code>pattern</code></b><br> 
	  /// A facet String that means a pattern set that this type can take.<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setPatternFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface  XSCPattern <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// <li><b><code>enumeration</code></b><br> 
	  /// A float facet which means an enumeration that this type can take.<br>
	  /// See the method of XSCFloatDerivedTypeDefinition Interface <code>setEnumerationFacet()</code> for the specific information on how to add this facet.<br>
	  /// Further specific information on how to get the facet value is described in the sentence below.<br>
	  /// See the method of the interface  XSCEnumeration <code>getValue()</code> for the specific information on how to get the facet value.<br>
	  /// </li>
	  /// </ul>
	  /// </p>
	  /// </summary>
	  /// <seealso cref="XSCFloatMaxInclusive"/> 	  
	  /// <seealso cref="XSCFloatMaxExclusive"/> 	  
	  /// <seealso cref="XSCFloatMinInclusive"/> 	  
	  /// <seealso cref="XSCFloatMinExclusive"/> 	  
	  /// <seealso cref="XSCPattern"/> 	  
	  /// <seealso cref="XSCEnumeration"/> 	  
      /// <seealso cref="XSCSchema"/> 	  
    internal class XSCFloatDerivedTypeDefinition : XSCFloatTypeDefinition
    {
      // Order tests of the bound checks; a NaN operand makes each of them false.
      private static bool IsLessThan(float a, float b) { return a < b; }
      private static bool IsLessThanEqual(float a, float b) { return a <= b; }
      private static bool IsGreaterThan(float a, float b) { return a > b; }
      private static bool IsGreaterThanEqual(float a, float b) { return a >= b; }

      /// <summary>
      /// The maximum value of the maxInclusive facet.
      /// </summary>
      protected internal Single m_maxInclusive;

      /// <summary>
      /// The value that shows whether the maxInclusive facet is fixed or not.
      /// </summary>
      protected internal bool m_maxInclusiveFixed;

      /// <summary>
      /// The Annotation of the maxInclusive facet.
      /// </summary>
      protected internal XSCAnnotation m_maxInclusiveAnnotation;
 
      /// <summary>
      /// The maximum value of the maxExclusive facet.
      /// </summary>
      protected internal Single m_maxExclusive;

      /// <summary>
      /// The value that shows whether the maxExclusive facet is fixed or not.
      /// </summary>
      protected internal bool m_maxExclusiveFixed;

      /// <summary>
      /// The Annotation of the maxExclusive facet.
      /// </summary>
      protected internal XSCAnnotation m_maxExclusiveAnnotation;

      /// <summary>
      /// The minimum value of the minInclusive facet.
      /// </summary>
      protected internal Single m_minInclusive;

      /// <summary>
      /// The value that shows whether the minInclusive facet is fixed or not.
      /// </summary>
      protected internal bool m_minInclusiveFixed;

      /// <summary>
      /// The Annotation of the minInclusive facet.
      /// </summary>
      protected internal XSCAnnotation m_minInclusiveAnnotation;

      /// <summary>
      /// The minimum value of the minExclusive facet.
      /// </summary>
      protected internal float m_minExclusive;

      /// <summary>
      /// The value that shows whether the minExclusive facet is fixed or not.
      /// </summary>
      protected internal bool m_minExclusiveFixed;

      /// <summary>
      /// The Annotation of the minExclusive facet.
      /// </summary>
      protected internal XSCAnnotation m_minExclusiveAnnotation;

      /// <summary>
	  /// The dirty flag of the maxInclusive facet.
      /// </summary>
      protected internal bool m_maxInclusiveSpecified = false;

      /// <summary>
	  /// The dirty flag of the maxExclusive facet.
      /// </summary>
      protected internal bool m_maxExclusiveSpecified = false;

      /// <summary>
	  /// The dirty flag of the minInclusive facet.
      /// </summary>
      protected internal bool m_minInclusiveSpecified = false;

      /// <summary>
	  /// The dirty flag of the minExclusive facet.
      /// </summary>
      protected internal bool m_minExclusiveSpecified = false;

      /// <summary>
      /// The pattern set of the pattern facet.
      /// </summary>
      protected internal System.Collections.ArrayList m_pattern = null;

      /// <summary>
      /// The Annotation of the pattern facet.
      /// </summary>
      protected internal System.Collections.ArrayList m_patternAnnotation = null;

      /// <summary>
      /// The list that is the representation after converting the regular expression for Java.
      /// This is the regular expression representation for Java.
      /// </summary>
      protected internal System.Collections.ArrayList m_repPattern = null;

      /// <summary>
      /// The enumeration list of the enumeration facet.
      /// </summary>
      protected internal Single[] m_enumeration = null;

      /// <summary>
      /// The Annotation of the enumeration facet.
      /// </summary>
      protected internal System.Collections.ArrayList m_enumerationAnnotation = null;

	  /// <summary>
      /// A list which includes the facet information of the XSCFloatDerivedTypeDefinition type itself only. 
      /// If it is re-derived, all bases refer to its own facet information.
	  /// </summary>
      private FacetCollection m_facetlist = null;
	  
	  /// <summary>
	  /// Creates the XSCFloatDerivedTypeDefinition.
	  /// </summary>
	  /// <param name="root">The XSCSchema component that becomes the root of this component.</param>
	  /// <param name="namespaceNames">The default XSCNamespaceNameTable.</param>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      public XSCFloatDerivedTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
	  {
		//Sets the base type.
		base.m_basetype = namespaceNameList.floatTypeInstance;

		//Sets the primitive type definition.
		base.m_primitiveTypeDefinition = namespaceNameList.floatTypeInstance;

		//Sets the root schema.
        base.m_root = root;

	   }

      /** <summary>
	  * Creates the XSCFloatDerivedTypeDefinition.
	  * </summary>
	  * <param name="namespaceNames">The default XSCNamespaceNameTable.</param> 
      * 
	  * <exception cref="XMLSchemaException">
	  * This exception is thrown when there was a schema error based on the rule of XML Schema.
	  * </exception>**/
      public XSCFloatDerivedTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
	  {
	  }

	  /// <summary>
      /// Gets all field ranges defined within this type. This collection includes the value of the re-derived type facet.
	  /// </summary>
      /// <returns>This object is used to access all types within this element.</returns>
      public override FacetCollection getFacets()
	  {
         // The list is rebuilt only on first use or after a setter has marked the facets dirty;
         // otherwise the cached list is returned as is, so any new setter must raise m_facetset or
         // its change will not appear here.
         if (m_facetlist == null || m_facetset)
		 {
            // A list which includes all facet information including base. 
            m_facetlist = base.getFacets();

			// Facets of this type are appended after those returned by the base type, so the list
			// runs from the furthest ancestor to this type, in the fixed order maxInclusive,
			// maxExclusive, minInclusive, minExclusive, patterns, enumerations.
			XSCConstraintFacet facet;


			// In the case of the maxInclusive facet
			if(m_maxInclusiveSpecified)
			{
				// Each facet object is built fresh from the stored fields, so changes made to a
				// returned facet do not flow back into this type.
				facet = new XSCFloatMaxInclusive();

				// Sets the maxInclusive value.
				((XSCFloatMaxInclusive)facet).setValue(m_maxInclusive);

				// Sets the fixed value for the maxInclusive facet.
				((XSCFloatMaxInclusive)facet).setFixed(m_maxInclusiveFixed);

				// Sets the annotation for the maxInclusive facet.
				((XSCFloatMaxInclusive)facet).setAnnotation(m_maxInclusiveAnnotation);

				// Adds the maxInclusive facet at last.
				m_facetlist.Add(facet);
			}


			// In the case of the maxExclusive facet
			if(m_maxExclusiveSpecified)
			{
				facet = new XSCFloatMaxExclusive();

				// Sets the maxExclusive value.
				((XSCFloatMaxExclusive)facet).setValue(m_maxExclusive);

				// Sets the fixed value for the maxExclusive facet.
				((XSCFloatMaxExclusive)facet).setFixed(m_maxExclusiveFixed);

				// Sets the annotation for the maxExclusive facet.
				((XSCFloatMaxExclusive)facet).setAnnotation(m_maxExclusiveAnnotation);

				// Adds the maxExclusive facet at last.
				m_facetlist.Add(facet);
			}


			// In the case of the minInclusive facet
			if(m_minInclusiveSpecified)
			{
				facet = new XSCFloatMinInclusive();

				// Sets the minInclusive value.
				((XSCFloatMinInclusive)facet).setValue(m_minInclusive);

				// Sets the fixed value for the minInclusive facet.
				((XSCFloatMinInclusive)facet).setFixed(m_minInclusiveFixed);

				// Sets the annotation for the minInclusive facet.
				((XSCFloatMinInclusive)facet).setAnnotation(m_minInclusiveAnnotation);

				// Adds the minInclusive facet at last.
				m_facetlist.Add(facet);
			}


			// In the case of the minExclusive facet
			if(m_minExclusiveSpecified)
			{
				facet = new XSCFloatMinExclusive();

				// Sets the minExclusive value.
				((XSCFloatMinExclusive)facet).setValue(m_minExclusive);

				// Sets the fixed value for the minExclusive facet.
				((XSCFloatMinExclusive)facet).setFixed(m_minExclusiveFixed);

				// Sets the annotation for the minExclusive facet.
				((XSCFloatMinExclusive)facet).setAnnotation(m_minExclusiveAnnotation);

				// Adds the minExclusive facet at last.
				m_facetlist.Add(facet);
			}


			// In the case of the pattern facet
			if(m_pattern != null)
			{
               // Each pattern string becomes its own facet; the annotation list is indexed in step
               // with it and must be at least as long when it is not null.
               int size = m_pattern.Count;
               for (int i = 0; i < size; i++)
               {
				   facet = new XSCPattern();
                   // Sets the pattern value.
                   ((XSCPattern)facet).setValue((String)m_pattern[i]);

                   // Sets the annotation for the pattarn facet.
                   ((XSCPattern)facet).setAnnotation((m_patternAnnotation == null) ? null : (XSCAnnotation)m_patternAnnotation[i]);

				   // Adds the pattern facet at last.
				   m_facetlist.Add(facet);
			   }
			}


			// In the case of the enumeration facet
			if(m_enumeration != null)
			{
               // One facet per enumeration value, each tagged with value type 2, which the float
               // facet classes here also report from getValueType.
               int size = m_enumeration.Length;
               for (int i = 0; i < size; i++)
               {
				   facet = new XSCEnumeration();
                   // Sets the enumeration value.
                   ((XSCEnumeration)facet).setValue(m_enumeration[i]);

                   // Sets the enumeration value type (float) for the enumeration facet.
				   ((XSCEnumeration)facet).setValueType(2);

                   // Sets the annotation for the enumeration facet.
                   ((XSCEnumeration)facet).setAnnotation((m_enumerationAnnotation == null) ? null : (XSCAnnotation)m_enumerationAnnotation[i]);

				   // Adds the enumeration facet at last.
				   m_facetlist.Add(facet);
			   }
			}
      
            // Initializes the dirty flag of the facet.
            m_facetset = false;
         }

         // The same list instance is returned to every caller until the next rebuild, and the
         // rebuild replaces it rather than editing it.
         return m_facetlist;
	  }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>maxInclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>maxInclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>maxInclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>maxInclusive</code> facet of the component to add.</param>
      /// <param name="annotation">The annotation of the <code>maxInclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setMaxInclusiveFacet(String facetValue, bool @fixed, XSCAnnotation annotation)
      {
         // Sets the maxInclusive facet.
         setMaxInclusiveFacet(facetValue,@fixed);

         // Sets the annotation for the maxInclusive facet.
         m_maxInclusiveAnnotation = annotation;
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>maxInclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>maxInclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>maxInclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>maxInclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setMaxInclusiveFacet(String facetValue, bool @fixed)
      {
         // Evaluates the facetValue as a float value.
	     Single value = base.toFloat(facetValue);

         // If the maxInclusive facet is already entered, and it is attempted to be changed to a different value
         if(m_maxInclusiveFixed && (!m_maxInclusive.Equals(value)))
		 {
            // A fixed facet may be set again only with an equal value; Single.Equals treats NaN as
            // equal to NaN, unlike the == operator.
            throw new XMLSchemaException(6034, new String[] { "maxInclusive" });
         }

         // If the upper limit for maxInclusive is specified without the maxExclusive facet being specified.
         if (!m_maxfacetInfo && m_maxExclusiveSpecified)
         {
            // m_maxfacetInfo false means the upper limit was already set within this type; in that
            // state, finding maxExclusive set means both upper limits were given together, which
            // is rejected.
            throw new XMLSchemaException(6060);
         }

         // When the maxInclusive and minInclusive facets are specified simultaneously, checks whether the value of the maximum limit facet is greater than the value of its minimum limit facet.
         if (!m_minfacetInfo)
         {
            // When the minInclusive facet is specified.
            if (m_minInclusiveSpecified && IsLessThan(value,m_minInclusive))
            {
               // While this type's lower limit is its own, maxInclusive may equal minInclusive but
               // must not be below it; for example minInclusive 5 with maxInclusive 4 fails and
               // with 5 passes.
               throw new XMLSchemaException(6079);
            }

            // When the minExclusive facet is specified.
            if (m_minExclusiveSpecified && IsLessThanEqual(value,m_minExclusive))
            {
               // A maxInclusive equal to minExclusive leaves no valid value, so equality is
               // rejected here too; for example minExclusive 5 with maxInclusive 5 fails.
               throw new XMLSchemaException(6076);
            }
         }


         // m_maxfacetInfo true means the current upper limit comes from the base type, so the new
         // one may only narrow it.
         if (m_maxfacetInfo)
         {
            // When the maxInclusive and maxExclusive facets are specified simultaneously.
            if (m_maxExclusiveSpecified && IsGreaterThanEqual(value,m_maxExclusive))
            {
               // A derived maxInclusive must stay strictly below an inherited maxExclusive; an
               // inherited maxExclusive of 10 rejects 10 and accepts 9.9.
               throw new XMLSchemaException(6036, new String[] { "maxInclusive", "maxExclusive" });
            }

            // When the maxInclusive facet is simultaneously specified twice.
            if (m_maxInclusiveSpecified && IsGreaterThan(value,m_maxInclusive))
            {
               // A derived maxInclusive may match the inherited maxInclusive but not exceed it.
               throw new XMLSchemaException(6037, new String[] { "maxInclusive", "maxInclusive" });
            }
         }


         // m_minfacetInfo true means the lower limit still comes from the base type, and the new
         // upper limit is checked against it.
         if (m_minfacetInfo)
         {
            // When the maxInclusive and minExclusive facets are simultaneously specified.
            if (m_minExclusiveSpecified && IsLessThanEqual(value,m_minExclusive))
            {
               throw new XMLSchemaException(6039, new String[] { "maxInclusive", "minExclusive" });
            }

            // When the maxInclusive and minInclusive facets are simultaneously specified.
            if (m_minInclusiveSpecified && IsLessThan(value,m_minInclusive))
            {
              throw new XMLSchemaException(6040, new String[] { "maxInclusive", "minInclusive" });
            }
         }

         // Initializes the facet information.
         m_maxInclusive = value;
         // The two upper-limit kinds exclude each other: setting maxInclusive clears maxExclusive,
         // and the value stays but is no longer applied.
         m_maxInclusiveSpecified = true;
         m_maxExclusiveSpecified = false;

         // Passing fixed false for a facet that is already fixed is rejected, but only after the
         // new value and flags have been stored, so the object is already changed when this
         // throws.
         if (!@fixed && m_maxInclusiveFixed)
         {
            throw new XMLSchemaException(5970);
         }
         m_maxInclusiveFixed = @fixed;

         // Marks the upper limit as belonging to this type, which turns on the both-limits check
         // above and the own-lower-limit checks in the other setters.
         m_facetset = true; // Sets the dirty flag of the facet
         m_maxfacetInfo = false; // Sets the flag of the facet specification that indicates the upper limit
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>maxExclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>maxExclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>maxExclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>maxExclusive</code> facet of the component to add.</param>
      /// <param name="annotation">The annotation of the <code>maxExclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setMaxExclusiveFacet(String facetValue, bool @fixed, XSCAnnotation annotation)
      {
         // Sets the maxExclusive facet.
         setMaxExclusiveFacet(facetValue,@fixed);

         // Sets the annotation for the maxExclusive facet.
         m_maxExclusiveAnnotation = annotation;
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>maxExclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>maxExclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>maxExclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>maxExclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setMaxExclusiveFacet(String facetValue, bool @fixed)
      {
         // Evaluates the facetValue as a float value.
     	 Single value = base.toFloat(facetValue);

         // If the maxExclusive facet is already entered, and it is attempted to be changed to a different value
         if(m_maxExclusiveFixed && (!m_maxExclusive.Equals(value)))
		 {
            // Same rule as for maxInclusive: a fixed maxExclusive may only be given again with an
            // equal value.
            throw new XMLSchemaException(6034, new String[] { "maxExclusive" });
         }

         // If the upper limit for maxExclusive is specified without the maxInclusive facet being specified.
         if (!m_maxfacetInfo && m_maxInclusiveSpecified)
         {
            // An own maxInclusive already exists, so adding maxExclusive at the same level is
            // rejected.
            throw new XMLSchemaException(6060);
         }

         // When the maxExclusive and minInclusive facets are specified simultaneously, checks whether the value of the maximum limit facet is greater than the value of its minimum limit facet.
         if (!m_minfacetInfo)
         {
            // When the minInclusive facet is specified.
            if (m_minInclusiveSpecified && IsLessThanEqual(value,m_minInclusive))
            {
               // An exclusive upper limit equal to an inclusive lower limit allows no value;
               // minInclusive 5 with maxExclusive 5 fails.
               throw new XMLSchemaException(6078);
            }

            // When the minExclusive facet is specified.
            if (m_minExclusiveSpecified && IsLessThan(value,m_minExclusive))
            {
               // Here only a maxExclusive below minExclusive is rejected, so both limits may be
               // equal.
               throw new XMLSchemaException(6077);
            }
         }


         // The new maxExclusive may not go above an inherited maxExclusive or maxInclusive;
         // equality with either passes.
         if (m_maxfacetInfo)
         {
            // When the maxExclusive facet is simultaneously specified twice.
            if (m_maxExclusiveSpecified && IsGreaterThan(value,m_maxExclusive))
            {
               throw new XMLSchemaException(6037, new String[] { "maxExclusive", "maxExclusive" });
            }

            // When the maxExclusive and maxInclusive facets are specified simultaneously.
            if (m_maxInclusiveSpecified && IsGreaterThan(value,m_maxInclusive))
            {
               throw new XMLSchemaException(6037, new String[] { "maxExclusive", "maxInclusive" });
            }
         }


         // Against an inherited lower limit, maxExclusive must be strictly greater than
         // minExclusive or minInclusive.
         if (m_minfacetInfo)
         {
            // When the maxExclusive and minExclusive facets are simultaneously specified.
            if (m_minExclusiveSpecified && IsLessThanEqual(value,m_minExclusive))
            {
               throw new XMLSchemaException(6039, new String[] { "maxExclusive", "minExclusive" });
            }

            // When the maxExclusive and minInclusive facets are simultaneously specified.
            if (m_minInclusiveSpecified && IsLessThanEqual(value,m_minInclusive))
            {
               throw new XMLSchemaException(6039, new String[] { "maxExclusive", "minInclusive" });
            }
         }

         // Initializes the facet information.
         m_maxExclusive = value;
         // Setting maxExclusive clears maxInclusive, so only one upper limit is applied when
         // checking values.
         m_maxExclusiveSpecified = true;
         m_maxInclusiveSpecified = false;
         // As with maxInclusive, the new value and flags are stored before the fixed check can
         // throw.
         if (!@fixed && m_maxExclusiveFixed)
         {
            throw new XMLSchemaException(5970);
         }
         m_maxExclusiveFixed = @fixed;

         // The upper limit is now this type's own.
         m_facetset = true; // Sets the dirty flag of the facet
         m_maxfacetInfo = false; // Sets the flag of the facet specification that indicates the upper limit
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>minInclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>minInclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>minInclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>minInclusive</code> facet of the component to add.</param>
      /// <param name="annotation">The annotation of the <code>minInclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setMinInclusiveFacet(String facetValue, bool @fixed, XSCAnnotation annotation)
      {
         // Sets the minInclusive facet.
         setMinInclusiveFacet(facetValue,@fixed);

         // Sets the annotation for the minInclusive facet.
         m_minInclusiveAnnotation = annotation;
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>minInclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>minInclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>minInclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>minInclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setMinInclusiveFacet(String facetValue, bool @fixed)
      {
         // Evaluates the facetValue as a float value.
     	 Single value = base.toFloat(facetValue);

         // If the minInclusive facet is already entered, and it is attempted to be changed to a different value
         if(m_minInclusiveFixed && (!m_minInclusive.Equals(value)))
		 {
            // A fixed minInclusive may only be given again with an equal value.
            throw new XMLSchemaException(6034, new String[] { "minInclusive" });
         }

         // If the lower limit for minInclusive is specified without the minExclusive facet being specified.
         if (!m_minfacetInfo && m_minExclusiveSpecified)
         {
            // m_minfacetInfo false with minExclusive set means an own minExclusive already exists,
            // so both lower limits at one level are rejected.
            throw new XMLSchemaException(6080);
         }

         // When the maxInclusive and minInclusive facets are specified simultaneously, checks whether the value of the maximum limit facet is greater than the value of its minimum limit facet.
         if (!m_maxfacetInfo)
         {
            // When the maxInclusive facet is specified.
            if (m_maxInclusiveSpecified && IsGreaterThan(value,m_maxInclusive))
            {
               // With an own upper limit, minInclusive may equal maxInclusive but not exceed it.
               throw new XMLSchemaException(6079);
            }

            // When the maxExclusive facet is specified.
            if (m_maxExclusiveSpecified && IsGreaterThanEqual(value,m_maxExclusive))
            {
               // A minInclusive equal to maxExclusive leaves no valid value and is rejected.
               throw new XMLSchemaException(6078);
            }
         }


         // m_maxfacetInfo true means the upper limit is inherited; the new lower limit must still
         // fit below it.
         if (m_maxfacetInfo)
         {
            // When the maxExclusive and minInclusive facets are simultaneously specified.
            if (m_maxExclusiveSpecified && IsGreaterThanEqual(value,m_maxExclusive))
            {
               throw new XMLSchemaException(6036, new String[] { "minInclusive", "maxExclusive" });
            }

            // When the maxInclusive and minInclusive facets are simultaneously specified.
            if (m_maxInclusiveSpecified && IsGreaterThan(value,m_maxInclusive))
            {
              throw new XMLSchemaException(6037, new String[] { "minInclusive", "maxInclusive" });
            }
         }


         // An inherited lower limit may only be narrowed: minInclusive must rise strictly above an
         // inherited minExclusive and not fall below an inherited minInclusive.
         if (m_minfacetInfo)
         {
            // When the minExclusive and minInclusive facets are simultaneously specified.
            if (m_minExclusiveSpecified && IsLessThanEqual(value,m_minExclusive))
            {
               throw new XMLSchemaException(6039, new String[] { "minInclusive", "minExclusive" });
            }

            // When the minInclusive facet is simultaneously specified twice.
            if (m_minInclusiveSpecified && IsLessThan(value,m_minInclusive))
            {
               throw new XMLSchemaException(6040, new String[] { "minInclusive", "minInclusive" });
            }
         }

         // Initializes the facet information.
         m_minInclusive = value;
         // Setting minInclusive clears minExclusive; only one lower limit is applied.
         m_minInclusiveSpecified = true;
         m_minExclusiveSpecified = false;
         // New value and flags are stored before this fixed check can throw.
         if (!@fixed && m_minInclusiveFixed)
         {
            throw new XMLSchemaException(5970);
         }
         m_minInclusiveFixed = @fixed;

         // Marks the lower limit as this type's own, so the next lower-limit setter treats a
         // second limit as a conflict.
         m_facetset = true; // Sets the dirty flag of the facet
         m_minfacetInfo = false; // Sets the flag of the facet specification that indicates the lower limit
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>minExclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>minExclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>minExclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>minExclusive</code> facet of the component to add.</param>
      /// <param name="annotation">The annotation of the <code>minExclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setMinExclusiveFacet(String facetValue, bool @fixed, XSCAnnotation annotation)
      {
         // Sets the minExclusive facet.
         setMinExclusiveFacet(facetValue,@fixed);

         // Sets the annotation for the minExclusive facet.
         m_minExclusiveAnnotation = annotation;
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>minExclusive</code> and the <code>facetValue</code> character string.<br>
      /// After checking various errors about the <code>minExclusive</code> facet, the facet is added and the value is evaluated.
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>minExclusive</code> facet to add.</param>
	  /// <param name="fixed">The boolean value that indicates the fixed value for the <code>minExclusive</code> facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the value entered in the schema (the value for the maxInclusive, the maxExclusive, the minInclusive, and the minExclusive facets) can not be evaluated as a valid float value (or legal value for enumeration facet).
      /// For example, indicating the "XML" character strings in the value of maxInclusive facet is the case.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setMinExclusiveFacet(String facetValue, bool @fixed)
      {
         // Evaluates the facetValue as a float value.
     	 Single value = base.toFloat(facetValue);

         // If the minExclusive facet is already entered, and it is attempted to be changed to a different value
         if(m_minExclusiveFixed && (!m_minExclusive.Equals(value)))
		 {
            // A fixed minExclusive may only be given again with an equal value.
            throw new XMLSchemaException(6034, new String[] { "minExclusive" });
         }

         // If the lower limit for minExclusive is specified without the minInclusive facet being specified.
         if (!m_minfacetInfo && m_minInclusiveSpecified)
         {
            // An own minInclusive already exists, so adding minExclusive at the same level is
            // rejected.
            throw new XMLSchemaException(6080);
         }

         // When the minExclusive and maxInclusive facets are specified simultaneously, checks whether the value of the maximum limit facet is greater than the value of its minimum limit facet.
         if (!m_maxfacetInfo)
         {
            // When the maxInclusive facet is specified.
            if (m_maxInclusiveSpecified && IsGreaterThanEqual(value,m_maxInclusive))
            {
               // minExclusive equal to maxInclusive allows no value; for example maxInclusive 5
               // with minExclusive 5 fails.
               throw new XMLSchemaException(6076);
            }

            // When the maxExclusive facet is specified.
            if (m_maxExclusiveSpecified && IsGreaterThan(value,m_maxExclusive))
            {
               // Only a minExclusive above maxExclusive is rejected here, so equality passes.
               throw new XMLSchemaException(6077);
            }
         }


         // Checked against an inherited upper limit: minExclusive must stay below maxExclusive and
         // not exceed maxInclusive.
         if (m_maxfacetInfo)
         {
            // When the maxExclusive and minExclusive facets are simultaneously specified.
            if (m_maxExclusiveSpecified && IsGreaterThanEqual(value,m_maxExclusive))
            {
               throw new XMLSchemaException(6036, new String[] { "minExclusive", "maxExclusive" });
            }

            // When the maxInclusive and minExclusive facets are simultaneously specified.
            if (m_maxInclusiveSpecified && IsGreaterThan(value,m_maxInclusive))
            {
               throw new XMLSchemaException(6037, new String[] { "minExclusive", "maxInclusive" });
            }
         }


         // Against an inherited lower limit, minExclusive may equal but not fall below an
         // inherited minExclusive or minInclusive.
         if (m_minfacetInfo)
         {
            // When the minExclusive facet is simultaneously specified twice.
            if (m_minExclusiveSpecified && IsLessThan(value,m_minExclusive))
            {
               throw new XMLSchemaException(6040, new String[] { "minExclusive", "minExclusive" });
            }

            // When the minExclusive and minInclusive facets are simultaneously specified.
            if (m_minInclusiveSpecified && IsLessThan(value,m_minInclusive))
            {
               throw new XMLSchemaException(6040, new String[] { "minExclusive", "minInclusive" });
            }
         }

         // Initializes the facet information.
         m_minExclusive = value;
         // Setting minExclusive clears minInclusive.
         m_minExclusiveSpecified = true;
         m_minInclusiveSpecified = false;
         // New value and flags are stored before this fixed check can throw.
         if (!@fixed && m_minExclusiveFixed)
         {
            throw new XMLSchemaException(5970);
         }
         m_minExclusiveFixed = @fixed;

         // The lower limit is now this type's own.
         m_facetset = true; // Sets the dirty flag of the facet
         m_minfacetInfo = false; // Sets the flag of the facet specification that indicates the lower limit
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>pattern</code> and the <code>facetValue</code> character string.<br>
	  /// After checking various errors about the <code>pattern</code> facet, the facet is added.<br>
	  /// If the environment of the regular expression is not supported, the facetValue can be added without conversion to the regular expression for Java.<br>
      /// See XSCFloatDerivedTypeDefinition Interface <code>getFacets()</code> for how to get the value.<br>
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>pattern</code> facet to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the entered <code>pattern</code> value can not be evaluated as a regular expression in XML Schema.
	  /// </exception>
      /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
      {
         // Pattern errors are gathered so that every valid pattern is still stored; only the first
         // error is thrown, and only after the state has been updated.
         XMLSchemaException firstErr = null;

         // Without regex support the patterns are stored unconverted and m_repPattern is left
         // unchanged, so no pattern check runs.
         if (!XSCSimpleTypeDefinition.m_regexSupport)
         {
            m_pattern = facetValue;
            m_patternAnnotation = annotation;
         }
         else
         {
             // Converts the facetValue object into the regex object for Java.
             int size = facetValue.Count; // Gets/sets the size(number of elements) of the array for the pattern facet.
             // An empty list leaves m_repPattern as it was, and the loop below does not run, so
             // nothing is added to it.
             if (size != 0)
             {
            m_repPattern = new System.Collections.ArrayList(10);	// Generates the tempporary array for the regular expression representation for Java.
             }
            // Only patterns that convert are kept, so m_pattern, m_repPattern and
            // m_patternAnnotation stay index-aligned; the annotation for a failed pattern is
            // dropped with it.
            System.Collections.ArrayList tmpPattern = new System.Collections.ArrayList(10);
            System.Collections.ArrayList tmpPatternAnnotation = new System.Collections.ArrayList(10);
            // A pattern that fails to convert is skipped, so m_repPattern never gains a null
            // entry.
            for (int i = 0; i < size; i ++)	// Since this is required the number of elements in the array for the pattern facet, loops for that number of times.
            {
               try
               {
				  //The string in XML schema notation of the pattern collection
				  //is converted into representation of the regex for Java as it is registered.
				  string xmlschemaPattern = (string)facetValue[i];

				  // Converts the regular expression representation for XML Schema into that for Java.
                  m_repPattern.Add( Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex.toJavaRegex(xmlschemaPattern));

                  //Saves the pattern data in XML Schema Representation.
		  	      tmpPattern.Add(xmlschemaPattern);
				  
				  //Saves the annotation data.
			      tmpPatternAnnotation.Add((annotation == null) ? null : annotation[i]);
               }
               catch (XMLSchemaException e)
               {
                  if (firstErr == null)
                  {
                     firstErr = e;
                  }
               }
            }
             // The new list replaces earlier patterns of this type rather than being added to
             // them.
             m_pattern = tmpPattern;
            m_patternAnnotation = tmpPatternAnnotation;
         }
         // Marked dirty even if an error is thrown afterwards, so getFacets shows the patterns
         // that were kept.
         m_facetset = true; // Sets the dirty flag of the facet.

         // Throwing last means a single bad pattern does not undo the ones stored before it.
         if (firstErr != null)
         {
            throw firstErr;
         }
      }

      /// <summary>
	  /// Adds the <code>XSCFloatDerivedTypeDefinition</code> constraint facet of <code>pattern</code> and the <code>facetValue</code> character string.<br>
	  /// After checking various errors about the <code>pattern</code> facet, the facet is added.<br>
	  /// If the environment of the regular expression is not supported, the facetValue can be added without conversion to the regular expression for Java.<br>
      /// See XSCFloatDerivedTypeDefinition Interface <code>getFacets()</code> for how to get the value.<br>
	  /// </summary>
	  /// <param name="facetValue">The value of the <code>pattern</code> facet to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the entered <code>pattern</code> value can not be evaluated as a regular expression in XML Schema.
	  /// </exception>
      /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
      internal override void setPatternFacet(System.Collections.ArrayList facetValue)
      {
		 // Without annotations, getFacets gives each pattern facet a null annotation.
		 this.setPatternFacet(facetValue, null);
	  }

      /// <summary>
	  /// Adds the enumeration facet of this component with the <code>XSCAnnotation</code> component and the enumeration object <code>facetValue</code>.<br>
      /// See XSCFloatDerivedTypeDefinition Interface <code>getFacets()</code> for how to get the value.<br>
	  /// </summary>
	  /// <param name="facetValue">The value of the enumeration facet to add.</param>
      /// <param name="annotation">The annotation of the enumeration facet of the component to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the enumeration value can not be evaluated as the float value.
	  /// </exception>
      /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
      {
	    // The annotation is stored even if facetValue is null or empty and the enumeration is
	    // unchanged; any mismatch in list length with m_enumeration shows up later in getFacets.
	    this.setEnumerationFacet(facetValue);

         // Sets the annotation for the enumeration facet.
         m_enumerationAnnotation = annotation;
      }
	  
      /// <summary>
	  /// Adds the enumeration facet of this component with the enumeration object <code>facetValue</code>.<br>
      /// See XSCFloatDerivedTypeDefinition Interface <code>getFacets()</code> for how to get the value.<br>
	  /// </summary>
      /// <param name="facetValue">The value of the enumeration facet to add.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the enumeration value can not be evaluated as the float value.
	  /// </exception>
      /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
      {
         // Evaluates the facetValue as the float value.
         if (facetValue == null)
         {
            // A null or empty list leaves any earlier enumeration unchanged rather than clearing
            // it.
            return;
         }
         int size = facetValue.Count;
         if (size == 0)
         {
            return;
         }
         // Every entry is converted first; if any conversion throws, m_enumeration keeps its old
         // value.
         Single[] enumerationList = new Single[size];
         for (int i = 0; i < size; i++)
         {
            // Each entry goes through this type's own toFloat, so enumeration values must already
            // pass the limits and patterns set earlier; the order in which facets are set matters.
            enumerationList[i] = _evaluateString((Pelvitia.XML.XBRL.Xmlschema.Util.XSQName)facetValue[i]);
         }

         // Replaces, does not extend, the earlier enumeration of this type.
         m_enumeration = enumerationList; // Initializes the facet information.
         m_facetset = true; // Sets the dirty flag of the facet
      }

      /// <summary>
	  /// Gets the float value that corresponds to the argument character string <code>QName</code> and returns it.
	  /// </summary>
	  /// <param name="qname">The <code>XSQName</code> object of the character string which is evaluated as the float value.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations.
      /// It means that the XSQName character string can not be evaluated as a legal value for enumeration as the float value.
	  /// </exception>
      private Single _evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName qname)
      {
         // Uses only the qualified-name string, and the virtual toFloat applies this type's
         // whitespace, pattern, range and enumeration checks.
         return(toFloat(qname.QualifiedName));
      }

      /// <summary>
	  /// Evaluates the argument character string <code>str</code> with this component and returns it as BaseTypeDependValue.<br>
	  /// The evaluated float value is returned as an XSCEnumeration element of the float value type.<br>
      /// </summary>
	  /// <param name="str">The character string of the XSQName class that needs to be evaluated.</param>
	  /// <returns>Returns the evaluated value.</returns>
	  /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the restrictive condition does not meet the regulations.
	  /// It means that a component that cannot be evaluated as a legal value for an enumeration is specified.
	  /// </exception>
	  /// <exception cref="XMLSchemaException">
	  /// This exception is thrown when there was a schema error based on the rule of XML Schema.
	  /// </exception>
    internal override BaseTypeDependValue evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName str)
      {
         // Wraps the value as an enumeration facet with value type 2 so callers get the same form
         // that getFacets produces.
         XSCEnumeration baseElement = new XSCEnumeration();

         baseElement.setValue(_evaluateString(str));
         baseElement.setValueType(2);

         return(baseElement);
      }

      /// <summary>
	  /// Converts the Single class (float type) numeric value of the argument <code>f</code> into the XML Schema canonical form character string and returns it.
	  /// </summary>
	  /// <param name="f">The value to be checked for validity.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the argument <code>f</code> cannot be evaluated as a legal value for enumeration as a float value.
      /// </exception>
      /// <exception cref="XMLSchemaException">
      /// This exception is thrown when canonical representation is performed to the argument <code>f</code>, and an error occurs in it.
      /// </exception>
      public override System.String toCanonicalRepresentation(Single f)
      {
         // Range and enumeration checks run before the base conversion; patterns are not checked
         // here because there is no string to match.
         checkValidationValue(f);
         if (!isInEnumeration(f))
         {
            throw new XMLSchemaException(6187, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "enumeration"});
         }
         return(base.toCanonicalRepresentation(f));
      }

      /// <summary>
	  /// Evaluates the argument of the String class <code>str</code> as the XML Schema float representation, and returns it as the Single class (float type) numeric value.
	  /// </summary>
	  /// <param name="str">The String to be evaluated.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the argument <code>str</code> cannot be evaluated as a legal value for enumeration as a float value.
      /// </exception>
      public override Single toFloat(System.String str)
      {
         // Normalizes the white space when evaluating.
         System.String normalizedValue = applyWhiteSpaceFacet(str, m_whiteSpace);

         // Patterns are checked on the whitespace-normalised text before numeric parsing, because
         // a pattern constrains how the value is written and not only its value.
         if (XSCSimpleTypeDefinition.m_regexSupport)
         {
            // Checks the validity of the character string.
            checkValidationString(normalizedValue);
         }

         // Converts the character string into the float value.
         Single floatValue = base.toFloat(normalizedValue);

         // Checks the value against the maximum and minimum limit facets.
		 this.checkValidationValue(floatValue);

         // Checks whether the value is an element of enumeration.
         if (!isInEnumeration(floatValue))
         {
            // With no enumeration set, isInEnumeration returns true, so this throws only when a
            // list exists and does not contain the value.
            throw new XMLSchemaException(6187, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "enumeration"});
         }

         return(floatValue);
      }

      /// <summary>
	  /// Performs validation checks according to the XSCFloatDerivedTypeDefinition facet restriction for the argument <code>str</code>, and returns it as the XSQName object.<br>
	  /// The <code>prefix</code> of the XSQName object of the return value is always changed to the prefix that corresponds to the URI by the NamespacePrefixMap class.<br>
	  /// Evaluates the argument character string according to the whiteSpace value of the component and then performs facet checks.<br>
	  /// </summary>
	  /// <param name="str">The character string to check the validity.</param>
	  /// <param name="nspm">The NamespacePrefixMap used with <code>prefix</code> of the XSQName to be returned as an argument.</param>
	  /// <returns>XSQName object which is evaluated as the checked float value.</returns>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
	  /// This exception can occur while checking the base types of the XSCFloatDerivedTypeDefinition component in addition to that of the component.
      /// It means that the facet checking of the base type (and the base type of this type) has failed when checking this type.
	  /// </exception>
      /// <exception cref="PrefixException">
      /// This exception is thrown when it hasn't found the NamespacePrefixMap object of the prefix <code>prefix</code> included in the <code>QName</code> character string.
	  /// </exception>
      public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
      {
         // Without patterns the value is normalised to canonical form; with patterns the text is
         // kept as written.
         if (m_pattern == null)
         {
            // Normalizes the whiteSpace value of the character string.
            System.String normalizedValue = applyWhiteSpaceFacet(str, m_whiteSpace);

            // If the pattern facet is not specified, checks the range and the enumeration.
            Single floatValue = 0;
            // The special words are matched exactly and case-sensitively, so "inf" or "+INF" go to
            // Single.Parse instead.
            if (normalizedValue.Equals("INF"))
            {
               floatValue = System.Single.PositiveInfinity;
            }
            else if (normalizedValue.Equals("-INF"))
            {
               floatValue = System.Single.NegativeInfinity;
            }
            else if (normalizedValue.Equals("NaN"))
            {
               floatValue = System.Single.NaN;
            }
            else
            {
               try
               {
                  // NumberStyles.Float admits only sign, digits, point and exponent.
                  floatValue = Single.Parse(normalizedValue, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
               }
               catch (System.FormatException)
               {
                  throw new XMLSchemaException(6174, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName())});
               }
               catch (System.OverflowException)
               {
                  throw new XMLSchemaException(6174, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName())});
               }

               // Parsing can overflow to infinity; such values are returned as the schema literal.
               // The runtime's own infinity word has no digits and is refused.
               if ((floatValue == System.Single.PositiveInfinity) || (floatValue == System.Single.NegativeInfinity) || (m_pattern != null))
               {
                  if (normalizedValue.IndexOfAny("0123456789".ToCharArray()) < 0)
                  {
                     throw new XMLSchemaException(6174, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName())});
                  }
				  this.checkValidationValue(floatValue);
				  
                  // Checks whether the value is an element of enumeration.
                  if (!isInEnumeration(floatValue))
                  {
                     throw new XMLSchemaException(6187, new String[] {((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "enumeration"});
                  }
                  return(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(floatValue), nspm));
               }
            }

            // Checks the value and returns its canonical representation.
            return(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(floatValue), nspm));

         } // Check of pattern
         else
         {
			// If the pattern facet is specified, checks with this facet.
            toFloat(str); // If it can be evaluated as the float, it is confirmed to validate with the pattern facet.

            // Must leave the character string as it is.
            // Check r052-1 with the conformance test of the W3C.
            return(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm));
         }
      }

      /// <summary>
      /// Regarding the maximum and minimum limit facets set by this type, the value of the argument <code>floatValue</code> is checked.
	  /// </summary>
	  /// <param name="floatValue">The value to be checked for validity.</param>
      /// <exception cref="TypeException">
	  /// This exception is thrown when the type of the limiting conditions for restriction does not meet the regulations. 
      /// It means that the <code>value</code> cannot be evaluated as a legal value for enumeration as a float value.
      /// </exception>
      private void checkValidationValue(Single floatValue)
      {
         // Checks the maximum and minimum limits.

         // Checks the value of the maxInclusive facet.
         if (m_maxInclusiveSpecified && IsGreaterThan(floatValue,m_maxInclusive))
         {
            // Every limit uses the same error code; only the facet name passed in tells which
            // check failed.
            throw new XMLSchemaException(6187, new String[] { ((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "maxInclusive" });
         }

         // Checks the value of the maxExclusive facet.
         if (m_maxExclusiveSpecified && IsGreaterThanEqual(floatValue,m_maxExclusive))
         {
            throw new XMLSchemaException(6187, new String[] { ((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "maxExclusive" });
         }

         // Checks the value of the minInclusive facet.
         if (m_minInclusiveSpecified && IsLessThan(floatValue,m_minInclusive))
         {
            throw new XMLSchemaException(6187, new String[] { ((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "minInclusive" });
         }

         // Checks the value of the minExclusive facet.
         if (m_minExclusiveSpecified && IsLessThanEqual(floatValue,m_minExclusive))
         {
            throw new XMLSchemaException(6187, new String[] { ((getName() == null)?ANONYMOUS_TYPE_NAME:getName()), "minExclusive" });
         }
      }

      /// <summary>
	  /// Checks whether the argument <code>value</code> is included in the enumeration value of this type, and returns it.
      /// If there are no enumeration values or the <code>value</code> is in the enumeration, it returns true; otherwise, it returns false.
	  /// </summary>
	  /// <param name="value">The value to be checked for validity.</param>
	  /// <returns>Returns the judgment result of the facet check of the <code>value</code>.</returns>
    private bool isInEnumeration(Single value)
      {
         // null means no enumeration is set, so every value is accepted; an empty array cannot
         // occur because the setter returns before storing one.
         if (m_enumeration == null)
         {
            return(true);
         }
         int size = m_enumeration.Length;
         for (int i = 0; i < size; i++)
         {
            // Single.Equals treats NaN as equal to NaN, so NaN matches an enumerated NaN; +0 and
            // -0 compare equal.
            if (m_enumeration[i].Equals(value))
            {
               return(true);
            }
         }
         return(false);
      }

      /// <summary>
      /// Regarding the regular expression set by this type, the value of the argument <code>str</code> is checked.<br>
	  /// This check includes the regular expression facet check of the base type that this component inherits.
      /// </summary>
	  /// <param name="str">The character string to check the validity.</param>
    internal virtual void checkValidationString(System.String str)
      {
         // Without regex support no pattern is checked, neither here nor in any base type.
         if (!XSCSimpleTypeDefinition.m_regexSupport)
         {
            return;
         }
         // The base type's patterns are checked first, so a value must match at least one pattern
         // at every level that has them.
         XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
         if (baseType is XSCFloatDerivedTypeDefinition)
         {
            ((XSCFloatDerivedTypeDefinition)baseType).checkValidationString(str); // Performs the validation check of the base type.
         }
         validationPattern(str, m_repPattern); // Checks the regular expression of this component.
      }

        /// <summary>
        /// Fields are copied by reference: the pattern lists, annotation lists and enumeration
        /// array are shared with sc afterwards.
        /// </summary>
        internal virtual void Clone(XSCFloatDerivedTypeDefinition sc)
        {
            m_maxInclusive = sc.m_maxInclusive;
            m_maxExclusive = sc.m_maxExclusive;
            m_minInclusive = sc.m_minInclusive;
            m_minExclusive = sc.m_minExclusive;
            m_pattern = sc.m_pattern;
            m_repPattern = sc.m_repPattern;
            m_enumeration = sc.m_enumeration;
            m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
            m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
            m_minInclusiveFixed = sc.m_minInclusiveFixed;
            m_minExclusiveFixed = sc.m_minExclusiveFixed;
            m_maxInclusiveSpecified = sc.m_maxInclusiveSpecified;
            m_maxExclusiveSpecified = sc.m_maxExclusiveSpecified;
            m_minInclusiveSpecified = sc.m_minInclusiveSpecified;
            m_minExclusiveSpecified = sc.m_minExclusiveSpecified;
            m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
            m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
            m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
            m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
            m_patternAnnotation = sc.m_patternAnnotation;
            m_enumerationAnnotation = sc.m_enumerationAnnotation;

            // m_facetlist is not copied, so the facet list is built fresh on the next getFacets
            // call.
            base.Clone(sc);
        }

        /// <summary>
        /// A source that is only a plain float type copies none of the facet fields and keeps this
        /// object's own limits.
        /// </summary>
        internal override void Clone(XSCFloatTypeDefinition sc)
        {
            if (sc is XSCFloatDerivedTypeDefinition)
            {
                XSCFloatDerivedTypeDefinition temp = (XSCFloatDerivedTypeDefinition)sc;
                m_maxInclusive = temp.m_maxInclusive;
                m_maxExclusive = temp.m_maxExclusive;
                m_minInclusive = temp.m_minInclusive;
                m_minExclusive = temp.m_minExclusive;
                m_pattern = temp.m_pattern;
                m_repPattern = temp.m_repPattern;
                m_enumeration = temp.m_enumeration;
                m_maxInclusiveFixed = temp.m_maxInclusiveFixed;
                m_maxExclusiveFixed = temp.m_maxExclusiveFixed;
                m_minInclusiveFixed = temp.m_minInclusiveFixed;
                m_minExclusiveFixed = temp.m_minExclusiveFixed;
                m_maxInclusiveSpecified = temp.m_maxInclusiveSpecified;
                m_maxExclusiveSpecified = temp.m_maxExclusiveSpecified;
                m_minInclusiveSpecified = temp.m_minInclusiveSpecified;
                m_minExclusiveSpecified = temp.m_minExclusiveSpecified;
                m_maxInclusiveAnnotation = temp.m_maxInclusiveAnnotation;
                m_maxExclusiveAnnotation = temp.m_maxExclusiveAnnotation;
                m_minInclusiveAnnotation = temp.m_minInclusiveAnnotation;
                m_minExclusiveAnnotation = temp.m_minExclusiveAnnotation;
                m_patternAnnotation = temp.m_patternAnnotation;
                m_enumerationAnnotation = temp.m_enumerationAnnotation;
            }
            base.Clone(sc);
        }

   }
}
