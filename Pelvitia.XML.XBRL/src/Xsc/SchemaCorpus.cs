namespace Pelvitia.XML.XBRL.Xsc {

  using System;
  using System.IO;
  using System.Text;
  using System.Collections;
  using System.Runtime.Serialization;
  using System.Security.Cryptography;
  using Pelvitia.XML.XBRL.Xmlschema.Util;

/// <summary>
/// Class holding an XBRL taxonomy schema (collection of XSD and XLink documents defining XBRL concepts).
/// </summary>
[Serializable()]
public sealed class SchemaCorpus : IDeserializationCallback {

  // NODE KINDS

  /// <summary>
  /// Node returned upon absence of nodes.
  /// </summary>
  /// <remarks>
  /// Equals to -1.
  /// </remarks>
  public const int NIL_NODE = -1;
  /// <summary>
  /// Name value denoting absence of name.
  /// </summary>
  /// <remarks>
  /// Equals to 0.
  /// </remarks>
  public const int NIL_NAME = 0;
  /// <summary>
  /// Integer denoting absence of value.
  /// </summary>
  /// <remarks>
  /// Equals to -1.
  /// </remarks>
  public const int NIL_VALUE = -1;

  internal const int EMPTY_STRING = 0;
  /// <summary>
  /// Variant value for <see langword="true"/> (1).
  /// </summary>
  internal const int TRUE_VALUE = 1;
  /// <summary>
  /// Variant value for <see langword="false"/> (0).
  /// </summary>
  internal const int FALSE_VALUE = 0;

  /// <summary>
  /// Value for maximum occurrence representing unlimited occurrence.
  /// </summary>
  /// <remarks>
  /// Equals to -1, an arbitrary value representing unlimited occurrence but can be distinguished with other values.
  /// This value applies to <see cref="getMinOccursOfParticle"/> and <see cref="getMaxOccursOfParticle"/>.
  /// </remarks>
  public const int UNBOUNDED_OCCURS = -1;

  // CONSTRAINT_KIND
  /// <summary>
  /// Value denoting no constraint.
  /// </summary>
  /// <remarks>
  /// Equals to 0.
  /// </remarks>
  public const int CONSTRAINT_NONE = 0;
  /// <summary>
  /// Value denoting default constraint.
  /// </summary>
  /// <remarks>
  /// Equals to 1.
  /// </remarks>
  public const int CONSTRAINT_DEFAULT = 1;
  /// <summary>
  /// Value denoting fixed constraint.
  /// </summary>
  /// <remarks>
  /// Equals to 2.
  /// </remarks>
  public const int CONSTRAINT_FIXED = 2;

  // WHITESPACE_FACET_KINDS
  /// <summary>
  /// Value denoting absence of whitespace facet.
  /// </summary>
  /// <remarks>
  /// Equals to -1.
  /// </remarks>
  public const int WHITESPACE_ABSENT = -1;
  /// <summary>
  /// Value denoting whitespace facet preserve.
  /// </summary>
  /// <remarks>
  /// Equals to 0.
  /// </remarks>
  public const int WHITESPACE_PRESERVE = 0;
  /// <summary>
  /// Value denoting whitespace facet replace.
  /// </summary>
  /// <remarks>
  /// Equals to 1.
  /// </remarks>
  public const int WHITESPACE_REPLACE = 1;
  /// <summary>
  /// Value denoting whitespace facet collapse.
  /// </summary>
  /// <remarks>
  /// Equals to 2.
  /// </remarks>
  public const int WHITESPACE_COLLAPSE = 2;

  // VARIANT_TYPES

  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of name type.
  /// </summary>
  public const int VARIANT_NAME = 0;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of string type.
  /// </summary>
  public const int VARIANT_STRING = 1;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of float type.
  /// </summary>
  public const int VARIANT_FLOAT = 2;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of double type.
  /// </summary>
  public const int VARIANT_DOUBLE = 3;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of decimal type.
  /// </summary>
  public const int VARIANT_DECIMAL = 4;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of int type.
  /// </summary>
  public const int VARIANT_INT = 5;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of long type.
  /// </summary>
  public const int VARIANT_LONG = 6;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of datetime type.
  /// </summary>
  public const int VARIANT_DATETIME = 7;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of duration type.
  /// </summary>
  public const int VARIANT_DURATION = 8;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of binary type.
  /// </summary>
  public const int VARIANT_BINARY = 9;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of qname type.
  /// </summary>
  public const int VARIANT_QNAME = 10;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of boolean type.
  /// </summary>
  public const int VARIANT_BOOLEAN = 11;
  /// <summary>
  /// Value of <see cref="getTypeOfVariant"/> denoting values of native type.
  /// </summary>
  public const int VARIANT_NATIVE_TYPE = 12;

  // ELEMENT_CONTENT_CLASSES

  /// <summary>
  /// Value of short variant of element content class denoting an absent value.
  /// </summary>
  internal const int CONTENT_ABSENT = -2;
  /// <summary>
  /// Value of short variant of element content class denoting an invalid value.
  /// </summary>
  internal const int CONTENT_INVALID = -1;
  /// <summary>
  /// Value denoting empty content.
  /// </summary>
  public const int CONTENT_EMPTY = 0;
  /// <summary>
  /// Value denoting simple content.
  /// </summary>
  public const int CONTENT_SIMPLE = 1;
  /// <summary>
  /// Value denoting mixed content.
  /// </summary>
  public const int CONTENT_MIXED = 2;
  /// <summary>
  /// Value denoting element-only content.
  /// </summary>
  public const int CONTENT_ELEMENT_ONLY = 3;

  // TERM_TYPES

  /// <summary>
  /// Value of short variant of term type denoting an absent value.
  /// </summary>
  internal const int TERM_TYPE_ABSENT = -2;
  /// <summary>
  /// Value of short variant of term type denoting an invalid value.
  /// </summary>
  internal const int TERM_TYPE_INVALID = -1;
  /// <summary>
  /// Value representing a term of group type
  /// </summary>
  /// <remarks>
  /// 0.
  /// </remarks>
  public const int TERM_TYPE_GROUP = 0;
  /// <summary>
  /// Value representing a term of wildcard type
  /// </summary>
  /// <remarks>
  /// 1.
  /// </remarks>
  public const int TERM_TYPE_WILDCARD = 1;
  /// <summary>
  /// Value representing a term of element type
  /// </summary>
  /// <remarks>
  /// 2.
  /// </remarks>
  public const int TERM_TYPE_ELEMENT = 2;

  // group compository types
  /// <summary>
  /// Value of compositor denoting xs:all.
  /// </summary>
  public const int GROUP_ALL = 0;
  /// <summary>
  /// Value of compositor denoting xs:choice.
  /// </summary>
  public const int GROUP_CHOICE = 1;
  /// <summary>
  /// Value of compositor denoting xs:sequence.
  /// </summary>
  public const int GROUP_SEQUENCE = 2;

  // WC_CONSTRAINT_KIND
  /// <summary>
  /// Value of short variant of wildcard constraint kind denoting an invalid value.
  /// </summary>
  internal const int WC_TYPE_INVALID = -1;
  /// <summary>
  /// Value of xs:any type wildcard.
  /// </summary>
  /// <remarks>
  /// 0.
  /// </remarks>
  public const int WC_TYPE_ANY = 0;
  /// <summary>
  /// Value of xs:any with not attribute wildcard type.
  /// </summary>
  /// <remarks>
  /// 1.
  /// </remarks>
  public const int WC_TYPE_NOT = 1;
  /// <summary>
  /// Value of xs:any with namespace list wildcard type.
  /// </summary>
  /// <remarks>
  /// 2.
  /// </remarks>
  public const int WC_TYPE_NAMESPACES = 2;

  // WC_PROCESS_TYPE
  /// <summary>
  /// Value of short variant of wildcard process contents type denoting invalid value.
  /// </summary>
  internal const int WC_PROCESS_INVALID = -1;
  /// <summary>
  /// Value of wildcard process contents type denoting skip.
  /// </summary>
  /// <remarks>
  /// 0.
  /// </remarks>
  public const int WC_PROCESS_SKIP = 0;
  /// <summary>
  /// Value of wildcard process contents type denoting lax.
  /// </summary>
  /// <remarks>
  /// 1.
  /// </remarks>
  public const int WC_PROCESS_LAX = 1;
  /// <summary>
  /// Value of wildcard process contents type denoting strict.
  /// </summary>
  /// <remarks>
  /// 2.
  /// </remarks>
  public const int WC_PROCESS_STRICT = 2;

  // XSD element and type node kinds
  internal const int TYPE_MASK = 256;
  internal const int INODE_MASK = 512;
  internal const int XBRL_MASK = 1024;
  internal const int INIT_MASK = 2048;
  /// <summary>
  /// Value of node type denoting schema node type.
  /// </summary>
  public const int SCHEMA_NODE = 1;
  /// <summary>
  /// Value of node type denoting a namespace declaration.
  /// </summary>
  public const int NAMESPACE_NODE = 2;
  /// <summary>
  /// Value of node type denoting element declaration node type.
  /// </summary>
  public const int ELEMENT_NODE = INODE_MASK | 1;
  /// <summary>
  /// Value of node type denoting attribute declaration node type.
  /// </summary>
  public const int ATTRIBUTE_NODE = INODE_MASK | 2;
  /// <summary>
  /// Value of node type denoting simple type definition.
  /// </summary>
  public const int SIMPLE_TYPE_NODE = TYPE_MASK | 1;
  /// <summary>
  /// Value of node type denoting complex type definition.
  /// </summary>
  public const int COMPLEX_TYPE_NODE = TYPE_MASK | 2;
  /// <summary>
  /// Value of node type denoting particle.
  /// </summary>
  /// <remarks>
  /// 3.
  /// </remarks>
  public const int PARTICLE_NODE = 3;
  /// <summary>
  /// Value of node type denoting group.
  /// </summary>
  /// <remarks>
  /// 4.
  /// </remarks>
  public const int GROUP_NODE = 4;
  /// <summary>
  /// Value of node type denoting wildcard.
  /// </summary>
  /// <remarks>
  /// 5.
  /// </remarks>
  public const int WILDCARD_NODE = 5;
  /// <summary>
  /// Value of node type denoting attribute use.
  /// </summary>
  /// <remarks>
  /// 6.
  /// </remarks>
  public const int ATTRIBUTE_USE_NODE = 6;
  /// <summary>
  /// Value of node type denoting native type.
  /// </summary>
  /// <remarks>
  /// 7.
  /// </remarks>
  public const int NATIVE_TYPE_NODE = 7;
  /// <summary>
  /// Value of node type denoting parameter specification.
  /// </summary>
  /// <remarks>
  /// 8.
  /// </remarks>
  public const int PARAM_NODE = 8;
  /// <summary>
  /// Value of node type denoting opaque node.
  /// </summary>
  /// <remarks>
  /// 9.
  /// </remarks>
  public const int OPAQUE_NODE = 9;
  /// <summary>
  /// Value of node type denoting role type declaration.
  /// </summary>
  public const int XBRL_ROLE_TYPE_NODE = XBRL_MASK | 1;
  /// <summary>
  /// Value of node type denoting arc role type declaration.
  /// </summary>
  public const int XBRL_ARCROLE_TYPE_NODE = XBRL_MASK | 2;

  /// <summary>
  /// Variety of simple type UR.
  /// </summary>
  public const int UR_SIMPLE_TYPE = 1;
  /// <summary>
  /// Variety of simple type atomic.
  /// </summary>
  public const int ATOMIC_SIMPLE_TYPE = 2;
  /// <summary>
  /// Variety of simple type list.
  /// </summary>
  public const int LIST_SIMPLE_TYPE = 3;
  /// <summary>
  /// Variety of simple type union.
  /// </summary>
  public const int UNION_SIMPLE_TYPE = 4;

  private const String XMLSCHEMA_INSTANCE_URI = "http://www.w3.org/2001/XMLSchema-instance";

  private const int INAMES_INITIAL = 1024;
  private const int IFIXTURES_INITIAL = 1024;

  private const int GD_ELEMS_MAP_OFFSET = 0;
  private const int GD_ATTRS_MAP_OFFSET = 1;
  private const int GD_TYPES_MAP_OFFSET = 2;
  private const int GD_FRAGMENT_ELEMS_MAP_OFFSET = 3;
  private const int GD_MAP_UNIT_SIZE = 4;

  ///////////////////////////////////////////////////////////////
  // repository
  // status fields
  internal int[] m_schemas;
  internal int[] m_nodes;
  internal String[] m_names;
  internal String[] m_strings;
  internal int[] m_ints;
  internal float[] m_floats;
  internal double[] m_doubles;
  internal Decimal[] m_decimals;
  internal long[] m_longs;
  internal XSDateTime[] m_datetimes;
  internal XSDuration[] m_durations;
  internal sbyte[][] m_binaries;
  internal int[] m_qnames;
  internal int[] m_variantTypes;
  internal int[] m_variants;
  internal int m_n_elems;
  internal int m_n_attrs;
  internal int m_n_types;
  internal int m_n_groups;

  // inodes
  internal int[] m_inodes;
  internal String[] m_inames;
  private int[] m_ifixtures;

  [NonSerialized()] private SimpleTypeValidator m_simpleTypeValidator;

  private Hashtable[][] m_globalDirectory;
  internal bool m_fragmentSupport;
  /// <summary>
  /// Gets a SimpleTypeValidator object.
  /// </summary>
  public SimpleTypeValidator SimpleTypeValidator {
    get {
      return m_simpleTypeValidator;
    }
  }

  ///////////////////////////////////////////////////////////////
  // ctor
  /// <summary>
  /// Constructs a SchemaCorpus object.
  /// </summary>
  public SchemaCorpus() {}

  /// <summary>
  /// Copy constructor. It sends every table through the main constructor with its full length, so
  /// the copy gets its own arrays. Derived tables such as inodes and directories are rebuilt, not
  /// shared.
  /// </summary>
  internal SchemaCorpus(SchemaCorpus corpus) : this(corpus.m_schemas, corpus.m_schemas.Length,
         corpus.m_nodes, corpus.m_nodes.Length,
         corpus.m_names, corpus.m_names.Length,
         corpus.m_strings, corpus.m_strings.Length,
         corpus.m_ints, corpus.m_ints.Length,
         corpus.m_floats, corpus.m_floats.Length,
         corpus.m_doubles, corpus.m_doubles.Length,
         corpus.m_decimals, corpus.m_decimals.Length,
         corpus.m_longs, corpus.m_longs.Length,
         corpus.m_datetimes, corpus.m_datetimes.Length,
         corpus.m_durations, corpus.m_durations.Length,
         corpus.m_binaries, corpus.m_binaries.Length,
         corpus.m_qnames, corpus.m_qnames.Length,
         corpus.m_variantTypes, corpus.m_variants, corpus.m_variantTypes.Length,
         corpus.m_n_elems, corpus.m_n_attrs, corpus.m_n_types, corpus.m_n_groups,
         corpus.m_fragmentSupport) {}


  /// <summary>
  /// The count parameters let a builder pass buffers longer than their used part. Only the first n
  /// entries of each table are kept.
  /// </summary>
  internal SchemaCorpus(int[] schemas, int n_schemas,
           int[] nodes, int n_nodes,
           String[] names, int n_names,
           String[] strings, int n_strings,
           int[] ints, int n_ints,
           float[] floats, int n_floats,
           double[] doubles, int n_doubles,
           Decimal[] decimals, int n_decimals,
           long[] longs, int n_longs,
           XSDateTime[] datetimes, int n_datetimes,
           XSDuration[] durations, int n_durations,
           sbyte[][] binaries, int n_binaries,
           int[] qnames, int n_qnames,
           int[] variantTypes, int[] variants, int n_variants,
           int n_elems, int n_attrs, int n_types, int n_groups, bool fragmentSupport) {

    // dup tables
    // schemas
    m_schemas = new int[n_schemas];    Array.Copy(schemas, 0, m_schemas, 0, n_schemas);
    // nodes
    m_nodes = new int[n_nodes];        Array.Copy(nodes, 0, m_nodes, 0, n_nodes);
    // names
    m_names = new String[n_names];     Array.Copy(names, 0, m_names, 0, n_names);
    // strings
    m_strings = new String[n_strings]; Array.Copy(strings, 0, m_strings, 0, n_strings);
    // ints
    m_ints = new int[n_ints];          Array.Copy(ints, 0, m_ints, 0, n_ints);
    // floats
    m_floats = new float[n_floats];              Array.Copy(floats, 0, m_floats, 0, n_floats);
    // doubles
    m_doubles = new double[n_doubles];           Array.Copy(doubles, 0, m_doubles, 0, n_doubles);
    // decimals
    m_decimals = new Decimal[n_decimals];        Array.Copy(decimals, 0, m_decimals, 0, n_decimals);
    // longs
    m_longs = new long[n_longs];       Array.Copy(longs, 0, m_longs, 0, n_longs);
    // datetimes
    m_datetimes = new XSDateTime[n_datetimes];   Array.Copy(datetimes, 0, m_datetimes, 0, n_datetimes);
    // durations
    m_durations = new XSDuration[n_durations];   Array.Copy(durations, 0, m_durations, 0, n_durations);
    // binaries
    m_binaries = new sbyte[n_binaries][];        Array.Copy(binaries, 0, m_binaries, 0, n_binaries);
    // qnames
    m_qnames = new int[n_qnames];      Array.Copy(qnames, 0, m_qnames, 0, n_qnames);

    // variants
    m_variants = new int[n_variants];            Array.Copy(variants, 0, m_variants, 0, n_variants);
    // m_variantTypes and m_variants are parallel arrays indexed by variant. Both use n_variants so
    // they stay the same length.
    m_variantTypes = new int[n_variants];        Array.Copy(variantTypes, 0, m_variantTypes, 0, n_variants);

    m_n_elems = n_elems;
    m_n_attrs = n_attrs;
    m_n_types = n_types;
    m_n_groups = n_groups;

    // Must run before the directory is built and before any lookup, because it writes inode ids
    // into node word +6.
    computeINodes();

    m_simpleTypeValidator = new SimpleTypeValidator(this);
    // m_fragmentSupport is set before computeGlobalDirectory, which reads it to decide whether to
    // fill the fragment element tables.
    m_fragmentSupport = fragmentSupport;
    computeGlobalDirectory();

  }

  /// <summary>
  /// Builds four lookup tables per namespace of each schema: global elements, global attributes,
  /// types and non-global elements. Each table is a Hashtable keyed by local name. The name lookups
  /// index this by the schema serial in node word +1 and the namespace index in word +2. The schema
  /// at position sx must therefore have serial sx, and the namespace at position nx must have index
  /// nx.
  /// </summary>
  private void computeGlobalDirectory() {
    int n_schemas = getSchemaCount();
    m_globalDirectory = new Hashtable[n_schemas][];
    for (int sx = 0; sx < n_schemas; sx++) {
      int schema = getSchema(sx);
      int n_namespaces = getNamespaceCountOfSchema(schema);
      // Four slots per namespace, at 4 * nx plus the GD_*_OFFSET constant. With 3 namespaces the
      // array has 12 entries, and namespace 2's type table is at slot 10.
      m_globalDirectory[sx] = new Hashtable[4 * n_namespaces];
      for (int nx = 0; nx < n_namespaces; nx++) {
        int ns = getNamespaceOfSchema(schema, nx);
        Hashtable tblElem = new Hashtable();
        m_globalDirectory[sx][GD_ELEMS_MAP_OFFSET + 4 * nx] = tblElem;
        int n_elems = getElemCountOfNamespace(ns);
        for (int ex = 0; ex < n_elems; ex++) {
          int elem = getElemOfNamespace(ns, ex);
          // If two declarations share a local name, the later one overwrites the earlier in the
          // table.
          tblElem[getNameOfElem(elem)] = elem;
        }
        Hashtable tblAttr = new Hashtable();
        m_globalDirectory[sx][GD_ATTRS_MAP_OFFSET + 4 * nx] = tblAttr;
        int n_attrs = getAttrCountOfNamespace(ns);
        for (int ax = 0; ax < n_attrs; ax++) {
          int attr = getAttrOfNamespace(ns, ax);
          tblAttr[getNameOfAttr(attr)] = attr;
        }
        Hashtable tblType = new Hashtable();
        m_globalDirectory[sx][GD_TYPES_MAP_OFFSET + 4 * nx] = tblType;
        int n_types = getTypeCountOfNamespace(ns);
        for (int tx = 0; tx < n_types; tx++) {
          int type = getTypeOfNamespace(ns, tx);
          tblType[getNameOfType(type)] = type;
        }
        // Without fragment support the fourth slot stays null. getElemOfNamespace only reads it
        // when both its flag and m_fragmentSupport are set.
        Hashtable tblFelem = null;
        if (m_fragmentSupport) {
          tblFelem = new Hashtable();
          String nsname = getNameOfNamespace(ns);
          // The scan covers only this schema's node range: up to the next schema's start, or the
          // end of m_nodes for the last schema.
          int kx_end = sx < n_schemas - 1 ? getSchema(sx + 1) : m_nodes.Length;
          for (int kx = schema; kx < kx_end;) {
            // Reference comparison works here because all names in m_names are interned. Only
            // local (non-global) elements of this namespace are collected.
            if ((m_nodes[kx] == ELEMENT_NODE) &&
                Object.ReferenceEquals(nsname, getTargetNamespaceNameOfElem(kx)) &&
                !isGlobalElement(kx)) {
              tblFelem[getNameOfElem(kx)] = kx;
            }
            // This scan walks every node of the schema, so it advances by each node's size rather
            // than by one.
            kx += _getNodeSize(kx, m_nodes);
          }
        }
        m_globalDirectory[sx][GD_FRAGMENT_ELEMS_MAP_OFFSET + 4 * nx] = tblFelem;
      }
    }
  }

  private void computeINodes() {

    // Builds the inode table: six ints per element or attribute declaration. Element inodes come
    // first, in node order, and attribute inodes follow from offset m_n_elems * 6. The layout is
    // name slot, namespace slot (both into m_inames), node words +4, +5 and +9, and the fixture
    // offset into m_ifixtures.
    m_inodes = new int[(m_n_elems + m_n_attrs) * 6];
    m_inames = new String[INAMES_INITIAL];
    // Slot 0 stays null so that a zero name index means no name. Slot 1 holds the XML Schema
    // namespace up front, so declarations in that namespace reuse it.
    m_inames[0] = null;
    m_inames[1] = "http://www.w3.org/2001/XMLSchema";
    // Offset 0 in m_ifixtures is a sentinel. An inode whose fixture offset is 0 has no required
    // attributes, so real records start at 1.
    m_ifixtures = new int[IFIXTURES_INITIAL]; m_ifixtures[0] = 0;

    int elem_count = 0, inodes_p = 0, attr_inodes_p = 0;
    int attr_inodes_base = m_n_elems * 6;
    // inames_p is the last used slot of m_inames, not the count. It starts at 1 because slots 0
    // and 1 are already filled.
    int inames_p = 1, ifixtures_p = 1;
    for (int p = 0, p_end = m_nodes.Length; p < p_end;) {
      int node = m_nodes[p];
      if ((node & INODE_MASK) != 0) {
        // computing cinode
        bool isElem = (node == ELEMENT_NODE);
        // Elements and attributes take separate counters, so an attribute's inode slot does not
        // depend on how many elements come before it. With 10 elements, the first attribute lands
        // at 60 and gets inode id 10.
        int iinodes_p = isElem ? inodes_p++ * 6 : attr_inodes_base + attr_inodes_p++ * 6;
        // The count passed is inames_p + 1, so slots 0..inames_p are searched and a new name goes
        // into slot inames_p + 1. Keeping the maximum afterwards handles both a hit, which returns
        // an older slot, and a miss, which returns the new slot.
        int iname_p = internIName(m_names[m_nodes[p + 1]], inames_p + 1);
        inames_p = iname_p > inames_p ? iname_p : inames_p;
        int tiname_p = internIName(m_names[m_nodes[p + 2]], inames_p + 1);
        inames_p = tiname_p > inames_p ? tiname_p : inames_p;
        m_inodes[iinodes_p] = iname_p;
        m_inodes[iinodes_p + 1] = tiname_p;

        m_inodes[iinodes_p + 2] = m_nodes[p + 4];
        m_inodes[iinodes_p + 3] = m_nodes[p + 5];
        m_inodes[iinodes_p + 4] = m_nodes[p + 9];
        // fix_p stays 0, the sentinel, for attributes and for elements with no required attribute
        // uses.
        int fix_p = 0;
        if (isElem) {
          int n_auses;
          if ((n_auses = getAttrUseCountOfElem(p)) > 0) {
            // Only required attribute uses go into the fixture record. Optional ones are skipped,
            // so r_n_auses can be smaller than n_auses or zero.
            SchemaStruct.IntBuffer attrvec = new SchemaStruct.IntBuffer();
            int r_n_auses = 0;
            for (int ax = 0; ax < n_auses; ax++) {
              int atuse = getAttrUseOfElem(p, ax);
              if (isRequiredAttrUse(atuse)) {
                attrvec.append(getAttrOfAttrUse(atuse));
                r_n_auses++;
              }
            }
            // A record is count followed by one entry per required attribute. For 3 required uses
            // it takes 4 ints.
            if (r_n_auses > 0) {
              int siz_fix = r_n_auses + 1;
              // Grows by doubling while keeping the entries written so far. The record is written
              // right after this, so there must be room for all siz_fix ints.
              if (ifixtures_p + siz_fix > m_ifixtures.Length) {
                int [] grown_ifixtures = new int[2 * m_ifixtures.Length];
                Array.Copy(m_ifixtures, 0, grown_ifixtures, 0, ifixtures_p);
                m_ifixtures = grown_ifixtures;
              }
              fix_p = ifixtures_p;
              m_ifixtures[ifixtures_p++] = r_n_auses;
              for (int ax = 0; ax < r_n_auses; ax++) {
                // These entries are still attribute declaration node indexes at this point. The
                // relink pass after the walk turns them into inode ids.
                m_ifixtures[ifixtures_p++] = attrvec.intAt(ax);
              }
            }
          }
        }
        m_inodes[iinodes_p + 5] = fix_p;
        // Stores the inode id back into node word +6 of the declaration. For example, the third
        // element gets 12 / 6 = 2. This in-place write is why the constructors copy the node table
        // first.
        m_nodes[p + 6] = iinodes_p / 6;
        elem_count++;
      }
      // Declarations are reached only by walking node by node with their sizes. A wrong size in
      // _getNodeSize would misalign every later node.
      p += _getNodeSize(p, m_nodes);
    }

    // trim names
    int rinames_size = inames_p + 1;
    String[] new_inames = new string[rinames_size];
    Array.Copy(m_inames, 0, new_inames, 0, rinames_size);
    m_inames = new_inames;
    int[] new_ifixtures = new int[ifixtures_p];
    Array.Copy(m_ifixtures, 0, new_ifixtures, 0, ifixtures_p);
    m_ifixtures = new_ifixtures;

    // relink inodes references in ifixtures
    for (int p = 0; p < m_ifixtures.Length;) {
      // Starts at offset 0, where the sentinel count 0 makes the first step skip nothing and move
      // on to the first real record.
      int n_auses = m_ifixtures[p++];
      for (int ax = 0; ax < n_auses; ax++) {
        int attr = m_ifixtures[p + ax];
        // Replaces the attribute node index with that attribute's inode id, read from node word +6
        // set above.
        m_ifixtures[p + ax] = m_nodes[attr + 6];
      }
      p += n_auses;
    }
  }

  /// <summary>
  /// Looks up a name in m_inames by reference, so it relies on every name being interned. Equal
  /// text held in a different string object would get a second slot. It returns the existing slot
  /// or the slot it wrote.
  /// </summary>
  private int internIName(String iname, int n_inames) {
    for (int i = 0; i < n_inames; i++) {
      if (Object.ReferenceEquals(m_inames[i], iname)) {
        return i; // already interned
      }
    }
    // Doubles the array before writing at n_inames when that slot is past the end.
    if (n_inames >= m_inames.Length) {
      String[] new_inames = new String[2 * m_inames.Length];
      Array.Copy(m_inames, 0, new_inames, 0, m_inames.Length);
      m_inames = new_inames;
    }
    m_inames[n_inames] = iname;
    return n_inames++;
  }

  /////////////////////////////////////////////////////////////////////
  // schemas

  /// <summary>
  /// Gets a schema node.
  /// </summary>
  /// <returns>schemas.</returns>
  public int getSchema() {
    return _getSchema(0, m_schemas);
  }
  internal static int _getSchema(int[] schemas) {
    return _getSchema(0, schemas);
  }

  /// <summary>
  /// Gets a schema at index i.
  /// </summary>
  /// <param name ="i">the index of schemas.</param>
  /// <returns>schemas.</returns>
  public int getSchema(int i) {
    int n_schemas = getSchemaCount();
    if (i >= n_schemas || i < 0) {
      // Error 4 carries the bad index and the valid range 0..n-1 as message arguments.
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_schemas - 1).ToString() });
    }
    return _getSchema(i, m_schemas);
  }

  internal static int _getSchema(int i, int[] schemas) {
    // Skips the count word at [0]. Schema 0 starts at schemas[1].
    return schemas[i + 1];
  }

  /// <summary>
  /// Gets the schema containing a node.
  /// </summary>
  /// <param name ="nd">the index of the node.</param>
  /// <returns>schema node.</returns>
  public int getSchemaOfNode(int nd) {
    return _getSchemaOfNode(nd, m_schemas);
  }

  /// <summary>
  /// m_schemas holds the schema count at [0] and the start node of schema i at [1 + i]. With one
  /// schema, or for NIL_NODE, this returns that first schema's start without searching.
  /// </summary>
  private static int _getSchemaOfNode(int nd, int[] schemas) {
    int n_schemas = schemas[0];
    if (n_schemas > 1 && nd != NIL_NODE) {
      for (int schema = 0; schema < n_schemas; schema++) {
        if (nd < schemas[1 + schema]) {
          return schemas[schema]; // found
        }
      }
      return schemas[n_schemas]; // _getSchema(n_schemas, schemas)
    }
    else {
      return schemas[1]; // _getSchema(0, schemas)
    }
  }

  /// <summary>
  /// Gets the count of schemas.
  /// </summary>
  /// <returns>the count of schemas.</returns>
  public int getSchemaCount() {
    return _getSchemaCount(m_schemas);
  }

  private static int _getSchemaCount(int[] schemas) {
    return schemas[0];
  }

  /// <summary>
  /// Gets nodes array.
  /// </summary>
  internal int[] Nodes {
    get {
      return m_nodes;
    }
  }

  internal int TotalElemCount {
    get {
      return m_n_elems;
    }
  }

  internal int TotalAttrCount {
    get {
      return m_n_attrs;
    }
  }

  internal int TotalTypeCount {
    get {
      return m_n_types;
    }
  }

  internal int TotalGroupCount {
    get {
      return m_n_groups;
    }
  }

  internal bool FragmentSupport {
    get {
      return m_fragmentSupport;
    }
  }
  /////////////////////////////////////////////////////////////////////
  // nodes

  /// <summary>
  /// Gets a node type of a node.
  /// </summary>
  /// <param name ="nd">the index of the node.</param>
  /// <returns>node type.</returns>
  public int getNodeType(int nd) {
    return m_nodes[nd];
  }

  // returns -1 for NIL_NODE
  internal static int _getNodeSize(int nd, int[] nodes) {
    if (nd != NIL_NODE) {
      switch (nodes[nd]) {
      case SCHEMA_NODE: return _getSizeOfSchema(nd, nodes);
      case NAMESPACE_NODE: return _getSizeOfNamespace(nd, nodes);
      case ELEMENT_NODE: return _getSizeOfElem(nd, nodes);
      case ATTRIBUTE_NODE: return 12;
      case SIMPLE_TYPE_NODE: return _getSizeOfSimpleType(nd, nodes);
      case COMPLEX_TYPE_NODE: return 16;
      case PARTICLE_NODE: return 11;
      case GROUP_NODE: return _getSizeOfGroup(nd, nodes);
      case WILDCARD_NODE: return _getSizeOfWildcard(nd, nodes);
      case ATTRIBUTE_USE_NODE: return 7;
      case NATIVE_TYPE_NODE: return 6;
      case OPAQUE_NODE: return _getSizeOfOpaque(nd, nodes);
      case XBRL_ROLE_TYPE_NODE: return _getSizeOfRoleType(nd, nodes);
      case XBRL_ARCROLE_TYPE_NODE: return _getSizeOfArcroleType(nd, nodes);
      }
    }
    // NIL_NODE and unknown node kinds give NIL_VALUE (-1). A walker adding that would step
    // backward.
    return NIL_VALUE;
  }

  // schema structure ///////////////////////////////////////////////////////
  private static int _getSizeOfSchema(int schema, int[] nodes) {
    // Schema layout: +1 serial, +2 target namespace name index, +3 flags, +4..+7 counts of
    // elements, attributes, types and namespaces, and from +8 the node lists in that order. With 2
    // elements, 1 attribute, 3 types and 1 namespace the size is 8 + 7 = 15.
    return (8 +
     _getElemCountOfSchema(schema, nodes) +
     _getAttrCountOfSchema(schema, nodes) +
     _getTypeCountOfSchema(schema, nodes) +
     _getNamespaceCountOfSchema(schema, nodes));
  }

  /// <summary>
  /// Gets a target namespace of schema schema.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <returns>namespace name.</returns>
  public String getTargetNamespaceOfSchema(int schema) {
    return m_names[m_nodes[schema + 2]];
  }

  internal static int _getTargetNamespaceOfSchema(int schema, int[] nodes) {
    return nodes[schema + 2];
  }

  /// <summary>
  /// Whether schema is XBRL Aware.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <returns>boolean whether schema is XBRL aware</returns>
  public bool isXBRLAwareSchema(int schema) {
    // Flag bit 1 of word +3 marks an XBRL-aware schema. Bit 2, checked below, marks native-type
    // awareness.
    return (1 == (m_nodes[schema + 3] & 1));
  }

  /// <summary>
  /// Whether schema is NativeType Aware.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <returns>boolean whether schema is nativetype aware</returns>
  public bool isNativeTypeAwareSchema(int schema) {
    return (2 == (m_nodes[schema + 3] & 2));
  }

  /// <summary>
  /// Gets number of element declarations.
  /// </summary>
  /// <param name ="schema">the index of schemas.</param>
  /// <returns>element declarations</returns>
  public int getElemCountOfSchema(int schema) {
    return _getElemCountOfSchema(schema, m_nodes);
  }

  internal static int _getElemCountOfSchema(int schema, int[] nodes) {
    return nodes[schema + 4];
  }

  internal int getElemOfSchema(int schema, int i) {
    int n_elem = _getElemCountOfSchema(schema, m_nodes);
    if (i < 0 || i >= n_elem) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_elem - 1).ToString() });
    }
    // Element list starts right after the 8-word header, so element i is at schema + 8 + i.
    return m_nodes[schema + 8 + i];
  }

  internal int getElemOfSchema(int schema, String namespaceName, String name) {
    return _getElemOfSchema(schema, namespaceName, name, m_nodes, m_names);
  }

  internal static int _getElemOfSchema(int schema, String namespaceName, String name, int[] nodes, String[] names) {
    int ns = _getNamespaceOfSchema(schema, namespaceName, nodes, names);
    if (ns != NIL_NODE) {
      int elem = _getElemOfNamespace(ns, name, nodes, names);
      if (elem != NIL_NODE) {
        return elem;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets number of attribute declarations.
  /// </summary>
  /// <param name ="schema">the index of schemas.</param>
  /// <returns>number of attribute declarations</returns>
  public int getAttrCountOfSchema(int schema) {
    return _getAttrCountOfSchema(schema, m_nodes);
  }

  internal static int _getAttrCountOfSchema(int schema, int[] nodes) {
    return nodes[schema + 5];
  }

  internal static int _getAttrOfSchema(int schema, String namespaceName, String name, int[] nodes, String[] names) {
    int ns = _getNamespaceOfSchema(schema, namespaceName, nodes, names);
    if (ns != NIL_NODE) {
      int attr = _getAttrOfNamespace(ns, name, nodes, names);
      if (attr != NIL_NODE) {
        return attr;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets number of type definitions.
  /// </summary>
  /// <param name ="schema">the index of schemas.</param>
  /// <returns>number of type definitions</returns>
  public int getTypeCountOfSchema(int schema) {
    return m_nodes[schema + 6];
  }

  internal static int _getTypeCountOfSchema(int schema, int[] nodes) {
    return nodes[schema + 6];
  }

  internal int getTypeOfSchema(int schema, String namespaceName, String name) {
    return _getTypeOfSchema(schema, namespaceName, name, m_nodes, m_names);
  }

  internal static int _getTypeOfSchema(int schema, String namespaceName, String name, int[] nodes, String[] names) {
    int ns = _getNamespaceOfSchema(schema, namespaceName, nodes, names);
    if (ns != NIL_NODE) {
      int tp = _getTypeOfNamespace(ns, name, nodes, names);
      if (tp != NIL_NODE) {
        return tp;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets type definition at index i.
  /// </summary>
  /// <param name ="schema">the index of schemas.</param>
  /// <param name ="i">index</param>
  /// <returns>type definition</returns>
  public int getTypeOfSchema(int schema, int i) {
    return _getTypeOfSchema(schema, i, m_nodes);
  }

  internal static int _getTypeOfSchema(int schema, int i, int[] nodes) {
    int n_types = _getTypeCountOfSchema(schema, nodes);
    if (i < 0 || i >= n_types) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_types - 1).ToString() });
    }
    int n_elems = _getElemCountOfSchema(schema, nodes);
    int n_attrs = _getAttrCountOfSchema(schema, nodes);
    // Types follow the element and attribute lists. Skipping both counts gives the first type
    // slot.
    return nodes[schema + 8 + n_elems + n_attrs + i];
  }

  /// <summary>
  /// Gets number of namespaces.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <returns>number of namespaces</returns>
  public int getNamespaceCountOfSchema(int schema) {
    if (schema < 0 || m_nodes[schema] != SCHEMA_NODE) {
      throw new SchemaCorpusRuntimeException(10, new String[] { schema.ToString() });
    }
    return _getNamespaceCountOfSchema(schema, m_nodes);
  }

  internal static int _getNamespaceCountOfSchema(int schema, int[] nodes) {
    return nodes[schema + 7];
  }

  /// <summary>
  /// Gets namespace node at index i.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <param name ="i">index</param>
  /// <returns>namespace declaration node index.</returns>
  public int getNamespaceOfSchema(int schema, int i) {
    if (schema < 0 || m_nodes[schema] != SCHEMA_NODE) {
      throw new SchemaCorpusRuntimeException(10, new String[] { schema.ToString() });
    }
    return _getNamespaceOfSchema(schema, i, m_nodes);
  }

  private static int _getNamespaceOfSchema(int schema, int i, int[] nodes) {
    int n_ns = nodes[schema + 7];
    if (i < 0 || i >= n_ns) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_ns - 1).ToString() });
    }
    // Namespace nodes come last in the schema header lists, after elements, attributes and types.
    return nodes[schema +
      8 +
      nodes[schema + 4] +
      nodes[schema + 5] +
      nodes[schema + 6] + i];
  }

  /// <summary>
  /// Gets namespace node whose name is namespaceName.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <param name ="namespaceName">namespace name.</param>
  /// <returns>namespace declaration node index or -1 if not exist.</returns>
  public int getNamespaceOfSchema(int schema, String namespaceName) {
    // Interned so that the == comparison on strings in the search below matches names from
    // m_names.
    if (namespaceName != null) {
      namespaceName = String.Intern(namespaceName);
    }
    return _getNamespaceOfSchema(schema, namespaceName, m_nodes, m_names);
  }

  internal static int _getNamespaceOfSchema(int schema, String namespaceName, int[] nodes,
        String[] names) {
    int ns_count = nodes[schema + 7];
    for (int i = 0; i < ns_count; i++) {
      int ns = nodes[schema +
          8 +
          nodes[schema + 4] +
          nodes[schema + 5] +
          nodes[schema + 6] + i];
      // String == compares text, so this match does not need the caller's string to be interned. A
      // null namespaceName matches a namespace whose name entry is null.
      if (names[nodes[ns + 1]] == namespaceName) {
        return ns;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets schema serial number.
  /// </summary>
  /// <param name ="schema">the index of the schema node.</param>
  /// <returns>schema serial number</returns>
  public int getSerialOfSchema(int schema) {
    if (schema < 0 || m_nodes[schema] != SCHEMA_NODE) {
      throw new SchemaCorpusRuntimeException(10, new String[] { schema.ToString() });
    }
    return m_nodes[schema + 1];
  }

  private static int _getSerialOfSchema(int schema, int[] nodes) {
    return nodes[schema + 1];
  }

  // namespaces structure ///////////////////////////////////////////
  private static int _getSizeOfNamespace(int ns, int[] nodes) {
    // Namespace layout: +1 name index, +2 index within its schema, +3..+8 counts of elements,
    // attributes, types, role types, arcrole types and system ids, then the lists in that order
    // from +9.
    return (9 +
     _getElemCountOfNamespace(ns, nodes) +
     _getAttrCountOfNamespace(ns, nodes) +
     _getTypeCountOfNamespace(ns, nodes) +
     _getXBRLRoleTypeCountOfNamespace(ns, nodes) +
     _getXBRLArcRoleTypeCountOfNamespace(ns, nodes) +
     _getSystemIdCountOfNamespace(ns, nodes));
  }

  /// <summary>
  /// Gets schema name node of a namespaces node.
  /// </summary>
  /// <param name ="ns">the index of the namespace.</param>
  /// <returns>namespace name.</returns>
  public String getNameOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getNameOfNamespace(ns, m_nodes, m_names);
  }

  private static String _getNameOfNamespace(int ns, int[] nodes, String[] names) {
    return names[nodes[ns + 1]];
  }

  /// <summary>
  /// Gets number of element declarations in a namespace node.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>element count</returns>
  public int getElemCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getElemCountOfNamespace(ns, m_nodes);
  }

  private static int _getElemCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 3];
  }

  /// <summary>
  /// Gets element declaration at index i
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>element node index</returns>
  public int getElemOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getElemOfNamespace(ns, i, m_nodes);
  }

  private static int _getElemOfNamespace(int ns, int i, int[] nodes) {
    return nodes[ns + 9 + i];
  }

  /// <summary>
  /// Get element declaration node whose name is name
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="name">the name of element declaration node</param>
  /// <returns>element node of index or NIL_NODE if not found</returns>
  public int getElemOfNamespace(int ns, String name) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return getElemOfNamespace(ns, name, false);
  }

  internal int getElemOfNamespace(int ns, String name, bool fragmentSupport) {
    // The schema serial and the namespace's own index together select its tables in
    // m_globalDirectory. This is a hash lookup in place of the linear list scan.
    int shx = m_nodes[_getSchemaOfNode(ns, m_schemas) + 1];
    int nsx = m_nodes[ns + 2];
    Hashtable tblElem = m_globalDirectory[shx][GD_ELEMS_MAP_OFFSET + 4 * nsx];
    if (tblElem.ContainsKey(name)) {
      return ((int)tblElem[name]);
    } else if (fragmentSupport && m_fragmentSupport) {
      Hashtable tblFElem = m_globalDirectory[shx][GD_FRAGMENT_ELEMS_MAP_OFFSET + 4 * nsx];
      if (tblFElem.ContainsKey(name)) {
        return ((int)tblFElem[name]);
      }
    }
    return NIL_NODE;
  }

  private static int _getElemOfNamespace(int ns, String name, int[] nodes, String[] names) {
    // Interned because the match below compares by reference against interned names.
    name = name != null ? String.Intern(name) : null;
    int count = _getElemCountOfNamespace(ns, nodes);
    for (int i = 0; i < count; i++) {
      int elem = _getElemOfNamespace(ns, i, nodes);
      if (Object.ReferenceEquals(_getNameOfElem(elem, nodes, names), name)) {
        return elem;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Get element declaration node whose ID is id.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="id">id of element declaration node</param>
  /// <returns>element node of index or NIL_NODE if not found</returns>
  public int getElemOfNamespaceById(int ns, String id) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    // IDs are compared by reference, so the given id is interned first. A null id matches an
    // element with a null id entry.
    id = id != null ? String.Intern(id) : null;
    for (int i = 0, n = getElemCountOfNamespace(ns); i < n; i++) {
      int elem = getElemOfNamespace(ns, i);
      if (Object.ReferenceEquals(getIdOfElem(elem), id)) {
        return elem;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets attribute declarations count.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>attribute declarations count</returns>
  public int getAttrCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getAttrCountOfNamespace(ns, m_nodes);
  }

  private static int _getAttrCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 4];
  }

  /// <summary>
  /// Gets attribute declaration at index i
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>attribute declaration node index</returns>
  public int getAttrOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getAttrOfNamespace(ns, i, m_nodes);
  }

  private static int _getAttrOfNamespace(int ns, int i, int[] nodes) {
    int n_elems = _getElemCountOfNamespace(ns, nodes);
    return nodes[ns + 9 + n_elems + i];
  }

  /// <summary>
  /// Gets attribute declaration node whose name is name
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="name">the name of attribute declaration node</param>
  /// <returns>attribute node of index or NIL_NODE if not found</returns>
  public int getAttrOfNamespace(int ns, String name) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    // Same directory lookup as for elements, with no fragment fallback. A null name makes
    // Hashtable.ContainsKey throw.
    int shx = m_nodes[_getSchemaOfNode(ns, m_schemas) + 1];
    int nsx = m_nodes[ns + 2];
    Hashtable tblAttr = m_globalDirectory[shx][GD_ATTRS_MAP_OFFSET + 4 * nsx];
    if (tblAttr.ContainsKey(name)) {
      return ((int)tblAttr[name]);
    }
    return NIL_NODE;
  }

  private static int _getAttrOfNamespace(int ns, String name, int[] nodes, String[] names) {
    int count = _getAttrCountOfNamespace(ns, nodes);
    for (int i = 0; i < count; i++) {
      int attr = _getAttrOfNamespace(ns, i, nodes);
      // Reference comparison. Callers must pass an interned name, because this helper does not
      // intern it.
      if (Object.ReferenceEquals(_getNameOfAttr(attr, nodes, names), name)) {
        return attr;
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets number of type definitions in a namespace node.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>type definitions count</returns>
  public int getTypeCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getTypeCountOfNamespace(ns, m_nodes);
  }

  private static int _getTypeCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 5];
  }

  /// <summary>
  /// Gets type definition at index i.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>type definition node index</returns>
  public int getTypeOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getTypeOfNamespace(ns, i, m_nodes);
  }

  internal static int _getTypeOfNamespace(int ns, int i, int[] nodes) {
    int n_elems = _getElemCountOfNamespace(ns, nodes);
    int n_attrs = _getAttrCountOfNamespace(ns, nodes);
    return nodes[ns + 9 + n_elems + n_attrs + i];
  }

  /// <summary>
  /// Gets type definition node whose name is name
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="name">the name of type node</param>
  /// <returns>type node of index or NIL_NODE if not found</returns>
  public int getTypeOfNamespace(int ns, String name) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    int shx = m_nodes[_getSchemaOfNode(ns, m_schemas) + 1];
    int nsx = m_nodes[ns + 2];
    Hashtable tblAttr = m_globalDirectory[shx][GD_TYPES_MAP_OFFSET + 4 * nsx];
    if (tblAttr.ContainsKey(name)) {
      return ((int)tblAttr[name]);
    }
    return NIL_NODE;
  }

  private static int _getTypeOfNamespace(int ns, String name, int[] nodes, String[] names) {
    if (name != null) {
      int count = _getTypeCountOfNamespace(ns, nodes);
      for (int i = 0; i < count; i++) {
        int type = _getTypeOfNamespace(ns, i, nodes);
        // Compares by text with Equals, so interning is not needed here. A null name returns
        // NIL_NODE without searching.
        if (name.Equals(_getNameOfType(type, nodes, names))) {
          return type;
        }
      }
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets number of roleType definitions in a namespace node.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>roleType definitions count</returns>
  public int getXBRLRoleTypeCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getXBRLRoleTypeCountOfNamespace(ns, m_nodes);
  }

  private static int _getXBRLRoleTypeCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 6];
  }

  /// <summary>
  /// Gets roleType definition at index i.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>roleType definition node index</returns>
  public int getXBRLRoleTypeOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getXBRLRoleTypeOfNamespace(ns, i, m_nodes);
  }

  private static int _getXBRLRoleTypeOfNamespace(int namespace_Renamed, int i, int[] nodes) {
    int n_roletypes = _getXBRLRoleTypeCountOfNamespace(namespace_Renamed, nodes);
    if (i < 0 || i >= n_roletypes) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_roletypes - 1).ToString() });
    }
    int n_elems = _getElemCountOfNamespace(namespace_Renamed, nodes);
    int n_attrs = _getAttrCountOfNamespace(namespace_Renamed, nodes);
    int n_types = _getTypeCountOfNamespace(namespace_Renamed, nodes);
    return nodes[namespace_Renamed + 9 + n_elems + n_attrs + n_types + i];
  }

  /// <summary>
  /// Gets roleType definition node whose name is name
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="name">the name of roleType node</param>
  /// <returns>roleType node of index or NIL_NODE if not found</returns>
  public int getXBRLRoleTypeOfNamespace(int ns, String name) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    // Role and arcrole names are compared by reference below, so the query name is interned first.
    if (name != null)
      name = String.Intern(name);
    int index = NIL_NODE;
    for (int i = 0, count = _getXBRLRoleTypeCountOfNamespace(ns, m_nodes); i < count; i++) {
      int roletype = _getXBRLRoleTypeOfNamespace(ns, i, m_nodes);
      if (Object.ReferenceEquals(name, getNameOfRoleType(roletype))) {
        index = roletype;
        break;
      }
    }
    return index;
  }

  /// <summary>
  /// Gets number of arcroleType definitions in a namespace node.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>arcroleType definitions count</returns>
  public int getXBRLArcRoleTypeCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getXBRLArcRoleTypeCountOfNamespace(ns, m_nodes);
  }

  private static int _getXBRLArcRoleTypeCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 7];
  }

  /// <summary>
  /// Gets arcroleType definition at index i.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>arcroleType definition node index</returns>
  public int getXBRLArcRoleTypeOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getXBRLArcRoleTypeOfNamespace(ns, i, m_nodes);
  }

  private static int _getXBRLArcRoleTypeOfNamespace(int namespace_Renamed, int i, int[] nodes) {
    int n_arcroletypes = _getXBRLArcRoleTypeCountOfNamespace(namespace_Renamed, nodes);
    if (i < 0 || i >= n_arcroletypes) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_arcroletypes - 1).ToString() });
    }
    int n_elems = _getElemCountOfNamespace(namespace_Renamed, nodes);
    int n_attrs = _getAttrCountOfNamespace(namespace_Renamed, nodes);
    int n_types = _getTypeCountOfNamespace(namespace_Renamed, nodes);
    int n_roletypes = _getXBRLRoleTypeCountOfNamespace(namespace_Renamed, nodes);
    return nodes[namespace_Renamed + 9 + n_elems + n_attrs + n_types + n_roletypes + i];
  }

  /// <summary>
  /// Gets arcroleType definition node whose name is name
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="name">the name of arcroleType node</param>
  /// <returns>arcroleType node of index or NIL_NODE if not found</returns>
  public int getXBRLArcRoleTypeOfNamespace(int ns, String name) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    if (name != null)
      name = String.Intern(name);
    int index = NIL_NODE;
    for (int i = 0, count = _getXBRLArcRoleTypeCountOfNamespace(ns, m_nodes); i < count; i++) {
      int arcroletype = _getXBRLArcRoleTypeOfNamespace(ns, i, m_nodes);
      if (Object.ReferenceEquals(name, getNameOfArcroleType(arcroletype))) {
        index = arcroletype;
        break;
      }
    }
    return index;
  }

  /// <summary>
  /// Gets number of system Id declarations in a namespace node.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <returns>system Id declarations count</returns>
  public int getSystemIdCountOfNamespace(int ns) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    return _getSystemIdCountOfNamespace(ns, m_nodes);
  }

  private static int _getSystemIdCountOfNamespace(int namespace_Renamed, int[] nodes) {
    return nodes[namespace_Renamed + 8];
  }

  /// <summary>
  /// Gets system Id definition at index i.
  /// </summary>
  /// <param name ="ns">the index of the namespace node.</param>
  /// <param name ="i">index</param>
  /// <returns>system Id</returns>
  public String getSystemIdOfNamespace(int ns, int i) {
    if (ns < 0 || m_nodes[ns] != NAMESPACE_NODE) {
      throw new SchemaCorpusRuntimeException(17, new String[] { ns.ToString() });
    }
    int n_systemIds = _getSystemIdCountOfNamespace(ns, m_nodes);
    if (i < 0 || i >= n_systemIds) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_systemIds - 1).ToString() });
    }
    int n_elems = _getElemCountOfNamespace(ns, m_nodes);
    int n_attrs = _getAttrCountOfNamespace(ns, m_nodes);
    int n_types = _getTypeCountOfNamespace(ns, m_nodes);
    int n_roletypes = _getXBRLRoleTypeCountOfNamespace(ns, m_nodes);
    int n_arcroletypes = _getXBRLArcRoleTypeCountOfNamespace(ns, m_nodes);
    // System ids are the last list in the namespace node. The stored value is an index into
    // m_names.
    int sid = m_nodes[ns + 9 + n_elems + n_attrs + n_types + n_roletypes + n_arcroletypes + i];
    return m_names[sid];
  }

  // INodes

  /// <summary>
  /// Gets type definition node associated with an element declaration node.
  /// </summary>
  /// <param name ="nd">an element declaration node</param>
  /// <returns>type definition node</returns>
  public int getTypeOfINode(int nd) {
    // INODE_MASK is set on both element and attribute declaration kinds, so these inode accessors
    // accept either.
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    return _getTypeOfINode(nd, m_nodes);
  }

  internal static int _getTypeOfINode(int nd, int[] nodes) {
    return nodes[nd + 3];
  }

  internal bool isListContentINode(int nd) {
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    // Bit 2 of word +5 marks list content and bit 4 marks enum content. Word +5 is also copied
    // into inode slot +3.
    return (0 != (m_nodes[nd + 5] & 2));
  }

  internal bool isEnumContentINode(int nd) {
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    return (0 != (m_nodes[nd + 5] & 4));
  }

  /// <summary>
  /// Gets data encoding of an element delclaration inode.
  /// </summary>
  /// <param name ="nd">an element declaration inode</param>
  /// <returns>data encoding</returns>
  public int getDataEncodingOfINode(int nd) {
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    return _getDataEncodingOfINode(nd, m_nodes);
  }

  internal static int _getDataEncodingOfINode(int nd, int[] nodes) {
    return nodes[nd + 4];
  }

  internal int getEnumCountOfINode(int nd) {
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    return _getEnumCountOfINode(nd, m_nodes);
  }

  internal static int _getEnumCountOfINode(int nd, int[] nodes) {
    return nodes[nd + 8];
  }

  internal String getEnumOfINode(int nd, int i) {
    // Enumeration strings sit contiguously in m_strings, starting at the index in word +9. No
    // bounds check is made against the count in word +8.
    return m_strings[m_nodes[nd + 9] + i];
  }

  /// <summary>
  /// Gets inode id of an inode.
  /// </summary>
  /// <param name ="nd">an element declaration inode.</param>
  /// <returns>inode id of an element declaration inode</returns>
  internal int getINodeOfINode(int nd) {
    // Inode id written by computeINodes. Multiplying it by 6 gives the inode's offset, as in
    // getCINode.
    return m_nodes[nd + 6];
  }

  internal int getEquivOfINode(int nd) {
    if (nd < 0 || (m_nodes[nd] & INODE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(12, new String[] { nd.ToString() });
    }
    return _getEquivOfINode(nd, m_nodes);
  }

  private static int _getEquivOfINode(int nd, int[] nodes) {
    return nodes[nd + 7];
  }

  private bool isEquivINode(int inode1, int inode2) {
    return _isEquivINode(inode1, inode2, m_nodes);
  }

  // computing chain of inodes
  private static bool _isEquivINode(int inode1, int inode2, int[] nodes) {
    if (inode1 != NIL_NODE && inode2 != NIL_NODE) { // prefer(reducing costs for comparison) smaller ones as supers.
      int tmp;
      if (inode1 > inode2) {
        tmp = inode1;
        inode1 = inode2;
        inode2 = tmp;
      }
      for (tmp = inode2; tmp != NIL_NODE; tmp = _getEquivOfINode(tmp, nodes)) {
        if (inode1 == tmp) {
          return true;
        }
      }
    }
    return false;
  }

  // element structure //////////////////////////////////////////////
  private static int _getSizeOfElem(int elem, int[] nodes) {
    // XBRL elements carry two extra words: the balance name index at +27 and XBRL flags at +28.
    if (!_isXBRLElement(elem, nodes)) {
      return 27;
    }
    else {
      return 29;
    }
  }

  /// <summary>
  /// Gets element declaration name node of element node node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>element declaration name node</returns>
  public String getNameOfElem(int elem) {
    if (elem < 0 || m_nodes[elem] != ELEMENT_NODE) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return m_names[m_nodes[elem + 1]];
  }

  internal static String _getNameOfElem(int elem, int[] nodes, String[] names) {
    return names[nodes[elem + 1]];
  }

  /// <summary>
  /// Gets target namespace name of element declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>namespace name</returns>
  public String getTargetNamespaceNameOfElem(int elem) {
    if (elem < 0 || m_nodes[elem] != ELEMENT_NODE) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return m_names[m_nodes[elem + 2]];
  }

  internal static String _getTargetNamespaceNameOfElem(int elem, int[] nodes, String[] names) {
    return names[nodes[elem + 2]];
  }

  /// <summary>
  /// Gets element declaration serial number node node
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>serial number node node</returns>
  public int getSerialOfElem(int elem) {
    if (elem < 0 || m_nodes[elem] != ELEMENT_NODE) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return m_nodes[elem + 10];
  }

  /// <summary>
  /// Gets element declaration ID node of element node node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>ID node</returns>
  public String getIdOfElem(int elem) {
    return m_names[m_nodes[elem + 11]];
  }

  /// <summary>
  /// Gets element declaration constraint kind node of element node node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>constraint kind node</returns>
  public int getConstraintOfElem(int elem) {
    return m_nodes[elem + 12];
  }

  /// <summary>
  /// Gets element declaration constraint node of element node node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>constraint node</returns>
  public int getConstraintValueOfElem(int elem) {
    if (elem < 0 || ELEMENT_NODE != m_nodes[elem]) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return _getConstraintValueOfElem(elem, m_nodes);
  }

  private static int _getConstraintValueOfElem(int elem, int[] nodes) {
    return nodes[elem + 13];
  }

  /// <summary>
  /// Whether element declaration is nillable.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether nillable</returns>
  public bool isNillableElement(int elem) {
    // Element flag word +5: 1 global, 8 nillable, 16 abstract, 32 XBRL, 64 simple typed, 128 ur
    // typed, 256 native occurs. The content class sits in the top three bits.
    return (8 == (m_nodes[elem + 5] & 8));
  }

  /// <summary>
  /// Whether element declaration is abstract.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether abstract</returns>
  public bool isAbstractElement(int elem) {
    return _isAbstractElement(elem, m_nodes);
  }

  internal static bool _isAbstractElement(int elem, int[] nodes) {
    return (0 != (nodes[elem + 5] & 16));
  }

  /// <summary>
  /// Whether element declaration node is global.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether global.</returns>
  public bool isGlobalElement(int elem) {
    return _isGlobalElement(elem, m_nodes);
  }

  internal static bool _isGlobalElement(int elem, int[] nodes) {
    return (0 != (nodes[elem + 5] & 1));
  }

  /// <summary>
  /// Whether element declaration is a XBRL element.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether XBRL element.</returns>
  public bool isXBRLElement(int elem) {
    return _isXBRLElement(elem, m_nodes);
  }

  internal static bool _isXBRLElement(int elem, int[] nodes) {
    return (32 == (nodes[elem + 5] & 32));
  }

  /// <summary>
  /// Whether element declaration is simple typed.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether simple typed.</returns>
  public bool isSimpleTypedElement(int elem) {
    return (64 == (m_nodes[elem + 5] & 64));
  }

  /// <summary>
  /// Whether element declaration is ur typed.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether ur typed.</returns>
  public bool isUrTypedElement(int elem) {
    return (128 == (m_nodes[elem + 5] & 128));
  }
  /// <summary>
  /// Whether element declaration nativetype and occurs attirubtes.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>whether native occurs element.</returns>
  public bool isNativeOccursElement(int elem) {
    return _isNativeOccursElement(elem, m_nodes);
  }

  internal static bool _isNativeOccursElement(int elem, int[] nodes) {
    return (256 == (nodes[elem + 5] & 256));
  }

  /// <summary>
  /// Gets type of an element node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>type node</returns>
  public int getTypeOfElem(int elem) {
    return m_nodes[elem + 3];
  }

  /// <summary>
  /// Gets subst node in an element declaration node.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>subst node</returns>
  public int getSubstOfElem(int elem) {
    if (elem < 0 || m_nodes[elem] != ELEMENT_NODE) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return _getSubstOfElem(elem, m_nodes);
  }

  internal static int _getSubstOfElem(int elem, int[] nodes) {
    return nodes[elem + 14];
  }

  /// <summary>
  /// Gets substitutable vector node length of element declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>substitutable vector node length</returns>
  public int getSubstitutableCountOfElem(int elem) {
    return _getSubstitutableCountOfElem(elem, m_nodes);
  }

  internal static int _getSubstitutableCountOfElem(int elem, int[] nodes) {
    return nodes[elem + 15];
  }

  /// <summary>
  /// Gets substitutable node at index i of element declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <param name ="i">index</param>
  /// <returns>substitutable node</returns>
  public int getSubstitutableOfElem(int elem, int i) {
    return _getSubstitutableOfElem(elem, i, m_nodes);
  }

  internal static int _getSubstitutableOfElem(int elem, int i, int[] nodes) {
    int nry_size = _getSubstitutableCountOfElem(elem, nodes);
    if (i < 0 || i >= nry_size) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (nry_size - 1).ToString() });
    }
    int subsvec;
    // The substitutable list lives elsewhere in m_nodes, at the offset held in word +16. NIL_NODE
    // there means no list, even when the count is non-zero.
    if ((subsvec = nodes[elem + 16]) != NIL_NODE) {
      return nodes[subsvec + i];
    } else {
      return NIL_NODE;
    }
  }

  /// <summary>
  /// Whether element can be substituted by global element.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <param name ="byElem">the index of global element declaration node.</param>
  /// <returns>whether byElem substitutable or not.</returns>
  public bool isSubstitutableElemByAnother(int elem, int byElem) {
    if (elem < 0 || m_nodes[elem] != ELEMENT_NODE) {
      throw new SchemaCorpusRuntimeException(6, new String[] { elem.ToString() });
    }
    return _isSubstitutableElemByAnother(elem, byElem, m_nodes);
  }

  /// <summary>
  /// Walks the substitution-group chain upward from byElem through word +14. At each step it asks
  /// whether elem is equivalent to the current head. The walk stops at NIL_NODE or when it returns
  /// to byElem, so a chain that loops back to its start cannot spin forever.
  /// </summary>
  internal static bool _isSubstitutableElemByAnother(int elem, int byElem, int[] nodes) {
    if (byElem != NIL_NODE) {
      int subst = byElem;
      do {
        if (_isEquivINode(elem, subst, nodes)) {
          return true;
        }
        subst = _getSubstOfElem(subst, nodes);
      } while (subst != NIL_NODE && subst != byElem);
    }
    return false;
  }

  /// <summary>
  /// Gets content class of elment declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>content class</returns>
  public int getContentClassOfElem(int elem) {
    return _getContentClassOfElem(elem, m_nodes);
  }

  internal static int _getContentClassOfElem(int elem, int[] nodes) {
    // The unsigned shift keeps the top three bits without sign extension, giving 0..7. For
    // example, a word with bit pattern 011 at the top gives CONTENT_ELEMENT_ONLY (3).
    return (int)((uint)nodes[elem + 5] >> 29);
  }

  /// <summary>
  /// Gets simple type node if available.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>simple type node</returns>
  public int getSimpleTypeOfElem(int elem) {
    return m_nodes[elem + 20];
  }

  /// <summary>
  /// Gets attruse counts.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>attrubute uses count</returns>
  public int getAttrUseCountOfElem(int elem) {
    return m_nodes[elem + 17];
  }

  internal static int _getAttrUseCountOfElem(int elem, int[] nodes) {
    return nodes[elem + 17];
  }

  /// <summary>
  /// Gets an attruse at index i.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <param name ="i">the index</param>
  /// <returns>attrubute use at i</returns>
  public int getAttrUseOfElem(int elem, int i) {
    return _getAttrUseOfElem(elem, i, m_nodes);
  }

  internal static int _getAttrUseOfElem(int elem, int i, int[] nodes) {
    int n_attruses = nodes[elem + 17];
    if (i < 0 || i >= n_attruses) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_attruses - 1).ToString() });
    }
    // Attribute uses are stored contiguously, 7 ints each, from the base in word +18. Use 2 is at
    // base + 14.
    return nodes[elem + 18] + i * 7;
  }

  /// <summary>
  /// Searches AttrUse or Attribute by a global or local attribute declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <param name ="namespaceName">namespace name</param>
  /// <param name ="name">attribute name</param>
  /// <returns>AttrUse or NILL_NODE if not found</returns>
  public int getAttrUseOrAttrOfElem(int elem, String namespaceName, String name) {
    // getSchemaOfNode returns a schema node index, which is what getNamespaceOfSchema expects.
    int shx = getSchemaOfNode(elem);
    int au = getAttrUseOfElem(elem, namespaceName, name);
    if (au == NIL_NODE) {
      // Attributes in the schema-instance namespace skip the wildcard check. They resolve directly
      // to that namespace's global declarations when the schema declares it.
      if (!XMLSCHEMA_INSTANCE_URI.Equals(namespaceName)) {
        int wc = getAttrWildcardOfElem(elem);
        if (wc != NIL_NODE) {  // matching a global attribute declaration
          if (matchWildcard(wc, namespaceName)) {
            int pc = getProcessContentsOfWildcard(wc);
            // A skip wildcard admits the attribute but gives no declaration, so the result stays
            // NIL_NODE.
            if (pc != WC_PROCESS_SKIP) {
              int gns = getNamespaceOfSchema(shx, namespaceName);
              if (gns != NIL_NODE) {
                au = getAttrOfNamespace(gns, name);
              }
            }
          }
        }
      }
      else {
        int xns = getNamespaceOfSchema(shx, XMLSCHEMA_INSTANCE_URI);
        if (xns != NIL_NODE) {
          au = getAttrOfNamespace(xns, name);
        }
      }
    }
    return au;
  }

  /// <summary>
  /// Searches AttrUse by local attribute declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <param name ="namespaceName">namespace name</param>
  /// <param name ="attrName">atuse attribute name</param>
  /// <returns>AttrUse or NILL_NODE if not found</returns>
  public int getAttrUseOfElem(int elem, String namespaceName, String attrName) {
    // Both names are interned because the match compares by reference.
    namespaceName = namespaceName != null ? string.Intern(namespaceName) : null;
    attrName = attrName != null ? string.Intern(attrName) : null;
    int c = _getAttrUseCountOfElem(elem, m_nodes);
    int i = 0;
    int atuse = NIL_NODE;
    for (; i < c; i++) {
      int atuse0 = getAttrUseOfElem(elem, i);
      atuse = atuse0;
      if (atuse0 != NIL_NODE &&
          Object.ReferenceEquals(getNameOfAttrUse(atuse), attrName) &&
          Object.ReferenceEquals(getTargetNamespaceNameOfAttrUse(atuse), namespaceName)) {
        break;
      }
    }
    // The loop breaks early only on a match, so i < c tells a match apart from running off the
    // end.
    if (i < c) {
      return atuse;
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets attribute wildcard declaration of element declaration.
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>attruse wildcard declaration</returns>
  public int getAttrWildcardOfElem(int elem) {
    return m_nodes[elem + 19];
  }

  /// <summary>
  /// Gets an element group containing an element of subsitution group
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>a member of an substitution group if exists</returns>
  public int getGroupOfElem(int elem) {
    return m_nodes[elem + 21];
  }

  /// <summary>
  /// Gets minOccur of element group containing an element of subsitution group
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>minOccurs an integer value of min occurs</returns>
  public int getGroupMinOccursOfElem(int elem) {
    return m_nodes[elem + 22];
  }

  /// <summary>
  /// Gets maxOccur of element group containing an element of subsitution group
  /// </summary>
  /// <param name ="elem">the index of the element declaration node.</param>
  /// <returns>maxOccurs an integer value of max occurs</returns>
  public int getGroupMaxOccursOfElem(int elem) {
    return m_nodes[elem + 23];
  }

  internal int getGroupHeadInstanceCountOfElem(int elem) {
    return _getGroupHeadInstanceCountOfElem(elem, m_nodes);
  }

  internal static int _getGroupHeadInstanceCountOfElem(int elem, int[] nodes) {
    return nodes[elem + 24];
  }

  internal int getGroupHeadInstanceListOfElem(int elem) {
    return _getGroupHeadInstanceListOfElem(elem, m_nodes);
  }

  internal static int _getGroupHeadInstanceListOfElem(int elem, int[] nodes) {
    return nodes[elem + 25];
  }

  internal int getNativeTypeOfElem(int elem) {
    return m_nodes[elem + 26];
  }

  /// <summary>
  /// Whether the element declaration is an XBRL Item.
  /// </summary>
  /// <param name ="xbrlElem">the index of the element declaration node.</param>
  /// <returns>whether the element declaration is an XBRL Item</returns>
  public bool isXBRLItem(int xbrlElem) {
    if (xbrlElem < 0 || m_nodes[xbrlElem] != ELEMENT_NODE || !_isXBRLElement(xbrlElem, m_nodes)) {
      throw new SchemaCorpusRuntimeException(2, new String[] { xbrlElem.ToString() });
    }
    return _isXBRLItem(xbrlElem, m_nodes);
  }

  internal static bool _isXBRLItem(int xbrlElem, int[] nodes) {
    // Flag word of the XBRL extension, at +28: bit 1 marks an item and bit 2 an instant-period
    // element.
    return (1 == (nodes[xbrlElem + 27 + 1] & 1));
  }

  /// <summary>
  /// Whether the element declaration is Instantanous.
  /// </summary>
  /// <param name ="xbrlElem">the element node.</param>
  /// <returns>whether the element declaration is instantanous</returns>
  public bool isInstantaneousXBRLElement(int xbrlElem) {
    if (!_isXBRLElement(xbrlElem, m_nodes)) {
      throw new SchemaCorpusRuntimeException(2, new String[] { xbrlElem.ToString() });
    }
    return _isInstantXBRLElement(xbrlElem, m_nodes);
  }

  internal static bool _isInstantXBRLElement(int xbrlElem, int[] nodes) {
    return (2 == (nodes[xbrlElem + 27 + 1] & 2));
  }

  /// <summary>
  /// Gets balance attribute value of the element declaration as String.
  /// </summary>
  /// <param name ="xbrlElem">the element node of index.</param>
  /// <returns>X_DEBIT, X_CREDIT or X_NA</returns>
  public String getBalanceOfXBRLElem(int xbrlElem) {
    return m_names[m_nodes[xbrlElem + 27]];
  }

  /////////////////////////////////////////////////////////////////////
  // type structure

  /// <summary>
  /// Gets name of type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns>type name</returns>
  public String getNameOfType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    return m_names[m_nodes[type + 1]];
  }

  internal static String _getNameOfType(int type, int[] nodes, String[] names) {
    return names[nodes[type + 1]];
  }

  /// <summary>
  /// Gets target namespace name of type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns>target namespace name</returns>
  public String getTargetNamespaceNameOfType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    return m_names[m_nodes[type + 2]];
  }

  internal static String _getTargetNamespaceNameOfType(int type, int[] nodes, String[] names) {
    return names[nodes[type + 2]];
  }

  /// <summary>
  /// Gets serial of type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns>serial number</returns>
  public int getSerialOfType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    return _getSerialOfType(type, m_nodes);
  }

  internal static int _getSerialOfType(int type, int[] nodes) {
    return nodes[type + 3];
  }

  /// <summary>
  /// Gets base type of type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns>base type node</returns>
  public int getBaseTypeOfType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    return _getBaseTypeOfType(type, m_nodes);
  }

  internal static int _getBaseTypeOfType(int type, int[] nodes) {
    return nodes[type + 4];
  }

  /// <summary>
  /// Whether type is ur type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns>whether ur type</returns>
  public bool isUrType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    return _isUrType(type, m_nodes);
  }

  internal static bool _isUrType(int type, int[] nodes) {
    // Type flag word +5: bit 1 ur type and bit 2 fixture type. Word +6 holds the equivalence link
    // walked by _isEquivType.
    return (1 == (nodes[type + 5] & 1));
  }

  /// <summary>
  /// Gets fixture type flag of type.
  /// </summary>
  /// <param name ="type">type node.</param>
  /// <returns> fixture type flag</returns>
  public bool isFixtureType(int type) {
    if (type < 0 || (m_nodes[type] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { type.ToString() });
    }
    int type_attr = m_nodes[type + 5];
    return (type_attr & 2) == 2;
  }

  internal int getEquivOfType(int nd) {
    if (nd < 0 || (m_nodes[nd] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { nd.ToString() });
    }
    return _getEquivOfType(nd, m_nodes);
  }

  private static int _getEquivOfType(int nd, int[] nodes) {
    return nodes[nd + 6];
  }

  /// <summary>
  /// checks the  equivalence of two types.
  /// </summary>
  /// <param name ="tp1">the index of type definition.</param>
  /// <param name ="tp2">the index of type definition.</param>
  /// <returns>whether tp1 and tp2 are deriving from tp2 and tp1</returns>
  public bool isEquivType(int tp1, int tp2) {
    if (tp1 < 0 || (m_nodes[tp1] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { tp1.ToString() });
    }
    if (tp2 < 0 || (m_nodes[tp2] & TYPE_MASK) == 0) {
      throw new SchemaCorpusRuntimeException(15, new String[] { tp2.ToString() });
    }
    return _isEquivType(tp1, tp2, m_nodes);
  }

  /// <summary>
  /// Same chain walk as _isEquivINode, but over the type equivalence link in word +6. Only the
  /// larger index's chain is followed.
  /// </summary>
  private static bool _isEquivType(int tp1, int tp2, int[] nodes) {
    if (tp1 != NIL_NODE && tp2 != NIL_NODE) { // prefer(reducing costs for comparison) smaller ones as supers.
      int tmp;
      if (tp1 > tp2) {
        tmp = tp1;
        tp1 = tp2;
        tp2 = tmp;
      }
      for (tmp = tp2; tmp != NIL_NODE; tmp = _getEquivOfType(tmp, nodes)) {
        if (tp1 == tmp) {
          return true;
        }
      }
    }
    return false;
  }

  // SimpleType structure

  private static int _getSizeOfSimpleType(int stype, int[] nodes) {
    // Simple type layout: 23 header words, then the pattern facets, the enumeration facets and the
    // member types, with their counts at +20, +21 and +22.
    return (23 +
     _getPatternFacetCountOfSimpleType(stype, nodes) +
     _getEnumerationFacetCountOfSimpleType(stype, nodes) +
     _getMemberTypesCountOfSimpleType(stype, nodes));
  }

  /// <summary>
  /// Gets variety of simple type definition.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>simpele type variant</returns>
  public int getVarietyOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getVarietyOfSimpleType(stype, m_nodes);
  }

  internal static int _getVarietyOfSimpleType(int stype, int[] nodes) {
    return nodes[stype + 7];
  }

  /// <summary>
  /// Gets primitive type of atomic simple type definition.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>simpele type primitive type</returns>
  public int getPrimitiveTypeOfAtomicSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getPrimitiveTypeOfAtomicSimpleType(stype, m_nodes);
  }

  internal static int _getPrimitiveTypeOfAtomicSimpleType(int stype, int[] nodes) {
    if (_getVarietyOfSimpleType(stype, nodes) != ATOMIC_SIMPLE_TYPE) {
      return NIL_NODE;
    }
    else {
      int base_type = nodes[stype + 8];
      if (base_type != NIL_NODE) {
        // Follows base types until one has the primitive flag. This relies on every atomic chain
        // reaching a primitive type, since there is no NIL_NODE stop inside the loop.
        for (; !_isPrimitiveSimpleType(base_type, nodes); base_type = _getBaseTypeOfType(base_type, nodes)) ;
      }
      return base_type;
    }
  }

  /// <summary>
  /// Gets builtin type of atomic simple type definition.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>simpele type builtin type</returns>
  public int getBuiltinTypeOfAtomicSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getBuiltinTypeOfAtomicSimpleType(stype, m_nodes);
  }

  internal static int _getBuiltinTypeOfAtomicSimpleType(int stype, int[] nodes) {
    if (nodes[stype + 7] != ATOMIC_SIMPLE_TYPE) {
      return NIL_NODE;
    }
    // For atomic types word +8 is the base type. For list types the same word holds the item type.
    return nodes[stype + 8];
  }

  /// <summary>
  /// Gets item type of list simple type definition.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>item type</returns>
  public int getItemTypeOfListSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getItemTypeOfListSimpleType(stype, m_nodes);
  }

  internal static int _getItemTypeOfListSimpleType(int stype, int[] nodes) {
    if (nodes[stype + 7] == LIST_SIMPLE_TYPE) {
      return nodes[stype + 8];
    } else {
      return NIL_NODE;
    }
  }

  /// <summary>
  /// Gets flag of builtin simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether builtin</returns>
  public bool isBuiltinSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int attr = m_nodes[stype + 9];
    return (attr & 1) == 1;
  }

  /// <summary>
  /// Gets flag of primitive simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether standard</returns>
  public bool isPrimitiveSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _isPrimitiveSimpleType(stype, m_nodes);
  }

  internal static bool _isPrimitiveSimpleType(int stype, int[] nodes) {
    int attr = nodes[stype + 9];
    // Simple type flag word +9: 1 builtin, 2 primitive, 4 numeric, 8 list content, 16 enum
    // content.
    return (attr & 2) == 2;
  }

  /// <summary>
  /// Gets flag of xpath2 primitive simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether xpath1 or 2 primitive type</returns>
  public bool isXPath2PrimitiveSimpleType(int stype) {
    if (stype != NIL_NODE && m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _isXPath2PrimitiveSimpleType(stype, m_nodes);
  }

  private static bool _isXPath2PrimitiveSimpleType(int stype, int[] nodes) {
    // NIL_NODE counts as primitive here, so the walk in getXPath2PrimitiveTypeOfAtomicSimpleType
    // stops if it runs off the base chain.
    if (stype != NIL_NODE) {
      if (_isPrimitiveSimpleType(stype, nodes)) return true;
      int serial = nodes[stype + 3];
      // Besides flagged primitives, types with these serials also count as primitive for the XPath
      // 2 walk.
      switch(serial) {
        case 30:
        case 47:
        case 48:
          return true;
      }
      return false;
    }
    return true;
  }

  /// <summary>
  /// Gets xpath2 primitive type of atomic simple type definition.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>simpele type primitive type</returns>
  public int getXPath2PrimitiveTypeOfAtomicSimpleType(int stype) {
    if (stype != NIL_NODE) {
      if (m_nodes[stype] != SIMPLE_TYPE_NODE) {
        throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
      }
      if (m_nodes[stype + 7] != ATOMIC_SIMPLE_TYPE) {
        throw new SchemaCorpusRuntimeException(14, new String[] { stype.ToString() });
      }
      // The type with this serial has no XPath 2 primitive, so NIL_NODE is returned without
      // walking.
      if (getSerialOfType(stype) == 46) {
        return NIL_NODE;
      }
      // Climbs base types until one counts as an XPath 2 primitive. A NIL_NODE start is returned
      // unchanged.
      for (; !isXPath2PrimitiveSimpleType(stype); stype = getBaseTypeOfType(stype)) ;
    }
    return stype;
  }

  /// <summary>
  /// Gets flag of numeric simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether numeric</returns>
  public bool isNumericSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int attr = m_nodes[stype + 9];
    return (attr & 4) == 4;
  }

  /// <summary>
  /// Gets flag of list content simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether list content</returns>
  public bool isListContentSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _isListContentSimpleType(stype, m_nodes);
  }

  internal static bool _isListContentSimpleType(int stype, int[] nodes) {
    int attr = nodes[stype + 9];
    return (attr & 8) == 8;
  }

  /// <summary>
  /// Gets flag of enum content simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whether enum content</returns>
  public bool isEnumContentSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _isEnumContentSimpleType(stype, m_nodes);
  }

  internal static bool _isEnumContentSimpleType(int stype, int[] nodes) {
    int attr = nodes[stype + 9];
    return (attr & 16) == 16;
  }

  /// <summary>
  /// Gets value of length facet.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>value of length facet</returns>
  public int getLengthFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int facet = m_nodes[stype + 10];
    // An absent facet is stored as NIL_NODE and reported as NIL_VALUE. Present values are indexes
    // into m_ints.
    if (facet == NIL_NODE) {
      return NIL_VALUE;
    }
    return m_ints[facet];
  }

  /// <summary>
  /// Gets value of minlength facet.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>value of minlength facet</returns>
  public int getMinLengthFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int facet = m_nodes[stype + 11];
    if (facet == NIL_NODE) {
      return NIL_VALUE;
    }
    return m_ints[facet];
  }

  /// <summary>
  /// Gets value of maxlength facet.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>value of maxlength facet</returns>
  public int getMaxLengthFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int facet = m_nodes[stype + 12];
    if (facet == NIL_NODE) {
      return NIL_VALUE;
    }
    return m_ints[facet];
  }

  /// <summary>
  /// Gets whitespace facet kind of simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>whitespace facet kind</returns>
  public int getWhitespaceFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    // This word holds one of the WHITESPACE_* kinds directly, not a facet index.
    return m_nodes[stype + 13];
  }

  /// <summary>
  /// Gets digits facet of simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>digits facet</returns>
  public int getTotalDigitsFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int facet = m_nodes[stype + 18];
    if (facet == NIL_NODE) {
      return NIL_VALUE;
    }
    return m_ints[facet];
  }

  /// <summary>
  /// Gets fractiondigits facet of simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>fractiondigits facet</returns>
  public int getFractionDigitsFacetValueOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    int facet = m_nodes[stype + 19];
    if (facet == NIL_NODE) {
      return NIL_VALUE;
    }
    return m_ints[facet];
  }

  /// <summary>
  /// Gets max ins facet of simple type.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>maxinclusive facet node</returns>
  public int getMaxInclusiveFacetOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    // Range facets return the stored reference as is, not a decoded value. NIL_NODE means absent.
    return m_nodes[stype + 14];
  }

  /// <summary>
  /// Gets maxex facet of simple type.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>maxexclusive facet node</returns>
  public int getMaxExclusiveFacetOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return m_nodes[stype + 15];
  }

  /// <summary>
  /// Gets minex facet of simple type.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>minexclusive facet node</returns>
  public int getMinExclusiveFacetOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return m_nodes[stype + 16];
  }

  /// <summary>
  /// Gets ins facet of simple type.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <returns>inclusive facet node</returns>
  public int getMinInclusiveFacetOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return m_nodes[stype + 17];
  }

  /// <summary>
  /// Gets number of pattern facets
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>number of pattern facets</returns>
  public int getPatternFacetCountOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getPatternFacetCountOfSimpleType(stype, m_nodes);
  }

  internal static int _getPatternFacetCountOfSimpleType(int stype, int[] nodes) {
    return nodes[stype + 20];
  }

  /// <summary>
  /// Gets pattern facet value at index i of simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <param name ="i">index</param>
  /// <returns>string of pattern facet</returns>
  public String getPatternFacetValueOfSimpleType(int stype, int i) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    // No bounds check against the pattern count. Callers must keep i below
    // getPatternFacetCountOfSimpleType.
    int facet = m_nodes[stype + 23 + i];
    if (facet == NIL_NODE) {
      return null;
    }
    return m_strings[facet];
  }

  /// <summary>
  /// Gets number of enumeration facets
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>number of enumeration facets</returns>
  public int getEnumerationFacetCountOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getEnumerationFacetCountOfSimpleType(stype, m_nodes);
  }

  internal static int _getEnumerationFacetCountOfSimpleType(int stype, int[] nodes) {
    return nodes[stype + 21];
  }

  /// <summary>
  /// Gets enumeration facet value at index i of simple type.
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <param name ="i">index</param>
  /// <returns>value node</returns>
  public int getEnumerationFacetOfSimpleType(int stype, int i) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getEnumerationFacetOfSimpleType(stype, i, m_nodes);
  }

  internal static int _getEnumerationFacetOfSimpleType(int stype, int i, int[] nodes) {
    int pattern_len = _getPatternFacetCountOfSimpleType(stype, nodes);
    return nodes[stype + 23 + pattern_len + i];
  }

  /// <summary>
  /// Gets number of member types
  /// </summary>
  /// <param name ="stype">simple type node.</param>
  /// <returns>number of member types</returns>
  public int getMemberTypesCountOfSimpleType(int stype) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getMemberTypesCountOfSimpleType(stype, m_nodes);
  }

  internal static int _getMemberTypesCountOfSimpleType(int stype, int[] nodes) {
    return nodes[stype + 22];
  }

  /// <summary>
  /// Gets member type at index i of simple type.
  /// </summary>
  /// <param name ="stype">type node.</param>
  /// <param name ="i">index</param>
  /// <returns>member type node</returns>
  public int getMemberTypeOfSimpleType(int stype, int i) {
    if (stype < 0 || m_nodes[stype] != SIMPLE_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(9, new String[] { stype.ToString() });
    }
    return _getMemberTypeOfSimpleType(stype, i, m_nodes);
  }

  internal static int _getMemberTypeOfSimpleType(int stype, int i, int[] nodes) {
    int pattern_len = _getPatternFacetCountOfSimpleType(stype, nodes);
    int enum_len = _getEnumerationFacetCountOfSimpleType(stype, nodes);
    return nodes[stype + 23 + pattern_len + enum_len + i];
  }

  // ComplexType structure
  /// <summary>
  /// Gets content class of complex type.
  /// </summary>
  /// <param name ="ctype">complex type node.</param>
  /// <returns>content class</returns>
  public int getContentClassOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return _getContentClassOfComplexType(ctype, m_nodes);
  }

  internal static int _getContentClassOfComplexType(int ctype, int[] nodes) {
    return nodes[ctype + 7];
  }

  /// <summary>
  /// Gets content type index of complex type.
  /// </summary>
  /// <param name ="ctype">complex type node.</param>
  /// <returns>content type index</returns>
  public int getContentTypeOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return _getContentTypeOfComplexType(ctype, m_nodes);
  }

  internal static int _getContentTypeOfComplexType(int ctype, int[] nodes) {
    return nodes[ctype + 8];
  }

  /// <summary>
  /// Gets min occurs of a particle of complex type.
  /// </summary>
  /// <param name ="ctype">type node.</param>
  /// <returns>min occurs</returns>
  public int getParticleMinOccursOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    // Bit 1 of word +9 says the complex type has a particle. Without it the occurrence methods
    // return 0 and the term method returns NIL_NODE, whatever the other words hold.
    bool valid = (1 == (1 & m_nodes[ctype + 9]));
    return valid ? m_nodes[ctype + 17] : 0;
  }

  /// <summary>
  /// Gets max occurs of a particle of complex type.
  /// </summary>
  /// <param name ="ctype">type node.</param>
  /// <returns>max occurs</returns>
  public int getParticleMaxOccursOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    bool valid = (1 == (1 & m_nodes[ctype + 9]));
    return valid ? m_nodes[ctype + 18] : 0;
  }

  /// <summary>
  /// Gets term of a particle of complex type.
  /// </summary>
  /// <param name ="ctype">type node.</param>
  /// <returns>group node or wildcard node or element node</returns>
  public int getParticleTermOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    bool valid = (1 == (1 & m_nodes[ctype + 9]));
    return valid ? m_nodes[ctype + 21] : NIL_NODE;
  }

  /// <summary>
  /// Gets attruse count of complex type.
  /// </summary>
  /// <param name ="ctype">type node.</param>
  /// <returns>attruse count</returns>
  public int getAttrUseCountOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return _getAttrUseCountOfComplexType(ctype, m_nodes);
  }

  internal static int _getAttrUseCountOfComplexType(int ctype, int[] nodes) {
    return nodes[ctype + 10];
  }

  /// <summary>
  /// Gets attruse at index i of complex type.
  /// </summary>
  /// <param name ="ctype">complex type node.</param>
  /// <param name ="i">index</param>
  /// <returns>attruse at i</returns>
  public int getAttrUseOfComplexType(int ctype, int i) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    int n_attruses = _getAttrUseCountOfComplexType(ctype, m_nodes);
    if (i < 0 || i >= n_attruses) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_attruses - 1).ToString() });
    }
    return _getAttrUseOfComplexType(ctype, i, m_nodes);
  }

  internal static int _getAttrUseOfComplexType(int ctype, int i, int[] nodes) {
    int atusebase = _getAttrUseBaseOfComplexType(ctype, nodes);
    if (atusebase != NIL_NODE) {
      // Attribute uses are 7 ints each, contiguous from the base in word +11.
      return (atusebase + i * 7);
    } else {
      return NIL_NODE;
    }
  }

  internal static int _getAttrUseBaseOfComplexType(int ctype, int[] nodes) {
    return nodes[ctype + 11];
  }

  /// <summary>
  /// Gets attruse of namespace and name of complex type.
  /// </summary>
  /// <param name ="ctype">type node.</param>
  /// <param name ="namespaceName">namespace name</param>
  /// <param name ="attrName">name</param>
  /// <returns>attruse node</returns>
  public int getAttrUseOfComplexType(int ctype, String namespaceName, String attrName) {
    namespaceName = namespaceName != null ? string.Intern(namespaceName) : null;
    attrName = attrName != null ? string.Intern(attrName) : null;
    int c = _getAttrUseCountOfComplexType(ctype, m_nodes);
    int i = 0;
    int atuse = NIL_NODE;
    for (; i < c; i++) {
      int atuse0 = _getAttrUseOfComplexType(ctype, i, m_nodes);
      atuse = atuse0;
      // Uses string ==, which compares text, so this match holds even where reference comparison
      // would not.
      if (atuse0 != NIL_NODE &&
          getNameOfAttrUse(atuse) == attrName &&
          getTargetNamespaceNameOfAttrUse(atuse) == namespaceName) {
        break;
      }
    }
    if (i < c) {
      return atuse;
    }
    return NIL_NODE;
  }

  /// <summary>
  /// Gets attuse wildcard in complex type.
  /// </summary>
  /// <param name ="ctype">complextype node.</param>
  /// <returns>attruse wildcard node</returns>
  public int getAttrWildcardOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return _getAttrWildcardOfComplexType(ctype, m_nodes);
  }

  internal static int _getAttrWildcardOfComplexType(int ctype, int[] nodes) {
    return nodes[ctype + 12];
  }

  /// <summary>
  /// Gets simple type of complex type.
  /// </summary>
  /// <param name ="ctype">complex type node.</param>
  /// <returns>simple type</returns>
  public int getSimpleTypeOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    int type = NIL_NODE;
    // Only complex types with simple content have a simple type. For other content classes word +8
    // means something else, so NIL_NODE is returned.
    if (_getContentClassOfComplexType(ctype, m_nodes) == CONTENT_SIMPLE) {
      type = _getContentTypeOfComplexType(ctype, m_nodes);
    }
    return type;
  }

  internal int getSubstanceCountOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return m_nodes[ctype + 13];
  }

  internal int getHeadSubstanceCountOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return m_nodes[ctype + 14];
  }

  internal int getSubstanceListOfComplexType(int ctype) {
    if (ctype < 0 || m_nodes[ctype] != COMPLEX_TYPE_NODE) {
      throw new SchemaCorpusRuntimeException(16, new String[] { ctype.ToString() });
    }
    return m_nodes[ctype + 15];
  }

  // Particle
  /// <summary>
  /// Gets minOccurs value of particle.
  /// </summary>
  /// <param name ="particle">particle node.</param>
  /// <returns>minOccurs</returns>
  public int getMinOccursOfParticle(int particle) {
    return _getMinOccursOfParticle(particle, m_nodes);
  }

  internal static int _getMinOccursOfParticle(int particle, int[] nodes) {
    return nodes[particle + 1];
  }

  /// <summary>
  /// Gets maxOccurs value of particle.
  /// </summary>
  /// <param name ="particle">particle node.</param>
  /// <returns>maxOccurs or -1 representing unbounded</returns>
  public int getMaxOccursOfParticle(int particle) {
    return _getMaxOccursOfParticle(particle, m_nodes);
  }

  internal static int _getMaxOccursOfParticle(int particle, int[] nodes) {
    return nodes[particle + 2];
  }

  /// <summary>
  /// Gets effective maxOccurs of particle.
  /// </summary>
  /// <param name ="particle">particle node.</param>
  /// <returns>maxOccurs or -1 representing unbounded</returns>
  public int getSubstantialMaxOccursOfParticle(int particle) {
    return _getSubstantialMaxOccursOfParticle(particle, m_nodes);
  }

  internal static int _getSubstantialMaxOccursOfParticle(int particle, int[] nodes) {
    return nodes[particle + 3];
  }

  /// <summary>
  /// Gets term type of particle.
  /// </summary>
  /// <param name ="particle">particle node.</param>
  /// <returns>term type</returns>
  public int getTermTypeOfParticle(int particle) {
    return _getTermTypeOfParticle(particle, m_nodes);
  }

  internal static int _getTermTypeOfParticle(int particle, int[] nodes) {
    return nodes[particle + 4];
  }

  /// <summary>
  /// Gets term of particle. TERM_GROUP for group, TERM_WILDCARD for wildcard, TERM_ELEMENT for element declaration
  /// </summary>
  /// <param name ="particle">particle node.</param>
  /// <returns>term</returns>
  public int getTermOfParticle(int particle) {
    return _getTermOfParticle(particle, m_nodes);
  }

  internal static int _getTermOfParticle(int particle, int[] nodes) {
    return nodes[particle + 5];
  }

  internal bool isFixtureParticle(int particle) {
    return _isFixtureParticle(particle, m_nodes);
  }

  internal static bool _isFixtureParticle(int particle, int[] nodes) {
    return 0 != (nodes[particle + 6] & 1);
  }

  internal int getSubstanceCountOfParticle(int particle) {
    return _getSubstanceCountOfParticle(particle, m_nodes);
  }

  internal static int _getSubstanceCountOfParticle(int particle, int[] nodes) {
    return nodes[particle + 9];
  }

  internal int getSubstanceListOfParticle(int particle) {
    return _getSubstanceListOfParticle(particle, m_nodes);
  }

  /// <summary>
  /// A single substance is stored inline in word +10, so the list starts at the particle itself
  /// plus 10. Longer lists live elsewhere, and word +10 points to them.
  /// </summary>
  internal static int _getSubstanceListOfParticle(int particle, int[] nodes) {
    int count = _getSubstanceCountOfParticle(particle, nodes);
    if (count == 1) {
      return (particle + 10);
    } else {
      return nodes[particle + 10];
    }
  }

  internal int getHeadSubstanceCountOfParticle(int particle) {
    return _getHeadSubstanceCountOfParticle(particle, m_nodes);
  }

  internal static int _getHeadSubstanceCountOfParticle(int particle, int[] nodes) {
    return nodes[particle + 7];
  }

  internal int getHeadSubstanceListOfParticle(int particle) {
    return _getHeadSubstanceListOfParticle(particle, m_nodes);
  }

  internal static int _getHeadSubstanceListOfParticle(int particle, int[] nodes) {
    return nodes[particle + 8];
  }

  internal int getHeadSubstanceOfParticle(int particle, int i) {
    int n_heads = _getHeadSubstanceCountOfParticle(particle, m_nodes);
    if (i < 0 || i >= n_heads) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_heads - 1).ToString() });
    }
    int list = _getHeadSubstanceListOfParticle(particle, m_nodes);
    return m_nodes[list + i];
  }

  private static int _getSizeOfGroup(int group, int[] nodes) {
    // Group layout: 9 header words, then n + 1 triples (head count, head list, backward head
    // count), then n particles of 11 ints each. With 2 particles the size is 9 + 9 = 18 header
    // words.
    return 9 + 3 * (1 + _getParticleCountOfGroup(group, nodes));
  }

  /// <summary>
  /// Gets compositor type of group.
  /// </summary>
  /// <param name ="group">group node.</param>
  /// <returns>compositor type</returns>
  public int getCompositorOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getCompositorOfGroup(group, m_nodes);
  }

  internal static int _getCompositorOfGroup(int group, int[] nodes) {
    return nodes[group + 1];
  }

  /// <summary>
  /// Gets part count of group.
  /// </summary>
  /// <param name ="group">group node.</param>
  /// <returns>part count</returns>
  public int getParticleCountOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getParticleCountOfGroup(group, m_nodes);
  }

  internal static int _getParticleCountOfGroup(int group, int[] nodes) {
    return nodes[group + 3];
  }

  /// <summary>
  /// Gets parts at index i of group.
  /// </summary>
  /// <param name ="group">group node.</param>
  /// <param name ="i">index</param>
  /// <returns>particle node</returns>
  public int getParticleOfGroup(int group, int i) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    int n_parts = m_nodes[group + 3];
    // Particles begin after the n + 1 triples. With n = 2, particle 0 is at group + 18 and
    // particle 1 at group + 29. Index i is not range-checked.
    return (group + 9 + 3 * (n_parts + 1) + i * 11);
  }

  internal bool isFixtureGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return isFixtureGroup(group, m_nodes);
  }

  internal static bool isFixtureGroup(int group, int[] nodes) {
    return 1 == (nodes[group + 2] & 1);
  }


  /// <summary>
  /// Gets count of member substances of group.
  /// </summary>
  /// <param name ="group">group node.</param>
  /// <returns>count of member substances</returns>
  public int getMemberSubstanceCountOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getMemberSubstanceCountOfGroup(group, m_nodes);
  }

  internal static int _getMemberSubstanceCountOfGroup(int group, int[] nodes) {
    return nodes[group + 6];
  }

  /// <summary>
  /// Gets member substance at index i of group.
  /// </summary>
  /// <param name ="group">group node.</param>
  /// <param name ="i">index</param>
  /// <returns>member substance</returns>
  public int getMemberSubstanceOfGroup(int group, int i) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getMemberSubstanceOfGroup(group, i, m_nodes);
  }

  internal static int _getMemberSubstanceOfGroup(int group, int i, int[] nodes) {
    int n_members = _getMemberSubstanceCountOfGroup(group, nodes);
    if (i < 0 || i >= n_members) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_members - 1).ToString() });
    }
    int members_list = _getMemberSubstanceListOfGroup(group, nodes);
    return nodes[members_list + i];
  }

  internal int getMemberSubstanceListOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getMemberSubstanceListOfGroup(group, m_nodes);
  }

  internal static int _getMemberSubstanceListOfGroup(int group, int[] nodes) {
    return nodes[group + 7];
  }

  internal int getHeadSubstanceCountOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getHeadSubstanceCountOfGroup(group, m_nodes);
  }

  internal static int _getHeadSubstanceCountOfGroup(int group, int[] nodes) {
    return nodes[group + 4];
  }

  internal int getHeadSubstanceListOfGroup(int group) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getHeadSubstanceListOfGroup(group, m_nodes);
  }

  internal static int _getHeadSubstanceListOfGroup(int group, int[] nodes) {
    return nodes[group + 5];
  }

  internal int getHeadSubstanceCountOfGroup(int group, int i) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getHeadSubstanceCountOfGroup(group, i, m_nodes);
  }

  internal static int _getHeadSubstanceCountOfGroup(int group, int i, int[] nodes) {
    int n_particles = nodes[group + 3];
    // i may equal n_particles, because there are n + 1 triples. The error message still reports n
    // - 1 as the upper bound.
    if (i < 0 || i > n_particles) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_particles - 1).ToString() });
    }
    // Triple i starts at group + 9 + 3 * i. The head count is its first word, the head list its
    // second (+1) and the backward count its third (+2).
    return nodes[group + 9 + 3 * i];
  }

  internal int getBackwardHeadSubstanceCountOfGroup(int group, int i) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getBackwardHeadSubstanceCountOfGroup(group, i, m_nodes);
  }

  internal static int _getBackwardHeadSubstanceCountOfGroup(int group, int i, int[] nodes) {
    int n_particles = nodes[group + 3];
    if (i < 0 || i > n_particles) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_particles - 1).ToString() });
    }
    return nodes[group + 9 + 3 * i + 2];
  }

  internal int getHeadSubstanceListOfGroup(int group, int i) {
    if (group < 0 || m_nodes[group] != GROUP_NODE) {
      throw new SchemaCorpusRuntimeException(18, new String[] { group.ToString() });
    }
    return _getHeadSubstanceListOfGroup(group, i, m_nodes);
  }

  internal static int _getHeadSubstanceListOfGroup(int group, int i, int[] nodes) {
    int n_particles = nodes[group + 3];
    if (i < 0 || i > n_particles) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_particles - 1).ToString() });
    }
    return nodes[group + 9 + 3 * i + 1];
  }

  private static int _getSizeOfWildcard(int wc, int[] nodes) {
    // Wildcard layout: +1 constraint kind, +2 process contents, +3 namespace count n, then n name
    // indexes and n namespace node indexes. Size 4 + 2n.
    return 4 + 2 * _getNamespaceCountOfWildcard(wc, nodes);
  }

  /// <summary>
  /// Gets constrainttype of wildcard.
  /// </summary>
  /// <param name ="wc">wildcard node.</param>
  /// <returns>constrainttype</returns>
  public int getConstraintTypeOfWildcard(int wc) {
    if (wc < 0 || m_nodes[wc] != WILDCARD_NODE) {
      throw new SchemaCorpusRuntimeException(11, new String[] { wc.ToString() });
    }
    return _getConstraintTypeOfWildcard(wc, m_nodes);
  }

  internal static int _getConstraintTypeOfWildcard(int wc, int[] nodes) {
    return nodes[wc + 1];
  }

  /// <summary>
  /// Gets processcontents of wildcard.
  /// </summary>
  /// <param name ="wc">wildcard node.</param>
  /// <returns>processcontents</returns>
  public int getProcessContentsOfWildcard(int wc) {
    if (wc < 0 || m_nodes[wc] != WILDCARD_NODE) {
      throw new SchemaCorpusRuntimeException(11, new String[] { wc.ToString() });
    }
    return m_nodes[wc + 2];
  }

  /// <summary>
  /// Gets count of namespaces of wildcard.
  /// </summary>
  /// <param name ="wc">wildcard node.</param>
  /// <returns>count of namespaces</returns>
  public int getNamespaceCountOfWildcard(int wc) {
    if (wc < 0 || m_nodes[wc] != WILDCARD_NODE) {
      throw new SchemaCorpusRuntimeException(11, new String[] { wc.ToString() });
    }
    return _getNamespaceCountOfWildcard(wc, m_nodes);
  }

  internal static int _getNamespaceCountOfWildcard(int wc, int[] nodes) {
    return nodes[wc + 3];
  }

  /// <summary>
  /// Gets namespace name of wildcard at index i.
  /// </summary>
  /// <param name ="wc">wildcard node.</param>
  /// <param name ="i">index</param>
  /// <returns>namespace name</returns>
  public String getNamespaceNameOfWildcard(int wc, int i) {
    if (wc < 0 || m_nodes[wc] != WILDCARD_NODE) {
      throw new SchemaCorpusRuntimeException(11, new String[] { wc.ToString() });
    }
    return _getNamespaceNameOfWildcard(wc, i, m_nodes, m_names);
  }

  internal static String _getNamespaceNameOfWildcard(int wc, int i, int[] nodes, String[] names) {
    return names[nodes[wc + 4 + i]];
  }

  /// <summary>
  /// Gets namespace node of wildcard at index i.
  /// </summary>
  /// <param name ="wc">wildcard node.</param>
  /// <param name ="i">index</param>
  /// <returns>namespace node</returns>
  public int getNamespaceOfWildcard(int wc, int i) {
    if (wc < 0 || m_nodes[wc] != WILDCARD_NODE) {
      throw new SchemaCorpusRuntimeException(11, new String[] { wc.ToString() });
    }
    int n_nss = m_nodes[wc + 3];
    // Namespace nodes follow the n name indexes, so entry i is at wc + 4 + n + i.
    return m_nodes[wc + 4 + n_nss + i];
  }

  internal bool matchWildcard(int wc, String uri) {
    return _matchWildcard(wc, uri, m_nodes, m_names);
  }

  internal static bool _matchWildcard(int wc, String uri, int[] nodes, String[] names) {
    // Matching a wildcard against a namespace URI. ANY matches everything, including no namespace.
    // NAMESPACES matches by reference, so uri must be interned.
    switch (nodes[wc + 1]) {
      case WC_TYPE_ANY: {
        return true;
      }
      case WC_TYPE_NOT: {
        // For NOT, the first listed name is the excluded namespace. A null URI, meaning no
        // namespace, never matches.
        String targetns = names[nodes[wc + 4]];
        if (targetns == null) {
          return uri != null;
        } else {
          // Comparing with != on strings checks text, unlike the reference comparison used for
          // NAMESPACES.
          return (uri != targetns && uri != null);
        }
      }
      case WC_TYPE_NAMESPACES: {
        int n_nss = nodes[wc + 3];
        for (int i = 0; i < n_nss; i++) {
          String targetns = names[nodes[wc + 4 + i]];
          if (Object.ReferenceEquals(uri, targetns)) {
            return true;
          }
        }
        return false;
      }
      default: {
        return false;
      }
    }
  }

  // AttrUse structure
  internal String getNameOfAttrUse(int atuse) {
    return m_names[m_nodes[atuse + 1]];
  }

  internal static int _getNameOfAttrUse(int atuse, int[] nodes) {
    return nodes[atuse + 1];
  }

  internal String getTargetNamespaceNameOfAttrUse(int atuse) {
    return m_names[m_nodes[atuse + 2]];
  }

  internal static int _getTargetNamespaceNameOfAttrUse(int atuse, int[] nodes) {
    return nodes[atuse + 2];
  }

  /// <summary>
  /// Gets attruse's atttribute node of index.
  /// </summary>
  /// <param name ="atuse">attruse indx.</param>
  /// <returns>attribute node index</returns>
  public int getAttrOfAttrUse(int atuse) {
    return _getAttrOfAttrUse(atuse, m_nodes);
  }

  internal static int _getAttrOfAttrUse(int atuse, int[] nodes) {
    return nodes[atuse + 3];
  }

  /// <summary>
  /// Gets attruse's constraint kind node of index.
  /// </summary>
  /// <param name ="atuse">attruse indx.</param>
  /// <returns>constraint kind node index</returns>
  public int getConstraintOfAttrUse(int atuse) {
    return m_nodes[atuse + 4];
  }

  /// <summary>
  /// Gets attruse's constraint node of index.
  /// </summary>
  /// <param name ="atuse">attruse indx.</param>
  /// <returns>constraint node index</returns>
  public int getConstraintValueOfAttrUse(int atuse) {
    return _getConstraintValueOfAttrUse(atuse, m_nodes);
  }

  internal static int _getConstraintValueOfAttrUse(int atuse, int[] nodes) {
    return nodes[atuse + 5];
  }

  /// <summary>
  /// Whether attruse is required or not.
  /// </summary>
  /// <param name ="atuse">attruse index.</param>
  /// <returns>whether required</returns>
  public bool isRequiredAttrUse(int atuse) {
    // Bit 1 of attribute use word +6 marks use="required". computeINodes collects only these into
    // fixture records.
    return (0 != (m_nodes[atuse + 6] & 1));
  }

  // Attribute structure
  /// <summary>
  /// Gets attribute declaration name node of attributenode node.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>node or NIL_NODE</returns>
  public String getNameOfAttr(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return _getNameOfAttr(attr, m_nodes, m_names);
  }

  internal static int _getNameOfAttr(int attr, int[] nodes) {
    return nodes[attr + 1];
  }

  private static String _getNameOfAttr(int attr, int[] nodes, String[] names) {
    return names[nodes[attr + 1]];
  }

  /// <summary>
  /// Gets attribute declaration tnamespace node of attributenode node.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>node or NIL_NODE</returns>
  public String getTargetNamespaceNameOfAttr(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return m_names[m_nodes[attr + 2]];
  }

  internal static int _getTargetNamespaceNameOfAttr(int attr, int[] nodes) {
    return nodes[attr + 2];
  }

  /// <summary>
  /// Gets type node of attribute declaration node.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>the type node or -1</returns>
  public int getTypeOfAttr(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return _getTypeOfAttr(attr, m_nodes);
  }

  internal static int _getTypeOfAttr(int attr, int[] nodes) {
    return nodes[attr + 3];
  }

  /// <summary>
  /// Gets constraint kind node of attribute declaration node.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>the constraint kind node or -1</returns>
  public int getConstraintOfAttr(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return _getConstraintOfAttr(attr, m_nodes);
  }

  internal static int _getConstraintOfAttr(int attr, int[] nodes) {
    // Attribute declaration constraint kind and value sit at +10 and +11, and global flag bit 1 at
    // +5, within its 12 words.
    return nodes[attr + 10];
  }

  /// <summary>
  /// Gets constraint value node of attribute declaration node.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>the constraint node or NIL_NODE</returns>
  public int getConstraintValueOfAttr(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return _getConstraintValueOfAttr(attr, m_nodes);
  }

  internal static int _getConstraintValueOfAttr(int attr, int[] nodes) {
    return nodes[attr + 11];
  }

  /// <summary>
  /// Whether global attribute declaration or not.
  /// </summary>
  /// <param name ="attr">the attribute declaration node.</param>
  /// <returns>true if global or false</returns>
  public bool isGlobalAttribute(int attr) {
    if (attr < 0 || ATTRIBUTE_NODE != m_nodes[attr]) {
      throw new SchemaCorpusRuntimeException(5, new String[] { attr.ToString() });
    }
    return (1 == (m_nodes[attr + 5] & 1));
  }

  // RoleType structure
  private static int _getSizeOfRoleType(int roleType, int[] nodes) {
    // Role type: name, used-on count, then the used-on name indexes. Arcrole type adds the
    // cyclesAllowed name at +2, shifting its count to +3.
    return 3 + _getUsedOnCountOfRoleType(roleType, nodes);
  }

  /// <summary>
  /// Gets name of roleType node.
  /// </summary>
  /// <param name ="roleType">the roleType node.</param>
  /// <returns>node name</returns>
  public String getNameOfRoleType(int roleType) {
    return m_names[m_nodes[roleType + 1]];
  }

  /// <summary>
  /// Gets count of used-on of roleType node.
  /// </summary>
  /// <param name ="roleType">the roleType node.</param>
  /// <returns>count of used-on</returns>
  public int getUsedOnCountOfRoleType(int roleType) {
    return _getUsedOnCountOfRoleType(roleType, m_nodes);
  }

  internal static int _getUsedOnCountOfRoleType(int roleType, int[] nodes) {
    return nodes[roleType + 2];
  }

  /// <summary>
  /// Gets name of used-on at index i of roleType node.
  /// </summary>
  /// <param name ="roleType">the roleType node.</param>
  /// <param name ="i">index</param>
  /// <returns>name of used-on</returns>
  public String getUsedOnOfRoleType(int roleType, int i) {
    int n_useds = _getUsedOnCountOfRoleType(roleType, m_nodes);
    if (i < 0 || i >= n_useds) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_useds - 1).ToString() });
    }
    return m_names[m_nodes[roleType + 3 + i]];
  }

  // ArcRoleType structure
  private static int _getSizeOfArcroleType(int arcroleType, int[] nodes) {
    return 4 + _getUsedOnCountOfArcroleType(arcroleType, nodes);
  }

  /// <summary>
  /// Gets name of arcroleType node.
  /// </summary>
  /// <param name ="arcroleType">the arcroleType node.</param>
  /// <returns>node name</returns>
  public String getNameOfArcroleType(int arcroleType) {
    return m_names[m_nodes[arcroleType + 1]];
  }

  /// <summary>
  /// Gets cyclesAllowed value of arcroleType node.
  /// </summary>
  /// <param name ="arcroleType">the arcroleType node.</param>
  /// <returns>cyclesAllowed value</returns>
  public String getCyclesAllowedOfArcroleType(int arcroleType) {
    return m_names[m_nodes[arcroleType + 2]];
  }

  /// <summary>
  /// Gets count of used-on of arcroleType node.
  /// </summary>
  /// <param name ="arcroleType">the arcroleType node.</param>
  /// <returns>count of used-on</returns>
  public int getUsedOnCountOfArcroleType(int arcroleType) {
    return _getUsedOnCountOfArcroleType(arcroleType, m_nodes);
  }

  internal static int _getUsedOnCountOfArcroleType(int arcroleType, int[] nodes) {
    return nodes[arcroleType + 3];
  }

  /// <summary>
  /// Gets name of used-on at index i of arcroleType node.
  /// </summary>
  /// <param name ="arcroleType">the arcroleType node.</param>
  /// <param name ="i">index</param>
  /// <returns>name of used-on</returns>
  public String getUsedOnOfArcroleType(int arcroleType, int i) {
    int n_useds = _getUsedOnCountOfArcroleType(arcroleType, m_nodes);
    if (i < 0 || i >= n_useds) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n_useds - 1).ToString() });
    }
    return m_names[m_nodes[arcroleType + 4 + i]];
  }

  //  NativeType structure
  internal int getMyStartDelimVariantOfNativeType(int nativeType) {
    return m_nodes[nativeType + 1];
  }

  internal int getMyEndDelimVariantOfNativeType(int nativeType) {
    return m_nodes[nativeType + 3];
  }

  internal int getLengthVariantOfNativeType(int nativeType) {
    return m_nodes[nativeType + 5];
  }

  // Opaque structure
  private static int _getSizeOfOpaque(int opaque, int[] nodes) {
    // Opaque nodes store their own total size in word +1, so walkers can skip them without knowing
    // their content.
    return nodes[opaque + 1];
  }

  // variants
  /// <summary>
  /// Gets type of variant.
  /// </summary>
  /// <remarks> 0:NAME, 1:STRING, 2:FLOAT, 3:DOUBLE, 4:DECIMAL, 5:INT, 6:LONG, 7:DATETIME, 8:DURATION, 9:BINARY, 10:QNAME, 11:BOOLEAN, 12:NATIVE_TYPE
  /// </remarks>
  /// <param name ="variant">variant node.</param>
  /// <returns>type of variant</returns>
  public int getTypeOfVariant(int variant) {
    // Variant kinds are listed under VARIANT_*. The value in m_variants is an index into the table
    // for that kind, except for BOOLEAN, where it is the value itself (TRUE_VALUE or FALSE_VALUE),
    // and QNAME, where it is an offset into m_qnames.
    return m_variantTypes[variant];
  }

  /// <summary>
  /// Gets NAME value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>NAME value</returns>
  internal String getNameValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_NAME) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "Name" });
    }
    return m_names[m_variants[variant]];
  }

  /// <summary>
  /// Gets STRING value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>STRING value</returns>
  public String getStringValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_STRING) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "String" });
    }
    return m_strings[m_variants[variant]];
  }

  /// <summary>
  /// Gets BOOLEAN value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>BOOLEAN value</returns>
  public bool getBooleanValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_BOOLEAN) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "boolean" });
    }
    return m_variants[variant] == TRUE_VALUE;
  }

  /// <summary>
  /// Gets FLOAT value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>FLOAT value</returns>
  public float getFloatValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_FLOAT) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "float" });
    }
    return m_floats[m_variants[variant]];
  }

  /// <summary>
  /// Gets DOUBLE value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>DOUBLE value</returns>
  public double getDoubleValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_DOUBLE) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "double" });
    }
    return m_doubles[m_variants[variant]];
  }

  /// <summary>
  /// Gets DECIMAL value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>DECIMAL value</returns>
  public Decimal getDecimalValueOfVariant(int variant) {
    Decimal valueDec;
    // Widens INT and LONG variants to Decimal, so numeric constraints can be read as one type. Any
    // other kind throws.
    switch (getTypeOfVariant(variant)) {
    case VARIANT_DECIMAL:
      valueDec = m_decimals[m_variants[variant]];
      break;
    case VARIANT_INT:
      valueDec = new Decimal(m_ints[m_variants[variant]]);
      break;
    case VARIANT_LONG:
      valueDec = new Decimal(m_longs[m_variants[variant]]);
      break;
    default:
      throw new SchemaCorpusRuntimeException(1, new String[] { "BigDecimal" });
    }
    return valueDec;
  }

  /// <summary>
  /// Gets INT value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>INT value</returns>
  public int getIntValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_INT) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "int" });
    }
    return m_ints[m_variants[variant]];
  }

  /// <summary>
  /// Gets LONG value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>LONG value</returns>
  public long getLongValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_LONG) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "long" });
    }
    return m_longs[m_variants[variant]];
  }

  /// <summary>
  /// Gets DATETIME value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>DATETIME value</returns>
  public XSDateTime getDateTimeValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_DATETIME) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "XSDateTime" });
    }
    return m_datetimes[m_variants[variant]];
  }

  /// <summary>
  /// Gets DURATION value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>DURATION value</returns>
  public XSDuration getDurationValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_DURATION) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "XSDuration" });
    }
    return m_durations[m_variants[variant]];
  }

  /// <summary>
  /// Gets BINARY value of variant.
  /// </summary>
  /// <param name ="variant">variant node.</param>
  /// <returns>BINARY value</returns>
  public sbyte[] getBinaryValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_BINARY) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "byte[]" });
    }
    return m_binaries[m_variants[variant]];
  }

  internal int getQNameValueOfVariant(int variant) {
    if (variant < 0 || m_variantTypes[variant] != VARIANT_QNAME) {
      throw new SchemaCorpusRuntimeException(1, new String[] { "QName" });
    }
    // The returned offset points at a pair in m_qnames: the namespace name index, then the local
    // name index at +1.
    return m_variants[variant];
  }

  internal String getNamespaceNameOfQName(int qname) {
    return m_names[m_qnames[qname]];
  }

  internal String getNameOfQName(int qname) {
    return m_names[m_qnames[qname + 1]];
  }

  // modifier
  /// <summary>
  /// Replaces namespace name of elements in schemas.
  /// </summary>
  /// <param name ="nsname">namespace name to replace.</param>
  /// <param name ="newname">new namespace name (must not be null).</param>
  /// <returns>index of the last replaced name, 0 if nsname is not found in any schemas</returns>
  public int replaceNamespaceName(String nsname, String newname) {
    // Replaces every occurrence of nsname in m_names, so all nodes referencing that name change at
    // once. It only acts if some schema declares nsname as a namespace.
    if (newname == null) {
      throw new SchemaCorpusRuntimeException(13, null);
    }
    int count = 0;
    if (nsname != null) {
      nsname = String.Intern(nsname);
      int i = 0, n_schemas = _getSchemaCount(m_schemas);
      for (; i < n_schemas; i++) {
        int schema = _getSchema(i, m_schemas);
        if (getNamespaceOfSchema(schema, nsname) != NIL_NODE) {
          break;
        }
      }
      if (i < n_schemas) {
        newname = String.Intern(newname);
        for (i = 0, n_schemas = m_names.Length; i < n_schemas; i++) {
          // Reference comparison finds every slot holding the interned nsname. The returned count
          // is the last such slot index, not the number of replacements.
          if (Object.ReferenceEquals(m_names[i], nsname)) {
            m_names[i] = newname;
            count = i;  // all names are interned.
          }
        }
      }
    }
    return count;
  }

  // inode converters
  internal int getCINode(int i) {
    // Converts an inode id in 0..(elements + attributes - 1) to its offset in m_inodes. Id 3 gives
    // offset 18.
    int n = m_n_elems + m_n_attrs;
    if (i < 0 || i >= n) {
      throw new SchemaCorpusRuntimeException(4, new String[] { i.ToString(), "0", (n - 1).ToString() });
    }
    return i * 6;
  }

  // Deserialization
  /// <summary>
  /// Reconstructs itself on deserialization from serialized stream.
  /// </summary>
  /// <param name ="sender">Source of the deserialization event</param>
  public void OnDeserialization(Object sender) {
    // Re-interns strings after deserialization, because lookups across the class compare names by
    // reference. Slot 0 is skipped since it holds null (NIL_NAME).
    int p = 1, p_end = m_names.Length;
    for (; p < p_end; p++) {
      m_names[p] = String.Intern(m_names[p]);
    }
    p = 1; p_end = m_inames.Length;
    for (; p < p_end; p++) {
      m_inames[p] = String.Intern(m_inames[p]);
    }
    // The validator is not serialized, and the directory is rebuilt from the restored tables. Both
    // must be set up again before use.
    m_simpleTypeValidator = new SimpleTypeValidator(this);
    computeGlobalDirectory();
  }

  /// <summary>
  /// Serializes SchemaCorpus and schema doucments included to XDI format bytes to externalize.
  /// </summary>
  /// <param name ="ostream">IO stream to write serialized bytes.</param>
  public void writeXDISchema(Stream ostream) {
    // The digest covers the body written without magic bytes and without the digest. It is
    // computed first, then the full stream is written: two magic bytes, digest length, digest and
    // body.
    byte[] digest = computeSHA1Hash();
    ostream.WriteByte(0x95);
    ostream.WriteByte(0xe6);
    writeXDISchema(ostream, digest);
  }

  private Stream writeXDISchema(Stream ostream, byte[] digest) {
    Encoding u8 = new UTF8Encoding(false, true);
    // The encoder is strict: a string that cannot be encoded throws instead of being silently
    // replaced.
    BinaryWriter writer = new BinaryWriter(ostream, u8);

    // write digest
    if (digest != null) {
      writeShort(writer, (ushort)(digest.Length));
      writer.Write(digest);
    }

    // write core
    writeInt(writer, (uint)m_n_elems);
    int size;
    int p;

    //   inodes
    size = m_inodes.Length;
    writeInt(writer, (uint)(size));
    for (p = 0; p < size; p++) {
      writeInt(writer, (uint)(m_inodes[p]));
    }
    //   inames
    size = m_inames.Length;
    // The count excludes slot 0 (null), and only slots 1.. are written.
    writeInt(writer, (uint)(size - 1));
    for (p = 1; p < size; p++) {
      // Lengths are written as 16-bit byte counts of the UTF-8 form, not character counts.
      short strlen = (short)u8.GetByteCount(m_inames[p]);
      writeShort(writer, (ushort)(strlen));
      writer.Write(u8.GetBytes(m_inames[p]));
    }
    //   strings
    size = m_strings.Length;
    writeInt(writer, (uint)(size - 1));
    for (p = 1; p < size; p++) {
      short strlen = (short)u8.GetByteCount(m_strings[p]);
      writeShort(writer, (ushort)(strlen));
      writer.Write(u8.GetBytes(m_strings[p]));
    }
    //   ifixtures
    size = m_ifixtures.Length;
    writeInt(writer, (uint)(size));
    for (p = 0; p < size; p++) {
      writeInt(writer, (uint)(m_ifixtures[p]));
    }

    writer.Flush();
    ostream.Flush();
    return ostream;
  }

  /// <summary>
  /// Writes big-endian regardless of platform. For example, 0x01020304 gives bytes 01 02 03 04,
  /// unlike BinaryWriter.Write(uint), which is little-endian.
  /// </summary>
  private static void writeInt(BinaryWriter writer, uint val) {
    for (int p = 0; p < 4 ; p++) {
      byte b = (byte)((val >> ((3 - p) * 8)) & 0xff);
      writer.Write(b);
    }
  }

  /// <summary>
  /// Big-endian 16-bit form. 0x0102 gives bytes 01 02.
  /// </summary>
  private static void writeShort(BinaryWriter writer, ushort val) {
    for (int p = 0; p < 2 ; p++) {
      byte b = (byte)((val >> ((1 - p) * 8)) & 0xff);
      writer.Write(b);
    }
  }

  /// <summary>
  /// Serializes the body into memory with a null digest, so no digest is included, and hashes those
  /// bytes with SHA-1. The same body order is used by writeXDISchema, so a reader can recompute and
  /// compare.
  /// </summary>
  internal byte[] computeSHA1Hash() {
    MemoryStream byteout = new MemoryStream();
    writeXDISchema(byteout, null).Close();
    return new SHA1Managed().ComputeHash(byteout.ToArray());
  }

}

}
