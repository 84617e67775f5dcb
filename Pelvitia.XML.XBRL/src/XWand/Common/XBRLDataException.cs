/*
 * Defines an exception that reports XBRL data errors either as a plain message or as a numeric
 * code plus replacement strings, which a shared message resolver turns into text. Optional
 * source-location fields (public id, system id, line, column) are added to the end of Message when
 * a system id is present. Supplementary objects travel with the exception. Custom serialization
 * turns XmlNode entries into a document byte buffer plus a node locator, and the deserializing
 * constructor rebuilds them in the same order. Spec descriptions are built lazily from the
 * exception itself on first request.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Util;
using Pelvitia.XML.XBRL.XWand.Util.Impl;


namespace Pelvitia.XML.XBRL.XWand.Common
{
	/// <summary>
	/// The class is marked serializable, yet supplement objects are serialized only through the
	/// parallel arrays filled in GetObjectData, because supObjs itself is excluded from the default
	/// field write.
	/// </summary>
	[Serializable]
	[Guid("8750BD79-4C96-4120-80EA-4A3B672711B8")]
	public class XBRLDataException:System.SystemException, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// A single resolver shared by every instance; Description passes it the code and
		/// replacement strings whenever the code is not USER_DEFINED.
		/// </summary>
		private static readonly Pelvitia.XML.XBRL.Support.MessageResolver m_mesResolver = new Pelvitia.XML.XBRL.XWand.Common.Mes.XBRLDataMessages();
		
		/// <summary>
		/// INTERNAL_ERROR is not special-cased anywhere here, so Description resolves it through
		/// the message resolver like any other code.
		/// </summary>
		public const int INTERNAL_ERROR = 0;
		/// <summary>
		/// The only code for which Description returns the message given to the base exception
		/// instead of asking the resolver.
		/// </summary>
		public const int USER_DEFINED = 1;
        /// <summary>
        /// These codes, and all the constants that follow, are only passed to the message resolver
        /// as lookup keys together with repStrs; this class gives them no other meaning.
        /// </summary>
        public const int ERROR_REFERENCE_INFORMATION_NOT_FOUND = 0x00001003;
        public const int ERROR_INVALID_LINK_INFORMATION = 0x00001004;
        public const int ERROR_INVALID_ANCHOR = 0x00001005;
        public const int ERROR_INVALID_RESOURCE = 0x00001006;
        public const int ERROR_INVALID_INSTANCE_ELEMENT = 0x00001007;
        public const int ERROR_INVALID_ELEMENT_DECL = 0x00001008;
        public const int ERROR_INVALID_RELATION_LINK = 0x0000100a;
        public const int ERROR_INVALID_PARTICLE = 0x00001059;
        public const int ERROR_INVALID_ELEMENT = 0x00001060;
        public const int ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_EMPTY = 0x0000106a;
        public const int ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_MIXED = 0x0000106b;
        public const int ERROR_INVALID_BALANCE = 0x0000105d;
        public const int ERROR_ELEMENT_OTHER_THAN_NUMERIC_ITEM_CONNECTED_BY_CALCULATION_LINK = 0x0000105c;
        public const int ERROR_OWNER_XBRL_DOCUMENTS_ARE_NOT_IDENTICAL = 0x00001063;
        public const int ERROR_OWNER_XML_SCHEMAS_ARE_NOT_IDENTICAL = 0x0000102a;
        public const int ERROR_OWNER_XLINK_DECLS_ARE_NOT_IDENTICAL = 0x0000100c;
        public const int ERROR_OWNER_TAXONOMY_SETS_ARE_NOT_IDENTICAL = 0x0000100d;
        public const int ERROR_ARC_OR_LOCATOR_TYPES_ARE_NOT_IDENTICAL = 0x0000100e;
        public const int ERROR_USER_ELEMENT_NOT_REGISTERED_TO_INSTANCE = 0x0000100f;
        public const int ERROR_CONTEXT_NOT_REGISTERED_TO_INSTANCE = 0x00001010;
        public const int ERROR_UNIT_NOT_REGISTERED_TO_INSTANCE = 0x00001032;
        public const int ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_LINK = 0x00001011;
        public const int ERROR_ANCHOR_NOT_REGISTERED_TO_LINK = 0x0000105b;
        public const int ERROR_ELEMENT_DECL_NOT_REGISTERED_TO_XML_SCHEMA = 0x00001013;
        public const int ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_XLINK_DECL = 0x0000105e;
        public const int ERROR_XLINK_DECL_NOT_REGISTERED_TO_XBRL_DOCUMENT = 0x0000105f;
        public const int ERROR_INSTANCE_ELEMENT_ALREADY_REGISTERED_TO_ANOTHER_ELEMENT = 0x00001014;
        [Obsolete]
        public const int ERROR_ELEMENT_DECL_ALREADY_REGISTERED_TO_ANOTHER_XML_SCHEMA = 0x00001016;
        public const int ERROR_LINK_INFORMATION_ALREADY_REGISTERED_TO_ANOTHER_LINK = 0x00001069;
        public const int ERROR_ANCHOR_ALREADY_REGISTERED_TO_ANOTHER_LINK = 0x00001061;
        public const int ERROR_INSTANCE_ELEMENT_REFERED_BY_LINKS = 0x00001017;
        public const int ERROR_CONTEXT_REFERED_BY_ITEMS = 0x00001018;
        public const int ERROR_UNIT_REFERED_BY_ITEMS = 0x00001033;
        public const int ERROR_XLINK_DECL_REFERED_BY_LINKS = 0x00001064;
        public const int ERROR_ELEMENT_DECL_REFERED_BY_LINKS = 0x00001019;
        public const int ERROR_LINK_INFORMATION_REFERED_BY_LINKS = 0x00001065;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_USER_ELEMENT = 0x0000101a;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_CONTEXT = 0x0000101b;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_UNIT = 0x00001031;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_XBRL_DOCUMENT = 0x00001027;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_XLINK_DECL = 0x00001029;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_ELEMENT_DECL = 0x0000101e;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_DECL = 0x00001037;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_SIMPLE_TYPE = 0x0000102b;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_CONTENT_TYPE = 0x0000102c;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_ELEMENT_DECL = 0x0000101f;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_ATTR_DECL = 0x00001036;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_ROLE_TYPE = 0x00001034;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_ARCROLE_TYPE = 0x00001035;
        public const int ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR = 0x00001030;
        public const int ERROR_SAME_TARGET_NAMESPACE_ALREADY_USED_BY_XML_SCHEMA = 0x00001062;
        public const int ERROR_TARGET_NAMESPACE_MUST_BE_SAME_AS_THAT_OF_INCLUDING_XML_SCHEMA = 0x0000106d;
        public const int ERROR_SAME_ROLE_TYPE_ALREADY_DEFINED = 0x00001067;
        public const int ERROR_SAME_ARCROLE_TYPE_ALREADY_DEFINED = 0x00001068;
        public const int ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT = 0x0000107b;
        public const int ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT = 0x0000107c;
        public const int ERROR_ROLE_AFFINITY = 0x00001073;
        [Obsolete]
        public const int ERROR_SAME_LOCATOR_SPECIFIED = 0x00001058;
        public const int ERROR_ELEMENT_DECL_NOT_DEFINED_AS_ITEM = 0x00001020;
        public const int ERROR_ELEMENT_DECL_NOT_DEFINED_AS_TUPLE = 0x00001021;
        public const int ERROR_ATTRIBUTE_NOT_DEFINED_AS_GLOBAL = 0x00001053;
        public const int ERROR_TYPE_NOT_DEFINED = 0x00001054;
        public const int ERROR_ELEMENT_DECL_NOT_DEFINED = 0x00001057;
        public const int ERROR_NO_PARENT_CHILD_RELATION_EXISTS_BETWEEN_LINKS = 0x00001022;
        public const int ERROR_NO_RELATION_EXISTS_BETWEEN_ANCHOR_AND_RESOURCE = 0x00001023;
        public const int ERROR_ABSTRACT_ELEMENT_CAN_NOT_BE_INSTANTIATED = 0x00001024;
        public const int ERROR_CAN_NOT_CALCULATE_WITHOUT_PARENT = 0x0000105a;
        [Obsolete]
        public const int ERROR_LOOP_OF_XML_SCHEMAS_DETECTED = 0x00001066;
        public const int ERROR_DIRECTED_LOOP_OF_ARCS_DETECTED = 0x00001050;
        public const int ERROR_UNDIRECTED_LOOP_OF_ARCS_DETECTED = 0x00001051;
        public const int ERROR_SELF_LOOP_OF_ARCS_DETECTED = 0x00001052;
        public const int ERROR_COMMON_FACTOR_OF_FRACTION_SPECIFIED = 0x00001055;
        public const int ERROR_START_DATE_IS_LATER_THAN_END_DATE = 0x00001056;
        public const int ERROR_FACET_COOCCURRENCE_ERROR = 0x00001070;
        public const int ERROR_FACET_TYPE_AFFINITY_WRT_BASE_TYPE = 0x00001075;
        public const int ERROR_TYPE_AFFINITY_ERROR = 0x00001072;
        public const int ERROR_FACET_VALUE_INVALID_WRT_BASE_TYPE = 0x00001074;
        public const int ERROR_PATTERN_FACET_INVALID_REGEXP_VALUE = 0x00001076;
        public const int ERROR_MULTIPLE_FACETS_OF_SAME_KIND = 0x00001077;
        public const int ERROR_FACET_VALUE_RELATIVELY_LARGE = 0x00001078;
        public const int ERROR_FACET_VALUE_RELATIVELY_EQUAL_OR_LARGE = 0x00001079;
        public const int ERROR_FACET_VALUE_NOT_SPECIFIED = 0x0000107a;
        public const int ERROR_LINK_INFORMATION_MIXED = 0x00001080;
        [Obsolete]
        public const int ERROR_INVALID_SCHEMA_LOCATION_FORMAT = 0x00001081;
        public const int ERROR_SPECIFIED_VALUE_IS_NOT_NUMERIC = 0x00001082;
        public const int ERROR_INVALID_STRING = 0x00001026;
        public const int ERROR_SCHEMA_VALIDATION_ERROR = 0x00009000;
        public const int ERROR_SAME_USED_ON_ALREADY_DEFINED = 0x0000106c;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_GROUP_DECL = 0x0000102d;
        public const int ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_GROUP_DECL = 0x0000102e;
        public const int ERROR_ELEMENT_DECL_NOT_DEFINED_AS_PART = 0x00001025;


		/// <summary>
		/// Starts as USER_DEFINED, so the message-only constructors and the parameterless one keep
		/// the plain-message path in Description.
		/// </summary>
		private int code = USER_DEFINED;
		/// <summary>
		/// Never null after construction: the code-based constructor replaces a null argument with
		/// an empty array, so the resolver always receives an array.
		/// </summary>
		private System.String[] repStrs = new System.String[0];
		/// <summary>
		/// Excluded from default serialization because entries may be XmlNode objects;
		/// GetObjectData copies them into m_supObjs2, m_bufs and m_nodeLocs instead, and the
		/// deserializing constructor rebuilds this array from them.
		/// </summary>
		[System.NonSerialized]
		private System.Object[] supObjs = new System.Object[0];
		/// <summary>
		/// Null means no location is known, and then Message adds no location text at all.
		/// </summary>
		private System.String m_publicId = null;
		private System.String m_systemId = null;
		/// <summary>
		/// The value -1 marks an unknown position; Message prints line and column only when both
		/// are zero or greater.
		/// </summary>
		private int m_lineNumber = - 1;
		private int m_columnNumber = - 1;

		/// <summary>
		/// The code stays USER_DEFINED, so Description and Message return the supplied text (plus
		/// location, if any).
		/// </summary>
		public XBRLDataException(System.String message) : base(message)
		{
			InitBlock();
		}

		/// <summary>
		/// Sets the location but keeps code USER_DEFINED, so Message becomes the given text
		/// followed by the system id and position, when these are present.
		/// </summary>
		public XBRLDataException(System.String message, System.String publicId, System.String systemId, int lineNumber, int columnNumber):base(message)
		{
			InitBlock();
			m_publicId = publicId;
			m_systemId = systemId;
			m_lineNumber = lineNumber;
			m_columnNumber = columnNumber;
		}

		/// <summary>
		/// Chains to the three-argument constructor with null arrays, which are then replaced by
		/// empty ones.
		/// </summary>
		public XBRLDataException(int code) : this(code, null, null)
		{
		}

		/// <summary>
		/// Chains with a null supplement array, which becomes an empty array.
		/// </summary>
		public XBRLDataException(int code, System.String[] repStrs) : this(code, repStrs, null)
		{
		}

		/// <summary>
		/// Passes -1 for line and column, so Message shows only the system id with no position.
		/// </summary>
		public XBRLDataException(int code, System.String[] repStrs, System.Object[] supObjs, System.String publicId, System.String systemId)
			: this(code, repStrs, supObjs, publicId, systemId, -1, -1)
		{
		}

		/// <summary>
		/// Calls the base constructor without a message, so if code is USER_DEFINED here,
		/// Description returns the base class's default message text.
		/// </summary>
		public XBRLDataException(int code, System.String[] repStrs, System.Object[] supObjs)
		{
			InitBlock();
			this.code = code;
			// Null inputs become empty arrays so that Message, GetObjectData and the resolver can
			// take Length and iterate without null checks.
			this.repStrs = repStrs == null?new System.String[0]:repStrs;
			this.supObjs = supObjs == null?new System.Object[0]:supObjs;
		}

		/// <summary>
		/// The code chosen at construction; it picks the message path in Description and is never
		/// changed afterward.
		/// </summary>
		virtual public int Code
		{
			get
			{
				return code;
			}
			
		}

		/// <summary>
		/// Returns the internal array itself, so changes made by a caller are visible to later
		/// serialization.
		/// </summary>
		virtual public object[] SupplementObjects
		{
			get
			{
				return supObjs;
			}
		}

		public override System.String Message
		{
			get
			{
				System.String s = Description;
				// Without a system id the public id and position are ignored, even if they were
				// set.
				if (m_systemId != null)
				{
					// If the unescaping call throws, s has not been reassigned yet and still holds
					// Description alone, so the message loses only the location part.
					try
					{
						s = s + " (" + Pelvitia.XML.XBRL.XWand.Util.Utils.toUnescapedURIString(m_systemId);
						// Both numbers must be non-negative; one unknown value (-1) suppresses the
						// whole position part.
						if (m_lineNumber >= 0 && m_columnNumber >= 0)
						{
							s = s + ", line=" + m_lineNumber + ", column=" + m_columnNumber;
						}
						s = s + ")";
					}
					catch (System.Exception)
					{
						// no-op;
					}
				}
				
				return s;
			}
			
		}
		
		protected internal virtual XBRLDataException setMessage(System.String message)
		{
			throw new System.Exception();
		}

		/// <summary>
		/// Uses Message, so the string form includes the resolved text and location.
		/// </summary>
		public override System.String ToString()
		{
			System.String s = Message;
			// When Message yields null, for example if the resolver returns null, the base
			// exception's ToString is used instead.
			return s!=null?s:base.ToString();
		}

		private void  InitBlock()
		{
		}

		/// <summary>
		/// Each PROP_ property in this class returns, unchanged, the constant whose name follows
		/// the prefix, which gives instance access to the code values.
		/// </summary>
		public int PROP_INTERNAL_ERROR
		{
			get
			{
				return INTERNAL_ERROR;
			}
		}

		public int PROP_USER_DEFINED
		{
			get
			{
				return USER_DEFINED;
			}
		}

		public int PROP_ERROR_REFERENCE_INFORMATION_NOT_FOUND
		{
			get
			{
				return ERROR_REFERENCE_INFORMATION_NOT_FOUND;
			}
		}

		public int PROP_ERROR_INVALID_LINK_INFORMATION
		{
			get
			{
				return ERROR_INVALID_LINK_INFORMATION;
			}
		}

		public int PROP_ERROR_INVALID_ANCHOR
		{
			get
			{
				return ERROR_INVALID_ANCHOR;
			}
		}

		public int PROP_ERROR_INVALID_RESOURCE
		{
			get
			{
				return ERROR_INVALID_RESOURCE;
			}
		}

		public int PROP_ERROR_INVALID_INSTANCE_ELEMENT
		{
			get
			{
				return ERROR_INVALID_INSTANCE_ELEMENT;
			}
		}

		public int PROP_ERROR_INVALID_ELEMENT_DECL
		{
			get
			{
				return ERROR_INVALID_ELEMENT_DECL;
			}
		}

		public int PROP_ERROR_INVALID_RELATION_LINK
		{
			get
			{
				return ERROR_INVALID_RELATION_LINK;
			}
		}
		
		public int PROP_ERROR_INVALID_PARTICLE
		{
			get
			{
				return ERROR_INVALID_PARTICLE;
			}
		}

		public int PROP_ERROR_INVALID_ELEMENT
		{
			get
			{
				return ERROR_INVALID_ELEMENT;
			}
		}

		public int PROP_ERROR_INVALID_BALANCE
		{
			get
			{
				return ERROR_INVALID_BALANCE;
			}
		}

		public int PROP_ERROR_ELEMENT_OTHER_THAN_NUMERIC_ITEM_CONNECTED_BY_CALCULATION_LINK
		{
			get
			{
				return ERROR_ELEMENT_OTHER_THAN_NUMERIC_ITEM_CONNECTED_BY_CALCULATION_LINK;
			}
		}

		public int PROP_ERROR_OWNER_XBRL_DOCUMENTS_ARE_NOT_IDENTICAL
		{
			get
			{
				return ERROR_OWNER_XBRL_DOCUMENTS_ARE_NOT_IDENTICAL;
			}
		}

		public int PROP_ERROR_OWNER_XML_SCHEMAS_ARE_NOT_IDENTICAL
		{
			get
			{
				return ERROR_OWNER_XML_SCHEMAS_ARE_NOT_IDENTICAL;
			}
		}
		
		public int PROP_ERROR_OWNER_XLINK_DECLS_ARE_NOT_IDENTICAL
		{
			get
			{
				return ERROR_OWNER_XLINK_DECLS_ARE_NOT_IDENTICAL;
			}
		}

		public int PROP_ERROR_OWNER_TAXONOMY_SETS_ARE_NOT_IDENTICAL
		{
			get
			{
				return ERROR_OWNER_TAXONOMY_SETS_ARE_NOT_IDENTICAL;
			}
		}

		public int PROP_ERROR_ARC_OR_LOCATOR_TYPES_ARE_NOT_IDENTICAL
		{
			get
			{
				return ERROR_ARC_OR_LOCATOR_TYPES_ARE_NOT_IDENTICAL;
			}
		}

		public int PROP_ERROR_USER_ELEMENT_NOT_REGISTERED_TO_INSTANCE
		{
			get
			{
				return ERROR_USER_ELEMENT_NOT_REGISTERED_TO_INSTANCE;
			}
		}

		public int PROP_ERROR_CONTEXT_NOT_REGISTERED_TO_INSTANCE
		{
			get
			{
				return ERROR_CONTEXT_NOT_REGISTERED_TO_INSTANCE;
			}
		}

		public int PROP_ERROR_UNIT_NOT_REGISTERED_TO_INSTANCE
		{
			get
			{
				return ERROR_UNIT_NOT_REGISTERED_TO_INSTANCE;
			}
		}

		public int PROP_ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_LINK
		{
			get
			{
				return ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_LINK;
			}
		}

		public int PROP_ERROR_ANCHOR_NOT_REGISTERED_TO_LINK
		{
			get
			{
				return ERROR_ANCHOR_NOT_REGISTERED_TO_LINK;
			}
		}

		public int PROP_ERROR_ELEMENT_DECL_NOT_REGISTERED_TO_XML_SCHEMA
		{
			get
			{
				return ERROR_ELEMENT_DECL_NOT_REGISTERED_TO_XML_SCHEMA;
			}
		}

		public int PROP_ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_XLINK_DECL
		{
			get
			{
				return ERROR_LINK_INFORMATION_NOT_REGISTERED_TO_XLINK_DECL;
			}
		}
		
		public int PROP_ERROR_XLINK_DECL_NOT_REGISTERED_TO_XBRL_DOCUMENT
		{
			get
			{
				return ERROR_XLINK_DECL_NOT_REGISTERED_TO_XBRL_DOCUMENT;
			}
		}

		public int PROP_ERROR_INSTANCE_ELEMENT_ALREADY_REGISTERED_TO_ANOTHER_ELEMENT
		{
			get
			{
				return ERROR_INSTANCE_ELEMENT_ALREADY_REGISTERED_TO_ANOTHER_ELEMENT;
			}
		}

		public int PROP_ERROR_ELEMENT_DECL_ALREADY_REGISTERED_TO_ANOTHER_XML_SCHEMA
		{
			get
			{
				return ERROR_ELEMENT_DECL_ALREADY_REGISTERED_TO_ANOTHER_XML_SCHEMA;
			}
		}

		public int PROP_ERROR_LINK_INFORMATION_ALREADY_REGISTERED_TO_ANOTHER_LINK
		{
			get
			{
				return ERROR_LINK_INFORMATION_ALREADY_REGISTERED_TO_ANOTHER_LINK;
			}
		}
		
		public int PROP_ERROR_ANCHOR_ALREADY_REGISTERED_TO_ANOTHER_LINK
		{
			get
			{
				return ERROR_ANCHOR_ALREADY_REGISTERED_TO_ANOTHER_LINK;
			}
		}
		
		public int PROP_ERROR_INSTANCE_ELEMENT_REFERED_BY_LINKS
		{
			get
			{
				return ERROR_INSTANCE_ELEMENT_REFERED_BY_LINKS;
			}
		}

		public int PROP_ERROR_CONTEXT_REFERED_BY_ITEMS
		{
			get
			{
				return ERROR_CONTEXT_REFERED_BY_ITEMS;
			}
		}

		public int PROP_ERROR_UNIT_REFERED_BY_ITEMS
		{
			get
			{
				return ERROR_UNIT_REFERED_BY_ITEMS;
			}
		}

		public int PROP_ERROR_XLINK_DECL_REFERED_BY_LINKS
		{
			get
			{
				return ERROR_XLINK_DECL_REFERED_BY_LINKS;
			}
		}

		public int PROP_ERROR_ELEMENT_DECL_REFERED_BY_LINKS
		{
			get
			{
				return ERROR_ELEMENT_DECL_REFERED_BY_LINKS;
			}
		}
		
		public int PROP_ERROR_LINK_INFORMATION_REFERED_BY_LINKS
		{
			get
			{
				return ERROR_LINK_INFORMATION_REFERED_BY_LINKS;
			}
		}
		
		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_USER_ELEMENT
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_USER_ELEMENT;
			}
		}

		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_CONTEXT
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_CONTEXT;
			}
		}

		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_UNIT
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_UNIT;
			}
		}
		
		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_XBRL_DOCUMENT
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_XBRL_DOCUMENT;
			}
		}

		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_XLINK_DECL
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_XLINK_DECL;
			}
		}

		public int PROP_ERROR_SAME_NAME_ALREADY_USED_BY_SIMPLE_TYPE
		{
			get
			{
				return ERROR_SAME_NAME_ALREADY_USED_BY_SIMPLE_TYPE;
			}
		}
		
		public int PROP_ERROR_SAME_NAME_ALREADY_USED_BY_CONTENT_TYPE
		{
			get
			{
				return ERROR_SAME_NAME_ALREADY_USED_BY_CONTENT_TYPE;
			}
		}
		
		public int PROP_ERROR_SAME_NAME_ALREADY_USED_BY_ELEMENT_DECL
		{
			get
			{
				return ERROR_SAME_NAME_ALREADY_USED_BY_ELEMENT_DECL;
			}
		}
		
		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_ELEMENT_DECL
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_ELEMENT_DECL;
			}
		}

		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_ROLE_TYPE
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_ROLE_TYPE;
			}
		}

		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_ARCROLE_TYPE
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_ARCROLE_TYPE;
			}
		}
		
		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR
		{
			get
			{
				return ERROR_SAME_ID_ALREADY_USED_BY_LOCATOR;
			}
		}
		
		public int PROP_ERROR_SAME_TARGET_NAMESPACE_ALREADY_USED_BY_XML_SCHEMA
		{
			get
			{
				return ERROR_SAME_TARGET_NAMESPACE_ALREADY_USED_BY_XML_SCHEMA;
			}
		}

		public int PROP_ERROR_SAME_ROLE_TYPE_ALREADY_DEFINED
		{
			get
			{
				return ERROR_SAME_ROLE_TYPE_ALREADY_DEFINED;
			}
		}

		public int PROP_ERROR_SAME_ARCROLE_TYPE_ALREADY_DEFINED
		{
			get
			{
				return ERROR_SAME_ARCROLE_TYPE_ALREADY_DEFINED;
			}
		}

		public int PROP_ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT
		{
			get
			{
				return ERROR_ROLE_REFERED_BY_DATA_MODEL_OBJECT;
			}
		}

		public int PROP_ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT
		{
			get
			{
				return ERROR_ARCROLE_REFERED_BY_DATA_MODEL_OBJECT;
			}
		}

		public int PROP_ERROR_ROLE_AFFINITY
		{
			get
			{
				return ERROR_ROLE_AFFINITY;
			}
		}

		public int PROP_ERROR_SAME_LOCATOR_SPECIFIED
		{
			get
			{
				return ERROR_SAME_LOCATOR_SPECIFIED;
			}
		}
		
		public int PROP_ERROR_ELEMENT_DECL_NOT_DEFINED_AS_ITEM
		{
			get
			{
				return ERROR_ELEMENT_DECL_NOT_DEFINED_AS_ITEM;
			}
		}
		
		public int PROP_ERROR_ELEMENT_DECL_NOT_DEFINED_AS_TUPLE
		{
			get
			{
				return ERROR_ELEMENT_DECL_NOT_DEFINED_AS_TUPLE;
			}
		}
		
		public int PROP_ERROR_ATTRIBUTE_NOT_DEFINED_AS_GLOBAL
		{
			get
			{
				return ERROR_ATTRIBUTE_NOT_DEFINED_AS_GLOBAL;
			}
		}

		public int PROP_ERROR_TYPE_NOT_DEFINED
		{
			get
			{
				return ERROR_TYPE_NOT_DEFINED;
			}
		}
		
		public int PROP_ERROR_ELEMENT_DECL_NOT_DEFINED
		{
			get
			{
				return ERROR_ELEMENT_DECL_NOT_DEFINED;
			}
		}

		public int PROP_ERROR_NO_PARENT_CHILD_RELATION_EXISTS_BETWEEN_LINKS
		{
			get
			{
				return ERROR_NO_PARENT_CHILD_RELATION_EXISTS_BETWEEN_LINKS;
			}
		}

		public int PROP_ERROR_NO_RELATION_EXISTS_BETWEEN_ANCHOR_AND_RESOURCE
		{
			get
			{
				return ERROR_NO_RELATION_EXISTS_BETWEEN_ANCHOR_AND_RESOURCE;
			}
		}

		public int PROP_ERROR_ABSTRACT_ELEMENT_CAN_NOT_BE_INSTANTIATED
		{
			get
			{
				return ERROR_ABSTRACT_ELEMENT_CAN_NOT_BE_INSTANTIATED;
			}
		}
		
		public int PROP_ERROR_CAN_NOT_CALCULATE_WITHOUT_PARENT
		{
			get
			{
				return ERROR_CAN_NOT_CALCULATE_WITHOUT_PARENT;
			}
		}

		public int PROP_ERROR_LOOP_OF_XML_SCHEMAS_DETECTED
		{
			get
			{
				return ERROR_LOOP_OF_XML_SCHEMAS_DETECTED;
			}
		}

		public int PROP_ERROR_DIRECTED_LOOP_OF_ARCS_DETECTED
		{
			get
			{
				return ERROR_DIRECTED_LOOP_OF_ARCS_DETECTED;
			}
		}

		public int PROP_ERROR_UNDIRECTED_LOOP_OF_ARCS_DETECTED
		{
			get
			{
				return ERROR_UNDIRECTED_LOOP_OF_ARCS_DETECTED;
			}
		}

		public int PROP_ERROR_SELF_LOOP_OF_ARCS_DETECTED
		{
			get
			{
				return ERROR_SELF_LOOP_OF_ARCS_DETECTED;
			}
		}

		public int PROP_ERROR_COMMON_FACTOR_OF_FRACTION_SPECIFIED
		{
			get
			{
				return ERROR_COMMON_FACTOR_OF_FRACTION_SPECIFIED;
			}
		}

		public int PROP_ERROR_START_DATE_IS_LATER_THAN_END_DATE
		{
			get
			{
				return ERROR_START_DATE_IS_LATER_THAN_END_DATE;
			}
		}
		
		public int PROP_ERROR_FACET_COOCCURRENCE_ERROR
		{
			get
			{
				return ERROR_FACET_COOCCURRENCE_ERROR;
			}
		}

		public int PROP_ERROR_FACET_TYPE_AFFINITY_WRT_BASE_TYPE
		{
			get
			{
				return ERROR_FACET_TYPE_AFFINITY_WRT_BASE_TYPE;
			}
		}

		public int PROP_ERROR_TYPE_AFFINITY_ERROR
		{
			get
			{
				return ERROR_TYPE_AFFINITY_ERROR;
			}
		}

		public int PROP_ERROR_FACET_VALUE_INVALID_WRT_BASE_TYPE
		{
			get
			{
				return ERROR_FACET_VALUE_INVALID_WRT_BASE_TYPE;
			}
		}
		
		public int PROP_ERROR_PATTERN_FACET_INVALID_REGEXP_VALUE
		{
			get
			{
				return ERROR_PATTERN_FACET_INVALID_REGEXP_VALUE;
			}
		}
		
		public int PROP_ERROR_MULTIPLE_FACETS_OF_SAME_KIND
		{
			get
			{
				return ERROR_MULTIPLE_FACETS_OF_SAME_KIND;
			}
		}

		public int PROP_ERROR_FACET_VALUE_RELATIVELY_LARGE
		{
			get
			{
				return ERROR_FACET_VALUE_RELATIVELY_LARGE;
			}
		}

		public int PROP_ERROR_FACET_VALUE_RELATIVELY_EQUAL_OR_LARGE
		{
			get
			{
				return ERROR_FACET_VALUE_RELATIVELY_EQUAL_OR_LARGE;
			}
		}

		public int PROP_ERROR_FACET_VALUE_NOT_SPECIFIED
		{
			get
			{
				return ERROR_FACET_VALUE_NOT_SPECIFIED;
			}
		}

		public int PROP_ERROR_LINK_INFORMATION_MIXED
		{
			get
			{
				return ERROR_LINK_INFORMATION_MIXED;
			}
		}

		public int PROP_ERROR_INVALID_SCHEMA_LOCATION_FORMAT
		{
			get
			{
				return ERROR_INVALID_SCHEMA_LOCATION_FORMAT;
			}
		}

		public int PROP_ERROR_SPECIFIED_VALUE_IS_NOT_NUMERIC
		{
			get
			{
				return ERROR_SPECIFIED_VALUE_IS_NOT_NUMERIC;
			}
		}

		public int PROP_ERROR_INVALID_STRING
		{
			get
			{
				return ERROR_INVALID_STRING;
			}
		}
		
		public int PROP_ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_EMPTY
		{
			get
			{
				return ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_EMPTY;
			}
		}

		public int PROP_ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_MIXED
		{
			get
			{
				return ERROR_CONTENT_OF_SEGMENT_OR_SCENARIO_MUST_NOT_BE_MIXED;
			}
		}

		public int PROP_ERROR_SAME_USED_ON_ALREADY_DEFINED
		{
			get
			{
				return ERROR_SAME_USED_ON_ALREADY_DEFINED;
			}
		}

		/// <summary>
		/// Gives the message without location: the base message for USER_DEFINED, and otherwise the
		/// resolver's text for code with repStrs filled in.
		/// </summary>
		virtual public System.String Description
		{
			get
			{
				if (code == USER_DEFINED)
					return base.Message;
				// repStrs is never null here, because the code-based constructor replaces a null
				// argument with an empty array.
				return m_mesResolver.getMessage(code, repStrs);
			}
		}

		/// <summary>
		/// The public id is stored and exposed only; Message does not use it.
		/// </summary>
		virtual public System.String PublicId
		{
			get
			{
				return m_publicId;
			}
		}
		
		virtual public System.String SystemId
		{
			get
			{
				return m_systemId;
			}
		}
		
		/// <summary>
		/// Returns -1 when no line was given; ColumnNumber follows the same rule.
		/// </summary>
		virtual public int LineNumber
		{
			get
			{
				return m_lineNumber;
			}
		}
		
		virtual public int ColumnNumber
		{
			get
			{
				return m_columnNumber;
			}
		}

		public int PROP_ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_DECL
		{
			get
			{
				return Pelvitia.XML.XBRL.XWand.Common.XBRLDataException.ERROR_SAME_NAME_ALREADY_USED_BY_ATTR_DECL;
			}
			
		}
		
		public int PROP_ERROR_SAME_ID_ALREADY_USED_BY_ATTR_DECL
		{
			get
			{
				return Pelvitia.XML.XBRL.XWand.Common.XBRLDataException.ERROR_SAME_ID_ALREADY_USED_BY_ATTR_DECL;
			}
		}
		
		public int PROP_ERROR_TARGET_NAMESPACE_MUST_BE_SAME_AS_THAT_OF_INCLUDING_XML_SCHEMA
		{
			get
			{
				return Pelvitia.XML.XBRL.XWand.Common.XBRLDataException.ERROR_TARGET_NAMESPACE_MUST_BE_SAME_AS_THAT_OF_INCLUDING_XML_SCHEMA;
			}
		}

		/// <summary>
		/// Every code-based constructor with a location ends here: it first runs the three-argument
		/// constructor to set code and arrays, then stores the location fields.
		/// </summary>
		public XBRLDataException(int code, System.String[] repStrs, System.Object[] supObjs, System.String publicId, System.String systemId, int lineNumber, int columnNumber):this(code, repStrs, supObjs)
		{
			m_publicId = publicId;
			m_systemId = systemId;
			m_lineNumber = lineNumber;
			m_columnNumber = columnNumber;
		}
		/// <summary>
		/// Built on first use by SpecDescriptions and cached; null means not yet built.
		/// </summary>
		private Pelvitia.XML.XBRL.XWand.Util.SpecDescription[] m_specDescriptions;
		
		/// <summary>
		/// Lazy initialization with a check before and after taking the lock, so concurrent first
		/// callers create the descriptions only once and all receive the same array.
		/// </summary>
		virtual public Pelvitia.XML.XBRL.XWand.Util.SpecDescription[] SpecDescriptions
		{
			get
			{
				// The fast path skips locking once the array exists.
				if (m_specDescriptions != null)
				{
					return m_specDescriptions;
				}
				else
				{
					lock (this)
					{
						// The second check covers a thread that built the array while this one
						// waited for the lock.
						if (m_specDescriptions == null)
						{
							// The factory receives this exception, so the descriptions are derived
							// from its state, such as its code, at first access.
							m_specDescriptions = Pelvitia.XML.XBRL.XWand.Util.Impl.SpecDescriptionImpl.createSpecDescriptions(this);
						}
						return m_specDescriptions;
					}
				}
			}
		}
		/// <summary>
		/// Serializable copy of supObjs used only during serialization: entry i holds supObjs[i]
		/// when its type is serializable, otherwise null.
		/// </summary>
		private System.Object[] m_supObjs2;
		/// <summary>
		/// Entry i holds the owner document of an XmlNode supplement object as bytes; it is null
		/// for every other entry.
		/// </summary>
		private sbyte[][] m_bufs;
		/// <summary>
		/// Entry i locates the original node inside the document stored in m_bufs[i]; the two
		/// arrays are always filled or left null together.
		/// </summary>
		private NodeLocator[] m_nodeLocs;

		//custom serialize
		public override void  GetObjectData(SerializationInfo stream, StreamingContext context)
		{
			// All three arrays match supObjs in length, so index i in each describes the same
			// supplement object.
			m_supObjs2 = new Object[supObjs.Length];
			m_bufs = new sbyte[supObjs.Length][];
			m_nodeLocs = new NodeLocator[supObjs.Length];
			// For example, supObjs = { "id", element e of document d } gives m_supObjs2 = { "id",
			// null }, m_bufs = { null, bytes of d } and m_nodeLocs = { null, locator of e in d }.
			for (int i = 0; i < supObjs.Length; i++)
			{
				object o = supObjs[i];
				if (o != null)
				{
					// Serializable objects are kept by reference and written as they are; this
					// test runs before the XmlNode test, so a serializable node type would take
					// this branch.
					if (o.GetType().IsSerializable)
					{
						m_supObjs2[i] = o;
						m_bufs[i] = null;
						m_nodeLocs[i] = null;
					}
					else if (o is XmlNode)
					{					
						// Reached for an XmlNode whose type is not marked serializable; objects
						// that are neither serializable nor XmlNode, and null entries, leave all
						// three slots null and come back as null.
						XmlNode n = (XmlNode)o;
						// A document node has no OwnerDocument, so it is used directly; any other
						// node is saved through the document that owns it.
						XmlDocument d = n.NodeType == XmlNodeType.Document?(XmlDocument)n:n.OwnerDocument;
						
						m_supObjs2[i] = null;
						// The whole owner document is stored, not just the node, so the node can
						// later be found again in a re-parsed copy.
						m_bufs[i] = XMLUtils.convertDocumentToByteArray(d);
						// The locator records where n sits within d, because a byte buffer alone
						// cannot identify a single node.
						m_nodeLocs[i] = new NodeLocator(d, n);
					}
				}
			}
			// The three temporary arrays must be filled before this call, since they hold the
			// supplement data only for its duration.
			Pelvitia.XML.XBRL.Support.Support.DefaultWriteObject(stream, context, this);
			// Reset after writing so the exception does not keep the copied document buffers
			// alive.
			m_supObjs2 = null;
			m_bufs = null;
			m_nodeLocs = null;
		}

		
		//custom deserialize
		protected XBRLDataException(SerializationInfo stream, StreamingContext context)
		{			Pelvitia.XML.XBRL.Support.Support.DefaultReadObject(stream, context, this);

			// The read call above must come first, because it restores m_supObjs2, m_bufs and
			// m_nodeLocs; this loop depends on m_supObjs2 being non-null, which GetObjectData
			// ensures by always creating it before writing.
			supObjs = new Object[m_supObjs2.Length];
			for (int i = 0; i < m_supObjs2.Length; i++)
			{
				// A kept serializable object takes precedence; the buffer and locator are read
				// only when no object was stored at this index.
				if (m_supObjs2[i] != null)
				{
					supObjs[i] = m_supObjs2[i];
				}
				else if (m_bufs[i] != null && m_nodeLocs[i] != null)
				{
					// Each XmlNode entry is parsed into its own new document, so two nodes that
					// shared one document before serialization end up in separate documents.
					XmlDocument d = XMLUtils.convertByteArrayToDocument(m_bufs[i]);
					// The locator finds the matching node in the rebuilt document; an entry with
					// neither object nor buffer stays null.
					XmlNode n = m_nodeLocs[i].getNode(d);
					supObjs[i] = n;
				}
			}

			m_supObjs2 = null;
			m_bufs = null;
			m_nodeLocs = null;
		}


		/// <summary>
		/// Uses only the field initializers: code USER_DEFINED, empty arrays and unknown location.
		/// </summary>
		internal XBRLDataException()
		{
		}
	}

}
