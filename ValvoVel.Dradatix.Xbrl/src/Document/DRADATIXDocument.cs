using System.Collections.Generic;
using System.IO;
using ValvoVel.Dradatix.Xbrl.Error;
using ValvoVel.Dradatix.Xbrl.Metadata;
using System.Xml;
using ValvoVel.Dradatix.Xbrl.Session;

namespace ValvoVel.Dradatix.Xbrl.Document
{

	/// <summary>
	/// <para>DRADATIXDocument acts as a collection of DRADATIX elements, and an interface representing values of XBRL instances from a particular taxonomy and set of dimension domains (defined by the report name). 
	///     It has few, yet powerful methods including the following:</para>
	///     <ul>
	///     <li><b>Validate</b> - validates the contained instance model, or a particular DOM document</li>
	///     <li><b>Produce</b> - produces an instance from the contained instance model to a given file, or an XML DOM that can be converted to XML using an XML transformer</li>
	///     <li><b>Consume</b> - consumes an instance file or XMLDOM to populate the contained instance model</li>
	///     </ul>
	///     <para>The class also provides methods for running validations on external instances, such as imported or machine generated instances - thus giving the consumer the power to readily use all XBRL instances through a common API.</para>
	///     <para>The class also provides the user with a means of defining the value of facts in the instance in numerous ways including:</para>
	///     <ul>
	///     <li>defining the values using the element objects from GetElement(uniqueID) or Elements, or</li>
	///     <li>using ChildElementsMap and its sub-values to reference the elements by XML element name, or</li>
	///     <li>using ElementsMap to get a mapping of element names to elements</li>
	///     </ul>
	/// </summary>
	public interface DRADATIXDocument
	{
		/// <summary>
		/// Gets all of the elements defined in the report to which this document adheres, provided as an 
		/// ordered list of DRADATIXElements. **PLEASE NOTE** that all elements can be 
		/// accessed using this list, whereas only non-repeating elements that are not in tuples can be 
		/// accessed using the ChildElementsMap property of the report.
		/// </summary>
		IList<DRADATIXElement> Elements { get;}

		/// <summary>
        /// Gets a mapping between unqualified element names and the elements themselves. Contains all 
		/// non-repeating elements that are not in tuples (unless their names collided and both elements 
		/// were removed for fear of ambiguity).
		/// </summary>
		IDictionary<string, DRADATIXElement> ChildElementsMap { get;} 

		/// <summary>
		/// Note that elements that repeat, or with the same unqualified name in different namespaces 
		/// will not be in the child elements map; as such to use all the elements with a given name 
		/// (whether they are repeating or not) you need to use the elementsMap.
		/// </summary>
		IDictionary<string, DRADATIXElement> ElementsMap { get;} 

		#region Method Specific Documentation
		/// <summary>
		/// This method validates the current instance, or the given document.
		/// </summary>
		IList<DRADATIXValidationError> Validate();
		/// <summary>
		/// The overloads differ only in how the document is supplied; each returns the errors
		/// found.
		/// </summary>
		IList<DRADATIXValidationError> Validate(XmlDocument document);
		IList<DRADATIXValidationError> Validate(Source document);
		IList<DRADATIXValidationError> Validate(FileInfo document);

		/// <summary>
		/// Produces an instance from the current values of the model, optionally allowing non-serious recoverable errors.
		/// </summary>
		IList<DRADATIXValidationError> Produce(Result resultDocument, bool allowRecoverableErrors);
		/// <summary>
		/// The DOM overload writes to an in-memory tree instead of a file or stream result.
		/// </summary>
		IList<DRADATIXValidationError> Produce(DOMResult resultDocument, bool allowRecoverableErrors);

		/// <summary>
	    /// Create an instance from the current values of the model, optionally allowing non-serious recoverable errors
		/// </summary>
		/// <param name="document">A File representation of the file to be created</param>
		/// <param name="allowRecoverableErrors">whether non-serious recoverable errors are allowed</param>
		IList<DRADATIXValidationError> Produce(FileInfo document, bool allowRecoverableErrors);

		/// <summary>
		/// Populates the instance model from an instance, optionally allowing non-serious recoverable errors
		/// </summary>
		IList<DRADATIXValidationError> Consume(XmlDocument document, bool allowRecoverableErrors);
		/// <summary>
		/// The file overload reads the instance from disk; the Source overload locates it by
		/// SystemId.
		/// </summary>
		IList<DRADATIXValidationError> Consume(FileInfo document, bool allowRecoverableErrors);
		IList<DRADATIXValidationError> Consume(Source document, bool allowRecoverableErrors);

