namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// Names for the values the schema corpus stores: node kinds, varieties, content classes,
    /// value constraints, whitespace facets, variant kinds and the serial numbers of the
    /// built-in simple types.
    /// </summary>
    public sealed class WXSConst
    {
        private WXSConst() {}

        /// <summary>No value or no node.</summary>
        public const int UNDEF_VALUE = SchemaCorpus.NIL_VALUE;

        // node kinds
        public const int ELEM_DECL = SchemaCorpus.ELEMENT_NODE;
        public const int ATTR_DECL = SchemaCorpus.ATTRIBUTE_NODE;
        public const int ATTR_USE = SchemaCorpus.ATTRIBUTE_USE_NODE;
        public const int SIMPLE_TYPE = SchemaCorpus.SIMPLE_TYPE_NODE;
        public const int COMPLEX_TYPE = SchemaCorpus.COMPLEX_TYPE_NODE;

        // varieties of simple types
        public const int ATOMIC_TYPE = SchemaCorpus.ATOMIC_SIMPLE_TYPE;
        public const int LIST_TYPE = SchemaCorpus.LIST_SIMPLE_TYPE;
        public const int UNION_TYPE = SchemaCorpus.UNION_SIMPLE_TYPE;

        // content classes
        public const int SIMPLE_CONTENT = SchemaCorpus.CONTENT_SIMPLE;

        // value constraints
        public const int NO_CONSTRAINT = SchemaCorpus.CONSTRAINT_NONE;
        public const int FIXED_CONSTRAINT = SchemaCorpus.CONSTRAINT_FIXED;

        // whitespace facet values
        public const int WS_REPLACE = SchemaCorpus.WHITESPACE_REPLACE;
        public const int WS_COLLAPSE = SchemaCorpus.WHITESPACE_COLLAPSE;

        // variant kinds
        public const int CDATA_VARIANT = SchemaCorpus.VARIANT_STRING;
        public const int FLOAT_VARIANT = SchemaCorpus.VARIANT_FLOAT;
        public const int DOUBLE_VARIANT = SchemaCorpus.VARIANT_DOUBLE;
        public const int DECIMAL_VARIANT = SchemaCorpus.VARIANT_DECIMAL;
        public const int DATETIME_VARIANT = SchemaCorpus.VARIANT_DATETIME;
        public const int DURATION_VARIANT = SchemaCorpus.VARIANT_DURATION;
        public const int BINARY_VARIANT = SchemaCorpus.VARIANT_BINARY;
        public const int BOOLEAN_VARIANT = SchemaCorpus.VARIANT_BOOLEAN;

        // serial numbers of the built-in simple types (the schema compiler's numbering)
        public const int STRING = 2;
        public const int BOOLEAN = 3;
        public const int DECIMAL = 4;
        public const int FLOAT = 5;
        public const int DOUBLE = 6;
        public const int DURATION = 7;
        public const int DATETIME = 8;
        public const int TIME = 9;
        public const int DATE = 10;
        public const int GYEARMONTH = 11;
        public const int GYEAR = 12;
        public const int GMONTHDAY = 13;
        public const int GDAY = 14;
        public const int GMONTH = 15;
        public const int HEXBINARY = 16;
        public const int BASE64BINARY = 17;
        public const int ANYURI = 18;
        public const int QNAME = 19;
        public const int NOTATION = 20;
        public const int NORMALIZED_STRING = 21;
        public const int TOKEN = 22;
        public const int LANGUAGE = 23;
        public const int NAME = 24;
        public const int NCNAME = 25;
        public const int NMTOKEN = 26;
        public const int IDREF = 28;
        public const int ID = 29;
        public const int NMTOKENS = 43;
    }
}
