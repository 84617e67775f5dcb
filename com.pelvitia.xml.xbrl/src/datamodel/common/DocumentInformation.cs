/*
 * Declares the metadata of an XBRL document: its system id, schema location and document type,
 * plus five lists of linkbase information, one per linkbase kind. Each kind has its own count,
 * indexed get, add, insert with a reference entry, remove and contains members. The two create
 * methods are factories for the related objects.
 */
using System;

namespace com.pelvitia.xml.xbrl.datamodel.common
{
	/// <summary> The <code>DocumentInformation</code> interface represents the information of an XBRL
	/// document: a taxonomy, a linkbase or an instance document. It holds the system id and the
	/// linkbases of the five kinds that the document refers to.
	/// </summary>
	/// <seealso cref="LinkbaseInformation" />
	public interface DocumentInformation
	{
		string SystemId { get; set; }
		string SchemaLocation { get; set; }
		/// <summary>
		/// DocumentType has only a getter, so callers can set SystemId and SchemaLocation but not
		/// the type.
		/// </summary>
		XBRLDocumentType DocumentType { get; }

		/// <summary>
		/// Each count pairs with the get method of the same kind for walking that kind's list by
		/// index.
		/// </summary>
		int PresentationLinkbaseInformationCount { get; }
		int CalculationLinkbaseInformationCount { get; }
		int DefinitionLinkbaseInformationCount { get; }
		int LabelLinkbaseInformationCount { get; }
		int ReferenceLinkbaseInformationCount { get; }

		LinkbaseInformation getPresentationLinkbaseInformation(int index);
		void addPresentationLinkbaseInformation(LinkbaseInformation lbInfo);
		void insertPresentationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);
		bool removePresentationLinkbaseInformation(LinkbaseInformation lbInfo);
		bool containsPresentationLinkbaseInformation(LinkbaseInformation lbInfo);

		LinkbaseInformation getCalculationLinkbaseInformation(int index);
		void addCalculationLinkbaseInformation(LinkbaseInformation lbInfo);
		void insertCalculationLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);
		bool removeCalculationLinkbaseInformation(LinkbaseInformation lbInfo);
		bool containsCalculationLinkbaseInformation(LinkbaseInformation lbInfo);

		LinkbaseInformation getDefinitionLinkbaseInformation(int index);
		void addDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);
		void insertDefinitionLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);
		bool removeDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);
		bool containsDefinitionLinkbaseInformation(LinkbaseInformation lbInfo);

		LinkbaseInformation getLabelLinkbaseInformation(int index);
		void addLabelLinkbaseInformation(LinkbaseInformation lbInfo);
		void insertLabelLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);
		bool removeLabelLinkbaseInformation(LinkbaseInformation lbInfo);
		bool containsLabelLinkbaseInformation(LinkbaseInformation lbInfo);

		LinkbaseInformation getReferenceLinkbaseInformation(int index);
		void addReferenceLinkbaseInformation(LinkbaseInformation lbInfo);
		void insertReferenceLinkbaseInformation(LinkbaseInformation lbInfo, LinkbaseInformation lbInfoRef);
		bool removeReferenceLinkbaseInformation(LinkbaseInformation lbInfo);
		bool containsReferenceLinkbaseInformation(LinkbaseInformation lbInfo);

		/// <summary>
		/// The object returned here has the LinkbaseInformation type that all five add and insert
		/// methods take.
		/// </summary>
		LinkbaseInformation createLinkbaseInformation();
		/// <summary>
		/// No other member of this interface takes or returns XBRLXLinkDecl.
		/// </summary>
		XBRLXLinkDecl createXLinkDecl();
	}
}
