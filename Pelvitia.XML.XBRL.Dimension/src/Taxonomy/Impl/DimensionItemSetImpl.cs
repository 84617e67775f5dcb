using System;
using System.Collections;

using Pelvitia.XML.XBRL.XWand.Taxonomy;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// <code>DimensionItemSet</code> implementation.
    /// </summary>
    public class DimensionItemSetImpl : DimensionItemSet
    {
        
        /// <summary>
        /// Shared with the caller, not copied, so the lists returned by DimensionItems and the
        /// lookups reflect later changes to it, but the default member map does not.
        /// </summary>
        private DimensionItemListImpl dimensionItems;

        /// <summary>
        /// Keyed by the dimension's element declaration and filled only once, from the constructor.
        /// </summary>
        private IDictionary defaultMemberMap;

        public virtual DimensionItemList TypedDimensionItems
		{
			get
			{
				return getDimensionItems(DimensionItemType.TYPED);
			}
			
		}
        
        public DimensionItemSetImpl(DimensionItemListImpl dimensionItems)
        {
            this.dimensionItems = dimensionItems;

            defaultMemberMap = new Hashtable();
            // Must run after dimensionItems is assigned, because the map is built from that list.
            updateDefaultMemberMap();
        }

        /// <returns>returns list of all dimension items.</returns>
        public virtual DimensionItemList DimensionItems
		{
			get
			{
				return dimensionItems;
			}
			
		}
        
        public virtual DimensionItemList ExplicitDimensionItems
		{
			get
			{
				return getDimensionItems(DimensionItemType.EXPLICIT);
			}
			
		}
        
        /// <summary> Private method used by TypedDimensionItems and 
        /// ExplicitDimensionItems.
        /// </summary>
        /// <param name="type">type to get items for.
        /// </param>
        /// <returns> dimension items.
        /// </returns>
        private DimensionItemList getDimensionItems(DimensionItemType type)
        {
			// Always a new list, so a caller that adds to the result leaves this set unchanged.
			DimensionItemListImpl dimItemList = new DimensionItemListImpl();
			for (int i = 0, n = dimensionItems.size(); i < n; i++)
			{
				DimensionItem dimItem = dimensionItems.get(i);
				// Compares by reference, so this matches only when both refer to the same
				// DimensionItemType instance.
				if (ReferenceEquals(type, dimItem.Type))
				{
					dimItemList.add(dimItem);
				}
			}
			return dimItemList;
        }

        /// <summary> Method returns explicit dimension item corresponding to the parameters, null if no such item is present.
        /// 
        /// </summary>
        /// <param name="xlinkRole">xlinkRole to check for.
        /// </param>
        /// <param name="elementDecl">instance of elementDeclaration to check.
        /// </param>
        /// <returns> explicit dimension item correspondong to parameters.
        /// </returns>
        public virtual ExplicitDimensionItem getExplicitDimensionItem(string xlinkRole, ElementDecl elementDecl)
		{
			if (elementDecl == null)
			{
				// A null declaration is rejected rather than treated as a wildcard, unlike a null
				// xlinkRole.
				throw new System.ArgumentNullException();
			}
			for (int i = 0, n = dimensionItems.size(); i < n; i++)
			{
				DimensionItem item = dimensionItems.get(i);
				// A null xlinkRole matches any role, so with several roles the first match in list
				// order wins; the declaration must be the same instance, not just an equal one.
				if (item.Type == DimensionItemType.EXPLICIT
						&& (xlinkRole == null || xlinkRole.Equals(((ExplicitDimensionItem) item).XLinkRole))
						&& elementDecl == item.ElementDecl)
				{
					return (ExplicitDimensionItem) item;
				}
			}
			return null;
        }
        

        /// <summary> Implemented method, which returns explicit dimension items 
        /// corresponding to xlinkRole.
        /// </summary>
        /// <param name="xlinkRole">xlinkRole to check for, If null, 
        /// method returns all explicit dimension items.
        /// </param>
        /// <returns> explicit dimension items.
        /// </returns>
        public virtual DimensionItemList getExplicitDimensionItems(String xlinkRole)
		{
			if (xlinkRole == null)
			{
				// Returns a new list of every explicit item rather than the stored list.
				return ExplicitDimensionItems;
			}
			DimensionItemListImpl dList = new DimensionItemListImpl();
			for (int i = 0, n = dimensionItems.size(); i < n; i++)
			{
				DimensionItem item = dimensionItems.get(i);
				if (item.Type == DimensionItemType.EXPLICIT
						&& xlinkRole.Equals(((ExplicitDimensionItem) item).XLinkRole))
				{
					dList.add(item);
				}
			}
			return dList;
        }

        /// <summary> returns typed dimension item corresponding to corresponding 
        /// to paramaters.
        /// </summary>
        /// <param name="elementDecl">instance of element declaration to be checked.
        /// </param>
        /// <returns> typed dimension item corresponding to parameters.
        /// </returns>
        public virtual TypedDimensionItem getTypedDimensionItem(ElementDecl elementDecl)
		{
			if (elementDecl == null)
			{
				throw new System.ArgumentNullException();
			}
			for (int i = 0, n = dimensionItems.size(); i < n; i++)
			{
				DimensionItem item = dimensionItems.get(i);
				// Typed items carry no link role, so only the declaration instance is matched and
				// the first hit in list order is returned.
				if (item.Type == DimensionItemType.TYPED
						&& item.ElementDecl == elementDecl)
				{
					return (TypedDimensionItem) item;
				}
			}
			return null;
        }

        /// <summary> Retrieve the default domain member element declaration in the 
        /// map. The key is got from the parameter, value is returned for that key.
        /// </summary>
        /// <param name="elementDecl">element declaration instance.
        /// </param>
        /// <returns> default domain member.
        /// </returns>
        public virtual ElementDecl getDefaultDomainMemberDecl(ElementDecl elementDecl)
		{
			if (elementDecl == null)
			{
				throw new ArgumentNullException();
			}
			// Returns null when the dimension has no default member or is not an explicit
			// dimension in this set.
			return (ElementDecl) defaultMemberMap[elementDecl];
        }

        /// <summary> Method fills the default member map from the explicit 
        /// dimension items.
        /// </summary>
        private void updateDefaultMemberMap()
        {
            // Clearing keeps a second call from keeping entries of items no longer in the list.
            defaultMemberMap.Clear();
            for (int i=0, n=dimensionItems.size(); i<n; i++) 
                       {
                DimensionItem item = dimensionItems.get(i);
                if (item.Type == DimensionItemType.EXPLICIT)
                {
                    ExplicitDimensionItem expDim = (ExplicitDimensionItem)item;
                    // The first explicit item with a non-null default wins for a declaration;
                    // later items with the same declaration in other roles are ignored, and items
                    // without a default never block a later one.
                    if (!defaultMemberMap.Contains(expDim.ElementDecl) 
                        && expDim.DefaultDomainMemberDecl != null)
                    {
                        defaultMemberMap[expDim.ElementDecl] = expDim.DefaultDomainMemberDecl;
                    }
                }
            }
        }
    }
}
