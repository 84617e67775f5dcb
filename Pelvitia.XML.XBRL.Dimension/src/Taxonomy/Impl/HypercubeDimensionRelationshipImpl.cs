using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{
	/// <summary>
	/// This class is used for storing the relationship between hypercube and 
	/// dimension items.
	/// </summary>
    public class HypercubeDimensionRelationshipImpl : HypercubeDimensionRelationship, ArcroleHolder
    {
        private Hypercube hypercube;
        private DimensionItem dimensionItem;
		/// <summary>
		/// Null when the short constructor is used, so TargetRole and UserAttrList are then null.
		/// </summary>
		private UserAttrList attrs;

        /// <summary> 
        /// Accessor for DimensionItem property.
        /// </summary>
        public virtual DimensionItem DimensionItem
		{
			get
			{
				return dimensionItem;
			}
        }

        /// <summary>
        /// Accessor for TargetRole property.
        /// </summary>
        public virtual string TargetRole
		{
			get
			{
				if (attrs == null)
				{
					return null;
				}
				// Looks up targetRole in the xbrldt namespace; a missing attribute gives null from
				// the attribute list.
				return attrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
			}
		}

        /// <summary>
        /// method returns User attribute list of the arc.
        /// </summary>
        public virtual UserAttrList UserAttrList
        {
            get
            {
                return attrs;
            }
        }

        /// <summary>
        /// Accessor for Arcrole property.
        /// </summary>
        public virtual string Arcrole
        {
            get
            {
                // Fixed, since this class always stands for the hypercube-dimension arc.
                return "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
            }
        }

        // Constructor.
        public HypercubeDimensionRelationshipImpl(Hypercube hypercube, DimensionItem dimItem)
        {
            this.hypercube = hypercube;
            // This constructor leaves attrs null, unlike the one taking arc attributes.
            this.dimensionItem = dimItem;
        }

        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hypercube">Hypercube.</param>
        /// <param name="dimItem">Dimension item.</param>
        /// <param name="summable">Summable.</param>
        /// <param name="attrs">attributes related to the arc</param>
        public HypercubeDimensionRelationshipImpl(Hypercube hypercube, DimensionItem dimItem, bool summable, UserAttrList attrs)
        {
            // The summable argument is not kept in a field, so it cannot be read back.
            this.hypercube = hypercube;
            this.dimensionItem = dimItem;
			this.attrs = attrs;
        }

        /// <summary>
        /// Accessor for Hypercube property.
        /// </summary>
        public virtual Hypercube Hypercube
		{
			get
			{
				return hypercube;
			}			
		}
    }
}
