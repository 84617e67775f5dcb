/*
 * Defines a read-only view of a processor problem report: a numeric Code, supplementary objects
 * and a message, plus many named int properties whose names describe conditions. These properties
 * are grouped by prefix into MESSAGE, WARNING, ERROR, FATAL_ERROR and OTHER_ERROR names. The
 * prefixes echo the four XBRLErrorHandler callbacks, each of which receives an instance of this
 * interface. The codes are instance properties rather than constants, so reading one needs an
 * instance, and the implementer fixes their values.
 */
using System;

namespace com.pelvitia.xml.xbrl.processor
{
	/// <summary>
	/// The fixed GUID gives the interface a stable COM identity, and changing it breaks COM clients
	/// built against it.
	/// </summary>
	[System.Runtime.InteropServices.Guid("D6A88D0E-D012-32D7-BA72-DE442D31B1EA")]
	public interface IXBRLProcessorException
	{
		/// <summary>
		/// A single int. Comparing it with the PROP_ properties of the same instance identifies the
		/// condition without hard-coding numbers.
		/// </summary>
		int Code
		{
			get;
		}
		/// <summary>
		/// Untyped. Nothing here fixes its length or its element types, so check both before
		/// casting an element.
		/// </summary>
		object[] SupplementObjects
		{
			get;
		}
		/// <summary>
		/// The interface does not derive from System.Exception, so an implementer must also be an
		/// Exception to be thrown or caught.
		/// </summary>
		System.String Message
		{
			get;
		}
		