		/// <summary>
        /// Creates a new document for the given report name, transferring the values of this document to it. Errors found while copying can be handled through the optional error handler.
		/// </summary>
		DRADATIXDocument CopyToNewDocument(string reportName);
		/// <summary>
		/// When the handler returns false from a callback, copying stops with an exception; with no
		/// handler, any mismatch ends the copy.
		/// </summary>
		DRADATIXDocument CopyToNewDocument(string reportName, DRADATIXCopyToNewDocumentErrorHandler errorHandler);

		/// <summary>
		/// Frees up the document's internal resources used to assist with production of the instances.
		/// </summary>
		void Free();

		/// <summary>
		/// Blanks out all values in the document, in effect providing a clean slate for producing a new instance.
		/// </summary>
		void ClearValues();
		#endregion

		#region Dimensions
		/// <summary>
		/// Creates an DRADATIXDimensionDomain object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXDimensionDomain CreateDimensionDomain(string dimension, string domain);
		#endregion

		#region Measures
		/// <summary>
		/// Creates an DRADATIXMeasure object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXMeasure CreateMeasure(string namespaceURI, string localName);
		#endregion

		#region Contexts
		/// <summary>
		/// Creates an DRADATIXContext object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXContext CreateContext(string id, string entityIdentifier, string entityScheme, DRADATIXPeriod period);
		/// <summary>
		/// The dimension domains given here make up the context segment; the shorter overload
		/// creates a context with no segment dimensions.
		/// </summary>
		DRADATIXContext CreateContext(string id, string entityIdentifier, string entityScheme, DRADATIXPeriod period, IList<DRADATIXDimensionDomain> dimensionDomainList);

		/// <summary>
		/// Creates an DRADATIXContextSegment object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXContextSegment CreateContextSegment(IList<DRADATIXDimensionDomain> dimensionDomainList);

		/// <summary>
		/// The set of context segments that are valid for this document.
		/// </summary>
		IList<DRADATIXContextSegment> ValidContextSegments { get;}
		#endregion

		#region Units
		#region XBRLI Type Units
		/// <summary>
		/// Creates an DRADATIXSimpleUnit object of the standard XBRLI types. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXSimpleUnit CreateSimpleUnit(string id, DRADATIXUnit_StandardMeasure measure);
		#endregion

		#region Simple Unit
		/// <summary>
		/// Creates an DRADATIXSimpleUnit object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXSimpleUnit CreateSimpleUnit(string id, DRADATIXMeasure measure);
		/// <summary>
		/// This gives the same result as building an DRADATIXMeasure from the namespace URI and local
		/// name, then passing it to the overload above.
		/// </summary>
		DRADATIXSimpleUnit CreateSimpleUnit(string id, string namespaceURI, string localName);
		#endregion

		#region Multiply Unit
		/// <summary>
		/// Creates an DRADATIXMultiplyUnit object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXMultiplyUnit CreateMultiplyUnit(string id, IList<DRADATIXMeasure> measures);
		/// <summary>
		/// The id comes last here, so this overload is not confused with the one that takes a list
		/// of DRADATIXMeasure.
		/// </summary>
		DRADATIXMultiplyUnit CreateMultiplyUnit(IList<DRADATIXUnit_StandardMeasure> measures, string id);
		#endregion

		#region Divide Unit
		/// <summary>
		/// Creates an DRADATIXDivideUnit object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXDivideUnit CreateDivideUnit(string id, IList<DRADATIXMeasure> numeratorMeasures, IList<DRADATIXMeasure> denominatorMeasures);
		/// <summary>
		/// Standard measures take the id as the final argument, in the same way as
		/// CreateMultiplyUnit.
		/// </summary>
		DRADATIXDivideUnit CreateDivideUnit(IList<DRADATIXUnit_StandardMeasure> numeratorMeasures, IList<DRADATIXUnit_StandardMeasure> denominatorMeasures, string id);
		#endregion
		#endregion

