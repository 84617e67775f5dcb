/*
 * Describes the XML shape of a business document message for System.Xml.Serialization. The root
 * message holds a header and a body. The header gives the receiver, software details, timestamps,
 * the list of business documents and message events. The body carries each document's instance as
 * raw XML. A public field without an attribute takes its own name as its element name. A field
 * marked XmlArrayItem is written as a wrapper element named after the field, with one child per
 * entry.
 */
namespace Dradatix.Core.Services
{
  using System;
  using System.Xml;
  using System.Xml.Serialization;

  // The sbdm.02.data and core.02.data message types, as plain classes with the members that the
  // clients and the program use. Element names follow the dotted names of the message schema.

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  [XmlRoot("StandardBusinessDocumentMessage", Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data", IsNullable = false)]
  public class StandardBusinessDocumentMessageType
  {
    /// <summary>
    /// With no XmlElement attribute, the element is named StandardBusinessDocumentHeader after the
    /// field, and likewise StandardBusinessDocumentBody below.
    /// </summary>
    public StandardBusinessDocumentHeaderType StandardBusinessDocumentHeader;

    public StandardBusinessDocumentBodyType StandardBusinessDocumentBody;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class StandardBusinessDocumentHeaderType
  {
    [XmlElement("Message.Type.Text")]
    public string MessageTypeText;

    public PartyType Receiver;

    public SoftwareInformationType SoftwareInformation;

    /// <summary>
    /// Written as a MessageTimestamps wrapper with one MessageTimestamp child per entry. A null
    /// array leaves the wrapper out. IsNullable = false keeps null entries from being written as
    /// xsi:nil elements.
    /// </summary>
    [XmlArrayItem("MessageTimestamp", IsNullable = false)]
    public MessageTimestampType[] MessageTimestamps;

    [XmlArrayItem("BusinessDocument", IsNullable = false)]
    public BusinessDocumentType[] BusinessDocuments;

    /// <summary>
    /// The wrapper takes the field name, MessageEvent, while each child is named MessageEventItem,
    /// so the two names differ.
    /// </summary>
    [XmlArrayItem("MessageEventItem", IsNullable = false)]
    public MessageEventItemType[] MessageEvent;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class PartyType
  {
    [XmlElement("IdentificationDetails.IdentifierDesignation.Text")]
    public string IdentificationDetailsIdentifierDesignationText;

    [XmlElement("IdentificationDetails.IdentifierName.Text")]
    public IdentificationDetailsIdentifierNameTextType IdentificationDetailsIdentifierNameText;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class SoftwareInformationType
  {
    [XmlElement("OrganisationNameDetails.OrganisationalName.Text")]
    public string OrganisationNameDetailsOrganisationalNameText;

    [XmlElement("SoftwareInformation.ProductName.Text")]
    public string SoftwareInformationProductNameText;

    [XmlElement("SoftwareInformation.ProductVersion.Text")]
    public string SoftwareInformationProductVersionText;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class MessageTimestampType
  {
    /// <summary>
    /// DateTime is a value type, so this element is always written. An unset field serializes its
    /// default value rather than being left out, and the same holds for
    /// BusinessDocumentCreationDatetime.
    /// </summary>
    [XmlElement("Message.Timestamp.Generation.Datetime")]
    public DateTime MessageTimestampGenerationDatetime;

    [XmlElement("Message.Timestamp.GenerationSource.Code")]
    public MessageTimestampGenerationSourceCodeType MessageTimestampGenerationSourceCode;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class BusinessDocumentType
  {
    [XmlElement("BusinessDocument.Sequence.Number")]
    public string BusinessDocumentSequenceNumber;

    [XmlElement("BusinessDocument.Creation.Datetime")]
    public DateTime BusinessDocumentCreationDatetime;

    [XmlElement("BusinessDocument.ValidationUniformResourceIdentifier.Text")]
    public string BusinessDocumentValidationUniformResourceIdentifierText;

    [XmlElement("BusinessDocument.BusinessGeneratedIdentifier.Text")]
    public string BusinessDocumentBusinessGeneratedIdentifierText;

    [XmlElement("BusinessDocument.GovernmentGeneratedIdentifier.Text")]
    public string BusinessDocumentGovernmentGeneratedIdentifierText;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class MessageEventItemType
  {
    [XmlElement("Message.Event.Item.Error.Code")]
    public string MessageEventItemErrorCode;

    [XmlElement("Message.Event.Item.Severity.Code")]
    public MessageEventItemSeverityCodeType MessageEventItemSeverityCode;

    [XmlElement("Message.Event.Item.Short.Description")]
    public string MessageEventItemShortDescription;

    [XmlElement("Message.Event.Item.Detailed.Description")]
    public string MessageEventItemDetailedDescription;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class StandardBusinessDocumentBodyType
  {
    /// <summary>
    /// Written as a BusinessDocumentInstances wrapper holding one BusinessDocumentInstance child
    /// per entry.
    /// </summary>
    [XmlArrayItem("BusinessDocumentInstance", IsNullable = false)]
    public BusinessDocumentInstanceType[] BusinessDocumentInstances;
  }

  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/sbdm.02.data")]
  public class BusinessDocumentInstanceType
  {
    /// <summary>
    /// Uses the same element name as BusinessDocumentType.BusinessDocumentSequenceNumber in the
    /// header.
    /// </summary>
    [XmlElement("BusinessDocument.Sequence.Number")]
    public string BusinessDocumentSequenceNumber;

    /// <summary>
    /// The XBRL instance (its root element), carried inside the BusinessDocument.Instance.Text element.
    /// </summary>
    [XmlElement("BusinessDocument.Instance.Text")]
    public XmlElement BusinessDocumentInstanceText;
  }

  /// <summary>
  /// The only type here in the core.02.data namespace. It declares no members, so it maps to an
  /// element with no child content.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://dradatix.dormezo.au/comn/core.02.data")]
  public class NonRepudiationType
  {
  }

  /// <summary>
  /// The lower-case class name becomes its XML type name in the xmlmime namespace. Like
  /// NonRepudiationType, it has no members.
  /// </summary>
  [Serializable]
  [XmlType(Namespace = "http://www.w3.org/2005/05/xmlmime")]
  public class base64Binary
  {
  }
}
