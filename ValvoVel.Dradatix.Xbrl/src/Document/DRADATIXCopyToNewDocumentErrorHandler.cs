using ValvoVel.Dradatix.Xbrl.Metadata;

namespace ValvoVel.Dradatix.Xbrl.Document
{
	/// <summary>
	/// Provides the user a chance to handle validation errors that occur during copyToNewDocument, potentially allowing copying to continue
	/// </summary>
	public interface DRADATIXCopyToNewDocumentErrorHandler
	{
		/// <summary>
		/// Notification of this kind of error occurring. If the return value is false, processing is halted (i.e. the method will throw an DRADATIXCopyToNewDocumentValidationException), otherwise processing is allowed to continue
		/// </summary>
		/// <param name="sourceElement">The source element for which the error occurred (same as getSourceElement() on sourceDocument with ID of the destination element)</param>
		/// <param name="destinationElement">The destination element (from the template) for which the error occurred</param>
		/// <param name="errorType">The type of the error</param>
		/// <returns>true if processing should continue, else false</returns>
		bool elementError(DRADATIXElement sourceElement, DRADATIXElement destinationElement, DRADATIXCopyToNewDocumentErrorHandler_ErrorType errorType);

		/// <summary>
		/// Notification of this kind of error occurring. If the return value is false, processing is halted (i.e. the method will throw an DRADATIXCopyToNewDocumentValidationException), otherwise processing is allowed to continue
		/// </summary>
		/// <param name="namespacePrefix">The namespace prefix for which the error is occurring</param>
		/// <param name="sourceNamespaceURI">The namespace URI used for this namespace prefix in the source document</param>
		/// <param name="destinationNamespaceURI">The namespace URI used for this namespace prefix in the destination (template) document</param>
		/// <param name="errorType">The type of the error</param>
		/// <returns>true if processing should continue, else false</returns>
		bool namespacePrefixError(string namespacePrefix, string sourceNamespaceURI, string destinationNamespaceURI, DRADATIXCopyToNewDocumentErrorHandler_ErrorType errorType);
	}

          /// <summary>
	/// The types of validation errors, as used in callbacks to handleValidationError on the callback argument of copyToNewDocument.
          ///           
          /// <para>This enumeration defines the following symbolic constants:</para>
          /// <ul>
	///      <li>ELEMENT_DOES_NOT_EXIST: the element to which values are being transferred from the source document does not exist i.e. getElement returns null for the uniqueID being used</li>
	///      <li>ITEM_TUPLE_MISMATCH: the source element is an item, but the destination is not, or the source is a tuple but the destination is an item</li>
	///      <li>ITEM_TYPE_MISMATCH: the core type of the source element does not agree with that of the destination</li>
	///      <li>ITEM_NUMERIC_TYPE_MISMATCH: the item is numeric in both elements, but not of the same sub-type</li>
	///      <li>ITEM_NILLABLE_MISMATCH: one element is nillable but the other isn't</li>
	///      <li>NAMESPACE_PREFIX_MISMATCH: the namespace prefixes used for the namespace URIs in the two documents do not match (note: this is universal across the documents so would only be called once per namespace URI in each document)</li>
          /// </ul>
          /// </summary>
	public enum DRADATIXCopyToNewDocumentErrorHandler_ErrorType{ELEMENT_DOES_NOT_EXIST, ITEM_TUPLE_MISMATCH, ITEM_TYPE_MISMATCH, ITEM_NUMERIC_TYPE_MISMATCH, ITEM_NILLABLE_MISMATCH, NAMESPACE_PREFIX_MISMATCH};
}
