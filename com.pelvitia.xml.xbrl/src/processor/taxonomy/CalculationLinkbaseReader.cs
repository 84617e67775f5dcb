/*
 * Supplies the calculation-specific parts of RelationLinkbaseReader: the root trees and their
 * count from XBRLDocument, the calculationLink and calculationArc element names, a weight
 * attribute on each written arc, and an extra check pass. checkOthers walks every root tree
 * depth-first through checkElements_sub and reports non-item elements that take part in
 * calculation relationships.
 */
using System;
using Pelvitia.XML.XBRL.Sax;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// This is the linkbase reader class to read calculation linkbase.
	/// </summary>
	internal sealed class CalculationLinkbaseReader : RelationLinkbaseReader
	{
		protected internal override int RootRelationLinkDataCount
		{
			get
			{
				return xbrlDoc.RootCalculationLinkDataCount;
			}
			
		}
		protected internal override System.String XLinkDeclName
		{
			get
			{
				return "calculationLink";
			}
			
		}
		protected internal override System.String ArcName
		{
			get
			{
				return "calculationArc";
			}
			
		}
		
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xbrlDoc"> XBRLDocument which keep global data. </param>
		/// <param name="lbInfo"> LinkbaseInformation which keep local data. </param>
		public CalculationLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo):base(xbrlDoc, lbInfo)
		{
		}
		
		
		protected internal override RelationLinkData getRootRelationLinkData(int index)
		{
			return xbrlDoc.getRootCalculationLinkData(index);
		}
		
		
		/// <summary>
		/// Adds the arc's weight as a CDATA attribute. The cast assumes every arc in these trees is
		/// a CalculationArc; any other XBRLArc type makes it throw InvalidCastException.
		/// </summary>
		protected internal override void  addArcAttribute(XBRLArc arcInfo, Attributes atts)
		{
			CalculationArc calcArc = (CalculationArc) arcInfo;
			atts.addAttribute("", "weight", "weight", "CDATA", calcArc.Weight.ToString());
		}
		
		
		/// <summary>
		/// Runs once over all calculation roots. Each root's subtree is checked by the recursive
		/// checkElements_sub.
		/// </summary>
		protected internal override void  checkOthers()
		{
			try
			{
				int size = RootRelationLinkDataCount;
				for (int i = 0; i < size; i++)
				{
					RelationLinkData relLinkData = getRootRelationLinkData(i);
					checkElements_sub(relLinkData);
				}
			}
			
			catch (XBRLProcessorException e)
			{
				// An XBRLProcessorException raised during the check is rethrown as a SAXException
				// with the original as its cause.
				throw new org.xml.sax.SAXException(e);
			}
		}
		
		
		/// <summary>
		/// Checks one node, then recurses into its children. For an element that is not an item, it
		/// reports an error once for each distinct locator that points at the element, whether that
		/// locator is the source of an arc to a child or the destination of an arc from a parent.
		/// </summary>
		private void  checkElements_sub(RelationLinkData relLinkData)
		{

      XBRLElement element = relLinkData.Element;
      
			if (element.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM)
			{
        // Holds the locators already reported for this element. It is shared by both loops, so a
        // locator met as a source is not reported again as a destination.
        System.Collections.Hashtable table = new System.Collections.Hashtable();

        for (int i = 0; i < relLinkData.ChildCount; i++)
        {
          RelationLinkData childRelLinkData = relLinkData.getChild(i);
          // These are the link records for arcs from this element to this child. SrcLocator is the
          // locator on this element's side.
          System.Collections.IEnumerator enumLinkInfo = relLinkData.getLinkInformation(childRelLinkData);
          while (enumLinkInfo.MoveNext())
          {
            LinkInformation linkInfo = (LinkInformation)enumLinkInfo.Current;
            XBRLLocator srcLocator = linkInfo.SrcLocator;
            if (!table.ContainsKey(srcLocator))
            {
              System.String[] args = { element.Name, srcLocator.OwnerXLinkDecl.OwnerDocumentInformation.SystemId };
              XBRLErrorHandlerUtil.error(xbrlErrHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_CALCULATION_ELEMENT, args, null));
              table[srcLocator] = srcLocator;
            }
          }
			  }

        for (int i = 0; i < relLinkData.ParentCount; i++)
        {
          RelationLinkData parentRelLinkData = relLinkData.getParent(i);
          // These are the link records held by the parent for its arc to this element. DestLocator
          // is the locator on this element's side.
          System.Collections.IEnumerator enumLinkInfo = parentRelLinkData.getLinkInformation(relLinkData);
          while (enumLinkInfo.MoveNext())
          {
            LinkInformation linkInfo = (LinkInformation)enumLinkInfo.Current;
            XBRLLocator destLocator = linkInfo.DestLocator;
            if (!table.ContainsKey(destLocator))
            {
              System.String[] args = { element.Name, destLocator.OwnerXLinkDecl.OwnerDocumentInformation.SystemId };
              XBRLErrorHandlerUtil.error(xbrlErrHandler, new XBRLProcessorException(XBRLProcessorException.ERROR_INVALID_CALCULATION_ELEMENT, args, null));
              table[destLocator] = destLocator;
            }
          }
			  }
			}
			
			// The descent runs whether or not this element was flagged, so item elements below a
			// non-item parent are still visited.
			for (int i = 0; i < relLinkData.ChildCount; i++)
			{
				RelationLinkData childRelLinkData = relLinkData.getChild(i);
				checkElements_sub(childRelLinkData);
			}
		}
	}
}
