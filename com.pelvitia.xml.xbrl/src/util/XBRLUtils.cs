using System;
using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Helpers over the data model: the document that a document information belongs to, and the
	/// taxonomy rank of a link.
	/// </summary>
	public sealed class XBRLUtils
	{
		private XBRLUtils()
		{
		}

		/// <summary> Returns the XBRL document of a taxonomy, instance or (nested) linkbase
		/// information; null when it belongs to none.
		/// </summary>
		public static XBRLDocument getOwnerDocument(DocumentInformation docInfo)
		{
			DocumentInformation top = getTopDocumentInformation(docInfo);
			if (top is TaxonomyInformation)
				return ((TaxonomyInformation) top).OwnerDocument;
			if (top is InstanceInformation)
				return ((InstanceInformation) top).OwnerDocument;
			return null;
		}

		/// <summary> Returns the index, in its XBRL document, of the taxonomy whose linkbases hold
		/// the arc of the link; -1 when the link comes from the instance document. Links of a
		/// taxonomy with a lower index take precedence over links of equal priority.
		/// </summary>
		public static int getOwnerTaxonomyIndex(LinkInformation linkInfo)
		{
			DocumentInformation top = getTopDocumentInformation(linkInfo.Arc.OwnerXLinkDecl.OwnerDocumentInformation);
			TaxonomyInformation taxInfo = top as TaxonomyInformation;
			if (taxInfo == null || taxInfo.OwnerDocument == null)
				return -1;
			XBRLDocument doc = taxInfo.OwnerDocument;
			for (int i = 0; i < doc.TaxonomyInformationCount; i++)
			{
				if (doc.getTaxonomyInformation(i) == taxInfo)
					return i;
			}
			return -1;
		}

		private static DocumentInformation getTopDocumentInformation(DocumentInformation docInfo)
		{
			while (docInfo is LinkbaseInformation)
				docInfo = ((LinkbaseInformation) docInfo).OwnerDocumentInformation;
			return docInfo;
		}
	}
}
