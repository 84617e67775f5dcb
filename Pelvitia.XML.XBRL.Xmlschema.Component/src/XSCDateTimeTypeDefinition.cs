namespace Pelvitia.XML.XBRL.Xmlschema.Component
{

	using XMLSchemaException = Pelvitia.XML.XBRL.Xmlschema.Util.XMLSchemaException;
	using ISO8601DateFormat = Pelvitia.XML.XBRL.Xmlschema.Helpers.ISO8601DateFormat;
	using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;
	using XSDateTime = Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime;
	using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
	using XSRegex = Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex;

	///
	/// <summary> * XSCSimpleType Component is XSCDateTimeType.
	/// *  </summary>
	/// 
	internal class XSCDateTimeTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// Pattern means XML Regular Expression facet. </summary>
		protected internal System.Collections.ArrayList m_pattern = null; //Ordered Collection

		/// <summary>
		/// Pattern facet's annotation. </summary>
		protected internal System.Collections.ArrayList m_patternAnnotation = null;

		/// <summary>
		/// This is the hounding pattern value. </summary>
		protected internal System.Collections.ArrayList m_repPattern = null;

		/// <summary>
		/// Enumation means enumeration facet. </summary>
		protected internal XSDateTime[] m_enumeration;

		/// <summary>
		/// Enumeration facet's annotation. </summary>
		protected internal System.Collections.ArrayList m_enumerationAnnotation;

		/// <summary>
		/// WhiteSpace means whitespace facet. </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;

		/// <summary>
		/// WhiteSpaceFixed means whitespace facet's fixed value flag. </summary>
		protected internal bool m_whiteSpaceFixed = false;

		/// <summary>
		/// whiteSpace facet's annotation. </summary>
		protected internal XSCAnnotation m_whiteSpaceAnnotation;

		/// <summary>
		/// MaxInclusive means MaxInclusive facet. </summary>
		protected internal XSDateTime m_maxInclusive;

		/// <summary>
		/// MaxInclusiveFixed means MaxInclusive facet's fixed value flag. </summary>
		protected internal bool m_maxInclusiveFixed = false;

		/// <summary>
		/// MaxInclusive facet's annotation. </summary>
		protected internal XSCAnnotation m_maxInclusiveAnnotation;

		/// <summary>
		/// MaxExclusive means MaxExclusive facet. </summary>
		protected internal XSDateTime m_maxExclusive;

		/// <summary>
		/// MaxExclusiveFixed means MaxExclusive facet's fixed value flag. </summary>
		protected internal bool m_maxExclusiveFixed = false;

		/// <summary>
		/// MaxExclusive facet's annotation. </summary>
		protected internal XSCAnnotation m_maxExclusiveAnnotation;

		/// <summary>
		/// MinInclusive means the MinInclusive facet. </summary>
		protected internal XSDateTime m_minInclusive;

		/// <summary>
		/// minInclusiveFixed means MinInclusive facet's fixed value flag. </summary>
		protected internal bool m_minInclusiveFixed = false;

		/// <summary>
		/// MinInclusive facet's annotation. </summary>
		protected internal XSCAnnotation m_minInclusiveAnnotation;

		/// <summary>
		/// MinExclusive means the minExclusive facet. </summary>
		protected internal XSDateTime m_minExclusive;

		/// <summary>
		/// MinExclusiveFixed means MinExclusive facet's fixed value flag. </summary>
		protected internal bool m_minExclusiveFixed = false;

		/// <summary>
		/// MinExclusive facet's annotation. </summary>
		protected internal XSCAnnotation m_minExclusiveAnnotation;

		/// <summary>
		/// MaxInclusiveSpecified means whether MaxInclusive facet is specified. </summary>
		protected internal bool m_maxInclusiveSpecified = false;

		/// <summary>
		/// MaxExclusiveSpecified means whether MaxExclusive facet is specified. </summary>
		protected internal bool m_maxExclusiveSpecified = false;

		/// <summary>
		/// MinInclusiveSpecified means whether MinInclusive facet is specified. </summary>
		protected internal bool m_minInclusiveSpecified = false;

		/// <summary>
		/// MinExclusiveSpecified means whether MinExclusive facet is specified. </summary>
		protected internal bool m_minExclusiveSpecified = false;


		/// <summary>
		/// FacetList is FacetCollection for getFacets. </summary>
		protected internal FacetCollection m_facetlist = null;

		/// <summary>
		/// FacetSet means whether the getFacets is available. </summary>
		protected internal bool m_facetset = false;

		/// <summary>
		/// Whether the max facets are being checked against the base type's facets. </summary>
		protected internal bool m_maxfacetInfo;

		/// <summary>
		/// Whether the min facets are being checked against the base type's facets. </summary>
		protected internal bool m_minfacetInfo;

		/// <summary>
		/// The Constructor.
		/// </summary>
		/// <param name="root"> is Root SchemaComponent </param>
		/// <param name="namespaceNames"> is namespaceNameList </param>
		///
		public XSCDateTimeTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			// Built-in dateTime: its base and primitive are both anySimpleType; a type derived by
			// restriction later gets this type as base and the dateTime instance as primitive.
			setName("dateTime");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			m_root = root;
		}

		/// <summary>
		/// The contractor of Simple type.
		/// </summary>
		/// <param name="namespaceNames"> is namespaceNameList </param>
		///
		public XSCDateTimeTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}

		/// <summary>
		/// get List of facets.
		/// </summary>
		/// <returns> FacetCollection. </returns>
		public override FacetCollection getFacets()
		{
			// The collection is built once and then cached, and is rebuilt when a facet has been
			// set since the last call.
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = new FacetCollection();
				int size;
				int i;
				if (m_pattern != null)
				{
					for (size = m_pattern.Count, i = 0; i < size; i++)
					{
						XSCPattern pattern = new XSCPattern();
						pattern.setValue((string) m_pattern[i]);
						// Assumes the annotation list has at least as many entries as patterns; a
						// null annotation list leaves the pattern without an annotation.
						pattern.setAnnotation(m_patternAnnotation == null ? null : (XSCAnnotation) m_patternAnnotation[i]);
						m_facetlist.Add(pattern);
					}
				}
				if (m_enumeration != null)
				{
					for (size = m_enumeration.Length, i = 0; i < size; i++)
					{
						XSCEnumeration enumeration = new XSCEnumeration();
						enumeration.setValue(m_enumeration[i]);
						// The value type 7 matches getEnumerationType, so enumeration facets built
						// here and in evaluateString carry the same kind.
						enumeration.setValueType(7);
						// Needs an annotation list as long as the enumeration when one is set; the
						// one-argument setEnumerationFacet leaves it unset.
						enumeration.setAnnotation(m_enumerationAnnotation == null ? null : (XSCAnnotation) m_enumerationAnnotation[i]);
						m_facetlist.Add(enumeration);
					}
				}
				// whiteSpace is always reported, even when no schema set it, since dateTime always
				// collapses.
				XSCWhiteSpace whiteSpace = new XSCWhiteSpace();
				whiteSpace.setValue(m_whiteSpace);
				whiteSpace.setFixed(m_whiteSpaceFixed);
				whiteSpace.setAnnotation(m_whiteSpaceAnnotation);
				m_facetlist.Add(whiteSpace);
				if (m_maxInclusiveSpecified)
				{
					XSCDateTimeMaxInclusive maxInclusive = new XSCDateTimeMaxInclusive();
					maxInclusive.setValue(m_maxInclusive);
					maxInclusive.setFixed(m_maxInclusiveFixed);
					maxInclusive.setAnnotation(m_maxInclusiveAnnotation);
					m_facetlist.Add(maxInclusive);
				}
				if (m_maxExclusiveSpecified)
				{
					XSCDateTimeMaxExclusive maxExclusive = new XSCDateTimeMaxExclusive();
					maxExclusive.setValue(m_maxExclusive);
					maxExclusive.setFixed(m_maxExclusiveFixed);
					maxExclusive.setAnnotation(m_maxExclusiveAnnotation);
					m_facetlist.Add(maxExclusive);
				}
				if (m_minInclusiveSpecified)
				{
					XSCDateTimeMinInclusive minInclusive = new XSCDateTimeMinInclusive();
					minInclusive.setValue(m_minInclusive);
					minInclusive.setFixed(m_minInclusiveFixed);
					minInclusive.setAnnotation(m_minInclusiveAnnotation);
					m_facetlist.Add(minInclusive);
				}
				if (m_minExclusiveSpecified)
				{
					XSCDateTimeMinExclusive minExclusive = new XSCDateTimeMinExclusive();
					minExclusive.setValue(m_minExclusive);
					minExclusive.setFixed(m_minExclusiveFixed);
					minExclusive.setAnnotation(m_minExclusiveAnnotation);
					m_facetlist.Add(minExclusive);
				}
				// Clears the flag that every facet setter raises.
				m_facetset = false;
			}
			return m_facetlist;
		}

		/// <summary>
		/// <!--
		/// Set facet values as values corresponding to pattern.
		/// @param facetValue List of pattern facets (sequence so that there are multiple)
		/// @param Annotation List of the element facets with which there are pattern facets
		///  correspond (order)
		/// @throws XMLSchemaException is thrown in case of the pattern character string schema
		///  error by the interpretation.
		/// @see #XSCSimpleTypeDefinition_document
		/// -->
		/// <summary>
		/// </summary>
		internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			XMLSchemaException exception = null;
			// Without regex support the patterns are stored as given and are never compiled or
			// checked.
			if (!XSCSimpleTypeDefinition.m_regexSupport)
			{
				m_pattern = facetValue;
				m_patternAnnotation = annotation;
			}
			else
			{
				// An empty list leaves m_repPattern as it was, and may leave it null.
				int size = facetValue.Count;
				if (size != 0)
				{
					m_repPattern = new System.Collections.ArrayList(10);
				}
				System.Collections.ArrayList newPatternRest = new System.Collections.ArrayList(10);
				System.Collections.ArrayList newPatternRestAnnotation = new System.Collections.ArrayList(10);
				for (int i = 0; i < size; i++)
				{
					try
					{
						string patt = (string) facetValue[i];
						// A pattern that fails to convert is dropped from every list, so
						// m_pattern, m_patternAnnotation and m_repPattern keep the same order and
						// length.
						m_repPattern.Add(XSRegex.toJavaRegex(patt));
						newPatternRest.Add(patt);
						// A null annotation list stores a null annotation for each pattern.
						newPatternRestAnnotation.Add(annotation == null ? null : annotation[i]);
					}
					catch (XMLSchemaException ce)
					{
						// Only the first conversion error is kept, and it is thrown after all the
						// good patterns are stored.
						if (exception == null)
						{
							exception = ce;
						}
					}
				}
				m_pattern = newPatternRest;
				m_patternAnnotation = newPatternRestAnnotation;
			}
            // Set before the throw, so the kept patterns stay in force even when one failed.
            m_facetset = true;
			if (exception != null)
			{
				throw exception;
			}
		}

		/// <summary>
		/// set facet values as values corresponding to pattern.
		/// </summary>
		/// <param name="facetValue"> List of pattern facets (sequence so that there are multiple)
		/// @throws XMLSchemaException is thrown in case of the pattern character string schema
		///  error by the interpretation. </param>
		/// <seealso cref= XSCSimpleTypeDefinition </seealso>
		internal override void setPatternFacet(System.Collections.ArrayList facetValue)
		{
			setPatternFacet(facetValue, null);
		}

		/// <summary>
		/// Set each facet value corresponding to enmeration.
		/// </summary>
		/// <param name="facetValue"> List of each Enumeration facets(sequence so that there are multiple)
		/// @throws  XMLSchemaException is thrown in interpreting by enumeration character string
		/// schema is error. </param>
		/// <seealso cref= XSCSimpleTypeDefinition_document </seealso>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			// The annotation is stored only after every value parses; if one fails, the old
			// annotations stay.
			setEnumerationFacet(facetValue);
			this.m_enumerationAnnotation = annotation;
		}

		/// <summary>
		/// Set each facet value corresponding to enmeration.
		/// </summary>
		/// <param name="facetValue">  List of each Enumeration facets(sequence so that there are multiple)
		/// @throws  XMLSchemaException is thrown in interpreting by enumeration character string
		/// schema is error. </param>
		/// <seealso cref= XSCSimpleTypeDefinition </seealso>
		internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
		{
			int derivedTypeSize = facetValue.Count;
			// An empty list leaves any earlier enumeration in place.
			if (derivedTypeSize <= 0)
			{
				return;
			}
			XSDateTime[] DTvalue = new XSDateTime[derivedTypeSize];
			for (int i = 0; i < derivedTypeSize; i++)
			{
				// Each value goes through toDateTime, so it must already meet this type's pattern,
				// range and enumeration.
				DTvalue[i] = _evaluateString((XSQName) facetValue[i]);
			}
			this.m_enumeration = DTvalue;
			this.m_facetset = true;
		}

		/// <summary>
		/// evaluate_String.
		/// </summary>
		/// <param name="qname"> is XSQName. </param>
		/// <returns> XSDateTime. </returns>
		private XSDateTime _evaluateString(XSQName qname)
		{
			return toDateTime(qname.QualifiedName);
		}

		/// <summary>
		/// Evaluate the value accompanied by the whiteSpace facet.
		/// </summary>
		/// <param name="str"> Appraisal object character string </param>
		/// <returns> value which detached whiteSpace character string in e. </returns>
		/// <exception cref="ValueTypeMismatchException"> Value included in string str
		///  shows the index which is not time.
		/// not time. </exception>
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration facetValue = new XSCEnumeration();
			facetValue.setValue(_evaluateString(str));
			facetValue.setValueType(7);
			return facetValue;
		}

		/// <summary>
		/// <!-- Set each facet value corresponding to the whiteSpace.
		/// @param facetValue As for each facet value of the whiteSpace, in addition to "preserve", "replace",
		///  "collapse", the value to the term of use is specified.  " Preserve " is specified as an original value.
		/// whiteSpace be not " may collapse " in the case of the value specification  (the XMLSchemaException which shows
		/// contradiction be thrown)
		/// @param annotation As for the annotation corresponding to cihteSpace facet
		/// thrown) -->
		/// @throws XMLSchemaException In the case of condition with contradiction be thrown
		/// in fix. (the XMLSchemaException which shows contradiction be
		/// @see #XSCSimpleTypeDefinition_document contradiction in practice. </summary>
		/// <param name="facetValue"> is the facet value. </param>
		/// <param name="fixed"> is the fixed value. </param>
		/// <param name="annotation"> is the Annotation. </param>
		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setWhiteSpaceFacet(facetValue, fixed_Renamed);
			this.m_whiteSpaceAnnotation = annotation;
		}

		/// <summary>
		/// <!--
		/// @param facetValue As for each facet value of the whiteSpace, in addition to "preserve", "replace",
		///  "collapse", the value to the term of use is specified.  " Preserve " is specified as an original value.
		/// @throws XMLSchemaException whiteSpace be not " may collapse " in the case of the value specification  (the XMLSchemaException which shows
		/// @throws XMLSchemaException In the case of condition with contradiction be thrown
		///  in fix. (the XMLSchemaException which shows contradiction be
		/// @see #XMLSchemaException_document -->
		/// </summary>
		internal override void setWhiteSpaceFacet(string facetValue, bool fixed_Renamed)
		{
			if (facetValue != null)
			{
                // Padding around the keyword is ignored, so " collapse " is accepted.
                facetValue = facetValue.Trim();

				//If value of whiteSpace is not "collapse", throw exception
			    if (!facetValue.Equals("collapse"))
				{
					// Only collapse is allowed for dateTime; null skips this check.
					throw new XMLSchemaException(6175);
				}
			}
			// Once fixed, the facet cannot be made unfixed by a later restriction.
			if (m_whiteSpaceFixed == true && fixed_Renamed == false)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_whiteSpaceFixed = fixed_Renamed;
			this.m_facetset = true;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MaxInclusive that is a facet value.
		/// @param fixed Fixed (+
		/// xiA-bA-a -->
		/// </summary>
		internal override void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxInclusiveFacet(facetValue, fixed_Renamed);
			this.m_maxInclusiveAnnotation = annotation;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MaxInclusive that is a facet value.
		/// @param fixed Fixed (the XMLSchemaException which shows contradiction be thrown
		/// thrown -->
		/// </summary>
		///
		internal override void setMaxInclusiveFacet(string facetValue, bool fixed_Renamed)
		{
            // Collapses the whitespace before parsing, as every facet value of this type does.
            facetValue = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace);
			XSDateTime EXMax = parseDateTimeString(facetValue);
			try
			{
				string[] param;
				string[] param1;
				string[] param2;
				string[] param3;
				string[] param4;
				//Check of fixed (The same is checked by all).
				if (m_maxInclusiveFixed)
				{
					// A fixed maxInclusive can be restated only with an equal value.
					if (m_maxInclusive.compareTo(EXMax) != 0)
					{
						param = new string[1];
						param[0] = "maxInclusive";
						throw new XMLSchemaException(6034, param);
					}
				}

				//Consistency check with definition of opponent facet (FT can be set) (Others don't do too continuous check)
				if (m_maxfacetInfo == false)
				{
					if (m_maxExclusiveSpecified == true)
					{
					throw new XMLSchemaException(6060);
					}
				}
				if (m_minfacetInfo == false)
				{
//minInclusive & maxInclusive
					if ((m_minInclusiveSpecified == true) && (EXMax.compareTo(m_minInclusive) < 0))
					{
						throw new XMLSchemaException(6079);
					}
//minExclusive & maxInclusive
					if ((m_minExclusiveSpecified == true) && (EXMax.compareTo(m_minExclusive) <= 0))
					{
						throw new XMLSchemaException(6076);
					}
				}

				//Consistency check with the facet (the other party cannot be set now in case of m_maxfacetInfo == true) (others have been checked everywhere)
				if (m_maxfacetInfo == true)
				{
//maxExclusive<=maxInclusive
					if ((m_maxExclusiveSpecified == true) && (EXMax.compareTo(m_maxExclusive) >= 0))
					{
						//Generation of the facet specifying name string for addition
						param1 = new string[2];
						param1[0] = "maxInclusive";
						param1[1] = "maxExclusive";
						throw new XMLSchemaException(6036, param1);
					}
					if ((m_maxInclusiveSpecified == true) && (EXMax.compareTo(m_maxInclusive) > 0))
					{
						//Generation of the facet specifying name string for addition
						param2 = new string[2];
						param2[0] = "maxInclusive";
						param2[1] = "maxInclusive";
						throw new XMLSchemaException(6037, param2);
					}
				}
				if (m_minfacetInfo == true)
				{

					//check minExclusive<=maxInclusive false
					if ((m_minExclusiveSpecified == true) && (EXMax.compareTo(m_minExclusive) <= 0))
					{
						//Generation of the facet specifying name string for addition
						param3 = new string[2];
						param3[0] = "maxInclusive";
						param3[1] = "minExclusive";
						throw new XMLSchemaException(6039, param3);
					}

					//check minInclusive<=maxInclusive false
					if ((m_minInclusiveSpecified == true) && (EXMax.compareTo(m_minInclusive) < 0))
					{
						//Generation of the facet specifying name string for addition
						param4 = new string[2];
						param4[0] = "maxInclusive";
						param4[1] = "minInclusive";
						throw new XMLSchemaException(6040, param4);
					}
				}
			} // XSDateTime::compare is an abnormal one.
			catch (OrderRelationException)
			{
				throw new XMLSchemaException(6031);
			}
			// Stored only after every check passes; setting maxInclusive drops any maxExclusive.
			this.m_maxInclusive = EXMax;
			this.m_maxInclusiveSpecified = true;
			this.m_maxExclusiveSpecified = false;

			//Set the fixing.
			if ((fixed_Renamed == false) && (m_maxInclusiveFixed == true))
			{
				throw new XMLSchemaException(5970);
			}
			this.m_maxInclusiveFixed = fixed_Renamed;
			this.m_facetset = true;
			// After the first max facet, later ones count as same-type facets and so cannot clash
			// with each other.
			m_maxfacetInfo = false;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MaxExclusive that is the facet value.
		/// @param Annotation MaxExclusive Annotation of facet  Fixed (+
		/// xiiA-bA-a -->
		/// </summary>

		internal override void setMaxExclusiveFacet(string facet, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxExclusiveFacet(facet, fixed_Renamed);
			m_maxExclusiveAnnotation = annotation;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MaxExclusive that is the facet value.
		/// @param fixed Fixed (the XMLSchemaException which shows contradiction be thrown
		/// thrown -->
		/// </summary>
		internal override void setMaxExclusiveFacet(string facetValue, bool fixed_Renamed)
		{
            facetValue = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace);
			XSDateTime EXMax = parseDateTimeString(facetValue);
			try
			{
				string[] param;
				string[] param1;
				string[] param2;
				string[] param3;
				string[] param4;
				//Check of fixed (Checks are all the same from now)
				if (m_maxExclusiveFixed == true)
				{
					// A fixed maxExclusive can be restated only with an equal value.
					if (m_maxExclusive.compareTo(EXMax) != 0)
					{
						//Generation of the fixed attribute specifying name string for addition
						param = new string[1];
						param[0] = "maxExclusive";
						throw new XMLSchemaException(6034, param);
					}
				}

				//Consistency check with definition of opponent facet (FT can be set) (others don't do too continuous check)
				// The time which is checked beforehand will set it.
				if (m_maxfacetInfo == false)
				{
					if (m_maxInclusiveSpecified == true)
					{
						throw new XMLSchemaException(6060);
					}
				}
				if (m_minfacetInfo == false)
				{
//minInclusive & maxExclusive
					if ((m_minInclusiveSpecified == true) && (EXMax.compareTo(m_minInclusive) <= 0))
					{
						throw new XMLSchemaException(6078);
					}
//minExclusive & maxExclusive
					if ((m_minExclusiveSpecified == true) && (EXMax.compareTo(m_minExclusive) < 0))
					{
						throw new XMLSchemaException(6077);
					}
				}

				//Consistency check with the facet (the other party cannot be set now in case of m_maxInclusiveInfo == true) (others have been checked everywhere)
				if (m_maxfacetInfo == true)
				{
					//maxExclusive<=maxInclusive
					if ((m_maxExclusiveSpecified == true) && (EXMax.compareTo(m_maxExclusive) > 0))
					{
						//Generation of the facet specifying name string for addition
						param1 = new string[2];
						param1[0] = "maxExclusive";
						param1[1] = "maxExclusive";
						throw new XMLSchemaException(6037, param1);
					}
					if ((m_maxInclusiveSpecified == true) && (EXMax.compareTo(m_maxInclusive) > 0))
					{
						//Generation of the facet specifying name string for addition
						param2 = new string[2];
						param2[0] = "maxExclusive";
						param2[1] = "maxInclusive";
						throw new XMLSchemaException(6037, param2);
					}
				}
				if (m_minfacetInfo == true)
				{

					//check minExclusive<=maxInclusive false
					if ((m_minExclusiveSpecified == true) && (EXMax.compareTo(m_minExclusive) <= 0))
					{
						//Generation of the facet specifying name string for addition
						param3 = new string[2];
						param3[0] = "maxExclusive";
						param3[1] = "minExclusive";
						throw new XMLSchemaException(6039, param3);
					}

					//check minInclusive<=maxInclusive false
					if ((m_minInclusiveSpecified == true) && (EXMax.compareTo(m_minInclusive) <= 0))
					{
						//Generation of the facet specifying name string for addition
						param4 = new string[2];
						param4[0] = "maxExclusive";
						param4[1] = "minInclusive";
						throw new XMLSchemaException(6039, param4);
					}
				}

			} // XSDateTime::compare is an abnormal one.
			catch (OrderRelationException)
			{
				throw new XMLSchemaException(6031);
			}
			this.m_maxExclusive = EXMax;
			this.m_maxExclusiveSpecified = true;
			// The two max facets cannot both be in force: setting maxExclusive drops maxInclusive.
			this.m_maxInclusiveSpecified = false;
			//Set the fixing.
			if ((fixed_Renamed == false) && (m_maxExclusiveFixed == true))
			{
				throw new XMLSchemaException(5970);
			}
			this.m_maxExclusiveFixed = fixed_Renamed;
			this.m_facetset = true;
			m_maxfacetInfo = false;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MinInclusive that is the facet value.
		/// @param Annotation MinInclusive Annotation of facet  Fixed (+
		/// xiiiA-bA-a -->
		/// </summary>
		internal override void setMinInclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinInclusiveFacet(facetValue, fixed_Renamed);
			m_minInclusiveAnnotation = annotation;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MinInclusive that is the facet value.
		/// @param fixed Fixed (the XMLSchemaException which shows contradiction be thrown
		/// thrown -->
		/// </summary>
		internal override void setMinInclusiveFacet(string facetValue, bool fixed_Renamed)
		{
            facetValue = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace);
			// The value is parsed by the overridable parser, so a subclass decides the lexical
			// form.
			XSDateTime EXMin = parseDateTimeString(facetValue);
			try
			{
				string[] param;
				string[] param1;
				string[] param2;
				string[] param3;
				string[] param4;
				//Check of fixed (Checks are all the same from now)
				if (m_minInclusiveFixed)
				{
					if (m_minInclusive.compareTo(EXMin) != 0)
					{
						//Generation of the fixed attribute specifying name string for addition
						param = new string[1];
						param[0] = "minInclusive";
						throw new XMLSchemaException(6034, param);
					}
				}

				//Consistency check with definition of opponent facet (FT can be set) (others don't do too continuous check)
				// The time which is checked beforehand will set it.
				if (m_minfacetInfo == false)
				{
					// minInclusive and minExclusive cannot both be set on the same type.
					if (m_minExclusiveSpecified == true)
					{
						throw new XMLSchemaException(6080);
					}
				}
				if (m_maxfacetInfo == false)
				{
//minInclusive & maxInclusive
					if ((m_maxInclusiveSpecified == true) && (EXMin.compareTo(m_maxInclusive) > 0))
					{
						throw new XMLSchemaException(6079);
					}
//minInclusive & maxExclusive
					if ((m_maxExclusiveSpecified == true) && (EXMin.compareTo(m_maxExclusive) >= 0))
					{
						throw new XMLSchemaException(6078);
					}
				}

				//Consistency check with the facet (the other party cannot be set now in case of m_mininclusiveInfo == true) (others have been checked everywhere)
				if (m_maxfacetInfo == true)
				{
					if ((m_maxExclusiveSpecified == true) && (EXMin.compareTo(m_maxExclusive) >= 0))
					{
						//Generation of the facet specifying string for addition
						param1 = new string[2];
						param1[0] = "minInclusive";
						param1[1] = "maxExclusive";
						throw new XMLSchemaException(6036, param1);
					}
					if ((m_maxInclusiveSpecified == true) && (EXMin.compareTo(m_maxInclusive) > 0))
					{
						//Generation of the facet specifying string for addition
						param2 = new string[2];
						param2[0] = "minInclusive";
						param2[1] = "maxInclusive";
						throw new XMLSchemaException(6037, param2);
					}
				}
				if (m_minfacetInfo == true)
				{

					//check minExclusive<=maxInclusive false
					if ((m_minExclusiveSpecified == true) && (EXMin.compareTo(m_minExclusive) <= 0))
					{
						//Generation of the facet specifying string for addition
						param3 = new string[2];
						param3[0] = "minInclusive";
						param3[1] = "minExclusive";
						throw new XMLSchemaException(6039, param3);
					}

					//check minInclusive<=maxInclusive false
					if ((m_minInclusiveSpecified == true) && (EXMin.compareTo(m_minInclusive) < 0))
					{
						//Generation of the facet specifying string for addition
						param4 = new string[2];
						param4[0] = "minInclusive";
						param4[1] = "minInclusive";
						throw new XMLSchemaException(6040, param4);
					}
				}
			} // XSDateTime::compare is an abnormal one.
			catch (OrderRelationException)
			{
				throw new XMLSchemaException(6031);
			}
			this.m_minInclusive = EXMin;
			this.m_minInclusiveSpecified = true;
			// Setting minInclusive drops any minExclusive.
			this.m_minExclusiveSpecified = false;

			// Set the fixing.
			if ((fixed_Renamed == false) && (m_minInclusiveFixed == true))
			{
				throw new XMLSchemaException(5970);
			}
			this.m_minInclusiveFixed = fixed_Renamed;
			this.m_facetset = true;
			m_minfacetInfo = false;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MinExclusive that is the facet value.
		/// @param Annotation MinExclusive Annotation of facet  Fixed (+
		/// xvA-bA-a -->
		/// </summary>
		internal override void setMinExclusiveFacet(string facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinExclusiveFacet(facetValue, fixed_Renamed);
			m_minExclusiveAnnotation = annotation;
		}

		/// <summary>
		/// <!--
		/// @param facetValue MinExclusive that is the facet value.
		/// @param fixed Fixed
		/// @throws XMLSchemaException In the case of condition with contradiction be thrown in fixed.(the XMLSchemaException which shows
		/// xvA-bA-a -->
		/// </summary>
		internal override void setMinExclusiveFacet(string facetValue, bool fixed_Renamed)
		{
            facetValue = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace);
			XSDateTime EXMin = parseDateTimeString(facetValue);
			try
			{
				string[] param;
				string[] param1;
				string[] param2;
				string[] param3;
				string[] param4;
				//Check of fixed (Checks are all the same from now)
				if (m_minExclusiveFixed)
				{
					if (m_minExclusive.compareTo(EXMin) != 0)
					{
						//Generation of the fixed attribute specifying name string for addition
						param = new string[1];
						param[0] = "minExclusive";
						throw new XMLSchemaException(6034, param);
					}
				}

				//Consistency check with definition of opponent facet (FT can be set) (others don't do too continuous check)
				// The time which is checked beforehand will set it.
				if (m_minfacetInfo == false)
				{
					if (m_minInclusiveSpecified == true)
					{
						throw new XMLSchemaException(6080);
					}
				}
				if (m_maxfacetInfo == false)
				{
//minExclusive & maxInclusive
					if ((m_maxInclusiveSpecified == true) && (EXMin.compareTo(m_maxInclusive) >= 0))
					{
						throw new XMLSchemaException(6076);
					}
//minExclusive & maxExclusive
					if ((m_maxExclusiveSpecified == true) && (EXMin.compareTo(m_maxExclusive) > 0))
					{
						throw new XMLSchemaException(6077);
					}
				}

				//Consistency check with the facet (the other party cannot be set now in case of m_mininclusiveInfo == true) (others have been checked everywhere)
				if (m_maxfacetInfo == true)
				{
					if ((m_maxExclusiveSpecified == true) && (EXMin.compareTo(m_maxExclusive) >= 0))
					{
						//Generation of the facet specifying string for addition
						param1 = new string[2];
						param1[0] = "minExclusive";
						param1[1] = "maxExclusive";
						throw new XMLSchemaException(6036, param1);
					}
					if ((m_maxInclusiveSpecified == true) && (EXMin.compareTo(m_maxInclusive) > 0))
					{
						//Generation of the facet specifying string for addition
						param2 = new string[2];
						param2[0] = "minExclusive";
						param2[1] = "maxInclusive";
						throw new XMLSchemaException(6037, param2);
					}
				}
				if (m_minfacetInfo == true)
				{

					//check minExclusive<=maxInclusive false
					if ((m_minExclusiveSpecified == true) && (EXMin.compareTo(m_minExclusive) < 0))
					{
						//Generation of the facet specifying string for addition
						param3 = new string[2];
						param3[0] = "minExclusive";
						param3[1] = "minExclusive";
						throw new XMLSchemaException(6040, param3);
					}

					//check minInclusive<=maxInclusive false
					if ((m_minInclusiveSpecified == true) && (EXMin.compareTo(m_minInclusive) < 0))
					{
						//Generation of the facet specifying string for addition
						param4 = new string[2];
						param4[0] = "minExclusive";
						param4[1] = "minInclusive";
						throw new XMLSchemaException(6040, param4);
					}
				}
			} // XSDateTime::compare is an abnormal one.
			catch (OrderRelationException)
			{
				throw new XMLSchemaException(6031);
			}
			this.m_minExclusive = EXMin;
			this.m_minExclusiveSpecified = true;
			// Setting minExclusive drops any minInclusive.
			this.m_minInclusiveSpecified = false;
			// Set the fixing.
			if ((fixed_Renamed == false) && (m_minExclusiveFixed == true))
			{
				throw new XMLSchemaException(5970);
			}
			this.m_minExclusiveFixed = fixed_Renamed;
			this.m_facetset = true;
			m_minfacetInfo = false;
		}

		/// <summary>
		/// </summary>
		/// <param name="facetValue">  is the String type.
		/// </param>
		/// <returns> XSDateTime. </returns>
		internal virtual XSDateTime parseDateTimeString(string facetValue)
		{
			// The date subtype overrides this to read a date, so the facet setters and toDateTime
			// follow it.
			return ISO8601DateFormat.parseDateTime(facetValue);
		}

		/// <summary>
		/// get the base primitive type.
		/// </summary>
		/// <returns> int </returns>
		public override int getBasePrimitiveType()
		{
			return 8;
		}

		/// <summary>
		/// Derive the new type definition from itself.
		/// </summary>
		/// <returns> XSCSimpleTypeDefinition. </returns>
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			XSCDateTimeTypeDefinition result = new XSCDateTimeTypeDefinition(namespaceNameList);
			result.Clone(this);
			result.m_basetype = this;
			result.m_primitiveTypeDefinition = namespaceNameList.dateTimeTypeInstance;
			result.m_derivedByUser = true;
			// The new type checks its bounds against the facets it copied in; each setter clears
			// the flag for its own side once used.
			result.m_maxfacetInfo = true;
			result.m_minfacetInfo = true;
			// The base is reset too, so it treats any further facets as its own.
			m_maxfacetInfo = false;
			m_minfacetInfo = false;
			return result;
		}

		/// <summary>
		/// get the definition of own simple type.
		/// </summary>
		/// <returns> int. </returns>
		public override int getBuiltInType()
		{
			// A user-derived type reports the built-in code of the nearest built-in ancestor.
			if (isBuiltIn() == true)
			{
				return 8;
			}
			else
			{
				XSCSimpleTypeDefinition anc = getBaseTypeDefinition();
				return anc.getBuiltInType();
			}
		}
		/// <summary>
		/// <!-- Get the defined value about Order.
		/// @return The return value is FINITE(2),
		/// PARTIAL(1),NONE(0) <:- block qupte="xml" -->
		/// <p< summary ><bodyEp
		/// <summary>
		/// </summary>
		public override int getOrdered()
		{
			return 2;
		}
		/// <summary>
		/// <!-- Get the definition value extent and whether it is Bound.
		/// If there are two or more terms which enable minimum value and maximum value
		/// extent of all values and value space is definitely same (bound).
		/// @return The return value in the case of Bound is true.
		/// (False in the cases except it) <:- block qupte="xml" -->
		/// <p< summary ><bodyEp
		/// <summary>
		/// </summary>
		public override bool isBounded()
		{
			// Tests the stored values, not the Specified flags, so a bound that was replaced still
			// counts.
			if ((m_minInclusive != null || m_minExclusive != null) && (m_maxInclusive != null || m_maxExclusive != null))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// <!-- Get whether cardinality is countable or not.
		/// @return The return value while infinite is countable (FINITE(1))
		/// ,(cardinality < C0) being infinite NONE(0)) <:- block qupte="xml" -->
		/// <p< summary ><bodyEp
		/// <summary>
		/// </summary>
		public override int getCardinality()
		{
			return 1;
		}
		/// <summary>
		/// <!--
		/// @return true: Numeric false: not <:- block qupte="xml" -->
		/// <p< summary ><bodyEp
		/// <summary>
		/// </summary>
		public override bool isNumeric()
		{
			return false;
		}
		/// <summary>
		/// <!--
		/// Generate the strings of the canonical expression as XSDateTime value of the argument.
		/// @param s dateTime value
		/// @throws XMLSchemaException Possible value shows the incongruent situation with other facet value.
		///  (Org.Apache.Xerces.impl.dv.InvalidDatatypeValueException)
		/// @return canonical expression character string as XSDateTime
		///  or the facet contradiction (Codes.InvalidDatatypeValueException)  -->
		/// </summary>
		public override string toCanonicalRepresentation(XSDateTime t)
		{
			// Checks the range and the enumeration before the value is normalised.
			this.checkValidationValue(t);
			if (!isInEnumeration(t))
			{
				string[] param = new string[2];
				param[0] = getName();
				param[1] = "enumeration";
				if (param[0] == null)
				{
					param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(6187, param);
			}
			// Changes the passed value in place to UTC before it is printed.
			t.normalizeToUTC();
			return t.ToString();
		}

		/// <summary>
		/// convert the string to XSDateTime instance with checking.
		/// </summary>
		/// <param name="facetValue"> - canonical representation </param>
		/// <returns> XSDateTime instance </returns>
		///  <exception cref="ValueTypeMismatche">  - thrown when valid value </exception>
		public override XSDateTime toDateTime(string facetValue)
		{
			string str = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace);

			// The pattern is matched against the collapsed lexical text, before it is parsed.
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				this.checkValidationString(str);
			}

			XSDateTime value_Renamed = parseDateTimeString(str);
			// Range first, then enumeration; a value that fails both is reported as a range fault.
			checkValidationValue(value_Renamed);
			if (!isInEnumeration(value_Renamed))
			{
				string[] param = new string[2];
				param[0] = getName();
				param[1] = "enumeration";
				if (param[0] == null)
				{
					param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
				}
				throw new XMLSchemaException(6187, param);
			}
			return value_Renamed;
		}

		/// <summary>
		/// Verify the XMLRepresentation.
		/// </summary>
		/// <param name="str"> Input String </param>
		/// <param name="nspm"> is the NamespacePrefixMap </param>
		/// <returns> XSQName </returns>
		///  <exception cref="XMLSchemaException"> is thrown when is error. </exception>
		public override XSQName validateSimpleTypeXMLRepresentation(string str, NamespacePrefixMap nspm)
		{
			if (m_pattern == null)
			{
				// With no pattern the canonical UTC form is returned and the enumeration is
				// checked; with a pattern the collapsed input text is kept.
				return XSQName.valueOf(toCanonicalRepresentation(parseDateTimeString(applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
			}
			else
			{
				toDateTime(str);
				return XSQName.valueOf(applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}

		/// <summary>
		///  Verify valid value with facet.
		///  @param value Verified value.
		/// @throws XMLSchemaException is thrown if there is a facet in contradiction with value.
		///  </summary>
        /// <param name="value_Renamed"></param>
		internal virtual void checkValidationValue(XSDateTime value_Renamed)
		{
			try
			{
				// The reported name falls back to the anonymous-type name when the type has none.
				if (m_maxInclusiveSpecified && (value_Renamed.compareTo(m_maxInclusive) > 0))
				{
					string[] param = new string[2];
					param[0] = getName();
					param[1] = "maxInclusive";
					if (param[0] == null)
					{
						param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, param);
				}

				if (m_maxExclusiveSpecified && (value_Renamed.compareTo(m_maxExclusive) >= 0))
				{
					string[] param = new string[2];
					param[0] = getName();
					param[1] = "maxExclusive";
					if (param[0] == null)
					{
						param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, param);
				}
				if (m_minInclusiveSpecified && (value_Renamed.compareTo(m_minInclusive) < 0))
				{
					string[] param = new string[2];
					param[0] = getName();
					param[1] = "minInclusive";
					if (param[0] == null)
					{
						param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, param);
				}

				if (m_minExclusiveSpecified && (value_Renamed.compareTo(m_minExclusive) <= 0))
				{
					string[] param = new string[2];
					param[0] = getName();
					param[1] = "minExclusive";
					if (param[0] == null)
					{
						param[0] = XSCSimpleTypeDefinition.ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, param);
				}

			} // XMLSchemaException unknown the abnormal end.
			catch (OrderRelationException)
			{
				throw new XMLSchemaException(6031);
			}

		}

		/// <summary>
		///  Verify whether it is a value of each facet corresponding to enumeration.
		///  @param value Verified value
		/// 
		/// </summary>
		internal virtual bool isInEnumeration(XSDateTime value_Renamed)
		{
			// With no enumeration every value is accepted.
			if (m_enumeration == null)
			{
				return true;
			}
			else
			{
				int size = m_enumeration.Length;
				for (int i = 0; i < size; i++)
				{
					try
					{
						if (value_Renamed.compareTo(m_enumeration[i]) == 0)
						{
							return true;
						}
					} // XMLSchemaException unknown the abnormal end.
					catch (OrderRelationException)
					{
						// Incomparable values raise code 6032 here, unlike 6031 in the range
						// checks.
						throw new XMLSchemaException(6032);
					}
				}
				return false;
			}
		}

		/// <summary>
		///  Verify pattern with facet.
		///  @param value Verified value.
		/// @throws XMLSchemaException is thrown if there is a facet in contradiction with value.
		///  </summary>
        /// <param name="str"></param>
		internal virtual void checkValidationString(string str)
		{
			if (!XSCSimpleTypeDefinition.m_regexSupport)
			{
				return;
			}
			XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();

			// The base type's patterns are checked first, so a value must match every pattern up
			// the chain.
			if (baseType is XSCDateTimeTypeDefinition)
			{
				((XSCDateTimeTypeDefinition) baseType).checkValidationString(str);
			}
			validationPattern(str, m_repPattern);
		}

		/// <summary>
		///  This is the definition of the type of Enumeration.
		///  </summary>
		internal override int getEnumerationType()
		{
			return 7;
		}

		/// <summary>
		///  Copy the contents of the given component into this one.
		/// </summary>
		internal virtual void Clone(XSCDateTimeTypeDefinition sc)
		{
			// References are shared, not copied, so a derived type and its base share the same
			// lists and arrays until a setter replaces them.
			base.Clone(sc);
			m_pattern = sc.m_pattern;
			m_repPattern = sc.m_repPattern;
			m_enumeration = sc.m_enumeration;
			m_maxInclusive = sc.m_maxInclusive;
			m_maxExclusive = sc.m_maxExclusive;
			m_minInclusive = sc.m_minInclusive;
			m_minExclusive = sc.m_minExclusive;
			// whiteSpace is same from the first.
			m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
			m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
			m_minInclusiveFixed = sc.m_minInclusiveFixed;
			m_minExclusiveFixed = sc.m_minExclusiveFixed;
			m_patternAnnotation = sc.m_patternAnnotation;
			// pattern contents Annotation
			m_enumerationAnnotation = sc.m_enumerationAnnotation;
			// enumeration contents Annotation
			m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			// whiteSpace contents Annotation
			m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
			// MaxInclusive contents Annotation
			m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
			// MaxExclusive contents Annotation
			m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
			// MinInclusive contents Annotation
			m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
			// MinExclusive contents Annotation
			m_maxInclusiveSpecified = sc.m_maxInclusiveSpecified;
			m_maxExclusiveSpecified = sc.m_maxExclusiveSpecified;
			m_minInclusiveSpecified = sc.m_minInclusiveSpecified;
			m_minExclusiveSpecified = sc.m_minExclusiveSpecified;
		}

	}

}
