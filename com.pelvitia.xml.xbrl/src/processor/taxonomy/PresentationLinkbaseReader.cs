using System.Globalization;

using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using org.xml.sax;

using com.pelvitia.xml.xbrl.datamodel;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.impl.taxonomy;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.taxonomy
{
	/// <summary>
	/// This class generates a presentation linkbase file which corresponds to 
	/// a document model specified.
	/// </summary>
    sealed class PresentationLinkbaseReader : RelationLinkbaseReader
    {
		/// <summary>
		/// Roots are those registered by the presentation processor through
		/// addRootPresentationLinkData.
		/// </summary>
		protected internal override int RootRelationLinkDataCount
		{
			get
			{
				return xbrlDoc.RootPresentationLinkDataCount;
			}

		}

		protected internal override string XLinkDeclName
		{
			get
			{
				return "presentationLink";
			}

		}

		protected internal override string ArcName
		{
			get
			{
				return "presentationArc";
			}

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xbrlDoc">
		/// An instance of XBRLDocument
		/// </param>
		/// <param name="lbInfo">
		/// A linkbase document information corresponding to the presentation
		/// linkbase
		/// </param>
		public PresentationLinkbaseReader(XBRLDocument xbrlDoc, LinkbaseInformation lbInfo) 
			: base(xbrlDoc, lbInfo)
		{
		}

		protected internal override RelationLinkData getRootRelationLinkData(int index)
		{
			return xbrlDoc.getRootPresentationLinkData(index);
		}

		/// <summary>
		/// Invariant formatting keeps the decimal point fixed, so an order of 1.5 is written "1.5"
		/// under any current culture, never "1,5".
		/// </summary>
		protected internal override void addArcAttribute(XBRLArc arcInfo, Attributes atts)
		{
			PresentationArc presArcInfo = (PresentationArc) arcInfo;
			atts.addAttribute("", "order", "order", "CDATA", 
							presArcInfo.Order.ToString(NumberFormatInfo.InvariantInfo));
		}
    }
}
