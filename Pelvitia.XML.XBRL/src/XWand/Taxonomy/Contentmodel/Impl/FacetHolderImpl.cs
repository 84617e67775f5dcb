namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
    using System;

    using XBRLDataException = Pelvitia.XML.XBRL.XWand.Common.XBRLDataException;
    using FacetInt = Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Internal.FacetInt;
    using ModificationStatus = Pelvitia.XML.XBRL.XWand.Common.Impl.ModificationStatus;
    using TaxonomySetImpl = Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.TaxonomySetImpl;
    using XMLSchemaUtils = Pelvitia.XML.XBRL.XWand.Helper.XMLSchemaUtils;
    using SetSupport = Pelvitia.XML.XBRL.Support.SetSupport;
    
    /// <summary>
    /// Holds the facets of one derived type and tracks edits. Each facet inserted here gets that
    /// derived type as its owner.
    /// </summary>
    [Serializable]
    public sealed class FacetHolderImpl : FacetHolder, ModificationStatus
    {

        private FacetListImpl facetList;

        private DerivedTypeImpl ownerDerivedType;

		private bool							m_modified;



        public FacetList Facets
        {
            get
            {
                return facetList;
            }
        }

        /// <summary> Creates a new empty <code>FacetHolderImpl</code> object.</summary>
        public FacetHolderImpl(DerivedTypeImpl ownerDerivedType)
        {
            facetList = new FacetListImpl();
            this.ownerDerivedType = ownerDerivedType;
             m_modified = false;
        }


        /// <summary>	Adds the given facet to this holder.
        /// 
        /// </summary>
        /// <param name="facet">the <code>Facet</code> to be added to this holder
        /// </param>
        public void addFacet(Facet facet)
        {
            insertFacet(facet, null);
        }


        /// <summary> Inserts the given facet just before the specified facet.
        /// If the parameter <code>ref_Renamed</code> is null, the given facet
        /// is inserted at the tail of the facet list. 
        /// </summary>
        /// <param name="facet">the facet to be inserted in this holder.
        /// </param>
        /// <param name="ref_Renamed">the facet before which the given facet is inserted.
        /// </param>
        public void insertFacet(Facet facet, Facet ref_Renamed)
        {
            if (facet == null)
            {
                throw new System.NullReferenceException();
            }

            // The reference facet is checked before anything changes, so a bad reference leaves
            // both the list and the facet untouched.
            if (ref_Renamed != null && !facetList.contains(ref_Renamed))
            {
                throw new XBRLDataException(4099, null, null);
            }

            ((FacetInt) facet).DerivedType = ownerDerivedType;

            // A facet already in the list is moved. It is removed first so that its type flag
            // clears and the duplicate check in add passes. The reference index is then read after
            // the shift. A move does not mark the holder modified.
            if (facetList.contains(facet))
            {
                if (facet == ref_Renamed)
                {
                    return; // there is no nothing to do.
                }
                    // inserts the facet just before the reference facet.
                    facetList.remove(facet);
            }else{

                // set dirty flag since a new facet is inserted.
                setModified(true);
			}

            int inx = (ref_Renamed == null) ? facetList.size() : facetList.indexOf(ref_Renamed);
            facetList.add(inx, facet);
        }


        /// <summary> Removes the specified facet from this holder to make it unused.
        /// 
        /// </summary>
        /// <param name="facet">the facet to be removed.
        /// </param>
        public bool removeFacet(Facet facet)
        {
            if (facet == null)
            {
                // nothing to do!
                return false;
            }
            bool needUpdate = facetList.remove(facet);

            // Only a facet that was really in the list is detached from the derived type and
            // counts as an edit. A null or unknown facet returns false with no change.
            if (needUpdate)
            {
                // unsets the association between the holder and the derived type and requests for updating model.
                ((FacetInt) facet).DerivedType = null;
                setModified(true);
            }

            return needUpdate;
        }


        /// <summary> Validates facet values in this holder.
        /// </summary>
        /// <param name="permitAbsent">whether facets without a value are permitted.
        /// </param>
        internal void validateFacets(bool permitAbsent)
        {
	        FacetInt facet;

            for (int i = 0, size = facetList.size(); i < size; i++)
            {
                facet = (FacetInt)facetList.get(i);

                // A facet with no value is skipped when permitAbsent is true. Otherwise it fails
                // with its name in the error.
                if (facet.Value != null)
                {
                    facet.validate(ownerDerivedType);
                }
                else if (permitAbsent)
                {
    		        // does nothing
                }
                else
                {
                    throw new XBRLDataException(4218, new string[] { facet.FacetName }, new object[] { facet });
                }
            }
        }


		/// <summary> Judges the model has been modified. 
		/// </summary>
		public bool isModified()
		{
			return isModified(null);
		}


		/// <summary> Judges the model has been modified. 
		/// </summary>
		public bool isModified(SetSupport procSet)
		{
			// The taxonomy set is asked first. If it reports no change, false is returned even
			// when this holder's own flag is set.
			XMLSchema		xmlSchema = ownerDerivedType.OwnerXMLSchema;
			TaxonomySetImpl  set       = (TaxonomySetImpl) xmlSchema.OwnerTaxonomySet; 

			// If none in the set is modified, return false.
			if (! set.isModified(procSet))
				return false;

			if (m_modified)
				return true;

			FacetList		lstFacet = Facets;
			for (int i = 0, size = lstFacet.size(); i < size; i++)
			{
				Facet	facet = lstFacet.get(i);
				// A modified facet is recorded through setModified, so the holder stays modified
				// and the owner schema is marked as well.
				if (XMLSchemaUtils.isModified(facet, procSet))
				{
					setModified(true);
					return true;
				}
			}
			return false;
		}


		/// <summary> Sets the modified status of the model. 
		/// </summary>
		public void setModified(bool modified)
		{
			setModified(modified, null);
		}


		/// <summary> Sets the modified status of the model. 
		/// </summary>
		public void setModified(bool modified, SetSupport procSet)
		{
			// Setting true when it is already true returns early. Clearing always runs, so the
			// facets are cleared again on every call.
			if ((modified) && modified == m_modified)
				return;

			XMLSchema		xmlSchema = ownerDerivedType.OwnerXMLSchema;
			TaxonomySetImpl  set       = (TaxonomySetImpl) xmlSchema.OwnerTaxonomySet; 

			// While the set is loading, the flag is left unchanged.
			if (set.isLoading())
				return;

			m_modified = modified;

			// Marking spreads up to the owner schema, and clearing spreads down to every facet in
			// the list.
			if (modified)
				// sets the owner XML schema modified .
				XMLSchemaUtils.setModified(xmlSchema, true, procSet);
			else
			{
				FacetList		lstFacet = Facets;
				for (int i = 0, size = lstFacet.size(); i < size; i++)
				{
					Facet	facet = lstFacet.get(i);
					XMLSchemaUtils.setModified(facet, false, procSet);
				}
			}
		}


	}
}
