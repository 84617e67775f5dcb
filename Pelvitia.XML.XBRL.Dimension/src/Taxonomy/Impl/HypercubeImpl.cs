using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// HypercubeImpl class
	/// </summary>
    public class HypercubeImpl : Hypercube
    {
        private DimensionalTaxonomy taxonomy;
        private ElementDecl elementDecl;
        /// <summary>
        /// Never null after either constructor unless the setter or the caller passes null.
        /// </summary>
        private HypercubeDimensionRelationshipListImpl hypercubeDimensionRelList;
        private string xlinkRole;

        /// <summary>
        /// Accessor for ElementDecl property.
        /// </summary>
        public virtual ElementDecl ElementDecl
		{
			get
			{
				return elementDecl;
			}
			
		}
        
        /// <summary>
        /// Accessor for HypercubeDimensionRelationships property.
        /// </summary>
        public virtual HypercubeDimensionRelationshipList HypercubeDimensionRelationships
		{
			get
			{
				return hypercubeDimensionRelList;
			}
        }

        /// <summary>
        /// Accessor for XLinkRole property.
        /// </summary>
        public virtual string XLinkRole
		{
			get
			{
				return xlinkRole;
			}
		}

        /// <summary>
        /// Accessor for HypercubeDimensionRelList property.
        /// </summary>
        public virtual HypercubeDimensionRelationshipListImpl HypercubeDimensionRelList 
            {
                // Write-only; replaces the whole list, and the getter above then returns the new
                // one.
                set { hypercubeDimensionRelList = value; }
            }
		/**
        * Constructor HypercubeImpl initializes the hypercubeDimensionRelList as new
		* HypercubeDimensionRelationshipListImpl
		* @param taxonomy DimensionalTaxonomy
		* @param elementDecl instance of ElementDeclaration
		* @param xlinkRole
		*/
        public HypercubeImpl(DimensionalTaxonomy taxonomy, ElementDecl elementDecl, string xlinkRole)
        {
            this.taxonomy = taxonomy;
            this.elementDecl = elementDecl;
            this.xlinkRole = xlinkRole;
            // The short constructor starts with an empty list, so HypercubeDimensionRelationships
            // is never null right after it.
            hypercubeDimensionRelList = new HypercubeDimensionRelationshipListImpl();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taxonomy"></param>
        /// <param name="elementDecl"></param>
        /// <param name="xlinkRole"></param>
        /// <param name="dimensionItemRefs">
        /// </param>
        public HypercubeImpl(DimensionalTaxonomy taxonomy, ElementDecl elementDecl, string xlinkRole, HypercubeDimensionRelationshipListImpl dimensionItemRefs)
        {
            this.taxonomy = taxonomy;
            this.elementDecl = elementDecl;
            // The given list is stored as is, so later changes by the caller show through this
            // hypercube.
            this.hypercubeDimensionRelList = dimensionItemRefs;
            this.xlinkRole = xlinkRole;
        }
    }
}
