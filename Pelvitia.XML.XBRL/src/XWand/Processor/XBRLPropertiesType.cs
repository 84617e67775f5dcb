using System;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.XWand.Processor
{

/// <summary>  This class provides constants that define proeprty name URIs.
/// </summary>
[Guid("94B73DAB-A5AC-4780-94DF-A79078A6ECF9")]
public sealed class XBRLPropertiesType
{


    /// <summary>  This constants defines the property name for specifying which Parser to 
    /// use to parse XBRL document.  The property value is an URI. 
    /// 
    /// </summary>
    public  string PARSER 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PARSER;
	    } 
    }


    /// <summary>  This constants defines the property name for specifying which Transformer 
    /// to use to transform XBRL document.  The property value is an URI. 
    /// 
    /// </summary>
    public  string TRANSFORMER 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.TRANSFORMER;
	    } 
    }


    /// <summary>  This constants defines the property name for specifying whether or not skip
    /// loading schema for specific namespaces.  The property value is a set of namespaces
    /// seperated by whitespace ' ' or '\n'. 
    /// 
    /// </summary>
    public  string SKIP_SCHEMA_URIS 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.SKIP_SCHEMA_URIS;
	    } 
    }


    /// <summary>
    /// Returns the key under which comment handling is configured; only the key is defined here,
    /// not how it is used.
    /// </summary>
    public  string COMMENTS 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.COMMENTS;
	    } 
    }


    /// <summary>
    /// Key for whether the presentation linkbase is processed, read from the matching field in
    /// XBRLProperties_Fields.
    /// </summary>
    public  string PROCESS_PRESENTATION_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_PRESENTATION_LINK;
	    } 
    }



    /// <summary>  This constants defines the property name for specifying whether 
    /// to perform arithmetic consistency checking.  The property value is yes or no.
    /// The default value should be "yes".
    /// 
    /// </summary>
    public  string PROCESS_CALCULATION_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_CALCULATION_LINK;
	    } 
    }


    /// <summary>
    /// Key for whether the definition linkbase is processed.
    /// </summary>
    public  string PROCESS_DEFINITION_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_DEFINITION_LINK;
	    } 
    }

    /// <summary>
    /// Key for whether the label linkbase is processed.
    /// </summary>
    public  string PROCESS_LABEL_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_LABEL_LINK;
	    } 
    }

    /// <summary>
    /// Key for whether the reference linkbase is processed.
    /// </summary>
    public  string PROCESS_REFERENCE_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_REFERENCE_LINK;
	    } 
    }


    /// <summary>
    /// Key for whether the footnote linkbase is processed.
    /// </summary>
    public  string PROCESS_FOOTNOTE_LINK 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_FOOTNOTE_LINK;
	    } 
    }
    /// <summary>  This constants defines the property name for specifying whether 
    /// to perform inconsistency checking between items in the same context.  The property 
    /// value is yes or no.  The default value should be "yes".
    /// 
    /// </summary>
    public  string CHECK_ITEM_CONSISTENCY 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CHECK_ITEM_CONSISTENCY;
	    } 
    }

    /// <summary>
    /// Key for whether relationship networks are checked for cycles.
    /// </summary>
    public  string CHECK_NETWORK_CYCLES 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CHECK_NETWORK_CYCLES;
	    } 
    }

    /// <summary>
    /// Key for whether tuple content is validated; its URI ends in "validate-tuple", not
    /// "validate-tuple-content", so match on the field, not the name.
    /// </summary>
    public  string VALIDATE_TUPLE_CONTENT 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.VALIDATE_TUPLE_CONTENT;
	    } 
    }

    /// <summary>
    /// Key for whether output uses relative paths.
    /// </summary>
    public  string OUTPUT_RELATIVE_PATH 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.OUTPUT_RELATIVE_PATH;
	    } 
    }

    /// <summary>
    /// Value string "yes" for the switch-style properties; comparisons should use this field rather
    /// than a literal.
    /// </summary>
    public  string YES 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.YES;
	    } 
    }

    public  string NO 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.NO;
	    } 
    }

    /// <summary>
    /// Key whose values are the three CONTRIBUTING_ITEM_TYPE_* strings below.
    /// </summary>
    public  string CONTRIBUTING_ITEM_TYPE 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE;
	    } 
    }

    /// <summary>
    /// Key for whether incomplete calculations are ignored.
    /// </summary>
    public  string IGNORE_INCOMPLETE_CALCULATION 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.IGNORE_INCOMPLETE_CALCULATION;
	    } 
    }

    /// <summary>
    /// A value for CONTRIBUTING_ITEM_TYPE, not a property key itself.
    /// </summary>
    public  string CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY;
	    } 
    }

    public  string CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED;
	    } 
    }

    public  string CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED;
	    } 
    }

    /// <summary>
    /// Key for whether computation error is tolerated.
    /// </summary>
    public  string ALLOW_COMPUTATION_ERROR 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.ALLOW_COMPUTATION_ERROR;
	    } 
    }

    /// <summary>
    /// Key for whether user linkbases are processed.
    /// </summary>
    public  string PROCESS_USER_LINKBASE 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.PROCESS_USER_LINKBASE;
	    } 
    }

    /// <summary>
    /// Key for whether id attribute declarations are checked.
    /// </summary>
    public  string CHECK_ID_ATTR_DECL 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CHECK_ID_ATTR_DECL;
	    } 
    }

    /// <summary>
    /// Key for whether duplicate items and tuples are checked.
    /// </summary>
    public  string CHECK_DUPLICATE_ITEM_TUPLE 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.CHECK_DUPLICATE_ITEM_TUPLE;
	    } 
    }

    /// <summary>
    /// Key for whether included schemas are merged.
    /// </summary>
    public  string MERGE_INCLUDED_SCHEMA 
    { 
	    get 
	    { 
		    return XBRLProperties_Fields.MERGE_INCLUDED_SCHEMA;
	    } 
    }

}

