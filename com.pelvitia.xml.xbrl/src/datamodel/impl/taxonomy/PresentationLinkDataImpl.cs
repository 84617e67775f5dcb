using System;
using System.Collections;

using com.pelvitia.xml.xbrl.util;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.impl.common;
namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy
{
	/// <summary>
	/// The base interface for presentation link implementation
	/// </summary>
	[Serializable]
	public sealed class PresentationLinkDataImpl : RelationLinkDataImpl, PresentationLinkData
	{
		/// <summary>
		/// Resource bundle to manage error message.
		/// </summary>
        internal static ResourceBundle res =
            ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");

		/// <summary>
		/// Comparator used at {@link #getOrderedChildren()}
		/// </summary>
		private OrderComparator ORDER_COMPARATOR;

		/// <summary>
		/// Comparator for order information
		/// </summary>
		[Serializable]
		private sealed class OrderComparator : System.Collections.IComparer
		{
			private PresentationLinkDataImpl enclosingInstance;
			public OrderComparator(PresentationLinkDataImpl enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public int Compare(object o1, object o2)
			{
				RelationLinkData rld1 = (RelationLinkData)o1;
				RelationLinkData rld2 = (RelationLinkData)o2;

				// Each child must have resolved link information whose arc is a presentation arc,
				// otherwise this cast or lookup fails during sorting.
				PresentationArc p1 = (PresentationArc)enclosingInstance.getResolvedLinkInformation(rld1).Arc;
				PresentationArc p2 = (PresentationArc)enclosingInstance.getResolvedLinkInformation(rld2).Arc;

				// Equal orders compare as 0, and ArrayList.Sort is not stable, so children with
				// equal order may come back in any relative order.
				if( p1.Order > p2.Order )
				{ 
					return 1;
				}
				else if( p1.Order < p2.Order )
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Children link datas which are ordered ascendant using
		/// PresentationArc.getOrder().\n
		///	This order is resolved order of PresentationLinkDataImpl.getResolvedChildren().\n
		///	This means order of 'resolved child'
		/// </summary>
		public System.Collections.IEnumerator OrderedChildren
		{
			get
			{
				// Re-resolve
				ArrayList tmpList = new ArrayList();
				// The children are copied into a new list on every read, so sorting never reorders
				// the stored children.
				System.Collections.IEnumerator rit = this.ResolvedChildren;
				while(rit.MoveNext())
				{
					tmpList.Add(rit.Current);
				}
			
				// sorts as ascending order
				tmpList.Sort(ORDER_COMPARATOR);

				return tmpList.GetEnumerator();
			}
		}

		/// <summary>
		/// The link data type which indicates 'presentation'\n
		/// @see #PRESENTATION
		/// </summary>
		public override XBRLLinkDataType	LinkDataType
		{
			get
			{
				return XBRLLinkDataType.LINK_DATA_TYPE_PRESENTATION;
			}
		}

		/// <summary>
		/// Constructor\n
		/// </summary>
		/// <param name="xbrlDoc">The owner XBRL document</param>
		[System.CLSCompliant(false)]
        public PresentationLinkDataImpl(XBRLDocument xbrlDoc) : base(xbrlDoc)
		{
			// The comparator holds this instance so it can look up each child's resolved arc.
			ORDER_COMPARATOR = new OrderComparator(this);
		}

		/// <summary>
		/// Inserts the specified link data into child. If the link data which should\n
		/// be inserted exists before insertion, nothing are done\n
		/// </summary>
		/// <param name="child">The link data which should be inserted to child</param>
		/// <param name="childRef">
		///	The new link data is added directly after this link data. If set\n
		///	null, the item is inserted at tail of child
		/// </param>
		/// <exception cref="XBRLDataException">
		/// <tt>child</tt> doesn't have <tt>PresentationLink</tt>.
		/// Or <tt>childRef</tt> is needed when specified but wasn't exists.\n
		/// @since 1.3.8 Contain both cases previously expressed\n
		///	by {@link NullPointerException} and {@link IllegalArgumentException}.
		/// </exception>
		public override void insertChild(RelationLinkData child, RelationLinkData childRef)
		{
            // Only presentation link data may be nested under a presentation link.
            if (child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_PRESENTATION)
			{
                string[] sparam = { res.getString("presentation") };
                throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_1,
					sparam, null);
			}

			base.insertChild(child, childRef);
		}

		/// <summary>
		/// Adds link information. If <tt>linkInfo</tt> already exists,\n
		/// this method is ignored.\n
		/// @since 1.3.8 Change signature: Object -> RelationLinkData\n
		/// </summary>
		/// <param name="child">The child link data</param>
		/// <param name="linkInfo">The link information</param>
		/// <returns>Returns true if <tt>linkInfo</tt> has been added</returns>
		/// <exception cref="java.lang.NullPointerException">Has null arguments</exception>
		/// <exception cref="XBRLDataException">
		///	<tt>child</tt> doesn't have <tt>PresentationLink</tt> or\n
		///	<tt>linkInfo</tt> is not defined with <tt>PresentationArc</tt>
		/// </exception>
		public override bool addLinkInformation(RelationLinkData child, LinkInformation linkInfo)
		{ 
			// Both the link type and the arc type are checked, so the base only ever records
			// presentation arcs here.
			if ( child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_PRESENTATION )
			{
				string[] sparam = {res.getString("presentation")};
				throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_1, 
					sparam, null);
			}

			if( linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_PRESENTATION )
			{
				string[] sparam = {res.getString("presentation")};
				throw new XBRLDataException(XBRLDataException.TAX_ILLEGAL_LINKDATA_INSERT_2,
					sparam, null);
			}

			return base.addLinkInformation(child, linkInfo);
		}
	}
}