		#region Periods
		/// <summary>
		/// Creates an DRADATIXInstantPeriod object from the datetime. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXInstantPeriod CreateInstantPeriod(string datetime);
		/// <summary>
		/// The DateTime overload skips string parsing; the string overload expects the dateTime
		/// format.
		/// </summary>
		DRADATIXInstantPeriod CreateInstantPeriod(System.DateTime date);

		/// <summary>
		/// Creates an DRADATIXDurationPeriod object from the start and end times. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXDurationPeriod CreateDurationPeriod(string startDatetime, string endDatetime);
		/// <summary>
		/// A bad start/end pair raises ERROR_INVALID_DURATION_PERIOD for strings, or the end-date
		/// error for DateTime values.
		/// </summary>
		DRADATIXDurationPeriod CreateDurationPeriod(System.DateTime startDate, System.DateTime endDate);

		/// <summary>
		/// Creates an DRADATIXForeverPeriod object. This can be cached, repeatedly used, and used across DRADATIXDocument objects.
		/// </summary>
		DRADATIXForeverPeriod CreateForeverPeriod();
		#endregion

		#region Elements
		/// <summary>
		/// Returns the element with the given unique ID.
		/// </summary>
		DRADATIXElement GetElement(string uniqueID);
		#endregion

		#region Defaults
		/// <summary>
		/// Gets/sets the default monetary unit used for consumption purposes of an instance (i.e. if you give a monetary value with no unit, it will use this value). Adjust as required.
		/// </summary>
		DRADATIXSimpleUnit DefaultMonetaryUnit {get; set;}

		/// <summary>
		/// Gets/sets the default numeric decimals used for consumption purposes of an instance (i.e. for a numeric without decimals, it will use this value). Adjust as required. None defined default.
		/// </summary>
		string DefaultNumericDecimals {get; set;}

		/// <summary>
		/// Gets/sets the default numeric precision used for consumption purposes of an instance (i.e. for a numeric without precision, it will use this value). Adjust as required. None defined default.
		/// </summary>
		string DefaultNumericPrecision{get; set;}
		#endregion

		#region Namespaces
		/// <summary>
		/// A map that maps the namespace URIs to namespace prefixes that will be used for this document
		/// </summary>
		IDictionary<string, string> NamespaceURIMap {get;}
		
		/// <summary>
		/// Used to put a namespace prefix for a particular namespace URI - This overrides all other values.
		/// </summary>
		void PutNamespacePrefix(string namespaceURI, string prefix);
		#endregion

		#region Document Resetting
		/// <summary>
		/// Resets all of the values in DRADATIXDocument.
		/// </summary>
		void Reset();
		#endregion

	#region Auto Setting for Tuple Items
	#region Automatic Setting
		/// <summary>
		/// Enables automatic setting of contexts for tuple items.
		/// </summary>
		void EnableAutoContextSettingForTupleItems();

		/// <summary>
		/// Disables automatic setting
		/// </summary>
		void DisableAutoContextSettingForTupleItems();
		#endregion
	#endregion

	#region Single Context Use For Tuple Items

		/// <summary>
		/// Enables the use of a single context for tuple items.
		/// </summary>
		void EnableSingleContextUseForTupleItems();

		/// <summary>
		/// Disables the single context use for tuple items.
		/// </summary>
		void DisableSingleContextUseForTupleItems();
		#endregion
		#region Internal Custom Resolvers
		/// <summary>
		/// Returns a map of all contexts that are used in the report. The key for the map is the context ID.
		/// </summary>
		IDictionary<string, DRADATIXContext> ContextsMap { get;}

		/// <summary>
		/// Returns a map of all units that are used in the report. The key for the map is the unit ID.
		/// </summary>
		IDictionary<string, DRADATIXUnit> UnitsMap { get;}

		/// <summary>
		/// Returns a map that maps context IDs to the elements that reference the given context.
		/// </summary>
		IDictionary<string, IList<DRADATIXElement>> ElementsByContextId { get;}
		#endregion

	#region Reports
		/// <summary>
		/// Returns a list of hypercubes that the report defines. You can use this in conjunction with the method GetDimensionDomainsForHypercube to get all of a hypercube's dimension domains.
		/// </summary>
		IList<string> HypercubeList {get;}
		
        /// <summary>
		/// Returns the list of dimension domains for a given hypercube.
		/// </summary>
		/// <param name="hypercube">The selected hypercube</param>
		IList<DRADATIXDimensionDomain> GetDimensionDomainsForHypercube(string hypercube);
		#endregion
	}
}