/// <summary>  This class provides constants that define proeprty name URIs. 
/// </summary>
[Guid("5255E421-F595-4f5e-AF73-B89B407F8D91")]
	public struct XBRLProperties_Fields
	{
		/// <summary>  This constants defines the property name for specifying which Parser to
		/// use to parse XBRL document.  The property value is an URI.
		/// 
		/// </summary>
		public static readonly System.String PARSER = "http://www.pelvitia.com/xml/xwand/parser";

		/// <summary>  This constants defines the property name for specifying which Transformer
		/// to use to transform XBRL document.  The property value is an URI.
		/// 
		/// </summary>
		public static readonly System.String TRANSFORMER = "http://www.pelvitia.com/xml/xwand/transformer";

		/// <summary>  This constants defines the property name for specifying whether or not skip
		/// loading schema for specific namespaces.  The property value is a set of namespaces
		/// seperated by whitespace ' ' or '\n'.
		/// 
		/// </summary>
		public static readonly System.String SKIP_SCHEMA_URIS = "http://www.pelvitia.com/xml/xwand/skip-schema-uris";

		/// <summary>
		/// Every key in this struct is a URI under one common prefix, and YES, NO and the
		/// CONTRIBUTING_ITEM_TYPE_* values are plain words; changing any string changes what stored
		/// property sets match.
		/// </summary>
		public static readonly System.String COMMENTS = "http://www.pelvitia.com/xml/xwand/comments";

		public static readonly System.String PROCESS_PRESENTATION_LINK = "http://www.pelvitia.com/xml/xwand/process-presentation-link";

		/// <summary>  This constants defines the property name for specifying whether
		/// to perform arithmetic consistency checking.  The property value is yes or no.
		/// The default value should be "yes".
		/// 
		/// </summary>
		public static readonly System.String PROCESS_CALCULATION_LINK = "http://www.pelvitia.com/xml/xwand/process-calculation-link";

		public static readonly System.String PROCESS_DEFINITION_LINK = "http://www.pelvitia.com/xml/xwand/process-definition-link";

		public static readonly System.String PROCESS_LABEL_LINK = "http://www.pelvitia.com/xml/xwand/process-label-link";

		public static readonly System.String PROCESS_REFERENCE_LINK = "http://www.pelvitia.com/xml/xwand/process-reference-link";

		public static readonly System.String PROCESS_FOOTNOTE_LINK = "http://www.pelvitia.com/xml/xwand/process-footnote-link";

		/// <summary>  This constants defines the property name for specifying whether
		/// to perform inconsistency checking between items in the same context.  The property
		/// value is yes or no.  The default value should be "yes".
		/// 
		/// </summary>
		public static readonly System.String CHECK_ITEM_CONSISTENCY = "http://www.pelvitia.com/xml/xwand/check-item-consistency";

        /// <summary>  This constants defines the property name for specifying whether
        /// to perform consistency checking for calculation value.  The property
        /// value is yes or no.  The default value should be "yes".
        /// 
        /// </summary>
        public static readonly System.String CHECK_CALCULATION = "http://www.pelvitia.com/xml/xwand/check-calculation";

		/// <summary>
		/// CHECK_CALCULATION, NORMALIZE_VALUE, OUTPUT_VERBOSE_XML, CALCULATION_OPTION and
		/// PERFORM_SCHEMA_VALIDATION have no accessor in XBRLPropertiesType and are reached only
		/// through this struct.
		/// </summary>
		public static readonly System.String CHECK_NETWORK_CYCLES = "http://www.pelvitia.com/xml/xwand/check-network-cycles";

		public static readonly System.String VALIDATE_TUPLE_CONTENT = "http://www.pelvitia.com/xml/xwand/validate-tuple";

		public static readonly System.String OUTPUT_RELATIVE_PATH = "http://www.pelvitia.com/xml/xwand/output-relative-path";

        public static readonly System.String NORMALIZE_VALUE = "http://www.pelvitia.com/xml/xwand/normalize-value";

        public static readonly System.String OUTPUT_VERBOSE_XML = "http://www.pelvitia.com/xml/xwand/output-verbose-xml";

		/// <summary>
		/// Values are lowercase; a case-sensitive comparison with "Yes" will not match.
		/// </summary>
		public static readonly System.String YES = "yes";

		public static readonly System.String NO = "no";

		public static readonly System.String CONTRIBUTING_ITEM_TYPE = "http://www.pelvitia.com/xml/xwand/contributing-item-type";

		public static readonly System.String IGNORE_INCOMPLETE_CALCULATION = "http://www.pelvitia.com/xml/xwand/ignore-incomplete-calculation";

		/// <summary>
		/// These three are values of CONTRIBUTING_ITEM_TYPE; the two compound ones name which
		/// source is tried first.
		/// </summary>
		public static readonly System.String CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY = "specified-only";

		public static readonly System.String CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED = "specified-then-calculated";

		public static readonly System.String CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED = "calculated-then-specified";

		public static readonly System.String ALLOW_COMPUTATION_ERROR = "http://www.pelvitia.com/xml/xwand/allow-computation-error";

		public static readonly System.String PROCESS_USER_LINKBASE = "http://www.pelvitia.com/xml/xwand/process-user-linkbase";



		public static readonly System.String CHECK_ID_ATTR_DECL = "http://www.pelvitia.com/xml/xwand/check-id-attr-decl";

		public static readonly System.String CHECK_DUPLICATE_ITEM_TUPLE = "http://www.pelvitia.com/xml/xwand/check-duplicate-item-tuple";

		public static readonly System.String MERGE_INCLUDED_SCHEMA = "http://www.pelvitia.com/xml/xwand/merge-included-schema";

        public static readonly System.String CALCULATION_OPTION = "http://www.pelvitia.com/xml/xwand/calculation-option";

        public static readonly System.String PERFORM_SCHEMA_VALIDATION = "http://www.pelvitia.com/xml/xwand/perform-schema-validation";
	}
}