		/// <summary>
		/// The first two codes, an unknown one and a user-defined one, name no specific stage or
		/// element.
		/// </summary>
		int PROP_ERROR_UNKNOWN
		{
			get;
		}
		int PROP_ERROR_USER_DEFINED
		{
			get;
		}
		/// <summary>
		/// MESSAGE codes name processing stages, such as loading, saving, creating data, analyzing
		/// links and serializing, rather than faults.
		/// </summary>
		int PROP_MESSAGE_LOAD_TAXONOMY
		{
			get;
		}
		int PROP_MESSAGE_LOAD_LINKBASE
		{
			get;
		}
		int PROP_MESSAGE_LOAD_DOCUMENT
		{
			get;
		}
		int PROP_MESSAGE_SAVE_XML_SCHEMA
		{
			get;
		}
		int PROP_MESSAGE_SAVE_LINKBASE
		{
			get;
		}
		int PROP_MESSAGE_SAVE_INSTANCE
		{
			get;
		}
		int PROP_MESSAGE_CREATE_XBRL_DATA
		{
			get;
		}
		int PROP_MESSAGE_CREATE_LINK_DATA
		{
			get;
		}
		int PROP_MESSAGE_CREATE_XBRL_DATA_FINISHED
		{
			get;
		}
		int PROP_MESSAGE_PROCESS_LINKS_SS
		{
			get;
		}
		int PROP_MESSAGE_ANALYZE_LINKBASE_REFS
		{
			get;
		}
		int PROP_MESSAGE_ANALYZE_LINKS_OF_TAXONOMY
		{
			get;
		}
		int PROP_MESSAGE_ANALYZE_LINKS_OF_LINKBASE
		{
			get;
		}
		int PROP_MESSAGE_ANALYZE_LINKS_OF_INSTANCE
		{
			get;
		}
		int PROP_MESSAGE_APPEND_RESOURCE
		{
			get;
		}
		int PROP_MESSAGE_EMBED_INSTANCE
		{
			get;
		}
		int PROP_MESSAGE_SERIALIZE_XBRL_DOCUMENT
		{
			get;
		}
		int PROP_MESSAGE_DESERIALIZE_XBRL_DOCUMENT
		{
			get;
		}
		int PROP_MESSAGE_IMPORT_XBRL_DOCUMENT
		{
			get;
		}
		/// <summary>
		/// Four WARNING codes follow, about ignored elements, missing counter arcs and whether a
		/// root is specified.
		/// </summary>
		int PROP_WARNING_IGNORE_ELEMENT
		{
			get;
		}
		int PROP_WARNING_NO_COUNTER_ARC
		{
			get;
		}
		int PROP_WARNING_ROOT_NOT_SPECIFIED
		{
			get;
		}
		int PROP_WARNING_ROOT_SPECIFIED
		{
			get;
		}
		/// <summary>
		/// ERROR codes cover bad property values, roles, contexts, missing attributes and
		/// references, parser namespace awareness and XLink problems.
		/// </summary>
		int PROP_ERROR_INVALID_VALUE_OF_PROPERTY
		{
			get;
		}
		int PROP_ERROR_UNKNOWN_PROPERTY
		{
			get;
		}
		int PROP_ERROR_WRONG_ROLE_ATTRIBUTE
		{
			get;
		}
		int PROP_ERROR_INVALID_CALCULATION_ELEMENT
		{
			get;
		}
		int PROP_ERROR_CONTEXT_TYPE_NOT_IDENTICAL
		{
			get;
		}
		int PROP_ERROR_ITEM_NOT_DEFINED
		{
			get;
		}
		int PROP_ERROR_CONTEXT_ID_NOT_FOUND
		{
			get;
		}
		int PROP_ERROR_FOOTNOTE_NOT_LINKED
		{
			get;
		}
		int PROP_ERROR_ORDER_ATTRIBUTE_NOT_FOUND
		{
			get;
		}
		int PROP_ERROR_WEIGHT_ATTRIBUTE_NOT_FOUND
		{
			get;
		}
		int PROP_ERROR_ID_REFERENCE_NOT_FOUND
		{
			get;
		}
		int PROP_ERROR_PARSER_MUST_BE_NAMESPACE_AWARE
		{
			get;
		}
		int PROP_ERROR_XLINK_ERROR
		{
			get;
		}
		/// <summary>
		/// The FATAL_ERROR group is the largest, covering missing information, invalid formats,
		/// unknown names, link loops and wrong document kinds.
		/// </summary>
		int PROP_FATAL_ERROR_NO_INSTANCE_INFORMATION
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_TAXONOMY
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_LINKBASE
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_INSTANCE
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_TARGET_NAMESPACE_OF_TAXONOMY
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_NAMESPACE_OR_SCHEMA_LOCATION_ATTRIBUTE
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_ENTITY_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_IDENTIFIER_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_PERIOD_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_UNIT_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NUMERIC_CONTEXT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_PRECISION_ATTRIBUTE_IN_NUMERIC_CONTEXT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_CWA_ATTRIBUTE_IN_NUMERIC_CONTEXT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_NON_NUMERIC_CONTEXT
		{
			get;
		}
		int PROP_FATAL_ERROR_LABEL_OF_RESOURCE_IS_NULL
		{
			get;
		}
		int PROP_FATAL_ERROR_LABEL_OF_LOCATOR_IS_NULL
		{
			get;
		}
		int PROP_FATAL_ERROR_ARCROLE_OF_ARC_IS_NULL
		{
			get;
		}
		int PROP_FATAL_ERROR_TAXONOMY_ALREADY_IMPORTED
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_TAXONOMY_INFORMATION
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_LINKBASE_INFORMATION
		{
			get;
		}
		int PROP_FATAL_ERROR_CAN_NOT_GET_LINKBASE_INFORMATION
		{
			get;
		}
		int PROP_FATAL_ERROR_LOCATOR_HAS_NO_HREF_ATTRIBUTE
		{
			get;
		}
		int PROP_FATAL_ERROR_LOCATED_RESOURCE_NOT_FOUND
		{
			get;
		}
		int PROP_FATAL_ERROR_TAXONOMY_INFORMATION_NOT_FOUND
		{
			get;
		}
		int PROP_FATAL_ERROR_LINKBASE_INFORMATION_NOT_FOUND
		{
			get;
		}
		int PROP_FATAL_ERROR_INVALID_SCHEMA_LOCATION_ATTRIBUTE
		{
			get;
		}
		int PROP_FATAL_ERROR_INVALID_PERIOD_FORMAT
		{
			get;
		}
		int PROP_FATAL_ERROR_INVALID_UNIT_FORMAT
		{
			get;
		}
		int PROP_FATAL_ERROR_ORDER_MUST_BE_NON_NEGATIVE_DECIMAL
		{
			get;
		}
		int PROP_FATAL_ERROR_WEIGHT_MUST_BE_DECIMAL
		{
			get;
		}
		int PROP_FATAL_ERROR_PRIORITY_MUST_BE_INTEGER
		{
			get;
		}
		int PROP_FATAL_ERROR_PRECISION_MUST_BE_POSITIVE_INTEGER
		{
			get;
		}
		int PROP_FATAL_ERROR_UNKNOWN_LINK_TYPE
		{
			get;
		}
		int PROP_FATAL_ERROR_UNKNOWN_ARCROLE
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_ID_ATTRIBUTE_IN_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_NAME_ATTRIBUTE_IN_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_INVALID_PSEUDO_XPATH
		{
			get;
		}
		int PROP_FATAL_ERROR_INVALID_LOCATION_STEP
		{
			get;
		}
		int PROP_FATAL_ERROR_ELEMENT_NOT_FOUND_IN_LINK_DATA
		{
			get;
		}
		int PROP_FATAL_ERROR_SAME_ELEMENT_IS_USED_IN_DIFFERENT_LINK_DATA
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_LINK_INFORMATION
		{
			get;
		}
		int PROP_FATAL_ERROR_LOOP_OF_LINK
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_LOCAL_NAME_IN_PART_ELEMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_UNKNOWN_USE
		{
			get;
		}
		int PROP_FATAL_ERROR_UNKNOWN_OPERATOR_NAME
		{
			get;
		}
		int PROP_FATAL_ERROR_UNKNOWN_BALANCE
		{
			get;
		}
		int PROP_FATAL_ERROR_CONTENT_HANDLER_NOT_SET
		{
			get;
		}
		int PROP_FATAL_ERROR_FROM_AND_TO_OF_ARC_ARE_SAME
		{
			get;
		}
		int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_TAXONOMY
		{
			get;
		}
		int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_LINKBASE
		{
			get;
		}
		int PROP_FATAL_ERROR_DOCUMENT_IS_NOT_INSTANCE
		{
			get;
		}
		int PROP_FATAL_ERROR_CWA_MUST_BE_TRUE_OR_FALSE
		{
			get;
		}
		int PROP_FATAL_ERROR_DATAMODEL_CREATION_ERROR
		{
			get;
		}
		int PROP_FATAL_ERROR_SAME_LOCATOR_IS_USED
		{
			get;
		}
		int PROP_FATAL_ERROR_ARCS_HAVE_SAME_FROM_AND_TO
		{
			get;
		}
		int PROP_FATAL_ERROR_SERIALIZED_DATA_IS_NOT_XBRL_DOCUMENT
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_SYSTEM_ID_OF_SOURCE
		{
			get;
		}
		int PROP_FATAL_ERROR_ARCROLE_DOES_NOT_CONFORM_TO_ARC_DIRECTION
		{
			get;
		}
		int PROP_FATAL_ERROR_ABSTRACT_MUST_BE_TRUE_OR_FALSE
		{
			get;
		}
		int PROP_FATAL_ERROR_NO_NAMESPACE_DEFINITION
		{
			get;
		}
		/// <summary>
		/// Only two codes use the OTHER_ERROR prefix.
		/// </summary>
		int PROP_OTHER_ERROR_ELEMENT_NOT_FOUND
		{
			get;
		}
		int PROP_OTHER_ERROR_ROOT_MUST_BE_SINGLE
		{
			get;
		}
		/// <summary>
		/// This FATAL_ERROR code follows the OTHER_ERROR pair, so position in the list does not
		/// reliably mark the category; go by the prefix instead.
		/// </summary>
		int PROP_FATAL_ERROR_USING_TERM_OF_VALIDITY_EXPIRED
		{
			get;
		}
		/// <summary>
		/// Redeclared with new so that ToString belongs to the interface contract, and an
		/// implementer's public ToString satisfies it.
		/// </summary>
		new System.String ToString();
	}
}
