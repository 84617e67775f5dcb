namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    using System;
    using System.Collections;

    using XBRLDataException = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
    using FacetInt = Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal.FacetInt;
    using XSDecimal = Pelvitia.XML.XBRL.Xsc.XSDecimal;
    using SimpleTypeValidator = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator;
    using SchemaValidatorException = Pelvitia.XML.XBRL.Xsc.SchemaValidatorException;
    using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
    using CollectionsManager = Pelvitia.XML.XBRL.Support.CollectionsManager;    

	/// <summary>
	/// An ordered list of facets with at most one facet of each type, except enumeration, which may
	/// repeat.
	/// </summary>
	[Serializable]
    public sealed class FacetListImpl : FacetList
    {
        /// <summary> List of facets in this facet list: element type is Facet</summary>
        private ArrayList list;
        
        /// <summary> 'true' value at a position, the position value from FacetInt is already existed in list.</summary>
        private bool[] facetPosTable;

        /// <summary> Creates a new empty <code>FacetListImpl</code> object.</summary>
        public FacetListImpl()
        {
            list = new ArrayList();
            // There is one flag per facet type, indexed by the FacetType value cast to int, so
            // every FacetType value must be below 12. A flag stays true while at least one facet
            // of that type is in the list.
            facetPosTable = new bool[12];
            for (int i = 0; i < facetPosTable.Length; i++)
                facetPosTable[i] = false;
        }
        
        /// <summary>	Retrieves the facet associated with the given index.
        /// 
        /// </summary>
        /// <param name="index">the index of the required facet.
        /// </param>
        /// <returns> the facet at the specified position in this list;
        /// </returns>
        public Facet get(int index)
        {
            return (Facet) list[index];
        }
        
        /// <summary>	Gets the number of elements in this list.
        /// 
        /// </summary>
        /// <returns> the number of elements in this list.
        /// 
        /// </returns>
        public int size()
        {
            return list.Count;
        }
        
        /// <summary>	Judges whether this list contains the given facet.
        /// 
        /// </summary>
        /// <param name="facet">the facet whose presense in this list is to be tested.
        /// </param>
        /// <returns> <code>true</code> if this list contains the given facet; <code>false</code> otherwise.
        /// </returns>
        public bool contains(Facet facet)
        {
            return list.Contains(facet);
        }
        
        /// <summary>	Appends the given facet to the end of this list.
        /// 
        /// </summary>
        /// <param name="facet">the facet to be appended to this list.
        /// </param>
        public void  add(Facet facet)
        {
            add(list.Count, facet);
        }
        
        /// <summary>	Adds the given facet at the specified position.
        /// 
        /// </summary>
        /// <param name="index">the position where the given facet is added to.
        /// </param>
        /// <param name="facet">the facet to be added.
        /// </param>
        public void  add(int index, Facet facet)
        {
            FacetType       posTag = facet.FacetType;

            // Enumeration facets may repeat. Any other type whose flag is already set is rejected
            // before the list changes, and the error carries the derived type of the facet already
            // present.
            if (posTag != FacetType.FACET_TYPE_ENUMERATION && facetPosTable[(int)posTag])
            {
                // a facet of the same type is already in this list.
        		throw new XBRLDataException(
					4215,
					new string[] { ((FacetInt) facet).FacetName }, 
					new object[] { facet, getFacet(posTag).DerivedType });
            }

            facetPosTable[(int) posTag] = true;

            // The index follows ArrayList rules. It may equal the count to append, and any value
            // outside 0 to count throws.
            list.Insert(index, facet);
        }


        /// <summary> Removes the given facet from this list.
        /// 
        /// </summary>
        /// <param name="facet">the facet to be removed from this list.
        /// </param>
        public bool remove(Facet facet)
        {
	        bool		isRemoved;

	        if (isRemoved = CollectionsManager.Remove (list, facet))
	        {
		        FacetType	facetType;

		        // Removing an enumeration facet keeps its flag true while another enumeration
		        // facet remains, so the list is scanned again after the removal.
		        if ((facetType = facet.FacetType) != FacetType.FACET_TYPE_ENUMERATION)
			        facetPosTable[(int) facetType]	= false;
		        else
		        {
   			        // Find another enumeration facet
			        int		i,
							nSize;

			        for (i = 0, nSize = list.Count; i < nSize; i ++)
			        {
				        if (((Facet) list[i]).FacetType == FacetType.FACET_TYPE_ENUMERATION)
					        break;
			        }
			        facetPosTable[(int) facetType]	= i < nSize;
		        }
	        }

	        return isRemoved;
        }


        /// <summary>	Returns the index of the given facet in this list.
        /// 
        /// </summary>
        /// <param name="facet">the facet to be searched for.
        /// </param>
        /// <returns>  the index of the facet, or -1 if the facet is not in the list.
        /// 
        /// </returns>
        public int indexOf(Facet facet)
        {
            return list.IndexOf(facet);
        }

        
        /// <summary> Checks the facet co-occurrence constraints.
        /// </summary>
        internal void checkCoOccurrence()
        {

	        // Constraints on length
	        if (facetPosTable[(int) FacetType.FACET_TYPE_LENGTH] && facetPosTable[(int) FacetType.FACET_TYPE_MAX_LENGTH])
	        {
		        // length may not appear together with minLength or maxLength. Only presence is
		        // tested here, not values, and the first conflicting pair found throws.
		        string[] cfacets = new string[] { getFacet(FacetType.FACET_TYPE_LENGTH).FacetName, getFacet(FacetType.FACET_TYPE_MAX_LENGTH).FacetName };
		        object[] args    = new object[] { getFacet(FacetType.FACET_TYPE_LENGTH), getFacet(FacetType.FACET_TYPE_MAX_LENGTH) };
		        throw new XBRLDataException(4208, cfacets, args);
	        }

	        if (facetPosTable[(int) FacetType.FACET_TYPE_LENGTH] && facetPosTable[(int) FacetType.FACET_TYPE_MIN_LENGTH])
	        {
		        string[] cfacets = new string[] { getFacet(FacetType.FACET_TYPE_LENGTH).FacetName, getFacet(FacetType.FACET_TYPE_MIN_LENGTH).FacetName };
		        object[] args    = new object[] { getFacet(FacetType.FACET_TYPE_LENGTH), getFacet(FacetType.FACET_TYPE_MIN_LENGTH) };
		        throw new XBRLDataException(4208, cfacets, args);
	        }

	        // Constraints on maxExclusive
	        if	(
		        facetPosTable[(int) FacetType.FACET_TYPE_MAX_INCLUSIVE] 
		        && 
		        facetPosTable[(int) FacetType.FACET_TYPE_MAX_EXCLUSIVE]
		        )
	        {
		        // Each upper bound, and below each lower bound, may be inclusive or exclusive but
		        // not both.
		        string[] cfacets = new string[] { getFacet(FacetType.FACET_TYPE_MAX_INCLUSIVE).FacetName, getFacet(FacetType.FACET_TYPE_MAX_EXCLUSIVE).FacetName };
		        object[] args    = new object[] { getFacet(FacetType.FACET_TYPE_MAX_INCLUSIVE), getFacet(FacetType.FACET_TYPE_MAX_EXCLUSIVE) };
		        throw new XBRLDataException(4208, cfacets, args);
	        }

	        // Constraints on minExclusive
	        if	(
		        facetPosTable[(int) FacetType.FACET_TYPE_MIN_INCLUSIVE] 
		        && 
		        facetPosTable[(int) FacetType.FACET_TYPE_MIN_EXCLUSIVE]
		        )
	        {
		        string[] cfacets = new string[] { getFacet(FacetType.FACET_TYPE_MIN_INCLUSIVE).FacetName, getFacet(FacetType.FACET_TYPE_MIN_EXCLUSIVE).FacetName };
		        object[] args    = new object[] { getFacet(FacetType.FACET_TYPE_MIN_INCLUSIVE), getFacet(FacetType.FACET_TYPE_MIN_EXCLUSIVE) };
		        throw new XBRLDataException(4208, cfacets, args);
	        }
        }
        
        
        /// <summary>
        /// Compares the values of paired facets. It does nothing when there is no derived type, no
        /// base simple type (-1) or no schema corpus. A pair is checked only when both facets are
        /// present and both validate to a non-null value.
        /// </summary>
        internal void checkRelativeConstraints(DerivedTypeImpl derivedType)
        {
	        if (derivedType	== null) return;

	        int		baseType;

	        if ((baseType = derivedType.BaseSimpleType) == -1)
		        return;

	        SchemaCorpus		corpus;

	        if ((corpus = derivedType.SchemaCorpus) == null) return;

	        SimpleTypeValidator		validator = corpus.SimpleTypeValidator;
	        FacetInt				lowExc,
									highExc,
									lowInc,
									highInc,
									maxLen,
									minLen,
									fracDigt,
									totDigt;

	        object		value1, 
						value2;
	        int			int1, int2;
	
	        string[]	cfacets;
	        object[]	args;


	        if (facetPosTable[(int) FacetType.FACET_TYPE_MIN_LENGTH] && facetPosTable[(int) FacetType.FACET_TYPE_MAX_LENGTH])
	        {
		        minLen		= getFacet(FacetType.FACET_TYPE_MIN_LENGTH);
		        maxLen		= getFacet(FacetType.FACET_TYPE_MAX_LENGTH);

		        value1		= minLen.validate(derivedType);
		        value2		= maxLen.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        // Values are cast to int before comparing. For example, minLength 5 with
			        // maxLength 3 fails with 4216, while 3 with 3 passes.
			        int1 = (int) ((XSDecimal) value1).Value;
			        int2 = (int) ((XSDecimal) value2).Value;

			        if (int1 > int2)
			        {
				        cfacets		= new string[] { minLen.FacetName, maxLen.FacetName };
				        args 	= new object[] { minLen, maxLen };
				        throw new XBRLDataException(4216, cfacets, args);
			        }
		        }
	        }


	        if (facetPosTable[(int) FacetType.FACET_TYPE_MIN_INCLUSIVE] && facetPosTable[(int) FacetType.FACET_TYPE_MAX_INCLUSIVE])
	        {
		        lowInc		= getFacet(FacetType.FACET_TYPE_MIN_INCLUSIVE);
		        highInc		= getFacet(FacetType.FACET_TYPE_MAX_INCLUSIVE);


		        value1		= lowInc.validate(derivedType);
		        value2		= highInc.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        try
			        {
				        // The range order is decided by the validator for the base type. Any
				        // SchemaValidatorException becomes 4216, naming both facets.
				        validator.validateValueRange(value1, value2, baseType, 4);
			        }
			        catch (SchemaValidatorException)
			        {
				        cfacets		= new string[] { lowInc.FacetName, highInc.FacetName };
				        args 	= new object[] { lowInc, highInc };
				        throw new XBRLDataException(4216, cfacets, args);
			        }
		        }
	        }


	        if ((facetPosTable[(int) FacetType.FACET_TYPE_MIN_EXCLUSIVE]) && (facetPosTable[(int) FacetType.FACET_TYPE_MAX_EXCLUSIVE]))
	        {
		        lowExc		= getFacet(FacetType.FACET_TYPE_MIN_EXCLUSIVE);
		        highExc		= getFacet(FacetType.FACET_TYPE_MAX_EXCLUSIVE);

		        value1		= lowExc.validate(derivedType);
		        value2		= highExc.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        try
			        {
				        validator.validateValueRange(value1, value2, baseType, 4);
			        }
			        catch (SchemaValidatorException)
			        {
				        cfacets		= new string[] { lowExc.FacetName, highExc.FacetName };
				        args 		= new object[] { lowExc, highExc };
				        throw new XBRLDataException(4216, cfacets, args);
			        }
		        }
	        }


	        if ((facetPosTable[(int) FacetType.FACET_TYPE_MIN_EXCLUSIVE]) && (facetPosTable[(int) FacetType.FACET_TYPE_MAX_INCLUSIVE]))
	        {
		        lowExc		= getFacet(FacetType.FACET_TYPE_MIN_EXCLUSIVE);
		        highInc		= getFacet(FacetType.FACET_TYPE_MAX_INCLUSIVE);

		        value1		= lowExc.validate(derivedType);
		        value2		= highInc.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        try
			        {
				        // Pairs that mix inclusive and exclusive bounds pass 6 instead of 4 and
				        // report 4217 instead of 4216.
				        validator.validateValueRange(value1, value2, baseType, 6);
			        }
			        catch (SchemaValidatorException)
			        {
				        cfacets		= new string[] { lowExc.FacetName, highInc.FacetName };
				        args 		= new object[] { lowExc, highInc };
				        throw new XBRLDataException(4217, cfacets, args);
			        }
		        }
	        }


	        if ((facetPosTable[(int) FacetType.FACET_TYPE_MIN_INCLUSIVE]) && (facetPosTable[(int) FacetType.FACET_TYPE_MAX_EXCLUSIVE]))
	        {
		        lowInc		= getFacet(FacetType.FACET_TYPE_MIN_INCLUSIVE);
		        highExc		= getFacet(FacetType.FACET_TYPE_MAX_EXCLUSIVE);

		        value1		= lowInc.validate(derivedType);
		        value2		= highExc.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        try
			        {
				        validator.validateValueRange(value1, value2, baseType, 6);
			        }
			        catch (SchemaValidatorException)
			        {
				        cfacets		= new string[] { lowInc.FacetName, highExc.FacetName };
				        args 		= new object[] { lowInc, highExc };
				        throw new XBRLDataException(4217, cfacets, args);
			        }
		        }
	        }


	        if ((facetPosTable[(int) FacetType.FACET_TYPE_FRACTION_DIGITS]) && (facetPosTable[(int) FacetType.FACET_TYPE_TOTAL_DIGITS]))
	        {
		        fracDigt	= getFacet(FacetType.FACET_TYPE_FRACTION_DIGITS);
		        totDigt		= getFacet(FacetType.FACET_TYPE_TOTAL_DIGITS);

		        value1		= fracDigt.validate(derivedType);
		        value2		= totDigt.validate(derivedType);

		        if ((value1 != null) && (value2 != null))
		        {
			        // fractionDigits may not exceed totalDigits. For example, 2 with 5 passes and
			        // 3 with 2 fails with 4216.
			        int1 = (int) ((XSDecimal) value1).Value;
			        int2 = (int) ((XSDecimal) value2).Value;

			        if (int1 > int2)
			        {
				        cfacets 		= new string[] { fracDigt.FacetName, totDigt.FacetName };
				        args	= new object[] { fracDigt, totDigt };
				        throw new XBRLDataException(4216, cfacets, args);
			        }
		        }
	        }
        }

        
        /// <summary> Returns the facet of the specified type in this list.
        /// </summary>
        /// <param name="facetType">the type of the facet to be returned.
        /// </param>
        /// <returns> the first facet of the specified type, or null if there is none.
        /// </returns>
        private FacetInt getFacet(FacetType facetType)
        {
	        FacetInt		ft = null;

            int		i,
					nSize;

            // Returns the first match in list order, which for enumeration is the earliest one.
            // Callers here look up only types whose flag is set.
            for (i = 0, nSize = list.Count; i < nSize; i ++)
            {
                FacetInt		facet = (FacetInt) list[i];
		        if (facet.FacetType == facetType)
		        {
			        ft = facet;
			        break;
		        }
            }
            return ft;
        }



		public override System.String ToString()
		{
			return list.ToString();
		}



    }
}
