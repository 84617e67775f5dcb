/*
 * Describes, as an interface contract, one taxonomy schema document: its target namespace, system
 * id, schema location, owning XBRL document and document type. It also holds six indexed
 * collections: schema imports, and presentation, calculation, definition, label and reference
 * linkbase information. Each collection is read through a Count property and an int-indexed
 * getter, and changed through add, insert, remove and contains. The create methods return entry
 * objects.
 */
using System;

namespace com.pelvitia.xml.xbrl.datamodel.taxonomy
{
	/// <summary>
	/// The fixed GUID gives the interface a stable COM identity, and changing it breaks COM clients
	/// bound to the old value.
	/// </summary>
	[System.Runtime.InteropServices.Guid("0E826375-58B2-32DA-A3C5-C7069839A4C6")]
	public interface TaxonomyInformation : com.pelvitia.xml.xbrl.datamodel.common.DocumentInformation
	{
		System.String TargetNamespace { get; set; }
		/// <summary>
		/// Read-only; getSchemaImport takes an int index into the same collection this property
		/// counts.
		/// </summary>
		int SchemaImportCount { get; }
		com.pelvitia.xml.xbrl.datamodel.core.XBRLDocument OwnerDocument { get; }
		SchemaImport getSchemaImport(int index);
		void addSchemaImport(SchemaImport sImport);
		/// <summary>
		/// The second argument names an existing import that serves as the position reference for
		/// the new one.
		/// </summary>
		void insertSchemaImport(SchemaImport sImport, SchemaImport sImportRef);
		/// <summary>
		/// Returns bool, so callers can branch on the outcome without a separate contains call.
		/// </summary>
		bool removeSchemaImport(SchemaImport sImport);
		bool containsSchemaImport(SchemaImport sImport);
		SchemaImport createSchemaImport();
		System.String SystemId { get; set; }
		/// <summary>
		/// There is one count per linkbase role, each paired with the int index of the matching get
		/// method.
		/// </summary>
		int PresentationLinkbaseInformationCount { get; }
		int CalculationLinkbaseInformationCount { get; }
		int DefinitionLinkbaseInformationCount { get; }
		int LabelLinkbaseInformationCount { get; }
		int ReferenceLinkbaseInformationCount { get; }
		com.pelvitia.xml.xbrl.datamodel.common.XBRLDocumentType DocumentType { get; }
		/// <summary>
		/// All five role groups take the same LinkbaseInformation type, so the type alone keeps no
		/// entry out of the wrong list. The role is set by which method the caller picks.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getPresentationLinkbaseInformation(int index);
		void addPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		void insertPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);
		bool removePresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		bool containsPresentationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getCalculationLinkbaseInformation(int index);
		void addCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		void insertCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);
		bool removeCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		bool containsCalculationLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getDefinitionLinkbaseInformation(int index);
		void addDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		void insertDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);
		bool removeDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		bool containsDefinitionLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getLabelLinkbaseInformation(int index);
		void addLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		void insertLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);
		bool removeLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		bool containsLabelLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation getReferenceLinkbaseInformation(int index);
		void addReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		void insertReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo, com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfoRef);
		bool removeReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		bool containsReferenceLinkbaseInformation(com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation lbInfo);
		/// <summary>
		/// One factory serves all five linkbase lists, so the returned object's type does not tie
		/// it to any role.
		/// </summary>
		com.pelvitia.xml.xbrl.datamodel.common.LinkbaseInformation createLinkbaseInformation();
		com.pelvitia.xml.xbrl.datamodel.common.XBRLXLinkDecl createXLinkDecl();
		/// <summary>
		/// Settable like SystemId and TargetNamespace, so all three location fields can be changed
		/// after creation.
		/// </summary>
		System.String SchemaLocation { get; set; }
		
	}
}
