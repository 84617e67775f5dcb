using System;
using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// Implementation of <code>HypercubeSet</code> interface.
    /// This implementation handles different types of hypercubes.
    /// </summary>
    public class HypercubeSetImpl : HypercubeSet
    {
        private HypercubeListImpl hypercubes;

        // Constructor HypercubeSetImpl initializes the hypercubes.
        public HypercubeSetImpl(HypercubeListImpl hypercubes)
        {
            // Shared with the caller, not copied, so later changes to the list show through this
            // set.
            this.hypercubes = hypercubes;
        }

        /// <returns>returns list of all hypercubes.</returns>
        public virtual HypercubeList Hypercubes
		{
			get
			{
				return hypercubes;
			}
			
		}

        
        /// <summary>
        /// Implemented method. 
        /// Method returns the hypercube corresponding to the parameters null if 
        /// no such hypercube is defined.
        /// </summary>
        /// <param name="xlinkRole">XLinkRole to check for.
        /// </param>
        /// <param name="elementDecl">ElementDecl instance to check.
        /// </param>
        /// <returns> Hypercube as per the condition.
        /// </returns>
        public virtual Hypercube getHypercube(string xlinkRole, ElementDecl elementDecl)
		{
			if (elementDecl == null)
			{
				throw new ArgumentNullException();
			}
			for (int i = 0, n = hypercubes.size(); i < n; i++)
			{
				Hypercube hypercube = hypercubes.get(i);
				// A null role matches any role, so the first hypercube in list order with this
				// declaration instance is returned.
				if ((xlinkRole == null || xlinkRole.Equals(hypercube.XLinkRole))
						&& elementDecl == hypercube.ElementDecl)
				{
					return hypercube;
				}
			}
			return null;
        }

        
        /// <summary>
        /// Implemented method, which returns hypercubes corresponding to xlinkRole.
        /// </summary>
        /// <param name="xlinkRole">xlinkRole to check for, If null, 
        /// method returns all hypercubes.
        /// </param>
        /// <returns> hypercubes with the given xlinkRole.
        /// </returns>
        public virtual HypercubeList getHypercubes(string xlinkRole)
		{
			if (xlinkRole == null)
			{
				// Unlike the filtered case, the stored list itself is returned, so changes to it
				// affect this set.
				return Hypercubes;
			}
            
			// A new list each call; an unknown role gives an empty list, never null.
			HypercubeListImpl hList = new HypercubeListImpl();
			for (int i = 0, n = hypercubes.size(); i < n; i++)
			{
				Hypercube hypercube = hypercubes.get(i);
				if (xlinkRole.Equals(hypercube.XLinkRole))
				{
					hList.add(hypercube);
				}
			}
			return hList;
        }	
    }
}
