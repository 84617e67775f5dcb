namespace Pelvitia.XML.XBRL.Xsc {
internal sealed class SLayout {

    internal const int SZ_NODES_HDR = 0;


    internal const int CORPUS_N_SCHEMAS = 0;

    internal const int SZ_CORPUS = 1;


    internal const int NODE_NODE_TYPE = 0;

    internal const int SCHEMA_NUMBER = 1;
    internal const int SCHEMA_TARGET_NS = 2;
    internal const int SCHEMA_BOOLEANS = 3;
      internal const int SCHEMA_XBRL_AWARE_MASK = 0x0001;
      internal const int SCHEMA_NATIVE_AWARE_MASK = 0x0002;
    internal const int SCHEMA_N_ELEMS = 4;
    internal const int SCHEMA_N_ATTRS = 5;
    internal const int SCHEMA_N_TYPES = 6;
    internal const int SCHEMA_N_NAMESPACES = 7;

    internal const int SZ_SCHEMA = 8;


    internal const int NAMESPACE_NAME = 1;
    internal const int NAMESPACE_NUMBER = 2;
    internal const int NAMESPACE_N_ELEMS = 3;
    internal const int NAMESPACE_N_ATTRS = 4;
    internal const int NAMESPACE_N_TYPES = 5;
    internal const int NAMESPACE_N_XBRL_ROLE_TYPES = 6;
    internal const int NAMESPACE_N_XBRL_ARCROLE_TYPES = 7;
    internal const int NAMESPACE_N_SYSTEMIDS = 8;

    internal const int SZ_NAMESPACE = 9;


    internal const int INODE_NAME = 1;
    internal const int INODE_TARGET_NAMESPACE = 2;
    internal const int INODE_TYPE = 3;
    internal const int INODE_DATA_ENCODING = 4;
    internal const int INODE_BOOLEANS = 5;
      internal const int INODE_ISGLOBAL_MASK = 0x0001;
      internal const int INODE_ISLIST_CONTENT_MASK = 0x0002;
      internal const int INODE_ISENUM_CONTENT_MASK = 0x0004;
    internal const int INODE_INODE = 6;
    internal const int INODE_EQUIV = 7;
    internal const int INODE_N_ENUMS = 8;
    internal const int INODE_ENUMS = 9;

    private const int SZ_INODE = 10;


    internal const int ELEMENT_CONTENT_CLASS_OFFSET = 29;
    internal const int ELEMENT_ISNILLABLE_MASK = 0x0008;
    internal const int ELEMENT_ISABSTRACT_MASK = 0x0010;
    internal const int ELEMENT_ISXBRL_MASK = 0x0020;
    internal const int ELEMENT_ISSIMPLETYPE_MASK = 0x0040;
    internal const int ELEMENT_ISURTYPE_MASK = 0x0080;
    internal const int ELEMENT_ISNATIVE_OCCURS_MASK = 0x0100;

    internal const int ELEM_NUMBER = 10;
    internal const int ELEM_XMLID = 11;
    internal const int ELEM_CONSTRAINT = 12;
    internal const int ELEM_CONSTRAINT_VALUE = 13;
    internal const int ELEM_SUBST = 14;
    internal const int ELEM_N_SUBSTITUTABLES = 15;
    internal const int ELEM_SUBSTITUTABLES = 16;
    internal const int ELEM_N_ATTRIBUTE_USES = 17;
    internal const int ELEM_ATTRIBUTE_USES = 18;
    internal const int ELEM_ATTRIBUTE_WC = 19;
    internal const int ELEM_SIMPLE_TYPE = 20;
    internal const int ELEM_GROUP = 21;
    internal const int ELEM_GROUP_MINOCCURS = 22;
    internal const int ELEM_GROUP_MAXOCCURS = 23;
    internal const int ELEM_GROUP_N_INITIALS = 24;
    internal const int ELEM_GROUP_INITIALS = 25;
    internal const int ELEM_NATIVE_TYPE = 26;

    internal const int SZ_ELEM = 27;


    internal const int XBRL_ELEM_BALANCE = 0;
    internal const int XBRL_ELEM_BOOLEANS = 1;
      internal const int XBRL_ELEMENT_ISITEM_MASK =    0x0001;
      internal const int XBRL_ELEMENT_ISINSTANT_MASK = 0x0002;

    internal const int SZ_XBRL_ELEM = 2;


    internal const int TYPE_NAME = 1;
    internal const int TYPE_TARGET_NAMESPACE = 2;
    internal const int TYPE_NUMBER = 3;
    internal const int TYPE_BASE_TYPE = 4;
    internal const int TYPE_BOOLEANS = 5;
    internal const int TYPE_ISURTYPE_MASK		= 0x0001;
    internal const int TYPE_ISFIXTURE_MASK	= 0x0002;
    internal const int TYPE_EQUIV = 6;

    internal const int SZ_TYPE = 7;


    internal const int SIMPLE_TYPE_VARIETY = 0;
    internal const int SIMPLE_TYPE_AUX_TYPE = 1;
    internal const int SIMPLE_TYPE_BOOLEANS = 2;
    internal const int SIMPLE_TYPE_ISBUILTIN_MASK = 0x0001;
    internal const int SIMPLE_TYPE_ISPRIMITIVE_MASK = 0x0002;
    internal const int SIMPLE_TYPE_ISNUMERIC_MASK = 0x0004;
    internal const int SIMPLE_TYPE_ISLIST_CONTENT_MASK = 0x0008;
    internal const int SIMPLE_TYPE_ISENUM_CONTENT_MASK = 0x0010;
    internal const int SIMPLE_TYPE_FACET_LENGTH = 3;
    internal const int SIMPLE_TYPE_FACET_MINLENGTH = 4;
    internal const int SIMPLE_TYPE_FACET_MAXLENGTH = 5;
    internal const int SIMPLE_TYPE_FACET_WHITESPACE = 6;
    internal const int SIMPLE_TYPE_FACET_MAXINCLUSIVE = 7;
    internal const int SIMPLE_TYPE_FACET_MAXEXCLUSIVE = 8;
    internal const int SIMPLE_TYPE_FACET_MINEXCLUSIVE = 9;
    internal const int SIMPLE_TYPE_FACET_MININCLUSIVE = 10;
    internal const int SIMPLE_TYPE_FACET_TOTALDIGITS = 11;
    internal const int SIMPLE_TYPE_FACET_FRACTIONDIGITS = 12;
    internal const int SIMPLE_TYPE_N_FACET_PATTERNS = 13;
    internal const int SIMPLE_TYPE_N_FACET_ENUMERATIONS = 14;
    internal const int SIMPLE_TYPE_N_MEMBER_TYPES = 15;

    internal const int SZ_SIMPLE_TYPE = 16;


    internal const int COMPLEX_TYPE_CONTENT_CLASS = 0;
    internal const int COMPLEX_TYPE_CONTENT_TYPE = 1;
    internal const int COMPLEX_TYPE_BOOLEANS = 2;
    internal const int COMPLEX_TYPE_HASPARTICLE_MASK = 0x0001;
    internal const int COMPLEX_TYPE_N_ATTRIBUTE_USES = 3;
    internal const int COMPLEX_TYPE_ATTRIBUTE_USES = 4;
    internal const int COMPLEX_TYPE_ATTRIBUTE_WC = 5;
    internal const int COMPLEX_TYPE_N_PARTICLES = 6;
    internal const int COMPLEX_TYPE_N_INITIALS = 7;
    internal const int COMPLEX_TYPE_PARTICLES = 8;

    internal const int SZ_COMPLEX_TYPE = 9;


    internal const int PARTICLE_MINOCCURS = 1;
    internal const int PARTICLE_MAXOCCURS = 2;
    internal const int PARTICLE_SUBSTANTIAL_MAXOCCURS = 3;
    internal const int PARTICLE_TERM_TYPE = 4;
    internal const int PARTICLE_TERM = 5;
    internal const int PARTICLE_BOOLEANS = 6;
    internal const int PARTICLE_ISFIXTURE_MASK	= 0x0001;
    internal const int PARTICLE_N_INITIALS = 7;
    internal const int PARTICLE_INITIALS = 8;
    internal const int PARTICLE_N_SUBSTANCES = 9;
    internal const int PARTICLE_SUBSTANCES = 10;

    internal const int SZ_PARTICLE = 11;


    internal const int GROUP_COMPOSITOR = 1;
    internal const int GROUP_BOOLEANS = 2;
    internal const int GROUP_ISFIXTURE_MASK = 0x0001;
    internal const int GROUP_N_PARTICLES = 3;
    internal const int GROUP_N_HEAD_SUBSTANCE_NODES = 4;
    internal const int GROUP_HEAD_SUBSTANCE_NODES = 5;
    internal const int GROUP_N_MEMBER_SUBSTANCE_NODES = 6;
    internal const int GROUP_MEMBER_SUBSTANCE_NODES = 7;
    internal const int GROUP_NUMBER = 8;

    internal const int SZ_GROUP = 9;


    internal const int WILDCARD_CONSTRAINT_TYPE = 1;
    internal const int WILDCARD_PROCESS_CONTENTS = 2;
    internal const int WILDCARD_N_NAMESPACES = 3;

    internal const int SZ_WILDCARD = 4;


    internal const int ATTR_USE_ATTR_NAME = 1;
    internal const int ATTR_USE_ATTR_TARGET_NAMESPACE = 2;
    internal const int ATTR_USE_ATTRIBUTE = 3;
    internal const int ATTR_USE_CONSTRAINT = 4;
    internal const int ATTR_USE_CONSTRAINT_VALUE = 5;
    internal const int ATTR_USE_BOOLEANS = 6;
    internal const int ATTR_USE_ISREQUIRED_MASK = 0x0001;

    internal const int SZ_ATTR_USE = 7;


    internal const int ATTR_CONSTRAINT = 10;
    internal const int ATTR_CONSTRAINT_VALUE = 11;

    internal const int SZ_ATTR = 12;


    internal const int XBRL_ROLE_NAME = 1;
    internal const int XBRL_ROLE_N_USED_ON = 2;

    internal const int SZ_XBRL_ROLE_TYPE = 3;


    internal const int XBRL_ARCROLE_NAME = 1;
    internal const int XBRL_ARCROLE_CYCLE_CONSTRAINT = 2;
    internal const int XBRL_ARCROLE_N_USED_ON = 3;

    internal const int SZ_XBRL_ARCROLE_TYPE = 4;


    internal const int NATIVE_TYPE_MY_START_DELIM = 1;
    internal const int NATIVE_TYPE_N_START_DELIMS = 2;
    internal const int NATIVE_TYPE_MY_END_DELIM = 3;
    internal const int NATIVE_TYPE_N_END_DELIMS = 4;
    internal const int NATIVE_TYPE_MY_LENGTH = 5;

    internal const int SZ_NATIVE_TYPE = 6;


    internal const int OPAQUE_SIZE = 1;

    internal const int SZ_OPAQUE = 2;


    public const int CINODE_NAME = 0;
    public const int CINODE_TARGET_NAMESPACE = 1;
    public const int CINODE_DATA_ENCODING = 2;
    public const int CINODE_BOOLEANS = 3;
    public const int CINODE_ENUMS = 4;
    public const int CINODE_FIXTURES = 5;

    public const int SZ_CINODE = 6;


    private SLayout() {}

}

}	// end of namespace
