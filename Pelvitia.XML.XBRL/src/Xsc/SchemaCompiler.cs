/*
 * Compiles one or more parsed XML Schema documents into the flat integer tables of a SchemaCorpus,
 * adding XBRL 2003 rule checks when the schemas declare the XBRL item and tuple heads. compile
 * loads each input through an XMLSchemaPool; preProcessSchema gathers every reachable schema, its
 * global declarations and its namespaces; doSchema then lays out a master schema node and fills
 * element, attribute, type, particle, group, wildcard, namespace, roleType and arcroleType nodes
 * in the shared m_nodes array. Each component is keyed in m_doneNodes to the index where its node
 * starts, so recursive calls find a node already placed, either finished or still marked pending.
 * Problems go to an optional SchemaCompilerErrorHandler, and only fatal ones always throw. A lock
 * serializes compiles on one instance because all of this state lives in instance fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xmlschema.Component;
using Pelvitia.XML.XBRL.Xmlschema.Parser;
using Pelvitia.XML.XBRL.Xmlschema.Util;

using Pelvitia.XML.XBRL.Xsc.Common;
namespace Pelvitia.XML.XBRL.Xsc
{
    [Serializable]
    public sealed partial class SchemaCompiler : SchemaStruct
             , System.Runtime.Serialization.IDeserializationCallback
    {
        #region Constants

        /// <summary>
        /// Target namespace of the XML Schema built-ins. It always takes slot 0 of m_namespaces and
        /// is compared by reference in several places, which works because C# string literals and
        /// strings returned by String.Intern share one instance per value.
        /// </summary>
        private const string XMLSCHEMA_URI = /* NOXLATE */ "http://www.w3.org/2001/XMLSchema";
        private const string XNT_URI = /* NOXLATE */"http://pelvitia.com/xml/2003/nativeBinding";
        private const string XNTI_SCHEMA_URI = /* NOXLATE */"http://pelvitia.com/xml/2003/nativeBinding-instance";

        /// <summary>
        /// Two-way map written by putDoneNodeId. Each interned component, name-pair array or
        /// namespace key maps to the boxed index of its node, and that boxed index maps back to the
        /// key, which getDoneNode reads. It is not serialized, so OnDeserialization makes a new
        /// one.
        /// </summary>
        [NonSerialized]
        private Hashtable m_doneNodes = new Hashtable();
        /// <summary>
        /// For each substitution-group head, a Hashtable whose keys are all elements that reach
        /// that head through their chain of affiliations, directly or indirectly. preProcessSchema
        /// fills it and bootElement reads it to build the substitutables list of the head's node.
        /// </summary>
        [NonSerialized]
        private Hashtable m_mapSubst = new Hashtable();
        /// <summary>
        /// Every schema document reached from the inputs through imports, includes and redefines,
        /// each held once, in the order traverseSchemas first met it. doNamespace scans it again
        /// for annotations and system ids.
        /// </summary>
        [NonSerialized]
        private ArrayList m_xscSchemas = new ArrayList();

        // Name table and error handling for schema pool instance
        [NonSerialized]
        private NameTable m_xmlNameTable = new NameTable();

        /// <summary>
        /// Passed to XMLSchemaPool.loadSchema for every parse, so parser warnings and errors reach
        /// this compiler's reporting methods.
        /// </summary>
        private readonly SAXErrorAdapter m_saxErrorAdapter;
        /// <summary>
        /// Optional receiver of warnings and errors. While it is null, warnings and non-fatal
        /// errors are dropped and only fatal errors throw.
        /// </summary>
        private SchemaCompilerErrorHandler m_compiler_errorHandler = null;

        // m_n_namespaces > 0  ==> namespaces must have been interned
        private int m_n_namespaces = 0;
        /// <summary>
        /// Namespace names in node order, built by preProcessSchema: slot 0 holds the XML Schema
        /// namespace, slot 1 is null when some declaration has no target namespace, and the rest
        /// follow in SortedList order.
        /// </summary>
        private string[] m_namespaces = null;

        // the built-in simple types of XML Schema.
        internal static readonly string[] BUILTIN_SIMPLE_TYPE_NAMES = {
          /* NOXLATE */"string", /* NOXLATE */"boolean", /* NOXLATE */"decimal", /* NOXLATE */"float", /* NOXLATE */"double", 
          /* NOXLATE */"duration", /* NOXLATE */"dateTime", /* NOXLATE */"time", /* NOXLATE */"date", /* NOXLATE */"gYearMonth",
          /* NOXLATE */"gYear", /* NOXLATE */"gMonthDay", /* NOXLATE */"gDay", /* NOXLATE */"gMonth", /* NOXLATE */"hexBinary",
          /* NOXLATE */"base64Binary", /* NOXLATE */"anyURI", /* NOXLATE */"QName", /* NOXLATE */"NOTATION", /* NOXLATE */"normalizedString",
          /* NOXLATE */"token", /* NOXLATE */"language", /* NOXLATE */"Name", /* NOXLATE */"NCName", /* NOXLATE */"NMTOKEN",
          /* NOXLATE */"ENTITY", /* NOXLATE */"IDREF", /* NOXLATE */"ID", /* NOXLATE */"integer", /* NOXLATE */"nonNegativeInteger",
          /* NOXLATE */"unsignedLong", /* NOXLATE */"positiveInteger", /* NOXLATE */"nonPositiveInteger", /* NOXLATE */"negativeInteger", /* NOXLATE */"int",
          /* NOXLATE */"short", /* NOXLATE */"byte", /* NOXLATE */"unsignedShort", /* NOXLATE */"unsignedByte", /* NOXLATE */"long",
          /* NOXLATE */"unsignedInt", /* NOXLATE */"ENTITIES", /* NOXLATE */"IDREFS", /* NOXLATE */"NMTOKENS"
        };
        // the simple types of the XPath datatypes.
        internal static readonly string[] XPATH_DATATYPES_SIMPLE_TYPE_NAMES = { /* NOXLATE */"yearMonthDuration", /* NOXLATE */"dayTimeDuration" };
        /// <summary>
        /// Filled by doSchema: slot 0 holds the base type of string and slot i+1 the built-in named
        /// BUILTIN_SIMPLE_TYPE_NAMES[i]. With the 44 names listed above, the array has 45 entries.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition[] m_xscBuiltinSTypes = new Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition[BUILTIN_SIMPLE_TYPE_NAMES.Length + 1];  // an additional one for the base type of string

        /// <summary>
        /// The two XPath duration types, which doSchema takes from the XPath datatypes schema
        /// rather than from the main schema.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition[] m_xpathSTypes = new Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition[XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length];


        #endregion Constants
        #region Instance Fields

        // Schema-global values used every time a schema is compiled
        // hence it is cleared upon every invocation of compile()
        private bool m_awareofXBRL = false;
        /// <summary>
        /// Declaration of the XBRL instance element named item, found by doSchema in a top-level
        /// schema. allocElement compares substitution chains against it by reference.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.Component.XSCElementDeclaration m_abstractItem;
        /// <summary>
        /// The matching XBRL tuple head. doSchema needs both heads, or it switches off XBRL
        /// handling for the whole compile.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.Component.XSCElementDeclaration m_abstractTuple;

        // xsd:anyType-related nodes
        private int m_anyType = -1;
        /// <summary>
        /// The anyType definition of the main schema. doElement uses it for an element declared
        /// without a type.
        /// </summary>
        [NonSerialized]
        private Pelvitia.XML.XBRL.Xmlschema.Component.XSCDataTypeDefinition m_xscAnyType = null;

        // xsd:anyAtomicType-related nodes
        private int m_anyAtomicType = -1;

        /// <summary>
        /// Node index of the XBRL fractionItemType when it is among the compiled types, else -1.
        /// _doElement walks the base types of complex item types until they reach this index.
        /// </summary>
        private int m_fractionItemType = -1;

        #endregion Instance Fields
        #region Static Fields

        // XBRL-related information.
        // Since we're using the primitive int fields to refer to the actual type/att/elem objects
        // in the XBRL namespaces, we need to keep track of the indexes to these items so that we
        // can access the m_nodes[] entries.
        private static SchemaCorpus m_xbrlCorpus;
        /// <summary>
        /// These indexes point into m_xbrlCorpus, not into this compiler's nodes, and are shared by
        /// all instances. m_ncname also records whether the corpus loaded: compile reports error
        /// 1001 and the constructor leaves the validator null while it stays -1.
        /// </summary>
        private static int m_ncname = -1;
        /// <summary>
        /// Attribute of the XBRL corpus that _doElement validates periodType values against.
        /// </summary>
        private static int m_periodTypeAttr = -1;
        /// <summary>
        /// The type of the XBRL balance attribute, found through getTypeOfAttr, rather than the
        /// attribute node itself. It is used to validate balance values.
        /// </summary>
        private static int m_balanceType = -1;
        /// <summary>
        /// Element of the XBRL linkbase namespace that validates the text of each usedOn child in
        /// doRoleType and doArcRoleType.
        /// </summary>
        private static int m_usedOn = -1;
        /// <summary>
        /// The roleType and arcroleType elements of the corpus. Their attribute uses supply the
        /// validation nodes for roleURI, arcroleURI and cyclesAllowed.
        /// </summary>
        private static int m_roleType = -1;
        private static int m_arcroleType = -1;
        /// <summary>
        /// Validator of the XBRL corpus, set only when NCName was found there. validateDatatype
        /// skips every check while it is null.
        /// </summary>
        private readonly SimpleTypeValidator m_xbrlTypeValidator;

        #endregion Static Fields

        /// <summary>
        /// True on the thread that compiles the standard XBRL corpus itself (XBRLSchema's
        /// bootstrap); the compiler then runs without the XBRL corpus.
        /// </summary>
        [ThreadStatic]
        internal static bool s_bootstrapping;

        /// <summary>
        /// Guards the one-time XBRL setup shared by all compiler instances.
        /// </summary>
        private static readonly object s_initLock = new object();
        private static bool s_initialized;

        /// <summary>
        /// Takes what the compiler needs from the standard XBRL corpus (the NCName type, the
        /// periodType and balance attributes, roleType, arcroleType and usedOn). Done at the first
        /// compiler made, not in a static constructor, since loading the corpus may compile it.
        /// </summary>
        private static void initXBRLCorpus()
        {
            // Leaves without taking the lock once setup is done, and also on the bootstrapping
            // thread, which must build the XBRL corpus without one.
            if (s_initialized || s_bootstrapping)
                return;
            // Monitor locks are re-entrant on one thread. If loading the corpus builds another
            // SchemaCompiler on this thread, the nested call does not deadlock, and it leaves
            // through the bootstrap test above when that flag is set.
            lock (s_initLock)
            {
                // Tested again under the lock because another thread may have finished the setup
                // while this one waited.
                if (s_initialized)
                    return;
                // A load failure is only printed. The corpus stays null, every index stays -1 and
                // setup is still marked done, so later compiles report error 1001 instead of
                // retrying the load.
                SchemaCorpus corpus = null;
                try
                {
                    corpus = XBRLSchema.SchemaCorpus;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("ERROR: the standard XBRL schema corpus could not be loaded: " + e.Message);
                }
                // If this thread is still flagged as bootstrapping after the load, nothing is
                // recorded and s_initialized stays false, so a later call repeats the setup.
                if (s_bootstrapping)
                    return;
                m_xbrlCorpus = corpus;
                // The indexes are cleared before the lookups, so any name the corpus lacks leaves
                // its field at -1.
                m_ncname = -1;
                m_periodTypeAttr = -1;
                m_balanceType = -1;
                m_usedOn = -1;
                m_roleType = -1;
                m_arcroleType = -1;

                if (m_xbrlCorpus != null)
                {
                    // Schema slot 0 of the corpus is the root through which its namespaces are
                    // looked up by name.
                    int xscSchemaMasterRoot = m_xbrlCorpus.getSchema(0);
                    int xscNamespace = m_xbrlCorpus.getNamespaceOfSchema(xscSchemaMasterRoot, XMLSCHEMA_URI);
                    if (xscNamespace != -1)
                        m_ncname = m_xbrlCorpus.getTypeOfNamespace(xscNamespace, "NCName");

                    // All lookups are guarded: a namespace missing from the corpus leaves every
                    // index under it at -1.
                    int _xbrlNamespace = m_xbrlCorpus.getNamespaceOfSchema(xscSchemaMasterRoot, "http://www.xbrl.org/2003/instance");
                    if (_xbrlNamespace != -1)
                    {
                        m_periodTypeAttr = m_xbrlCorpus.getAttrOfNamespace(_xbrlNamespace, "periodType");
                        int balanceAttr = m_xbrlCorpus.getAttrOfNamespace(_xbrlNamespace, "balance");
                        // Stores the type of the balance attribute, or -1 when the attribute is
                        // missing.
                        m_balanceType = balanceAttr != -1 ? m_xbrlCorpus.getTypeOfAttr(balanceAttr) : -1;
                    }

                    int _linkbaseNamespace = m_xbrlCorpus.getNamespaceOfSchema(xscSchemaMasterRoot, "http://www.xbrl.org/2003/linkbase");
                    if (_linkbaseNamespace != -1)
                    {
                        m_usedOn = m_xbrlCorpus.getElemOfNamespace(_linkbaseNamespace, "usedOn");
                        m_roleType = m_xbrlCorpus.getElemOfNamespace(_linkbaseNamespace, "roleType");
                        m_arcroleType = m_xbrlCorpus.getElemOfNamespace(_linkbaseNamespace, "arcroleType");
                    }
                }
                // Set last, after every index has been written.
                s_initialized = true;
            }
        }
        #region Ctors

        /**
         * Constructs the SchemaCompiler.
         */
        public SchemaCompiler()
        {
            // Runs the one-time XBRL setup first, because the validator assignment below depends
            // on m_ncname.
            initXBRLCorpus();
            m_saxErrorAdapter = new SAXErrorAdapter(this);
            // The validator stays null whenever no NCName index was recorded, which turns
            // validateDatatype into a pass-through.
            m_xbrlTypeValidator = m_ncname != -1 ? m_xbrlCorpus.SimpleTypeValidator : null;
        }

        #endregion
        #region Private Methods

        /**
         * Resets the object.
         */
        protected override void reset()
        {
            // Clears the values kept for one compile. compile calls it before each layout; the
            // component maps, schema list and namespace array are released only by clear.
            base.reset();
            m_n_namespaces = 0;

            // xsd:anyType-related nodes
            m_anyType = -1;
            m_xscAnyType = null;

            // XBRL awareness is decided afresh for each compile by preProcessSchema and confirmed
            // by doSchema.
            m_awareofXBRL = false;
            m_abstractItem = null;
            m_abstractTuple = null;
            m_fractionItemType = -1;
        }

        /**
         * Deallocates memory for the temporary data.
         */
        protected override void clear()
        {
            // Drops the temporary tables that reset keeps: namespace array, component map,
            // substitution map and reached schemas.
            base.clear();
            m_namespaces = null;
            m_doneNodes.Clear();
            m_mapSubst.Clear();
            m_xscSchemas.Clear();
        }

        public void setCompilerErrorHandler(SchemaCompilerErrorHandler errorHandler)
        {
            // Replaces any earlier handler. Passing null brings back the behaviour where non-fatal
            // problems are dropped.
            m_compiler_errorHandler = errorHandler;
        }
        internal SchemaCompilerErrorHandler CompilerErrorHandler
        {
            get
            {
                return m_compiler_errorHandler;
            }
        }
        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param inputSource the input source of the target XML schema.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource inputSource)
        {
            // Same as the two-argument form with fragment support off.
            return compile(inputSource, false);
        }

        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param inputSource the input source of the target XML schema.
         * @param fragmentSupport a flag specifies whether supports fragment XML schema or not.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource inputSource, bool fragmentSupport)
        {
            // A new XMLSchemaPool is created for each call of this overload.
            return compile(inputSource, new XMLSchemaPool(), fragmentSupport);
        }

        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param inputSource the input source of the target XML schema.
         * @param schemaPool the schema pool to use for external schemas.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource inputSource, XMLSchemaPool schemaPool)
        {
            return compile(inputSource, schemaPool, false);
        }

        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param inputSource the input source of the target XML schema.
         * @param schemaPool the schema pool to use for external schemas.
         * @param fragmentSupport a flag specifies whether supports fragment XML schema or not.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource inputSource, XMLSchemaPool schemaPool, bool fragmentSupport)
        {
            InputSource[] ins = new InputSource[1];
            ins[0] = inputSource;
            // A single input is compiled as a one-element list, so every overload ends in the list
            // form below.
            return compile(ins, schemaPool, fragmentSupport);
        }

        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param is_list the input source list.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource[] is_list)
        {
            // Uses a new XMLSchemaPool for the list.
            return compile(is_list, new XMLSchemaPool());
        }

        public SchemaCorpus compile(InputSource[] is_list, XMLSchemaPool schemaPool)
        {
            return compile(is_list, schemaPool, false);
        }
        /**
         * Parses and builds the XML schema for validation use.
         *
         * @param is_list the input source list.
         * @param fragmentSupport a flag specifies whether supports fragment XML schema or not.
         *
         * @return the built schema corpus.
         */
        public SchemaCorpus compile(InputSource[] is_list, XMLSchemaPool schemaPool, bool fragmentSupport)
        {
            // All compile state lives in instance fields, so concurrent compiles on one instance
            // run one at a time here; separate instances share only the static XBRL indexes.
            lock (this)
            {
                // Without the XBRL corpus, error 1001 is reported as non-fatal, and compiling goes
                // on if the handler does not throw. The bootstrapping thread is exempt because it
                // is building that corpus.
                if (m_ncname == -1 && !s_bootstrapping)
                {
                    SchemaCompilerException sce = new SchemaCompilerException(1001, null, null);
                    reportSchemaCompilerException(sce, false);
                }

                SchemaCorpus result = null;

                // A null list returns null without compiling anything.
                if (is_list != null)
                {
                    // Parse the schema documents.
                    ArrayList uDecls = new ArrayList();

                    try
                    {
                        for (int i = 0; i < is_list.Length; i++)
                        {
                            // Inputs for which the pool holds no schema under the system id give
                            // null and are left out of the list.
                            Pelvitia.XML.XBRL.Xmlschema.Component.XSCSchema xscSchema = parse(is_list[i], schemaPool);
                            if (xscSchema != null)
                            {
                                uDecls.Add(xscSchema);
                            }
                        }
                    }
                    catch (XmlException e)
                    {
                        // Parse failures become SchemaCompilerException 1003, or 1002 with a
                        // locator when the inner exception is an FjParseException. The
                        // XmlException is attached as the cause.
                        int errorCode = 1003;
                        Pelvitia.XML.XBRL.Xsc.Common.Locator locator = null;

                        if (e.InnerException != null
                          && e.InnerException is FjParseException)
                        {
                            errorCode = 1002;
                            locator = XMLHelper.toLocator((FjParseException)e.InnerException);
                        }

                        string[] msgArgs = { e.Message };
                        SchemaCompilerException sce = new SchemaCompilerException(errorCode, msgArgs, locator);
                        sce.setException(e);
                        throw sce;
                    }
                    catch (XMLSchemaException e)
                    {
                        // Schema construction failures become error 1004 with no locator.
                        int errorCode = 1004;

                        SchemaCompilerException sce = new SchemaCompilerException(
                          errorCode, new string[] { e.Message }, null);
                        sce.setException(e);
                        throw sce;
                    }



                    // The three built-in schemas take indexes 0 to 2, so user schemas start at 3.
                    // doSchema relies on these positions: index 1 for the XPath datatypes and
                    // index 3 for the main schema. For example, two inputs give five entries.
                    int nSchemas = 3 + uDecls.Count;
                    XSCSchema[] topLevelSchemas = new XSCSchema[nSchemas];

                    // The first ones are built-in XML schemas.
                    topLevelSchemas[0] = schemaPool.getXMLSchemaInstanceSchema();
                    topLevelSchemas[1] = schemaPool.getXPathDatatypesSchema();
                    topLevelSchemas[2] = schemaPool.getXML1998Schema();

                    for (int i = 0; i < uDecls.Count; i++)
                        topLevelSchemas[3 + i] = (XSCSchema)uDecls[i];

                    if (nSchemas > 0)
                    {
                        // reset runs only here, right before the new layout.
                        reset();

                        // Reserves two schema slots: the first is set to 1 below, and the second
                        // receives the master schema node index once doSchema returns.
                        int msRoot = m_n_schemas;
                        int msRootSize = 2;
                        ensureSchemas(msRootSize);
                        m_n_schemas += msRootSize;

                        m_schemas[msRoot] = 1;

                        OrderedHashSet elemDecls = new OrderedHashSet();
                        OrderedHashSet attrDecls = new OrderedHashSet();
                        OrderedHashSet typeDecls = new OrderedHashSet();

                        // Must run before doSchema, which reads the schemas, substitution map,
                        // namespace array and XBRL flag filled here.
                        preProcessSchema(topLevelSchemas, elemDecls, attrDecls, typeDecls);

                        int xscSchemaMaster = doSchema(topLevelSchemas, elemDecls, attrDecls, typeDecls);

                        // doSchema returns -1 only when internNode receives a null main schema; no
                        // corpus is built then, and null is returned.
                        if (xscSchemaMaster != -1)
                        {
                            // Set schemaMaster.
                            m_schemas[msRoot + 1] = xscSchemaMaster;

                            postProcessSchema();


                            // The corpus receives each filled table together with its used length,
                            // and the element, attribute, type and group counters.
                            result = new SchemaCorpus(
                              m_schemas, m_n_schemas,
                              m_nodes, m_n_nodes,
                              m_names, m_n_names,
                              m_strings, m_n_strings,
                              m_ints, m_n_ints,
                              m_floats, m_n_floats,
                              m_doubles, m_n_doubles,
                              m_decimals, m_n_decimals,
                              m_longs, m_n_longs,
                              m_datetimes, m_n_datetimes,
                              m_durations, m_n_durations,
                              m_binaries, m_n_binaries,
                              m_qnames, m_n_qnames,
                              m_variantTypes, m_variants, m_n_variants,
                              m_n_elems, m_n_attrs, m_n_types, m_n_groups,
                              fragmentSupport);
                        }
                    }
                }

                return result;
            }
        }

        internal Pelvitia.XML.XBRL.Xmlschema.Component.XSCSchema parse(InputSource inputSource, XMLSchemaPool schemaPool)
        {
            XSCSchema xscSchema = null;
            string location;
            // A missing system id is fatal: reportSchemaCompilerException notifies the handler and
            // then always throws for fatal errors.
            if ((location = inputSource.getSystemId()) == null)
            {
                SchemaCompilerException sce = new SchemaCompilerException(1005, null, null);
                reportSchemaCompilerException(sce, /* isFatal */ true);
            }

            if (inputSource != null && location != null)
            {
                // Schema pool can read from network or cached resources
                schemaPool.loadSchema(inputSource, m_saxErrorAdapter);
                // Returns the schema that the pool holds under the input's system id, or null.
                xscSchema = schemaPool.getSchemaByURI(location);
            }

            return xscSchema;
        }

        private void preProcessSchema(XSCSchema[] xscSchemaList, OrderedHashSet elemDecls
            , OrderedHashSet attrDecls, OrderedHashSet typeDecls)
        {
            // Interns the XML Schema namespace name before any other name.
            internName(XMLSCHEMA_URI);

            bool hasAbsentNamespace = false;
            SortedList namespaces = new SortedList();
            StringCollection travNamespaces = new StringCollection();
            for (int i = 0; i < xscSchemaList.Length; i++)
            {
                XSCSchema xscSchema = xscSchemaList[i];
                // roundify turns a null target namespace into an empty string, so it can be stored
                // in and compared against the StringCollection.
                String nsName = roundify(xscSchema.getTargetNamespace());
                // traverse reachability
                if (!travNamespaces.Contains(nsName) || XMLSCHEMA_URI.Equals(nsName))
                {
                    // Traversal starts only from schemas whose namespace has not been reached yet,
                    // except the XML Schema namespace, which is always traversed. Schemas already
                    // in m_xscSchemas stop the recursion.
                    traverseSchemas(xscSchema, travNamespaces);
                }
            }

            // Include every XML Schema document that is successfully parsed.
            for (int i = 0, l = m_xscSchemas.Count; i < l; i++)
            {
                // Each reached schema adds its global element, attribute and type declarations to
                // the sets. A null array from the schema counts as empty.
                XSCSchema xscSchema = (XSCSchema)m_xscSchemas[i];
                XSCElementDeclaration[] xscElems = xscSchema.getElementDeclarations();
                XSCAttributeDeclaration[] xscAttrs = xscSchema.getAttributeDeclarations();
                XSCDataTypeDefinition[] xscTypes = xscSchema.getTypeDefinitions();
                int n_xscElems = xscElems != null ? xscElems.Length : 0;
                int n_xscAttrs = xscAttrs != null ? xscAttrs.Length : 0;
                int n_xscTypes = xscTypes != null ? xscTypes.Length : 0;

                for (int j = 0; j < n_xscElems; j++)
                    elemDecls.Add(xscElems[j]);

                for (int j = 0; j < n_xscAttrs; j++)
                    attrDecls.Add(xscAttrs[j]);

                for (int j = 0; j < n_xscTypes; j++)
                    typeDecls.Add(xscTypes[j]);
            }

            string tns;

            /*
             * Get all namespaces in preparation of interning, in alphabetical
             * order.
             */
            IEnumerator it = elemDecls.GetEnumerator();
            while (it.MoveNext())
            {
                XSCElementDeclaration xscElem = (XSCElementDeclaration)it.Current;

                if ((tns = xscElem.getTargetNamespace()) == null)
                    hasAbsentNamespace = true;
                else
                {
                    // Namespace names are interned so that later identity tests match by
                    // reference, such as the XBRL instance test here and the lookup in
                    // doNamespace. Any element in the XBRL instance namespace makes the compile
                    // XBRL-aware.
                    tns = String.Intern(tns);
                    if (!namespaces.Contains(tns))
                        namespaces.Add(tns, tns);

                    // is awareofXBRL
                    if (object.ReferenceEquals("http://www.xbrl.org/2003/instance", tns))
                        m_awareofXBRL = true;
                }

                // mapSubst
                XSCElementDeclaration baseElem;
                Hashtable map;
                // Walks this element's substitution chain and records it under each head it
                // reaches. For A in group B and B in group C, A goes into the maps of B and C, and
                // B into the map of C. The walk stops at the chain's end or if it returns to the
                // element itself.
                for (baseElem = xscElem.getSubstitutionGroupAffiliation()
                    ; baseElem != null && baseElem != xscElem
                    ; baseElem = baseElem.getSubstitutionGroupAffiliation())
                {
                    if ((map = (Hashtable)m_mapSubst[baseElem]) == null)
                        m_mapSubst[baseElem] = map = new Hashtable();

                    map[xscElem] = xscElem;
                }
            }

            it = attrDecls.GetEnumerator();
            while (it.MoveNext())
            {
                XSCAttributeDeclaration xscAttr = (XSCAttributeDeclaration)it.Current;
                if ((tns = xscAttr.getTargetNamespace()) == null)
                    hasAbsentNamespace = true;
                else
                {
                    tns = String.Intern(tns);
                    if (!namespaces.Contains(tns))
                        namespaces.Add(tns, tns);
                }
            }

            it = typeDecls.GetEnumerator();
            while (it.MoveNext())
            {
                XSCDataTypeDefinition xscType = (XSCDataTypeDefinition)it.Current;
                // Complex and simple definitions expose their target namespace separately, so the
                // type is cast by kind.
                tns = xscType.isComplexTypeDefinition()
                  ? (xscType as XSCComplexTypeDefinition).getTargetNamespace()
                  : (xscType as XSCSimpleTypeDefinition).getTargetNamespace();
                if (tns == null)
                    hasAbsentNamespace = true;
                else
                {
                    tns = String.Intern(tns);
                    if (!namespaces.Contains(tns))
                        namespaces.Add(tns, tns);
                }
            }

            // Schema documents add their own namespaces too. nullify turns an empty target
            // namespace into null, which marks the absent namespace.
            for (int i = 0, l = m_xscSchemas.Count; i < l; i++)
            {
                XSCSchema xscSchema = (XSCSchema)m_xscSchemas[i];
                tns = nullify(xscSchema.getTargetNamespace());
                if (tns == null)
                    hasAbsentNamespace = true;
                else
                {
                    tns = String.Intern(tns);
                    if (!namespaces.Contains(tns))
                        namespaces.Add(tns, tns);
                }
            }

            // Determine namespaces to be interned
            m_n_namespaces = namespaces.Count + 1;  // first entry is schema namespace
            // One more slot when some component has no namespace, because slot 1 is then reserved
            // for null.
            if (hasAbsentNamespace)
                m_n_namespaces++;

            // Example: with sorted names a and b and a declaration without a namespace,
            // m_n_namespaces is 4 and the array becomes [XML Schema, null, a, b].
            m_namespaces = new string[m_n_namespaces];
            int offset = hasAbsentNamespace ? 2 : 1;
            if (hasAbsentNamespace)
                m_namespaces[1] = null;

            for (int i = 0; i < namespaces.Count; i++)
                m_namespaces[offset++] = (string)namespaces.GetByIndex(i);

            // If the XML Schema namespace is also among the sorted names, it is listed twice, and
            // doNamespace returns the same node for both entries because its key is the same.
            m_namespaces[0] = XMLSCHEMA_URI;
        }
        /// <summary>
        /// Lays out the master schema node and every component node in an order that lets each step
        /// find the indexes it needs. All elements are allocated before any is booted, type nodes
        /// are reserved before namespaces list them, and namespace nodes exist before types build
        /// wildcards that point at them. Returns the schema node index, or the old one when the
        /// main schema was already interned.
        /// </summary>
        private int doSchema(XSCSchema[] topLevelSchemas, OrderedHashSet elemDecls, OrderedHashSet attrDecls, OrderedHashSet typeDecls)
        {
            // The first user schema is the main schema. With no user input, the XPath datatypes
            // schema at index 1 stands in its place.
            XSCSchema mainSchema
              = topLevelSchemas.Length > 3
                  ? topLevelSchemas[3] : topLevelSchemas[1];
            XSCSchema xscBase = topLevelSchemas[1];

            int si;
            // A new main schema is registered at m_n_nodes, so the block below must claim that
            // index before anything else is interned.
            if ((si = internNode(mainSchema)) != m_n_nodes) return si;

            string targetNSNameSpace = mainSchema.getTargetNamespace();

            int n_allElems = elemDecls.Count;
            int n_allAttrs = attrDecls.Count;
            int n_allTypes = typeDecls.Count;
            // Header of 8 slots, then lists of elements, attributes, anyType, the 45 built-in
            // slots, anyAtomicType, one more slot, the gathered types and the namespaces. Example:
            // 10 elements, 3 attributes, 5 types and 4 namespaces give 8+10+3+44+1+1+1+5+4 = 77
            // slots.
            int nodeSize = 8
                + n_allElems + n_allAttrs
                + BUILTIN_SIMPLE_TYPE_NAMES.Length + 1/* anyType */ + 1/* anyAtomicType*/ + 1
                + n_allTypes + m_n_namespaces;

            ensureNodes(nodeSize);

            m_n_nodes += nodeSize;

            m_nodes[si] = 1;
            m_nodes[si + 1] = 0;
            m_nodes[si + 2] = internName(targetNSNameSpace);
            m_nodes[si + 4] = n_allElems;
            m_nodes[si + 5] = n_allAttrs;
            // Equals the type slots filled below: 1 anyType + 45 built-in slots + 1 anyAtomicType
            // + 2 XPath types + (n_allTypes - 2) other types, which is 44 + 3 + n_allTypes.
            m_nodes[si + 6] =
                BUILTIN_SIMPLE_TYPE_NAMES.Length + 3/* anyType+simple type of anyType+tns*/ + n_allTypes;
            m_nodes[si + 7] = m_n_namespaces;

            // XBRL-specific information
            XSCDataTypeDefinition stXBRL = null;
            // Bit 1 of the schema flags slot records XBRL awareness.
            int schemaFlags = m_nodes[si + 3];
            if (m_awareofXBRL == true)
            {
                // Takes item, tuple and fractionItemType from the first top-level schema that
                // resolves both heads. The fields are overwritten on each try, so after a failed
                // search they hold the last schema's answers.
                for (int i = 0, l = topLevelSchemas.Length; i < l; i++)
                {
                    m_abstractItem = topLevelSchemas[i].getElementDeclaration("http://www.xbrl.org/2003/instance", "item");
                    m_abstractTuple = topLevelSchemas[i].getElementDeclaration("http://www.xbrl.org/2003/instance", "tuple");
                    if (m_abstractItem != null && m_abstractTuple != null)
                    {
                        stXBRL = topLevelSchemas[i].getTypeDefinition("http://www.xbrl.org/2003/instance", "fractionItemType");
                        break;
                    }
                }

                // Without both heads, XBRL checks are switched off even though some declaration
                // used the XBRL instance namespace.
                if (m_abstractItem == null || m_abstractTuple == null)
                {
                    m_awareofXBRL = false;
                }
            }

            object obj;
            if (m_awareofXBRL)
                schemaFlags |= 1;
            m_nodes[si + 3] = schemaFlags;

            int ni = si + 8;

            // First pass: reserves a node for every global element and fills the element list. No
            // element is booted yet, so bootElement can later find the node of any substitution
            // head or substitutable.
            int i_e = 0;
            IEnumerator enu = elemDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                int nn = allocElement((XSCElementDeclaration)obj, true);
                m_nodes[ni + i_e] = nn;
                i_e++;
            }

            // Second pass fills names, substitution heads and substitutable lists, now that every
            // global element has an index.
            i_e = 0;
            enu = elemDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                bootElement((XSCElementDeclaration)obj, true);
                i_e++;
            }

            ni = ni + n_allElems;

            int i_a = 0;
            enu = attrDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                int nn = allocAttribute((XSCAttributeDeclaration)obj, true);
                m_nodes[ni + i_a] = nn;
                i_a++;
            }

            ni = ni + n_allAttrs;

            // anyType is taken from the main schema's XML Schema namespace.
            m_xscAnyType = mainSchema.getTypeDefinition(XMLSCHEMA_URI, "anyType");

            // anyType
            int anyTypeNodeSize = computeTypeSize(m_xscAnyType);
            // anyType, the built-ins, anyAtomicType and the XPath types get their full node size
            // now, with a pending code and a type serial. doType later finds them interned but
            // unprocessed and fills them in place, without a second allocation.
            m_anyType = internNode(m_xscAnyType);
            ensureNodes(anyTypeNodeSize);
            m_n_nodes += anyTypeNodeSize;
            // 2306 is 258 plus bit 2048, which isProcessed reads as unfinished; _doComplexType
            // later writes 258, which clears the bit.
            m_nodes[m_anyType] = 2306;
            m_nodes[m_anyType + 3] = m_n_types++;
            // Bit 2 set in flags slot 5 survives doType, which only adds bit 1 to this slot.
            m_nodes[m_anyType + 5] |= 2;

            m_nodes[ni] = m_anyType;
            ni++;

            // builtin types.
            XSCSimpleTypeDefinition stString = (XSCSimpleTypeDefinition)mainSchema.getTypeDefinition(XMLSCHEMA_URI, "string");
            // i = 0 takes the base type of string, and i >= 1 takes
            // BUILTIN_SIMPLE_TYPE_NAMES[i-1], so 45 types in all. 2305 in the loop is 257 plus the
            // pending bit 2048.
            for (int i = 0; i < BUILTIN_SIMPLE_TYPE_NAMES.Length + 1; i++)
            {
                m_xscBuiltinSTypes[i]
                  = (i > 0)
                    ? (XSCSimpleTypeDefinition)mainSchema.getTypeDefinition(XMLSCHEMA_URI, BUILTIN_SIMPLE_TYPE_NAMES[i - 1])
                    : stString.getBaseTypeDefinition();
                int builtinSType = computeTypeSize(m_xscBuiltinSTypes[i]);
                int n = internNode(m_xscBuiltinSTypes[i]);
                ensureNodes(builtinSType);
                m_n_nodes += builtinSType;
                m_nodes[n] = 2305;
                m_nodes[n + 3] = m_n_types++;
                m_nodes[n + 5] |= 2;

                // All simple type gets stored in sequence in schema,
                // Starting from 0;
                m_nodes[ni + i] = n;
            }

            ni += BUILTIN_SIMPLE_TYPE_NAMES.Length + 1;

            // anyAtomicType
            string[] anyAtomicTypePath = { "anyAtomicType", XMLSCHEMA_URI };
            // anyAtomicType has no definition of its own here. It is interned under the name pair
            // {local name, namespace}, sized like string, and later built by doType from string's
            // definition under that key.
            m_anyAtomicType = internNode(anyAtomicTypePath);
            // same as "string"
            anyTypeNodeSize = computeTypeSize(stString);
            ensureNodes(anyTypeNodeSize);
            m_n_nodes += anyTypeNodeSize;
            m_nodes[m_anyAtomicType] = 2305;
            m_nodes[m_anyAtomicType + 3] = m_n_types++;
            m_nodes[m_anyAtomicType + 5] |= 2;
            m_nodes[ni] = m_anyAtomicType;

            for (int i = 0; i < XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length; i++)
            {
                m_xpathSTypes[i] = (XSCSimpleTypeDefinition)xscBase.getTypeDefinition(XMLSCHEMA_URI, XPATH_DATATYPES_SIMPLE_TYPE_NAMES[i]);
                int builtinSType = computeTypeSize(m_xpathSTypes[i]);
                int n = internNode(m_xpathSTypes[i]);
                ensureNodes(builtinSType);
                m_n_nodes += builtinSType;
                m_nodes[n] = 2305;
                m_nodes[n + 3] = m_n_types++;
                m_nodes[n + 5] |= 2;

                m_nodes[ni + 1 + i] = n;
            }

            int validTypeCount = 0;
            // The two XPath types are part of typeDecls but were placed above, so the remaining
            // type list is two shorter.
            int n_SnT = n_allTypes - XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length;
            XSCSimpleTypeDefinition[] stypes = new XSCSimpleTypeDefinition[n_SnT];

            ni += XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length + 1/* anyAtomicType*/;
            i_e = 0;
            enu = typeDecls.GetEnumerator();
            for (; enu.MoveNext(); )
            {
                XSCDataTypeDefinition xscType = (XSCDataTypeDefinition)enu.Current;
                bool isComplexType = xscType.isComplexTypeDefinition();
                // Skip the XPath datatypes, which are already stored.
                if (!isComplexType && XMLSCHEMA_URI.Equals(xscType.getTargetNamespace()))
                {
                    // The XPath duration types found among the gathered types are skipped, so they
                    // do not get a second node.
                    bool bexist = false;
                    for (int i = 0; i < XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length && !bexist; i++)
                    {
                        if (XPATH_DATATYPES_SIMPLE_TYPE_NAMES[i].Equals(xscType.getName()))
                        {
                            bexist = true;
                        }
                    }
                    if (bexist) continue;
                }

                // Each remaining type gets its full size, a pending code and a serial. Simple
                // types are also collected in stypes.
                int n = computeTypeSize(xscType);
                int nType = internNode(xscType);
                ensureNodes(n);
                m_n_nodes += n;
                if (isComplexType)
                    m_nodes[nType] = 2306;
                else
                {
                    m_nodes[nType] = 2305;
                    stypes[validTypeCount++] = (XSCSimpleTypeDefinition)xscType;
                }
                m_nodes[nType + 3] = m_n_types++;
                m_nodes[ni + i_e++] = nType;

                // Remembers the node of fractionItemType when it is one of the gathered types, for
                // the item checks in _doElement.
                if (xscType == stXBRL)
                {
                    m_fractionItemType = nType;
                }
            }

            ni += n_SnT;
            // Namespace nodes come after all elements, attributes and types are interned, because
            // doNamespace lists their indexes. They also come before any doType call, so wildcards
            // built there find their namespace nodes.
            for (int i = 0; i < m_n_namespaces; i++)
            {
                int tnsi = doNamespace(
                  m_namespaces[i],
                  n_allElems, elemDecls, n_allAttrs, attrDecls,
                  n_allTypes, typeDecls);
                m_nodes[ni + i] = tnsi;
            }

            // The fill order is anyType, the built-ins, anyAtomicType, the XPath types, the
            // gathered types, then attributes and elements, so most types are finished before the
            // declarations that use them. doType still recurses for a base type met out of order.
            doType(m_xscAnyType, new Stack());
            for (int i = 0; i < m_xscBuiltinSTypes.Length; i++)
                doType(m_xscBuiltinSTypes[i], new Stack());
            doType(stString, anyAtomicTypePath, new Stack());
            // Must follow the doType call above, which filled the anyAtomicType node from string's
            // definition.
            correctAnyAtomicType(m_anyAtomicType);

            for (int i = 0; i < m_xpathSTypes.Length; i++)
                doType(m_xpathSTypes[i], new Stack());

            enu = typeDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                doType((XSCDataTypeDefinition)obj, new Stack());
            }

            enu = attrDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                // false: this is the top-level pass, not one made on behalf of a required
                // attribute use.
                doAttribute((XSCAttributeDeclaration)obj, false);
            }

            enu = elemDecls.GetEnumerator();
            while (enu.MoveNext())
            {
                obj = enu.Current;
                doElement((XSCElementDeclaration)obj, new Stack());
            }

            return si;
        }
        /// <summary>
        /// anyAtomicType is built from string's definition. This sets slot 8 of its node to -1 and
        /// clears the two lowest bits of the flags in slot 9, taking back those values from the
        /// copy.
        /// </summary>
        private void correctAnyAtomicType(int anyAtomicType)
        {
            m_nodes[anyAtomicType + 8] = -1;
            int flags = m_nodes[anyAtomicType + 9];
            flags &= ~3;
            m_nodes[anyAtomicType + 9] = flags;
        }

        private void postProcessSchema()
        {
        }

        /// <summary>
        /// Depth-first walk over imports, includes and redefines. Identity membership in
        /// m_xscSchemas stops repeats and cycles. Each schema's target namespace, with null as an
        /// empty string, goes into the list that preProcessSchema checks.
        /// </summary>
        private void traverseSchemas(XSCSchema xscSchema, StringCollection traversedNamespaces)
        {
            if (m_xscSchemas.Contains(xscSchema))
                return;

            m_xscSchemas.Add(xscSchema);

            traversedNamespaces.Add(roundify(xscSchema.getTargetNamespace()));

            ArrayList imports = xscSchema.getImportedSchemas();
            if (imports != null)
            {
                for (int i = 0, l = imports.Count; i < l; i++)
                {
                    traverseSchemas((XSCSchema)imports[i], traversedNamespaces);
                }
            }

            ArrayList includes = xscSchema.getIncludedSchemas();
            if (includes != null)
            {
                for (int i = 0, l = includes.Count; i < l; i++)
                {
                    XSCSchema include = (XSCSchema)includes[i];

                    // XBRL: We should not directly include instance 2003.
                    if ("http://www.xbrl.org/2003/instance".Equals(include.getTargetNamespace()))
                    {
                        // Including the XBRL instance schema directly is reported as non-fatal
                        // error 10, naming both documents. The included schema is still traversed.
                        SchemaCompilerException sce = new SchemaCompilerException(10, new string[] { xscSchema.getSystemId(), include.getSystemId() }, null);

                        reportSchemaCompilerException(sce, /* isFatal */ false);
                    }

                    traverseSchemas(include, traversedNamespaces);
                }
            }

            ArrayList redefines = xscSchema.getRedefinedSchemas();
            if (redefines != null)
            {
                for (int i = 0, l = redefines.Count; i < l; i++)
                {
                    traverseSchemas((XSCSchema)redefines[i], traversedNamespaces);
                }
            }
        }

        /// <summary>
        /// A node counts as unfinished while bit 2048 of its first slot is set. Example: the
        /// pending element code 2561 &amp; 2048 = 2048, so the result is false; the final code 513
        /// &amp; 2048 = 0, so the result is true.
        /// </summary>
        private bool isProcessed(int nd)
        {
            int flags = m_nodes[nd];
            return !((flags & 2048) == 2048);
        }


        /**
       * Allocate nodes for the specified XSC element.
       *
       * @param xscElem XSC element
       *
       * @return A postfix index.
       */
        private int allocElement(XSCElementDeclaration xscElem, bool doIntern)
        {
            // With doIntern, a declaration already allocated returns its existing node. Without
            // it, the node goes at m_n_nodes, which matches an index registered by internNode only
            // when nothing was allocated in between, as in doElement.
            int nd;

            if (doIntern)
            {
                if ((nd = getDoneNodeId(xscElem)) != -1)
                    return nd;
            }

            nd = doIntern ? internNode(xscElem) : m_n_nodes;

            XSCElementDeclaration baseElem = xscElem;
            bool isXBRLReferenceElement = false;
            // XBRL reference elements are global elements whose substitution chain, starting with
            // the element itself, reaches the item or tuple head. The loop stops at the chain's
            // end, or when it comes back to the start.
            bool isGlobal = isGlobalElement(xscElem);

            if (isGlobal && m_awareofXBRL)
            {
                do
                {
                    if (baseElem == m_abstractItem
                        || baseElem == m_abstractTuple)
                    {
                        isXBRLReferenceElement = true;
                        break;
                    }
                    baseElem = baseElem.getSubstitutionGroupAffiliation();
                }
                while (baseElem != null && baseElem != xscElem);
            }

            // allocates the nodes.
            int nodeSize
              = (isXBRLReferenceElement == false)
                ? 27
                : 29;

            // Every element takes 27 slots, and XBRL reference elements take 29. The two extra
            // slots, 27 and 28, hold the interned balance value and the XBRL flags that _doElement
            // writes.
            ensureNodes(nodeSize);

            m_n_nodes += nodeSize;

            // 2561 is 513 plus bit 2048, so the node reads as unprocessed until _doElement writes
            // 513.
            m_nodes[nd] = 2561;
            // In flags slot 5, bit 32 marks an XBRL reference element and bit 1 a global one.
            // _doElement later adds more bits to the same slot.
            int flags = m_nodes[nd + 5];
            if (isXBRLReferenceElement == true)
                flags |= 32;

            if (isGlobal)
                flags |= 1;

            m_nodes[nd + 5] = flags;

            if (isXBRLReferenceElement == true)
            {
                // Slot 28 starts as 1 when the chain reached the item head and 0 when it reached
                // the tuple head. _doElement reads it as its starting XBRL flags.
                m_nodes[nd + 28] = (baseElem == m_abstractItem) ? 1 : 0;
            }

            return nd;
        }

        /// <summary>
        /// Fills the parts of an element node that do not depend on its type: name, namespace,
        /// substitution head, element serial and substitutables list. The head index is -1 when the
        /// head has no node, which doSchema avoids for global elements by allocating them all
        /// first.
        /// </summary>
        private int bootElement(XSCElementDeclaration xscElem, bool doIntern)
        {
            int nd = allocElement(xscElem, doIntern);
            m_nodes[nd + 1] = internName(xscElem.getName());
            m_nodes[nd + 2] = internName(xscElem.getTargetNamespace());
            m_nodes[nd + 7] = -1;
            m_nodes[nd + 14] = getDoneNodeId(xscElem.getSubstitutionGroupAffiliation());

            // Element serials follow boot order, one per booted element.
            m_nodes[nd + 10] = m_n_elems++;

            int n;
            int m_img;
            // The substitutables list holds the node index of every key in the head's map, in
            // Hashtable enumeration order, not in declaration order. With no substitutables, slot
            // 15 is 0 and slot 16 is -1.
            if ((n = getSubstitutablesCount(xscElem)) > 0)
            {
                m_img = allocOpaque(n);
                IDictionaryEnumerator substEnum = ((Hashtable)m_mapSubst[xscElem]).GetEnumerator();
                int i = 0;
                while (substEnum.MoveNext())
                {
                    int k = getDoneNodeId((XSCElementDeclaration)substEnum.Key);
                    m_nodes[m_img + i] = k;
                    i++;
                }
            }
            else
            {
                m_img = -1;
            }


            m_nodes[nd + 15] = n;
            m_nodes[nd + 16] = m_img;

            return nd;
        }

        /// <summary>
        /// Completes an element node once its type is known. It marks the node processed (513),
        /// stores the type and value constraint, derives flags and content details from the type
        /// node, and copies the attribute-use and content-particle details. For XBRL reference
        /// elements it also applies the XBRL 2003 checks, reporting each breach as a non-fatal
        /// error.
        /// </summary>
        private int _doElement(int nd, XSCElementDeclaration xscElem, XSCDataTypeDefinition xscType, Stack nodePath)
        {
            m_nodes[nd] = 513;

            // The type is completed first, because every value below is read from its node.
            int xscTypeIndex = doType(xscType, nodePath);
            int xscTypeNodeType = m_nodes[xscTypeIndex];

            m_nodes[nd + 3] = xscTypeIndex;
            m_nodes[nd + 11] = internName(xscElem.getId());

            m_nodes[nd + 12] = getValueConstraintType(xscElem);
            m_nodes[nd + 13] = doVariantFacet(xscElem.getValueConstraintValue());

            int m_nod = m_nodes[nd + 5];

            if (xscElem.isNillable())
                m_nod |= 8;

            if (xscElem.isAbstract())
                m_nod |= 16;

            if (xscType.isSimpleTypeDefinition())
                m_nod |= 64;

            // Bit 128 marks an element whose type node is the ur-type. Bits 8, 16 and 64 above
            // mark nillable, abstract and a simple type definition.
            if (SchemaCorpus._isUrType(xscTypeIndex, m_nodes))
                m_nod |= 128;

            m_nodes[nd + 5] = m_nod;

            // A type node with code 257 counts as simple content (class 1); otherwise the class
            // comes from the complex type node. The class is kept in bits 29 and up of flags slot
            // 5.
            int xscContentClass
              = (257 == xscTypeNodeType)
                ? 1
                : SchemaCorpus._getContentClassOfComplexType(xscTypeIndex, m_nodes);
            m_nod = m_nodes[nd + 5];
            m_nod |= xscContentClass << 29;
            m_nodes[nd + 5] = m_nod;

            // simple content
            int enumCount = 0;
            int enumBase = -1;
            // Mixed content (class 2) gets encoding 2 by default. Other classes start at -1 unless
            // simple content sets an encoding below.
            int valueEncoding = xscContentClass == 2 ? 2 : -1;
            int simpleContent = -1;
            if (1 == xscContentClass)
            {
                simpleContent = (257 == xscTypeNodeType)
                  ? xscTypeIndex
                  : SchemaCorpus._getContentTypeOfComplexType(xscTypeIndex, m_nodes);
                if (SchemaCorpus._isListContentSimpleType(simpleContent, m_nodes))
                    m_nodes[nd + 5] |= 2;

                if (SchemaCorpus._isEnumContentSimpleType(simpleContent, m_nodes))
                {
                    m_nodes[nd + 5] |= 4;
                    enumCount = SchemaCorpus._getEnumerationFacetCountOfSimpleType(simpleContent, m_nodes);
                    // For enumerated simple content, slot 8 holds the facet count and slot 9 the
                    // variant entry of the first enumeration facet.
                    enumBase = m_variants[SchemaCorpus._getEnumerationFacetOfSimpleType(simpleContent, 0, m_nodes)];
                }
                valueEncoding = getDataEncodingOfSimpleType(simpleContent);
            }
            m_nodes[nd + 20] = simpleContent;
            m_nodes[nd + 4] = valueEncoding;
            m_nodes[nd + 8] = enumCount;
            m_nodes[nd + 9] = enumBase;


            int xscACount = 0;
            int xscABase = -1;
            int xscAWCard = -1;
            // Attribute uses, their base and the attribute wildcard are copied only from a complex
            // type node (258). Otherwise the count is 0 and the other two slots are -1.
            if (258 == xscTypeNodeType)
            {
                xscACount = SchemaCorpus._getAttrUseCountOfComplexType(xscTypeIndex, m_nodes);
                xscABase = SchemaCorpus._getAttrUseBaseOfComplexType(xscTypeIndex, m_nodes);
                xscAWCard = SchemaCorpus._getAttrWildcardOfComplexType(xscTypeIndex, m_nodes);
            }

            m_nodes[nd + 17] = xscACount;
            m_nodes[nd + 18] = xscABase;
            m_nodes[nd + 19] = xscAWCard;


            int xscContent = -1, xscCGroup = -1;
            int cMin = 0, cMax = 0;
            // Only element-only or mixed content has a content particle. Its term, minOccurs and
            // maxOccurs go to slots 21 to 23.
            if (xscContentClass == 3 || xscContentClass == 2)
            {
                xscCGroup = SchemaCorpus._getContentTypeOfComplexType(xscTypeIndex, m_nodes);
                if (xscCGroup != -1)
                {
                    xscContent = SchemaCorpus._getTermOfParticle(xscCGroup, m_nodes);
                    cMin = SchemaCorpus._getMinOccursOfParticle(xscCGroup, m_nodes);
                    cMax = SchemaCorpus._getMaxOccursOfParticle(xscCGroup, m_nodes);
                }
            }

            m_nodes[nd + 21] = xscContent;
            m_nodes[nd + 22] = cMin;
            m_nodes[nd + 23] = cMax;


            int xscSSCount = 0;
            int xscSSBase = -1;
            if (xscCGroup != -1)
            {
                xscSSCount = SchemaCorpus._getHeadSubstanceCountOfParticle(xscCGroup, m_nodes);
                if (xscSSCount > 0)
                    xscSSBase = SchemaCorpus._getHeadSubstanceListOfParticle(xscCGroup, m_nodes);
            }
            m_nodes[nd + 24] = xscSSCount;
            m_nodes[nd + 25] = xscSSBase;

            // Applies only to elements that allocElement flagged as XBRL reference elements, and
            // therefore only to those that have slots 27 and 28.
            if (SchemaCorpus._isXBRLElement(nd, m_nodes))
            {
                int pi = nd + 27;
                int f = 0;

                // flags2 starts from slot 28, which allocElement set to 1 for items, so that
                // marker survives when slot 28 is rewritten at the end.
                int flags2 = m_nodes[pi + 1];

                bool bperiodType = false;
                bool isInstance = false;
                string stRelValue = null;

                // On an item, periodType is validated, and a bad value is error 2. The text is
                // then compared with instant whether or not it passed. On a tuple, the attribute
                // itself is error 11.
                if ((stRelValue = xscElem.getNonSchemaNsAttribute("http://www.xbrl.org/2003/instance", "periodType")) != null)
                {
                    if (SchemaCorpus._isXBRLItem(nd, m_nodes))
                    {
                        bperiodType = true;

                        try
                        {
                            stRelValue = validateDatatype(stRelValue, m_periodTypeAttr, null);
                        }
                        catch (SchemaValidatorException sve)
                        {
                            int errorCode = 2;
                            string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace(), stRelValue };
                            SchemaCompilerException sce = new SchemaCompilerException(
                              errorCode, msgArg, null);
                            sce.setException(sve);

                            reportSchemaCompilerException(sce, false);
                        }

                        if ("instant".Equals(stRelValue))
                            isInstance = true;
                    }
                    else
                    {
                        int errorCode = 11;
                        string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                        SchemaCompilerException sce = new SchemaCompilerException(
                          errorCode, msgArg, null);

                        reportSchemaCompilerException(sce, false);
                    }
                }

                // An item that has a substitution head but no periodType is error 1. An item
                // without a head, such as the item head itself, is not checked for this.
                if (SchemaCorpus._isXBRLItem(nd, m_nodes))
                {
                    if (!bperiodType && SchemaCorpus._getSubstOfElem(nd, m_nodes) != -1)
                    {
                        int errorCode = 1;
                        string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                        SchemaCompilerException sce = new SchemaCompilerException(
                          errorCode, msgArg, null);

                        reportSchemaCompilerException(sce, false);
                    }

                    if (isInstance == true)
                        flags2 |= 2;

                    // An optional balance value is validated against the balance type (error 3).
                    // Its interned text goes to slot 27 whether it passed or not, and internName
                    // receives null when the attribute is absent.
                    string stBalance = xscElem.getNonSchemaNsAttribute("http://www.xbrl.org/2003/instance", "balance");

                    if (stBalance != null)
                    {
                        try
                        {
                            validateDatatype(stBalance, m_balanceType, null);
                        }
                        catch (SchemaValidatorException sve)
                        {
                            int errorCode = 3;
                            string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace(), stBalance };
                            SchemaCompilerException sce = new SchemaCompilerException(
                              errorCode, msgArg, null);
                            sce.setException(sve);

                            reportSchemaCompilerException(sce, false);
                        }
                    }

                    f = internName(stBalance);

                    bool isUrType = SchemaCorpus._isUrType(xscTypeIndex, m_nodes);
                    // Items declared outside the XBRL instance namespace must derive from XBRL
                    // types. Complex or mixed content must reach fractionItemType through its
                    // bases before meeting the ur-type or an XML Schema type (error 12). Simple
                    // content must have some base type in the XBRL instance namespace before the
                    // ur-type (error 21).
                    if (!object.ReferenceEquals("http://www.xbrl.org/2003/instance", SchemaCorpus._getTargetNamespaceNameOfElem(nd, m_nodes, m_names)))
                    {
                        switch (xscContentClass)
                        {
                            case 2:
                            case 3:
                                {
                                    // Any other complex type than "xbrli:fractionItemType"
                                    // is prohibited.
                                    int type = xscTypeIndex;
                                    // Walks base types by node index. isUrType is computed once
                                    // for the element's own type, so an element typed with the
                                    // ur-type fails on the first step.
                                    while (type != m_fractionItemType)
                                    {
                                        string ns = SchemaCorpus._getTargetNamespaceNameOfType(type, m_nodes, m_names);
                                        if (isUrType || object.ReferenceEquals(ns, XMLSCHEMA_URI))
                                        {
                                            int errorCode = 12;
                                            string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                                            SchemaCompilerException sce
                                                = new SchemaCompilerException(errorCode, msgArg, null);
                                            reportSchemaCompilerException(sce, false);
                                            break;
                                        }
                                        type = SchemaCorpus._getBaseTypeOfType(type, m_nodes);
                                    }
                                }
                                break;
                            case 1:
                                {
                                    bool foundInXBRL = false;
                                    for (int type = xscTypeIndex; type != -1 && !SchemaCorpus._isUrType(type, m_nodes);
                                        type = SchemaCorpus._getBaseTypeOfType(type, m_nodes))
                                    {
                                        if (object.ReferenceEquals("http://www.xbrl.org/2003/instance", SchemaCorpus._getTargetNamespaceNameOfType(type, m_nodes, m_names)))
                                        {
                                            foundInXBRL = true;
                                            break;
                                        }
                                    }

                                    if (foundInXBRL == false)
                                    {
                                        int errorCode = 21;
                                        string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                                        SchemaCompilerException sce = new SchemaCompilerException(
                                          errorCode, msgArg, null);

                                        reportSchemaCompilerException(sce, false);
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // Tuples other than the tuple head itself may not have mixed content: error 14
                    // when the type is the ur-type, 13 otherwise.
                    if (m_abstractTuple != xscElem && 2 == xscContentClass)
                    {
                        int errorCode;
                        if (SchemaCorpus._isUrType(xscTypeIndex, m_nodes))
                        {
                            errorCode = 14;
                        }
                        else
                        {
                            errorCode = 13;
                        }

                        string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                        SchemaCompilerException sce = new SchemaCompilerException(
                          errorCode, msgArg, null);
                        reportSchemaCompilerException(sce, false);
                    }

                    // Each head particle of the tuple's content whose term is an element, finished
                    // or pending, must be an XBRL element. The first one that is not gives error
                    // 16 and ends the scan. A tuple with simple content instead gives error 17.
                    if (xscContent != -1)
                    {
                        bool hit = false;

                        int count = SchemaCorpus._getHeadSubstanceCountOfGroup(xscContent, m_nodes);
                        int first = SchemaCorpus._getHeadSubstanceListOfGroup(xscContent, m_nodes);
                        for (int i = 0; i < count && !hit; i++)
                        {
                            int particle = m_nodes[first + i];
                            if (particle == -1)
                                continue;

                            int xscTermIndex = SchemaCorpus._getTermOfParticle(particle, m_nodes);
                            int termNodeType = m_nodes[xscTermIndex];
                            if (termNodeType != 513 && termNodeType != 2561)
                                continue;

                            if (!SchemaCorpus._isXBRLElement(xscTermIndex, m_nodes))
                            {
                                hit = true;
                                int errorCode = 16;
                                string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace(), SchemaCorpus._getNameOfElem(xscTermIndex, m_nodes, m_names) };
                                SchemaCompilerException sce
                                  = new SchemaCompilerException(errorCode, msgArg, null);
                                reportSchemaCompilerException(sce, false);
                            }
                        }
                    }
                    else if (1 == xscContentClass)
                    {
                        int errorCode = 17;
                        string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace() };
                        SchemaCompilerException sce = new SchemaCompilerException(
                          errorCode, msgArg, null);

                        reportSchemaCompilerException(sce, false);
                    }

                    // A tuple may not use attributes from the XBRL instance, XBRL linkbase or
                    // either XLink namespace. Only the first such use is reported, as error 20. An
                    // attribute whose namespace name index is 0 is not checked.
                    for (int i = 0; i < xscACount; i++)
                    {
                        int attrUse = SchemaCorpus._getAttrUseOfElem(nd, i, m_nodes);
                        int xscAttrIndex = SchemaCorpus._getAttrOfAttrUse(attrUse, m_nodes);
                        if (xscAttrIndex != -1)
                        {
                            int tns = SchemaCorpus._getTargetNamespaceNameOfAttr(xscAttrIndex, m_nodes);
                            if (tns != 0)
                            {
                                string ns = m_names[tns];

                                if (object.ReferenceEquals(ns, "http://www.xbrl.org/2003/instance")
                                  || object.ReferenceEquals(ns, "http://www.xbrl.org/2003/linkbase")
                                  || object.ReferenceEquals(ns, "http://www.xbrl.org/2003/XLink")
                                  || object.ReferenceEquals(ns, "http://www.w3.org/1999/xlink"))
                                {
                                    int attrName = SchemaCorpus._getNameOfAttr(xscAttrIndex, m_nodes);
                                    string name = (attrName != 0) ? m_names[attrName] : null;

                                    int errorCode = 20;
                                    string[] msgArg = { xscElem.getName(), xscElem.getTargetNamespace(), name };
                                    SchemaCompilerException sce = new SchemaCompilerException(
                                      errorCode, msgArg, null);

                                    reportSchemaCompilerException(sce, false);

                                    break;
                                }
                            }
                        }
                    }
                }
                // Slot 27 receives the balance name index, 0 for tuples, and slot 28 the flags,
                // with bit 2 for an instant item.
                m_nodes[pi] = f;
                m_nodes[pi + 1] = flags2;
            }
            int xscTypeAAI = -1;
            // Slot 26 is always set to -1.
            m_nodes[nd + 26] = xscTypeAAI;

            return nd;
        }

        /**
       * Sets nodes for the specified XSC element.
       *
       * @param xscElem XSC element
       * @param nodePath the path of the components being processed
       *
       * @return A postfix index.
       */
        private int doElement(XSCElementDeclaration xscElem, Stack nodePath)
        {
            // Entry point for an element declaration. A finished node is returned as it is, and a
            // pending node from allocElement is completed in place. A new local declaration is
            // booted at the index internNode has just registered, which equals m_n_nodes because
            // nothing is allocated in between.
            bool isNotDefined = false;
            int nd;
            if ((nd = internNode(xscElem)) != m_n_nodes)
            {
                if (isProcessed(nd))
                    return nd;
                isNotDefined = true;
            }

            if (!isNotDefined)
                nd = bootElement(xscElem, false);

            // An element without a type uses anyType. If that type is already on nodePath, the
            // node is returned unfinished, with its pending code, to stop endless recursion
            // through recursive content models.
            XSCDataTypeDefinition type = xscElem.getTypeDefinition();
            if (type == null)
                type = m_xscAnyType;

            // detecting circle.
            if (nodePath.Contains(type))
                return nd;

            // The element stays on the path so reportUPA can name it. The finally block pops it
            // even when reporting throws.
            nodePath.Push(xscElem);
            try
            {
                return _doElement(nd, xscElem, type, nodePath);
            }
            finally
            {
                nodePath.Pop();
            }
        }

        /// <summary>
        /// Maps a simple type node to an encoding code by variety. Variety 3 uses the encoding of
        /// its list item type, variety 4 merges the encodings of its members, variety 1 gives 1,
        /// and variety 2 starts from the serial of its built-in base. Any other case gives 1.
        /// </summary>
        private int getDataEncodingOfSimpleType(int stype)
        {
            switch (SchemaCorpus._getVarietyOfSimpleType(stype, m_nodes))
            {
                case 3:
                    return getDataEncodingOfSimpleType(
                      SchemaCorpus._getItemTypeOfListSimpleType(
                      stype, m_nodes));

                case 4:
                    {
                        // A union with no members breaks out of the switch and gives 1.
                        int count = SchemaCorpus._getMemberTypesCountOfSimpleType(stype, m_nodes);
                        if (count > 0)
                        {
                            // Determine the common encoding by progressive approximation.
                            int encoding = -1;

                            for (int i = 0; i < count; i++)
                            {
                                int encoding2 = getDataEncodingOfSimpleType(
                                  SchemaCorpus._getMemberTypeOfSimpleType(stype, i, m_nodes));

                                if (encoding == -1)
                                {
                                    encoding = encoding2;
                                }
                                else if (encoding2 != encoding)
                                {
                                    // Two differing codes merge into one: 4 with 30 gives 4, 2
                                    // with 21 or 49 gives 2, 21 with 49 gives 49, 18 with 21 gives
                                    // 21, and 18 with 49 gives 49. Any other pair ends the whole
                                    // merge with 1. Example: members 21, then 49, then 2 give 21,
                                    // then 49, then 2.
                                    if ((encoding == 4 && encoding2 == 30) || (encoding == 30 && encoding2 == 4))
                                        encoding = 4;
                                    else if ((encoding == 2 && encoding2 == 21) || (encoding == 21 && encoding2 == 2))
                                        encoding = 2;
                                    else if ((encoding == 2 && encoding2 == 49) || (encoding == 49 && encoding2 == 2))
                                        encoding = 2;
                                    else if ((encoding == 21 && encoding2 == 49) || (encoding == 49 && encoding2 == 21))
                                        encoding = 49;
                                    else if ((encoding == 18 && encoding2 == 21) || (encoding == 21 && encoding2 == 18))
                                        encoding = 21;
                                    else if ((encoding == 18 && encoding2 == 49) || (encoding == 49 && encoding2 == 18))
                                        encoding = 49;
                                    else
                                        return 1;
                                }
                            }

                            return encoding;
                        }
                    }
                    break;

                case 1:
                    return 1;

                case 2:
                    {
                        // Serials 30, 31, 33, 34 and 35 become 30. Serial 2 stays 2 unless the
                        // type has a pattern or enumeration facet, which makes it 49. Serials 21
                        // to 29 become 21. Serials 32 and 36 to 42 become 21 only with a pattern
                        // facet. Every other serial is returned unchanged.
                        int base_is = SchemaCorpus._getBuiltinTypeOfAtomicSimpleType(stype, m_nodes);
                        int baseBuiltin = SchemaCorpus._getSerialOfType(base_is, m_nodes);
                        // Use a more fine "data encoding".
                        switch (baseBuiltin)
                        {
                            case 30:
                            case 31:
                            case 33:
                            case 34:
                            case 35:
                                return 30;

                            case 2:
                                {
                                    int pattern
                                      = SchemaCorpus._getPatternFacetCountOfSimpleType(stype, m_nodes);
                                    int enume
                                      = SchemaCorpus._getEnumerationFacetCountOfSimpleType(stype, m_nodes);
                                    if (pattern > 0 || enume > 0)
                                    {
                                        return 49;
                                    }
                                    return 2;
                                }

                            case 21:
                            case 22:
                            case 23:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                            case 28:
                            case 29:
                                return 21;

                            case 32:
                            case 36:
                            case 37:
                            case 38:
                            case 39:
                            case 40:
                            case 41:
                            case 42:
                                {
                                    int pattern
                                      = SchemaCorpus._getPatternFacetCountOfSimpleType(stype, m_nodes);
                                    if (pattern > 0)
                                    {
                                        return 21;
                                    }
                                }
                                break;
                        }
                        return baseBuiltin;
                    }
            }
            return 1;
        }

        /**
         * Determines whether or not the schema-specific simple type
         * is 'listable '.
         *
         * <p>Listable means represented by '<code>XSCSimpleTypeDefinition</code>'.</p>
         *
         * @param stype the target simple type.
         *
         * @return a result. If the simple type is listable, this method returns
         * <code>true</code>.
         */
        private bool isListableSimpleType(int stype, int[] nodes)
        {
            // True for variety 3, and for variety 4 when any member is listable, checked
            // recursively. Varieties 1 and 2 and any other value give false.
            switch (SchemaCorpus._getVarietyOfSimpleType(stype, nodes))
            {
                case 3:
                    return true;

                case 4:
                    {
                        int count = SchemaCorpus._getMemberTypesCountOfSimpleType(stype, nodes);
                        for (int i = 0; i < count; i++)
                        {
                            if (isListableSimpleType(
                              SchemaCorpus._getMemberTypeOfSimpleType(stype, i, nodes),
                              nodes))
                            {
                                return true;
                            }
                        }
                    }
                    break;

                case 1:
                case 2:
                    break;
            }
            return false;
        }

        /**
           * Determines whether or not the schema-specific simple type
           * is 'enumerated '.
           *
           * <p>Enumerated means represented by '<code>XSCSimpleTypeDefinition</code>'.</p>
           *
           * @param stype the target simple type postfix index.
           *
           * @return a result. If the simple type is enumerated, this method returns
           * <code>true</code>.
           */
        private static bool isEnumSimpleType(int stype, int[] nodes)
        {
            // True only for variety 2 with at least one enumeration facet and a primitive type
            // whose serial is 2.
            switch (SchemaCorpus._getVarietyOfSimpleType(stype, nodes))
            {
                case 2:
                    if (SchemaCorpus._getEnumerationFacetCountOfSimpleType(stype, nodes) > 0)
                    {
                        int base_no = SchemaCorpus._getPrimitiveTypeOfAtomicSimpleType(stype, nodes);
                        if (SchemaCorpus._getSerialOfType(base_no, nodes) == 2)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /**
         * Sets nodes for the specific XSC type.
         *
         * @param xscType xsc type
         *
         * @return A postfix index.
         */
        private int doType(XSCDataTypeDefinition xscType, Stack nodePath)
        {
            // Builds the type under the definition itself as key.
            return doType(xscType, null, nodePath);
        }

        private int doType(XSCDataTypeDefinition xscType, string[] name, Stack nodePath)
        {
            bool isNotDefined = false;

            // The key is the definition, or the name pair when one is given, so one definition can
            // yield two nodes, as string does for anyAtomicType.
            object key = name == null ? (object)xscType : name;
            int nt;
            // An interned, finished node is returned at once. An interned pending node, reserved
            // by doSchema, is filled in place, without a new allocation or a new serial.
            if ((nt = internNode(key)) != m_n_nodes)
            {
                if (isProcessed(nt))
                    return nt;
                isNotDefined = true;
            }

            bool isComplexType = xscType.isComplexTypeDefinition();

            // Only a type met for the first time is allocated here and gets the next serial.
            if (!isNotDefined)
            {
                int n = computeTypeSize(xscType);
                ensureNodes(n);
                m_n_nodes += n;
                m_nodes[nt + 3] = m_n_types++;
            }

            // Set name and BaseType
            int baseNodeIndex = -1;
            // For a name pair, index 0 is the local name and index 1 the namespace.
            m_nodes[nt + 1] = internName(name != null ? name[0] : xscType.getName());
            m_nodes[nt + 2] = internName(name != null ? name[1] : xscType.getTargetNamespace());
            {
                // The base type is resolved to a node index and built first when it has no node or
                // an unfinished one. A type that is its own base, as anyType is in XML Schema,
                // keeps its own index and is not entered again.
                XSCDataTypeDefinition baseType = getBaseDataType(xscType, isComplexType);
                if (baseType != null)
                {
                    int tmpNT = getDoneNodeId(baseType);
                    baseNodeIndex = tmpNT;
                    if (tmpNT == -1 || (baseNodeIndex != nt && !isProcessed(baseNodeIndex)))
                        baseNodeIndex = doType(baseType, nodePath);
                }
            }
            m_nodes[nt + 4] = baseNodeIndex;

            // Set flags
            int nodeFlags = m_nodes[nt + 5];

            // Bit 1 of flags slot 5 marks a complex type based on itself, or a simple type of
            // variety 1.
            if (xscType.isComplexTypeDefinition() == true)
            {
                _doComplexType((XSCComplexTypeDefinition)xscType, nt, nodePath);
                if (baseNodeIndex == nt)
                    nodeFlags |= 1;
            }
            else
            {
                _doSimpleType((XSCSimpleTypeDefinition)xscType, nt, nodePath);
                if (SchemaCorpus._getVarietyOfSimpleType(nt, m_nodes) == 1)
                {
                    nodeFlags |= 1;
                }
            }
            m_nodes[nt + 5] = nodeFlags;

            m_nodes[nt + 6] = -1;
            return nt;
        }

        /**
       * Allocate nodes for the specified XSC attribute.
       *
       * @param xscAttr XSC attribute
       *
       * @return A postfix index.
       */
        private int allocAttribute(XSCAttributeDeclaration xscAttr, bool doIntern)
        {
            // Attribute nodes take 12 slots and start with code 2562, which is 514 plus the
            // pending bit 2048. Each call also raises the attribute counter.
            int nd = doIntern ? internNode(xscAttr) : m_n_nodes;
            ensureNodes(12);
            m_n_nodes += 12;
            m_nodes[nd] = 2562;
            m_n_attrs++;
            return nd;
        }

        /// <summary>
        /// Completes an attribute node with the same finished, pending and new cases as doElement.
        /// The flag requiredByAttrUse comes from a required attribute use and only affects the
        /// encoding.
        /// </summary>
        private int doAttribute(XSCAttributeDeclaration xscAttr, bool requiredByAttrUse)
        {
            bool isNotDefined = false;

            int na;
            // Intern node
            if ((na = internNode(xscAttr)) != m_n_nodes)
            {
                if (isProcessed(na))
                    return na;
                isNotDefined = true;
            }

            if (!isNotDefined)
                na = allocAttribute(xscAttr, false);

            m_nodes[na] = 514;
            m_nodes[na + 1] = internName(xscAttr.getName());
            m_nodes[na + 2] = internName(xscAttr.getTargetNamespace());

            // The attribute type is built before its encoding, list and enumeration details are
            // read from its node.
            int atype = doType(xscAttr.getTypeDefinition(), new Stack());
            m_nodes[na + 3] = atype;
            m_nodes[na + 7] = -1;

            // For global attributes, or attributes behind a required use, encoding 2 is raised to
            // 21. Other encodings are kept.
            int valueEncoding = getDataEncodingOfSimpleType(atype);
            if (isGlobalAttribute(xscAttr) || requiredByAttrUse)
            {
                if (valueEncoding == 2)
                {
                    valueEncoding = 21;
                }
            }
            m_nodes[na + 4] = valueEncoding;

            m_nodes[na + 10] = getValueConstraintType(xscAttr);
            m_nodes[na + 11] = doVariantFacet(xscAttr.getValueConstraintValue());

            int m_nod = m_nodes[na + 5];
            if (isGlobalAttribute(xscAttr))
                m_nod |= 1;

            if (SchemaCorpus._isListContentSimpleType(atype, m_nodes))
            {
                m_nod |= 2;
            }

            int itemCount = 0;
            int v = -1;
            // For an enumerated type, slot 8 holds the facet count and slot 9 the variant entry of
            // the first facet; otherwise 0 and -1.
            if (SchemaCorpus._isEnumContentSimpleType(atype, m_nodes))
            {
                m_nod |= 4;

                itemCount
                  = SchemaCorpus._getEnumerationFacetCountOfSimpleType(atype, m_nodes);
                v = m_variants[SchemaCorpus._getEnumerationFacetOfSimpleType(atype, 0, m_nodes)];
            }
            m_nodes[na + 5] = m_nod;
            m_nodes[na + 8] = itemCount;
            m_nodes[na + 9] = v;

            return na;
        }

        /// <summary>
        /// Fills the complex-type part of node nd starting at nd+7: content class, content model,
        /// attribute uses, attribute wildcard and the head-particle arrays used for matching
        /// content. The type stays on nodePath while its content is built, so recursive elements
        /// and UPA reports can see it.
        /// </summary>
        private void _doComplexType(XSCComplexTypeDefinition xscCType, int nd, Stack nodePath)
        {
            m_nodes[nd] = 258;

            nodePath.Push(xscCType);
            try
            {
                // Offsets from m_pty: 0 content class, 1 content model, 2 flags, 3 and 4
                // attribute-use count and base, 5 wildcard, 6 and 7 array sizes, 8 array index.
                // The particle itself starts at 9, in the 11 slots computeTypeSize adds when a
                // content model exists.
                int m_pty = nd + 7;

                /*
          * Allocate space.
          */
                int m_cty = getContentClass(xscCType);
                m_nodes[m_pty] = m_cty;
                int flags = m_nodes[m_pty + 2];

                int xscCManModel;
                switch (m_cty)
                {
                    case 1:
                        // Simple content stores the node index of its simple type as the content
                        // model.
                        xscCManModel = doType((XSCSimpleTypeDefinition)xscCType.getContentModel(), nodePath);
                        break;

                    case 2:
                    case 3:
                        {
                            XSCParticle particle = (XSCParticle)xscCType.getContentModel();
                            if (null != particle)
                            {
                                // The particle is built inside this type's own node, and bit 1 of
                                // the flags records that it exists.
                                xscCManModel = m_pty + 9;
                                _doParticle(particle, xscCManModel, nodePath);
                                flags |= 1;
                            }
                            else
                                xscCManModel = -1;
                        }
                        break;

                    default:
                        xscCManModel = -1;
                        break;
                }

                m_nodes[m_pty + 1] = xscCManModel;
                m_nodes[m_pty + 2] = flags;

                /*
           * Attribute Uses
           */
                int attrUseCount = 0;
                int attrUseBaseNode = -1;
                ArrayList uH = xscCType.getAttributeUse();
                if (null != uH)
                {
                    // Each use takes 7 consecutive slots after the current end of m_nodes.
                    // Example: 3 uses take 21 slots, the i-th starting at base + 7i.
                    attrUseCount = uH.Count;
                    int m = attrUseCount * 7;
                    ensureNodes(m);
                    attrUseBaseNode = m_n_nodes;
                    m_n_nodes += m;
                    for (int i = 0; i < attrUseCount; i++)
                    {
                        _doAttributeUse(
                          (XSCAttributeUse)uH[i]/*xsc attr use*/,
                          attrUseBaseNode + (i) * 7,
                          m_cty);
                    }
                }
                m_nodes[m_pty + 3] = attrUseCount;
                m_nodes[m_pty + 4] = attrUseBaseNode;

                /*
           * AttrWildCard
           */
                int xscAWild = -1;
                XSCWildcard xscWcA = xscCType.getAttributeWildcard();
                if (null != xscWcA)
                {
                    xscAWild = doWildCard(xscWcA);
                }
                m_nodes[m_pty + 5] = xscAWild;

                // Particalize Content.
                int m_attrArraySize = 0, m_partArraySize = 0;
                int xscsArrayIndex = -1;
                // When the content particle's term is a group (term type neither -2, no term, nor
                // -1, unknown kind), local element members that are not yet finished are completed
                // first, so the head lists below refer to filled nodes.
                if (xscCManModel != -1
                  && m_nodes[xscCManModel] == 3)
                {
                    int termType = SchemaCorpus._getTermTypeOfParticle(xscCManModel, m_nodes);
                    if (termType != -2 && termType != -1)
                    {
                        int xscsCGroup = SchemaCorpus._getTermOfParticle(xscCManModel, m_nodes);
                        int groupMemberCount = SchemaCorpus._getMemberSubstanceCountOfGroup(xscsCGroup, m_nodes);
                        for (int i = 0; i < groupMemberCount; i++)
                        {
                            int substance = SchemaCorpus._getMemberSubstanceOfGroup(xscsCGroup, i, m_nodes);
                            termType = SchemaCorpus._getTermTypeOfParticle(substance, m_nodes);
                            if (termType == 2)
                            {
                                int xscElem = SchemaCorpus._getTermOfParticle(substance, m_nodes);
                                if (!isProcessed(xscElem) && !SchemaCorpus._isGlobalElement(xscElem, m_nodes))
                                {
                                    XSCElementDeclaration el = (XSCElementDeclaration)getDoneNode(xscElem);
                                    doElement(el, new Stack());
                                }
                            }
                        }

                        // A head list has two halves: particle ids, then levels. If the list does
                        // not already end in -1, it is copied with a -1 id and the group's
                        // particle count appended. Example: ids [p, q], levels [0, 1] and 2
                        // particles become [p, q, -1, 0, 1, 2], and the size goes from 2 to 3.
                        m_attrArraySize = SchemaCorpus._getHeadSubstanceCountOfParticle(xscCManModel, m_nodes);
                        if (m_attrArraySize != 0)
                        {
                            int particleCount = SchemaCorpus._getParticleCountOfGroup(xscsCGroup, m_nodes);
                            xscsArrayIndex = SchemaCorpus._getHeadSubstanceListOfParticle(xscCManModel, m_nodes);

                            if (m_nodes[xscsArrayIndex + m_attrArraySize - 1] != -1)
                            {
                                int p = allocOpaque(2 * (m_attrArraySize + 1));
                                for (int i = 0, j = m_attrArraySize; i < j; i++)
                                {
                                    m_nodes[p + i] = m_nodes[xscsArrayIndex + i];
                                    m_nodes[p + i + (m_attrArraySize + 1)] = m_nodes[xscsArrayIndex + i + m_attrArraySize];
                                }
                                m_nodes[p + m_attrArraySize] = -1;
                                m_nodes[p + m_attrArraySize + (m_attrArraySize + 1)] = particleCount;
                                m_attrArraySize++;

                                xscsArrayIndex = p;
                            }

                            // For a fixture particle the part size leaves out the last entry;
                            // otherwise it covers the whole list.
                            m_partArraySize = SchemaCorpus._isFixtureParticle(xscCManModel, m_nodes) ? m_attrArraySize - 1 : m_attrArraySize;
                        }
                    }
                }

                // store
                if (xscsArrayIndex == -1)
                {
                    // With no usable array, the type gets a one-entry list holding only -1 at
                    // level 0, and both sizes are 1.
                    xscsArrayIndex = allocOpaque(2);
                    m_nodes[xscsArrayIndex] = -1;
                    m_nodes[xscsArrayIndex + 1] = 0;
                    m_partArraySize = m_attrArraySize = 1;
                }

                m_nodes[m_pty + 8] = xscsArrayIndex;
                m_nodes[m_pty + 6] = m_attrArraySize;
                m_nodes[m_pty + 7] = m_partArraySize;
            }
            finally
            {
                nodePath.Pop();
            }
        }
        /// <summary>
        /// Fills a 7-slot attribute-use record: code 6, the attribute's name and namespace indexes,
        /// the attribute node, the constraint kind, the constraint value and the flags, with bit 1
        /// for a required use.
        /// </summary>
        private void _doAttributeUse(XSCAttributeUse xscAttrUse, int nd, int contextContentClass)
        {
            m_nodes[nd] = 6;
            int na = doAttribute(xscAttrUse.getAttributeDeclaration(), xscAttrUse.isRequired());
            m_nodes[nd + 1] = SchemaCorpus._getNameOfAttr(na, m_nodes);
            m_nodes[nd + 2] = SchemaCorpus._getTargetNamespaceNameOfAttr(na, m_nodes);
            m_nodes[nd + 3] = na;

            int m_vctype = getValueConstraintType(xscAttrUse); // ATTRIBUTE USE
            int m_constraint = -1;
            BaseTypeDependValue v = xscAttrUse.getValueConstraintValue();
            // A use without its own default or fixed value takes both from the declaration.
            // Example: use kind 0 and declaration kind 2 with value index 5 put 2 and 5 into slots
            // 4 and 5. Otherwise the use's own value is stored, which is -1 when it has none.
            if (m_vctype == 0)
            {
                int declVCType = SchemaCorpus._getConstraintOfAttr(na, m_nodes);
                if (declVCType != 0)
                {
                    m_vctype = declVCType;
                    m_constraint = SchemaCorpus._getConstraintValueOfAttr(na, m_nodes);
                }
            }
            m_nodes[nd + 4] = m_vctype;
            m_nodes[nd + 5] = (m_constraint != -1
                ? m_constraint
                : doVariantFacet(v));

            int m_flags = m_nodes[nd + 6];
            if (xscAttrUse.isRequired())
                m_flags |= 1;
            m_nodes[nd + 6] = m_flags;
        }

        /// <summary>
        /// Fills an 11-slot particle at nd: code 3, minOccurs, maxOccurs, a bound in slot 3, term
        /// kind, term node and flags, then the slot list and part list that groups and complex
        /// types use for matching content.
        /// </summary>
        private void _doParticle(XSCParticle xscParticle, int nd, Stack nodePath)
        {
            m_nodes[nd] = 3;

            int m_min = xscParticle.getMinOccurs();
            int m_max = xscParticle.getMaxOccurs();

            int noMax = 0;
            m_nodes[nd + 1] = m_min;
            m_nodes[nd + 2] = m_max;

            int xscsPTermIndex = -1;

            // -2 stays when the particle has no term, and -1 comes from probeTermType for a term
            // of unknown kind.
            int m_ttype = -2;
            XMLSchemaComponent xscTerm;
            if ((xscTerm = xscParticle.getTerm()) != null)
            {
                switch (m_ttype = probeTermType(xscTerm))
                {
                    case 0:
                        xscsPTermIndex = doGroup((XSCModelGroup)xscTerm, nodePath);
                        break;

                    case 1:
                        xscsPTermIndex = doWildCard((XSCWildcard)xscTerm);
                        break;

                    case 2:
                        {
                            XSCElementDeclaration xscElem
                              = (XSCElementDeclaration)xscTerm;

                            // A global element with element-only or mixed content reuses its node
                            // index without being completed here, so its type is not entered again
                            // from inside another content model.
                            if (isGlobalElement(xscElem))
                            {
                                int ecc = getContentClass(xscElem);
                                if (3 == ecc
                                  || 2 == ecc)
                                {
                                    // There is no problem with regard to the reentrance
                                    // because the top-level element declaration has no
                                    // recursive type structure.
                                    xscsPTermIndex = getDoneNodeId(xscElem);
                                }
                            }

                            if (xscsPTermIndex == -1)
                            {
                                xscsPTermIndex
                                  = doElement((XSCElementDeclaration)xscTerm, nodePath);
                            }

                            if (isNativeOccursElement(xscElem))
                            {
                                if (m_min != 1 || m_max != 1)
                                {
                                    string name = xscElem.getName();
                                    string tns = xscElem.getTargetNamespace();
                                    int errorCode = 2009;
                                    string[] msgArg = { name, tns };
                                    SchemaCompilerException sce = new SchemaCompilerException(
                                      errorCode, msgArg, null);

                                    reportSchemaCompilerException(sce, false);

                                    // overwrite it into [1,1].
                                    m_min = m_max = 1;
                                    m_nodes[nd + 1] = m_min;
                                    m_nodes[nd + 2] = m_max;
                                }
                            }
                        }
                        break;

                    default:
                        // Error
                        break;
                }
            }
            m_nodes[nd + 4] = m_ttype;
            m_nodes[nd + 5] = xscsPTermIndex;

            int flags = m_nodes[nd + 6];
            {
                // Bit 1 of flags is set when minOccurs is not 0 and the term is either not a group
                // or a group that SchemaCorpus.isFixtureGroup accepts. Example: minOccurs 0 always
                // leaves the bit clear.
                bool isOptionalToSubstituters = true;
                if (m_min == 0)
                    isOptionalToSubstituters = false;
                else if (0 == m_ttype
                  && !(SchemaCorpus.isFixtureGroup(xscsPTermIndex, m_nodes)))
                    isOptionalToSubstituters = false;

                if (isOptionalToSubstituters)
                    flags |= 1;
                m_nodes[nd + 6] = flags;
            }

            int m_slotarray = 0;
            int m_partnodes = 0;
            int m_subptr = -1; // parts list
            int m_groupsch = -1; // substances list
            switch (m_ttype)
            {
                case 1: // Wildcard
                    {
                        // A wildcard has one slot and one part: the two-entry list [nd, 0], with
                        // the particle itself as part list. Slot 3 copies maxOccurs.
                        m_slotarray = m_partnodes = 1;

                        m_subptr = allocOpaque(2); // one slot
                        m_nodes[m_subptr] = nd;
                        m_nodes[m_subptr + 1] = 0;

                        m_groupsch = nd;

                        noMax = m_max;
                        break;
                    }

                case 2: // Element
                    {
                        // One slot list [nd, 0]. The part list is the particle itself when nothing
                        // can substitute its element; otherwise it is a list of the particle
                        // followed by one added particle for each substitutable.
                        m_slotarray = 1;

                        m_subptr = allocOpaque(2); // one slot
                        m_nodes[m_subptr] = nd;
                        m_nodes[m_subptr + 1] = 0;

                        noMax = m_max;

                        // element/particle substitution-group
                        int count = SchemaCorpus._getSubstitutableCountOfElem(xscsPTermIndex, m_nodes);
                        if (count == 0)
                        {
                            m_partnodes = 1;
                            m_groupsch = nd;
                        }
                        else
                        {
                            // Example: 2 substitutables give 3 parts [nd, g, g+11] and 22 new
                            // slots. Each added particle copies this particle's bounds and flags,
                            // has term kind 2 with the substitutable as its term, and lists itself
                            // as its only slot and part.
                            m_partnodes = 1 + count;
                            m_groupsch = allocOpaque(m_partnodes);
                            m_nodes[m_groupsch] = nd;
                            if (count > 0)
                            {
                                int g = m_n_nodes;
                                int g_i = count * 11;
                                ensureNodes(g_i);
                                m_n_nodes += g_i;


                                for (int i = 0, j = 1; i < count; i++, j++, g += 11)
                                {
                                    m_nodes[m_groupsch + j] = g;
                                    m_nodes[g] = 3;
                                    m_nodes[g + 1] = m_min;
                                    m_nodes[g + 2] = m_max;
                                    m_nodes[g + 3] = m_max;
                                    m_nodes[g + 4] = 2;

                                    // element/particle substitution-group
                                    m_nodes[g + 5] = SchemaCorpus._getSubstitutableOfElem(xscsPTermIndex, i, m_nodes);

                                    m_nodes[g + 6] = flags;
                                    m_nodes[g + 7] = 1;

                                    int subs2 = allocOpaque(2);
                                    m_nodes[subs2] = g; // one slot
                                    m_nodes[subs2 + 1] = 0;

                                    m_nodes[g + 8] = subs2;

                                    m_nodes[g + 9] = 1;
                                    m_nodes[g + 10] = g; // Singles!
                                }
                            }
                        }
                        break;
                    }

                case 0: // Model group
                    {
                        // Slot 3 is cleared here and again at the end, where a group's bound stays
                        // 0.
                        m_nodes[nd + 3] = 0;
                        if (SchemaCorpus._getParticleCountOfGroup(xscsPTermIndex, m_nodes) > 0)
                        {
                            // A choice (compositor 1) takes the group's whole head list; other
                            // compositors take the group's list at index 0.
                            if (SchemaCorpus._getCompositorOfGroup(xscsPTermIndex, m_nodes) == 1)
                            {
                                m_slotarray = SchemaCorpus._getHeadSubstanceCountOfGroup(xscsPTermIndex, m_nodes);
                                m_subptr = SchemaCorpus._getHeadSubstanceListOfGroup(xscsPTermIndex, m_nodes);
                            }
                            else
                            {
                                m_slotarray = SchemaCorpus._getHeadSubstanceCountOfGroup(xscsPTermIndex, 0, m_nodes);
                                m_subptr = SchemaCorpus._getHeadSubstanceListOfGroup(xscsPTermIndex, 0, m_nodes);
                            }
                            // A trailing -1 entry is removed by copying the first g ids and levels
                            // into a new block; if -1 was the only entry, the list becomes -1.
                            // Example: [a, b, -1 | 0, 0, 2] becomes [a, b | 0, 0].
                            if (m_subptr != -1 && m_nodes[m_subptr + (m_slotarray - 1)] == -1)
                            {
                                int g = m_slotarray - 1;
                                if (g == 0)
                                    m_subptr = -1;
                                else
                                {
                                    int j = allocOpaque(2 * g);
                                    for (int i = 0; i < g; i++)
                                    {
                                        m_nodes[j + i] = m_nodes[m_subptr + i];
                                        m_nodes[j + g + i] = m_nodes[m_subptr + m_slotarray + i];
                                    }
                                    m_subptr = j;
                                }
                                m_slotarray = g;
                            }
                            m_partnodes = SchemaCorpus._getMemberSubstanceCountOfGroup(xscsPTermIndex, m_nodes);
                            int xscParticleSubstList = SchemaCorpus._getMemberSubstanceListOfGroup(xscsPTermIndex, m_nodes);
                            if (-1 != xscParticleSubstList)
                            {
                                // With a single member, the part pointer is that member itself
                                // rather than a list.
                                m_groupsch = m_partnodes > 1
                                  ? xscParticleSubstList
                                  : m_nodes[xscParticleSubstList];
                                // Each member's slot-3 bound is multiplied by this particle's
                                // maxOccurs, and -1 in either factor gives -1. Example: a member
                                // bound of 2 under maxOccurs 3 becomes 6.
                                for (int i = 0; i < m_partnodes; i++)
                                {
                                    int xscSub = m_nodes[xscParticleSubstList + i];
                                    int substMaxOccurs = m_nodes[xscSub + 3];
                                    if (-1 == substMaxOccurs
                                      || -1 == m_max)
                                    {
                                        substMaxOccurs = -1;
                                    }
                                    else
                                    {
                                        substMaxOccurs *= m_max;
                                    }
                                    m_nodes[xscSub + 3] = substMaxOccurs;
                                }
                            }
                        }

                        break;
                    }
            }
            m_nodes[nd + 7] = m_slotarray;
            m_nodes[nd + 8] = m_subptr;
            m_nodes[nd + 9] = m_partnodes;
            m_nodes[nd + 10] = m_groupsch;
            // Written last so the bound chosen in the switch replaces the 0 stored for groups
            // above.
            m_nodes[nd + 3] = noMax;
        }

        /// <summary>
        /// Term kinds: 0 model group, 1 wildcard, 2 element, -1 for anything else.
        /// </summary>
        private static int probeTermType(XMLSchemaComponent xscTerm)
        {
            int m_ttype = -1;
            if (xscTerm is XSCModelGroup)
                m_ttype = 0/*ModelGroup*/;
            else if (xscTerm is XSCWildcard)
                m_ttype = 1/*Wildcard*/;
            else if (xscTerm is XSCElementDeclaration)
                m_ttype = 2/*ElementDeclaration*/;
            return m_ttype;
        }

        /// <summary>
        /// Builds a wildcard node once per wildcard: code 5, constraint kind, processContents kind,
        /// namespace count, then the namespace names and the node indexes of their namespace nodes.
        /// Constraint kinds 1, 2 and 3 map to 0, 1 and 2, and only the last two keep a namespace
        /// list. Example: kind 3 with two namespaces takes 4 + 2·2 = 8 slots.
        /// </summary>
        private int doWildCard(XSCWildcard xscWildCard)
        {
            int nd;
            if ((nd = internNode(xscWildCard)) != m_n_nodes)
                return nd;

            int ctype = -1;
            switch (xscWildCard.getNamespaceConstraintType())
            {
                case 1: ctype = 0; break;
                case 2: ctype = 1; break;
                case 3: ctype = 2; break;
            }

            int ccnt = 0;
            string[] constraint = null;
            string[] cconstraint = xscWildCard.getNamespaceConstraint();

            switch (ctype)
            {
                case 1: constraint = cconstraint; break;
                case 2: constraint = cconstraint; break;
            }

            if (null != constraint)
                ccnt = constraint.Length;

            int size = 4 + 2 * ccnt;
            ensureNodes(size);
            m_n_nodes += size;

            m_nodes[nd] = 5;

            int contents = -1;
            // processContents values 1, 2 and 3 map to 0, 1 and 2; any other value leaves -1.
            switch (xscWildCard.getProcessContents())
            {
                case 2: contents = 1; break;
                case 1: contents = 0; break;
                case 3: contents = 2; break;
            }

            m_nodes[nd + 1] = ctype;
            m_nodes[nd + 2] = contents;
            m_nodes[nd + 3] = ccnt;
            int p = nd + 4;
            for (int i = 0; i < ccnt; i++)
            {
                m_nodes[p + i] = internName(constraint[i]);
                // Namespace nodes are looked up through their key, so a namespace without a node
                // gives -1.
                m_nodes[p + ccnt + i] = getDoneNodeId(getKeyForNamespaceName(constraint[i]));
            }
            return nd;
        }


        // Unique Particle Attribution check
        private bool detectUPA(int substance1, int substance2, Stack nodePath)
        {
            // Reports a UPA error and returns true when two head terms could both match the same
            // child. Node codes are compared with bit 2048 removed, so pending elements (2561)
            // count as 513.
            int ndType1 = m_nodes[substance1] & ~2048;
            int ndType2 = m_nodes[substance2] & ~2048;

            if (ndType1 == 513 && ndType2 == 513)
            {
                string xscSubName1 = SchemaCorpus._getNameOfElem(substance1, m_nodes, m_names);
                string xscSubName2 = SchemaCorpus._getNameOfElem(substance2, m_nodes, m_names);
                string xscSubTargetNamespace1 = SchemaCorpus._getTargetNamespaceNameOfElem(substance1, m_nodes, m_names);
                string xscSubTargetNamespace2 = SchemaCorpus._getTargetNamespaceNameOfElem(substance2, m_nodes, m_names);

                // Two elements clash when name and namespace are equal by value (string ==), or
                // when either can substitute the other.
                if ((xscSubName1 == xscSubName2 && xscSubTargetNamespace1 == xscSubTargetNamespace2)
                  || SchemaCorpus._isSubstitutableElemByAnother(substance1, substance2, m_nodes)
                  || SchemaCorpus._isSubstitutableElemByAnother(substance2, substance1, m_nodes))
                {
                    reportUPA(nodePath);
                    return true;
                }
            }
            else if (ndType1 == 5 && ndType2 == 5)
            {
                int constraintType1 = SchemaCorpus._getConstraintTypeOfWildcard(substance1, m_nodes);
                int constraintType2 = SchemaCorpus._getConstraintTypeOfWildcard(substance2, m_nodes);

                // ##any or ##other(##other) conflict
                if (constraintType1 == 0
                  || constraintType2 == 0
                  || (constraintType1 == 1 && constraintType2 == 1))
                {
                    reportUPA(nodePath);
                    return true;
                }
                else if ((constraintType1 == 1 && constraintType2 == 2) ||
                  (constraintType1 == 2 && constraintType2 == 1))
                {
                    // One wildcard excludes (##other) and the other lists namespaces; the swap
                    // puts the ##other one in substance2. They overlap once any listed namespace
                    // differs from the excluded one. Example: ##other excluding a against the list
                    // [a, b] clashes on b.
                    if (constraintType1 == 1)
                    {
                        int tmp = substance2;
                        substance2 = substance1;
                        substance1 = tmp;
                    }
                    // substance2 = ##other
                    String str1 = SchemaCorpus._getNamespaceNameOfWildcard(substance2, 0, m_nodes, m_names);
                    int substanceConstraintCount1 = SchemaCorpus._getNamespaceCountOfWildcard(substance1, m_nodes);
                    for (int i = 0; i < substanceConstraintCount1; i++)
                    {
                        String str2 = SchemaCorpus._getNamespaceNameOfWildcard(substance1, i, m_nodes, m_names);
                        if (str2 != str1)
                        {
                            reportUPA(nodePath);
                            return true;
                        }
                    }
                }
                else if (constraintType1 == 2 && constraintType2 == 2)
                {
                    // Two listed wildcards clash when they share any namespace name.
                    int substanceConstraintCount2 = SchemaCorpus._getNamespaceCountOfWildcard(substance1, m_nodes);
                    for (int i = 0; i < substanceConstraintCount2; i++)
                    {
                        String str1 = SchemaCorpus._getNamespaceNameOfWildcard(substance1, i, m_nodes, m_names);
                        int substanceConstraintCount3 = SchemaCorpus._getNamespaceCountOfWildcard(substance2, m_nodes);
                        for (int j = 0; j < substanceConstraintCount3; j++)
                        {
                            String str2 = SchemaCorpus._getNamespaceNameOfWildcard(substance2, j, m_nodes, m_names);
                            if (str1 == str2)
                            {
                                reportUPA(nodePath);
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // Element against wildcard: the swap makes substance1 the element. There is a
                // clash when the wildcard admits the element's namespace, or the namespace of any
                // element that can substitute it.
                if (ndType2 == 513)
                {
                    int swap = substance2;
                    substance2 = substance1;
                    substance1 = swap;
                }

                if (SchemaCorpus._matchWildcard(substance2, SchemaCorpus._getTargetNamespaceNameOfElem(substance1, m_nodes, m_names), m_nodes, m_names))
                {
                    reportUPA(nodePath);
                    return true;
                }

                int count = SchemaCorpus._getSubstitutableCountOfElem(substance1, m_nodes);
                for (int i = 0; i < count; i++)
                {
                    int subElem = SchemaCorpus._getSubstitutableOfElem(substance1, i, m_nodes);
                    if (SchemaCorpus._matchWildcard(substance2, SchemaCorpus._getTargetNamespaceNameOfElem(subElem, m_nodes, m_names), m_nodes, m_names))
                    {
                        reportUPA(nodePath);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a model-group node once per group: 9 header slots, one triple per level i from 0
        /// to the particle count (head count, head list, extra count), then one 11-slot particle
        /// per member at A. Example: 2 particles take 9 + 3·3 + 2·11 = 40 slots, with A = nd + 18.
        /// Members are built last to first, so each level is derived from the one after it.
        /// </summary>
        private int doGroup(XSCModelGroup xscGroup, Stack nodePath)
        {
            int nd;
            if ((nd = internNode(xscGroup)) != m_n_nodes)
                return nd;

            int nGrmP = 0;
            XSCParticle[] particles;
            if ((particles = xscGroup.getParticles()) != null)
                nGrmP = particles.Length;

            int size = 9 + 3 * (nGrmP + 1) + nGrmP * 11;

            ensureNodes(size);
            m_n_nodes += size;

            m_nodes[nd] = 4;
            m_nodes[nd + 8] = m_n_groups++;

            // The compositor is renumbered from the component's values 1, 2 and 3 to 0, 1 and 2.
            int m_ctype = xscGroup.getCompositor();
            int m_compositor;
            switch (m_ctype)
            {
                case 1: m_compositor = 0; break;   // sequence
                case 2: m_compositor = 1; break;   // choice
                case 3: m_compositor = 2; break;   // all
                default: m_compositor = -1; break;
            }
            m_nodes[nd + 1] = m_compositor;
            m_nodes[nd + 3] = nGrmP;

            bool isFixtureParticle;
            isFixtureParticle = false;
            if (nGrmP > 0)
            {
                // A choice with members starts as fixture, and the loop clears that when any
                // member is not. Other compositors start as not fixture.
                isFixtureParticle = (1 == m_compositor);
            }

            int A = nd + 9 + 3 * (nGrmP + 1);
            bool isUPAFound = false;
            // p[i] holds (particle id, level) pairs for the heads that can start the content from
            // member i onward. p[n], the end-marker pair (-1, n), means the group can end there.
            IntBuffer[] p = new IntBuffer[nGrmP + 1];
            {
                IntBuffer m_cppartVector = new IntBuffer();
                m_cppartVector.append(-1);
                m_cppartVector.append(nGrmP);
                p[nGrmP] = m_cppartVector;
            }

            // Collects head pairs for the whole group across all members, starting with the
            // end-marker pair (-1, n).
            IntBuffer m_heads = new IntBuffer();
            m_heads.append(-1);
            m_heads.append(nGrmP);
            for (int i = nGrmP - 1; i >= 0; i--)
            {
                int m_ARRAY = A + i * 11;

                _doParticle(particles[i], m_ARRAY, nodePath);
                // Each level starts as a copy of the level after it.
                p[i] = new IntBuffer(p[i + 1].length());
                p[i].append(p[i + 1]);

                bool isFixture = SchemaCorpus._isFixtureParticle(m_ARRAY, m_nodes);
                // Under compositors 0 and 2, one fixture member makes the group fixture, and under
                // 2 it also empties p[i], so later heads do not carry over. Under compositor 1,
                // any non-fixture member clears the group's fixture flag.
                switch (m_compositor)
                {
                    case 0:
                    case 2:
                        if (isFixture)
                        {
                            isFixtureParticle = true;
                            if (2 == m_compositor)
                            {
                                p[i].clear();
                            }
                        }
                        break;

                    case 1:
                        if (!isFixture)
                        {
                            isFixtureParticle = false;
                        }
                        break;
                }

                int count = SchemaCorpus._getHeadSubstanceCountOfParticle(m_ARRAY, m_nodes);
                int cppartpl = SchemaCorpus._getHeadSubstanceListOfParticle(m_ARRAY, m_nodes);

                // For each head of member i, entries with the same term are removed from p[i], and
                // the first such repeat is reported as UPA. The remaining entries are checked with
                // detectUPA until one clash is found, and then (head, i) is appended. m_heads gets
                // the same removal, without a report.
                for (int j = count - 1; j >= 0; j--)
                {
                    int cppart;
                    if ((cppart = m_nodes[cppartpl + j]) != -1)
                    {
                        int xscPart = SchemaCorpus._getTermOfParticle(cppart, m_nodes);

                        int k = 0;
                        while (k < p[i].length())
                        {
                            int pcontexltId = SchemaCorpus._getTermOfParticle(p[i].intAt(k), m_nodes);
                            if (pcontexltId == xscPart)
                            {
                                p[i].delete(k, k + 2);
                                if (!isUPAFound)
                                {
                                    isUPAFound = true;
                                    reportUPA(nodePath);
                                }
                            }
                            else
                            {
                                k = k + 2;
                            }
                        }
                        k = 0;
                        for (int vc = p[i].length(); k < vc; k = k + 2)
                        {
                            int pptr;
                            if ((pptr = p[i].intAt(k)) != -1)
                            {
                                int pcontent = SchemaCorpus._getTermOfParticle(pptr, m_nodes);
                                if (!isUPAFound)
                                {
                                    isUPAFound = detectUPA(pcontent, xscPart, nodePath);
                                }
                            }
                        }
                        p[i].append(cppart);
                        p[i].append(i);
                        k = 0;
                        while (k < m_heads.length())
                        {
                            int pcontent = SchemaCorpus._getTermOfParticle(m_heads.intAt(k), m_nodes);
                            if (pcontent == xscPart)
                            {
                                m_heads.delete(k, k + 2);
                            }
                            else
                            {
                                k = k + 2;
                            }
                        }

                        m_heads.append(cppart);
                        m_heads.append(i);
                    }
                }
            }

            int n_aparts = 0;
            int s_aparts = -1;
            // Second pass, from level n down to 0, turns each p[i] into stored lists. Only the
            // first UPA found in the group is reported.
            for (int i = nGrmP; i >= 0; i--)
            {
                int count = 0;
                n_aparts = 0;
                s_aparts = -1;


                //
                // UPAC.
                //
                if (i > 0/* no check for the bottom*/ && 2 == m_compositor)
                {
                    // Under compositor 2, when member i-1 can repeat (maxOccurs above 1 or -1),
                    // its heads are merged into p[i] unless already there, each raising the extra
                    // count. A head is checked against p[i] for UPA only when that member's
                    // minOccurs differs from its maxOccurs.
                    int nd_P = A + (i - 1) * 11;

                    int maxOccurs = SchemaCorpus._getMaxOccursOfParticle(nd_P, m_nodes);
                    if (maxOccurs > 1 || maxOccurs == -1)
                    {
                        //
                        // Compare from the tail of particle.
                        // the order of the tail is from tail to head.
                        //
                        for (int j = 0; j < p[i - 1].length(); j = j + 2/*for pcppartId and level*/)
                        {
                            int pcppartId = p[i - 1].intAt(j);
                            if (pcppartId <= 0)
                                continue;

                            int k, m;
                            for (k = 0, m = p[i].length(); k < m; k = k + 2)
                            {
                                int xscPartId = p[i].intAt(k);
                                if (pcppartId == xscPartId)
                                    break;

                                int minOccurs = SchemaCorpus._getMinOccursOfParticle(nd_P, m_nodes);
                                if (minOccurs != maxOccurs
                                  && xscPartId != -1
                                  && (!isUPAFound))
                                {
                                    isUPAFound = detectUPA(
                                      SchemaCorpus._getTermOfParticle(pcppartId, m_nodes),
                                      SchemaCorpus._getTermOfParticle(xscPartId, m_nodes),
                                      nodePath);
                                }
                            }
                            if (k >= m)
                            {
                                p[i].append(p[i - 1].intAt(j)); // particleId
                                p[i].append(p[i - 1].intAt(j + 1)); // levelNo

                                count++; // noOfPartArray ++
                            }
                        }
                    }
                }

                // Under a choice, each level below n is rebuilt as the end marker plus that
                // member's own heads, all counted as extra.
                if (1 == m_compositor
                  && i < nGrmP)
                {
                    //
                    // index the head together with the content.
                    //
                    int m_headC = A + (i) * 11;
                    int subcount
                      = SchemaCorpus._getHeadSubstanceCountOfParticle(m_headC, m_nodes);
                    int p_subpar = SchemaCorpus._getHeadSubstanceListOfParticle(m_headC, m_nodes);

                    p[i] = new IntBuffer(subcount + 1);
                    p[i].append(-1);
                    p[i].append(nGrmP);
                    for (int ci = subcount - 1; ci >= 0; ci--)
                    {
                        int cppart;
                        if ((cppart = m_nodes[p_subpar + ci]) != -1)
                        {
                            p[i].append(cppart);
                            p[i].append(i);

                            count++; // noOfPartArray ++
                        }
                    }
                }

                // Levels are stored for compositors 1 and 2; for other compositors only level 0 is
                // stored. A fixture compositor-0 group drops the end marker from level 0.
                if (2 == m_compositor
                  || 1 == m_compositor
                  || 0 == i)
                {
                    if (0 == m_compositor && 0 == i)
                    {
                        if (isFixtureParticle)
                        {
                            // delete the invalid part.
                            p[i].delete(0, 2);
                        }
                    }

                    // Pairs are written in reverse, ids in the first half and levels in the
                    // second. Example: [(-1,2), (c,1), (b,0)] is stored as [b, c, -1 | 0, 1, 2],
                    // so a kept end marker is always last, where _doParticle and _doComplexType
                    // look for it.
                    if ((n_aparts = p[i].length() / 2) > 0)
                    {
                        s_aparts = allocOpaque(2 * n_aparts);
                        int j = n_aparts - 1;
                        for (int k = 0; j >= 0; j--, k++)
                        {
                            m_nodes[s_aparts + k] = p[i].intAt(2 * j);
                            m_nodes[s_aparts + k + n_aparts] = p[i].intAt(2 * j + 1);
                        }
                    }
                }

                m_nodes[nd + 9 + 3 * i] = n_aparts;
                m_nodes[nd + 9 + 3 * i + 1] = s_aparts;
                m_nodes[nd + 9 + 3 * i + 2] = count;
            }

            // For a fixture group the group's own head list drops the end marker; it is then
            // stored reversed in slots 4 and 5.
            if (isFixtureParticle)
            {
                m_heads.delete(0, 2);
            }
            n_aparts = m_heads.length() / 2;
            s_aparts = -1;
            if (n_aparts > 0)
            {
                s_aparts = allocOpaque(2 * n_aparts);
                int i = n_aparts - 1;
                for (int j = 0; i >= 0; i--, j++)
                {
                    m_nodes[s_aparts + j] = m_heads.intAt(2 * i);
                    m_nodes[s_aparts + j + n_aparts] = m_heads.intAt(2 * i + 1);
                }
            }
            m_nodes[nd + 4] = n_aparts;
            m_nodes[nd + 5] = s_aparts;
            {
                // Slots 6 and 7 hold the substance lists of all members, joined in member order.
                IntBuffer c_vector = new IntBuffer();
                for (int i = 0; i < nGrmP; i++)
                {
                    int xscsCPartId = A + i * 11;
                    int count = SchemaCorpus._getSubstanceCountOfParticle(xscsCPartId, m_nodes);
                    int xscsPSubsts = SchemaCorpus._getSubstanceListOfParticle(xscsCPartId, m_nodes);
                    if (xscsPSubsts != -1)
                    {
                        int j = 0;
                        for (; j < count; j++)
                        {
                            c_vector.append(m_nodes[xscsPSubsts + j]);
                        }
                    }
                }
                n_aparts = c_vector.length();
                s_aparts = n_aparts > 0 ? allocOpaque(n_aparts) : -1;
                for (int i = 0; i < n_aparts; i++)
                {
                    m_nodes[s_aparts + i] = c_vector.intAt(i);
                }
            }
            m_nodes[nd + 6] = n_aparts;
            m_nodes[nd + 7] = s_aparts;

            int m_flags = m_nodes[nd + 2];
            // Bit 1 of the group flags records a fixture group.
            if (isFixtureParticle)
                m_flags |= 1;
            m_nodes[nd + 2] = m_flags;

            return nd;
        }

        /// <summary>
        /// Stores a default, fixed or enumeration value in the variant tables and returns its
        /// index. It returns -1 for null, an unhandled value type or an XMLSchemaException, whose
        /// stack trace is printed. Enumerations are read through their *Enumeration getters; QName
        /// (12) and binary (10) values are stored only for enumerations.
        /// </summary>
        private int doVariantFacet(BaseTypeDependValue xscFacet)
        {
            int value = -1;

            if (xscFacet != null)
            {
                bool isEnum = (xscFacet is XSCEnumeration);
                BaseTypeDependValue val = xscFacet;

                try
                {
                    switch (val.getValueType())
                    {
                        case 1:
                            value = addVariantStringValue(
                              isEnum
                                ? ((XSCEnumeration)val).getStringValueEnumeration()
                                : val.getStringValue()
                            );
                            break;

                        case 11:
                            value = addVariantBooleanValue(val.getBooleanValue());
                            break;

                        case 12:
                            if (isEnum)
                            {
                                XSQName name = ((XSCEnumeration)val).getQNameValueEnumeration();
                                value = addVariantQNameValue(
                                  name.Namespace, name.LocalPart);
                            }
                            break;

                        case 2:
                            value = addVariantFloatValue(
                              isEnum
                                ? ((XSCEnumeration)val).getFloatValueEnumeration()
                                : val.getFloatValue()
                            );
                            break;

                        case 3:
                            value = addVariantDoubleValue(
                              isEnum
                                ? ((XSCEnumeration)val).getDoubleValueEnumeration()
                                : val.getDoubleValue()
                            );
                            break;

                        case 4:
                            value = addVariantDecimalValue(
                              isEnum
                                ? ((XSCEnumeration)val).getDecimalValueEnumeration()
                                : val.getDecimalValue()
                            );
                            break;

                        case 5:
                            value = addVariantIntValue(
                              isEnum
                                ? ((XSCEnumeration)val).getIntValueEnumeration()
                                : val.getIntValue()
                            );
                            break;

                        case 6:
                            value = addVariantLongValue(
                              isEnum
                                ? ((XSCEnumeration)val).getLongValueEnumeration()
                                : val.getLongValue()
                            );
                            break;

                        case 7:
                            value = addVariantDateTimeValue(
                              isEnum
                                ? ((XSCEnumeration)val).getDateTimeValueEnumeration()
                                : val.getDateTimeValue()
                            );
                            break;

                        case 9:
                            value = addVariantDurationValue(
                              isEnum
                                ? ((XSCEnumeration)val).getDurationValueEnumeration()
                                : val.getDurationValue()
                            );
                            break;

                        case 10:
                            if (isEnum)
                            {
                                value = addVariantBinaryValue(val.getByteValueEnumeration());
                            }
                            break;
                    } // end of switch
                }
                catch (XMLSchemaException x)
                {
                    Console.WriteLine(x.StackTrace);
                }
            }

            return value;
        }

        /// <summary>
        /// Builds one namespace node, keyed by getKeyForNamespaceName, and returns the existing
        /// node for a name already done. Layout: 9 header slots; indexes of the namespace's
        /// elements, attributes and types; roleType and arcroleType nodes read from its schemas'
        /// appinfo; then the interned system ids of those schemas.
        /// </summary>
        private int doNamespace(string namespaceName, int n_allElems, OrderedHashSet elemDecls, int n_allAttrs, OrderedHashSet attrDecls, int n_allTypes, OrderedHashSet typeDecls)
        {
            int nn;
            if ((nn = internNode(getKeyForNamespaceName(namespaceName))) != m_n_nodes)
                return nn;

            int n_Elems = 0;
            int n_Attrs = 0;
            int n_SimpleTypes = 0;
            int n_RoleTypes = 0;
            int n_ArcRoleTypes = 0;
            int n_textBindings = 0;

            {
                IEnumerator itr = elemDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCElementDeclaration xscElem = (XSCElementDeclaration)itr.Current;
                    string ns = xscElem.getTargetNamespace();
                    // equalsSafe lets the null entry of m_namespaces collect declarations without
                    // a target namespace.
                    if (equalsSafe(ns, namespaceName))
                        n_Elems++;
                }
            }

            {
                IEnumerator itr = attrDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCAttributeDeclaration xscAttr = (XSCAttributeDeclaration)itr.Current;
                    string ns = xscAttr.getTargetNamespace();
                    if (equalsSafe(ns, namespaceName))
                        n_Attrs++;
                }
            }

            // The XML Schema namespace lists the reserved built-ins instead of gathered types:
            // anyType, the 45 built-in slots, anyAtomicType and the two XPath types, 49 in all.
            if (object.ReferenceEquals(namespaceName, XMLSCHEMA_URI))
            {
                n_SimpleTypes = m_xscBuiltinSTypes.Length + 1/* anyAtomicType*/;
                n_SimpleTypes += m_xpathSTypes.Length + 1;
            }
            else
            {
                IEnumerator itr = typeDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCDataTypeDefinition xscType = (XSCDataTypeDefinition)itr.Current;
                    string ns = xscType.isComplexTypeDefinition()
                      ? ((XSCComplexTypeDefinition)xscType).getTargetNamespace()
                      : ((XSCSimpleTypeDefinition)xscType).getTargetNamespace();
                    if (equalsSafe(ns, namespaceName))
                        n_SimpleTypes++;
                }
            }

            ArrayList uses = new ArrayList();
            ArrayList replaces = new ArrayList();
            ArrayList locations = new ArrayList();

            for (int i = 0; i < m_xscSchemas.Count; i++)
            {
                XSCSchema xscSchema = (XSCSchema)m_xscSchemas[i];
                if (equalsSafe(xscSchema.getTargetNamespace(), namespaceName))
                {
                    XSCAnnotation[] annotations = xscSchema.getAnnotations();
                    if (annotations != null)
                    {
                        for (int m = 0; m < annotations.Length; m++)
                        {
                            string appInfo = annotations[m].getApplicationInformation();
                            if (appInfo != null && appInfo.Length > 0)
                            {
                                StringReader reader = null;
                                // The appinfo text is wrapped in a root element whose default
                                // namespace is the XBRL linkbase namespace, so unprefixed roleType
                                // and arcroleType children parse and pass the namespace test
                                // below.
                                StringBuilder sb = new StringBuilder(/*'*/ "<root xmlns='http://www.xbrl.org/2003/linkbase'>" /*'*/);
                                appInfo = sb.Append(appInfo).Append(/*'*/ "</root>" /*'*/).ToString();

                                // One shared name table serves every appinfo document parsed here.
                                XmlDocument doc = new XmlDocument(m_xmlNameTable);
                                XmlTextReader xsDoc = new XmlTextReader(reader = new StringReader(appInfo));
                                doc.Load(xsDoc);
                                try
                                {
                                    XmlElement pElem = doc.DocumentElement;
                                    for (XmlNode appChild = pElem.FirstChild; appChild != null; appChild = appChild.NextSibling)
                                    {
                                        if (appChild.NodeType != XmlNodeType.Element
                                          || !"http://www.xbrl.org/2003/linkbase".Equals(appChild.NamespaceURI))
                                            continue;

                                        string localName = appChild.LocalName;
                                        if ("roleType".Equals(localName))
                                        {
                                            uses.Add(appChild);
                                        }
                                        else if ("arcroleType".Equals(localName))
                                        {
                                            replaces.Add(appChild);
                                        }
                                    } // end of for
                                }
                                finally
                                {
                                    if (reader != null)
                                        reader.Close();
                                }
                            }
                        } // end of XSCAnnotation
                    }

                    // Each schema of the namespace that has a system id adds it to the locations
                    // listed at the end of the node.
                    string location = xscSchema.getSystemId();
                    if (location != null && location.Length > 0)
                    {
                        locations.Add(location);
                    }
                }
            } // end of XSCSchema


            n_RoleTypes = uses.Count;
            n_ArcRoleTypes = replaces.Count;
            n_textBindings = locations.Count;

            // Example: 3 elements, 1 attribute, 2 types, 1 roleType, no arcroleType and 1 location
            // give 9+3+1+2+1+0+1 = 17 slots.
            int n = 9
              + n_Elems
              + n_Attrs
              + n_SimpleTypes
              + n_RoleTypes
              + n_ArcRoleTypes
              + n_textBindings;

            ensureNodes(n);
            m_n_nodes += n;

            m_nodes[nn] = 2;
            m_nodes[nn + 1] = internName(namespaceName);
            // Finds the namespace's position in m_namespaces by reference, which works because the
            // names there are interned; a null name matches the null entry. If the name is not
            // found, -1 is stored.
            int ni = -1;
            for (int i = 0; i < m_n_namespaces; i++)
            {
                if (object.ReferenceEquals(m_namespaces[i], namespaceName))
                {
                    ni = i;
                    break;
                }
            }
            m_nodes[nn + 2] = ni;
            m_nodes[nn + 3] = n_Elems;
            m_nodes[nn + 4] = n_Attrs;
            m_nodes[nn + 5] = n_SimpleTypes;
            m_nodes[nn + 6] = n_RoleTypes;
            m_nodes[nn + 7] = n_ArcRoleTypes;
            m_nodes[nn + 8] = n_textBindings;

            { // element
                int i = nn + 9;
                IEnumerator itr = elemDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCElementDeclaration xscElem = (XSCElementDeclaration)itr.Current;
                    string ns = xscElem.getTargetNamespace();
                    if (equalsSafe(ns, namespaceName))
                    {
                        m_nodes[i++] = getDoneNodeId(xscElem);
                    }
                }
            }

            { // attribute
                int i = nn + 9 + n_Elems;
                IEnumerator itr = attrDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCAttributeDeclaration xscAttr = (XSCAttributeDeclaration)itr.Current;
                    string ns = xscAttr.getTargetNamespace();
                    if (equalsSafe(ns, namespaceName))
                    {
                        m_nodes[i++] = getDoneNodeId(xscAttr);
                    }
                }
            }

            int i_offset = nn + 9 + n_Elems + n_Attrs;
            // The order must match the types doSchema reserved: anyType, the base of string and
            // the 44 named built-ins, anyAtomicType, then the XPath types.
            if (object.ReferenceEquals(namespaceName, XMLSCHEMA_URI))
            {
                int i = i_offset;

                // anyType
                m_nodes[i++] = m_anyType;

                for (int j = 0; j < m_xscBuiltinSTypes.Length; j++)
                {
                    m_nodes[i++] = getDoneNodeId(m_xscBuiltinSTypes[j]);
                }
                m_nodes[i++] = m_anyAtomicType;

                for (int j = 0; j < m_xpathSTypes.Length; j++)
                {
                    m_nodes[i++] = getDoneNodeId(m_xpathSTypes[j]);
                }

            }
            else
            { // types
                int i = i_offset;
                IEnumerator itr = typeDecls.GetEnumerator();
                while (itr.MoveNext())
                {
                    XSCDataTypeDefinition xscType = (XSCDataTypeDefinition)itr.Current;
                    string ns = xscType.isComplexTypeDefinition()
                      ? ((XSCComplexTypeDefinition)xscType).getTargetNamespace()
                      : ((XSCSimpleTypeDefinition)xscType).getTargetNamespace();
                    if (equalsSafe(ns, namespaceName))
                    {
                        m_nodes[i++] = getDoneNodeId(xscType);
                    }
                }
            }


            i_offset += n_SimpleTypes;
            {
                for (int i = 0; i < n_RoleTypes; i++)
                {
                    // roleType and arcroleType nodes are allocated after this node's block, and
                    // only their indexes are kept here.
                    int pno = doRoleType((XmlElement)uses[i]/*role type*/, namespaceName);
                    m_nodes[i_offset + i] = pno;
                }
            }


            i_offset += n_RoleTypes;

            {
                for (int i = 0; i < n_ArcRoleTypes; i++)
                {
                    int pno = doArcRoleType((XmlElement)replaces[i]/*arcrole type*/, namespaceName);
                    m_nodes[i_offset + i] = pno;
                }
            }

            i_offset += n_ArcRoleTypes;

            for (int i = 0; i < n_textBindings; i++)
            {
                // System ids are stored as interned names.
                m_nodes[i_offset + i] = internName((string)locations[i]);
            }

            return nn;
        }

        /// <summary>
        /// Builds a roleType node of 3 + n slots: code 1025, the roleURI name, the count n of
        /// usedOn children and their names. roleURI is checked against the roleURI attribute use of
        /// the XBRL roleType element (error 4), each usedOn against the usedOn element (error 5),
        /// and no usedOn is error 7. All are non-fatal, so the node is still built.
        /// </summary>
        private int doRoleType(XmlElement roleTypeNode, string namespaceName)
        {
            int roleTypePno = -1;

            // GetAttribute returns an empty string when the attribute is missing; nullify later
            // stores that as null.
            string reference = roleTypeNode.GetAttribute("roleURI");
            // -1 when the XBRL corpus or its roleType element is missing, which makes
            // validateDatatype return the text unchanged.
            int roleUriAttr = (m_xbrlCorpus != null && m_roleType != -1) ? m_xbrlCorpus.getAttrUseOfElem(m_roleType, null, "roleURI") : -1;
            try
            {
                reference = validateDatatype(roundify(reference), roleUriAttr, null);
            }
            catch (SchemaValidatorException sve)
            {
                int errorCode = 4;
                string[] msgArg = { namespaceName, reference };
                SchemaCompilerException sce = new SchemaCompilerException(
                  errorCode, msgArg, null);
                sce.setException(sve);

                reportSchemaCompilerException(sce, false);
            }

            ArrayList usedOns = new ArrayList();
            XmlNodeList chl = roleTypeNode.ChildNodes;
            for (int i = 0, l = chl.Count; i < l; i++)
            {
                XmlNode aNode = chl.Item(i);
                if (aNode.NodeType != XmlNodeType.Element)
                    continue;

                XmlElement anElem = (XmlElement)aNode;
                if (!"http://www.xbrl.org/2003/linkbase".Equals(anElem.NamespaceURI)
                  || !"usedOn".Equals(anElem.LocalName))
                    continue;

                string usedOn = anElem.InnerText;
                try
                {
                    usedOn = validateDatatype(usedOn, m_usedOn, null);
                }
                catch (SchemaValidatorException sve)
                {
                    int errorCode = 5;
                    string[] msgArg = { namespaceName, reference, usedOn };
                    SchemaCompilerException sce = new SchemaCompilerException(
                      errorCode, msgArg, null);
                    sce.setException(sve);

                    reportSchemaCompilerException(sce, false);
                }
                // The value is kept even when validation failed, in the validator's form when it
                // passed.
                usedOns.Add(usedOn);
            }
            int pos_No = usedOns.Count;

            // A roleType without any usedOn child is error 7.
            if (pos_No == 0)
            {
                int errorCode = 7;
                string[] msgArg = { namespaceName, reference };
                SchemaCompilerException sce = new SchemaCompilerException(
                  errorCode, msgArg, null);
                reportSchemaCompilerException(sce, false);
            }

            // store the value of node.

            roleTypePno = m_n_nodes;

            // The node is placed at the current end of m_nodes and is not interned, so each
            // roleType element gets its own node.
            ensureNodes(3 + pos_No);
            m_n_nodes += 3 + pos_No;

            m_nodes[roleTypePno] = 1025;
            m_nodes[roleTypePno + 1] = internName(nullify(reference));
            m_nodes[roleTypePno + 2] = pos_No;
            {
                int i = 0;
                for (int j = pos_No; i < j; i++)
                {
                    m_nodes[roleTypePno + 3 + i] = internName(nullify((string)usedOns[i]/*store usedons text*/));
                }
            }

            return roleTypePno;
        }


        /// <summary>
        /// Same scheme as doRoleType, with 4 + n slots: code 1026, arcroleURI, cyclesAllowed, the
        /// usedOn count and names. Bad arcroleURI and cyclesAllowed values are errors 6 and 9, a
        /// bad usedOn is error 8, and no usedOn is error 15.
        /// </summary>
        private int doArcRoleType(XmlElement arcRoleTypeNode, string namespaceName)
        {
            int arcRoleTypePno = -1;

            string reference = arcRoleTypeNode.GetAttribute("arcroleURI");
            int referenceT = (m_xbrlCorpus != null && m_arcroleType != -1) ? m_xbrlCorpus.getAttrUseOfElem(m_arcroleType, null, "arcroleURI") : -1;
            try
            {
                reference = validateDatatype(roundify(reference), referenceT, null);
            }
            catch (SchemaValidatorException sve)
            {
                int errorCode = 6;
                string[] msgArg = { namespaceName, reference };
                SchemaCompilerException sce = new SchemaCompilerException(
                  errorCode, msgArg, null);
                sce.setException(sve);

                reportSchemaCompilerException(sce, false);
            }
            reference = nullify(reference);
            // cyclesAllowed is validated as read, without roundify, and a missing attribute is
            // then stored as null.
            string cyclesAllowed = arcRoleTypeNode.GetAttribute("cyclesAllowed");
            int cyclesAllowedT = (m_xbrlCorpus != null && m_arcroleType != -1) ? m_xbrlCorpus.getAttrUseOfElem(m_arcroleType, null, "cyclesAllowed") : -1;
            try
            {
                cyclesAllowed = validateDatatype(cyclesAllowed, cyclesAllowedT, null);
            }
            catch (SchemaValidatorException sve)
            {
                int errorCode = 9;
                string[] msgArg = { namespaceName, cyclesAllowed };
                SchemaCompilerException sce = new SchemaCompilerException(
                  errorCode, msgArg, null);
                sce.setException(sve);

                reportSchemaCompilerException(sce, false);
            }
            cyclesAllowed = nullify(cyclesAllowed);

            ArrayList usedOns = new ArrayList();
            XmlNodeList chl = arcRoleTypeNode.ChildNodes;
            for (int i = 0, l = chl.Count; i < l; i++)
            {
                XmlNode aNode = chl.Item(i);
                if (aNode.NodeType != XmlNodeType.Element)
                    continue;

                XmlElement anElem = (XmlElement)aNode;
                if (!"http://www.xbrl.org/2003/linkbase".Equals(anElem.NamespaceURI)
                  || !"usedOn".Equals(anElem.LocalName))
                    continue;

                string usedOn = anElem.InnerText;
                try
                {
                    usedOn = validateDatatype(usedOn, m_usedOn, null);
                }
                catch (SchemaValidatorException sve)
                {
                    int errorCode = 8;
                    string[] msgArg = { namespaceName, reference, usedOn };
                    SchemaCompilerException sce = new SchemaCompilerException(
                      errorCode, msgArg, null);
                    sce.setException(sve);

                    reportSchemaCompilerException(sce, false);
                }
                usedOns.Add(usedOn);
            }
            int pos_No = usedOns.Count;

            if (pos_No == 0)
            {
                int errorCode = 15;
                string[] msgArg = { namespaceName, reference };
                SchemaCompilerException sce = new SchemaCompilerException(
                  errorCode, msgArg, null);
                reportSchemaCompilerException(sce, false);
            }

            // store the value of node.

            arcRoleTypePno = m_n_nodes;

            ensureNodes(4 + pos_No);
            m_n_nodes += 4 + pos_No;

            m_nodes[arcRoleTypePno] = 1026;
            m_nodes[arcRoleTypePno + 1] = internName(reference);
            m_nodes[arcRoleTypePno + 2] = internName(nullify(cyclesAllowed));
            m_nodes[arcRoleTypePno + 3] = pos_No;
            {
                int i = 0;
                for (int j = pos_No; i < j; i++)
                {
                    m_nodes[arcRoleTypePno + 4 + i] = internName(nullify((string)usedOns[i]));
                }
            }

            return arcRoleTypePno;
        }

        /// <summary>
        /// Warnings go to the handler only and are dropped when there is none. If the handler
        /// throws a SchemaCompilerException, it becomes the cause and the warning itself is thrown.
        /// </summary>
        private void reportSchemaCompilerWarning(SchemaCompilerException warning)
        {
            try
            {
                if (m_compiler_errorHandler != null)
                    m_compiler_errorHandler.warning(warning);
            }
            catch (SchemaCompilerException sce)
            {
                warning.setException(sce);
                throw warning;
            }
        }
        /// <summary>
        /// Passes the problem to the handler. If the handler throws a SchemaCompilerException, exc
        /// is rethrown with it as the cause.
        /// </summary>
        private void reportSchemaCompilerException(SchemaCompilerException exc, bool isFatal)
        {
            try
            {
                if (m_compiler_errorHandler != null)
                {
                    if (isFatal)
                        m_compiler_errorHandler.fatalError(exc);
                    else
                        m_compiler_errorHandler.error(exc);
                }
            }
            catch (SchemaCompilerException sce)
            {
                exc.setException(sce);
                throw exc;
            }

            // After the handler returns, a fatal problem is always thrown and a non-fatal one is
            // not, so compiling continues past it.
            if (isFatal)
                throw exc;
        }

        /// <summary>
        /// Names the component where an ambiguity was found. The Stack enumerator yields the most
        /// recently pushed item first, so the innermost named element or complex type wins, and
        /// anonymous ones are passed over.
        /// </summary>
        private void reportUPA(Stack nodePath)
        {
            IEnumerator it;

            string name, namespace_;
            bool isElement = true;

            it = nodePath.GetEnumerator();

            name = null;
            namespace_ = null;

            while (it.MoveNext())
            {
                XMLSchemaComponent obj = (XMLSchemaComponent)it.Current;

                if (obj is XSCElementDeclaration)
                {
                    XSCElementDeclaration xscElem = (XSCElementDeclaration)obj;
                    name = xscElem.getName();
                    if (name == null)
                        continue;

                    namespace_ = xscElem.getTargetNamespace();
                    isElement = true;
                    break;
                }
                else if (obj is XSCComplexTypeDefinition)
                {
                    XSCComplexTypeDefinition xscCT = (XSCComplexTypeDefinition)obj;
                    name = xscCT.getName();
                    if (name == null)
                        continue;

                    namespace_ = xscCT.getTargetNamespace();
                    isElement = false;
                    break;
                }
            }
            // Error 101 for an element and 102 for a type. With nothing named on the path, 101 is
            // reported with null name and namespace.
            int errorCode = (isElement == true)
              ? 101
              : 102;
            SchemaCompilerException sce = new SchemaCompilerException(
              errorCode, new String[] { name, namespace_ }, null);
            reportSchemaCompilerException(sce, false);
        }

        /// <summary>
        /// A fixed prefix plus the namespace name, or the prefix alone for null, interned so the
        /// same name always yields one string key in m_doneNodes.
        /// </summary>
        private string getKeyForNamespaceName(string namespaceName)
        {
            string key =
              /* NOXLATE */"{http://www.w3.org/XML/1998/namespace}:";
            if (namespaceName != null)
                key += namespaceName;
            return String.Intern(key);
        }
        /// <summary>
        /// Returns the node index of a known key. An unknown key is registered at the current
        /// m_n_nodes, so a caller that gets back m_n_nodes must allocate there before anything else
        /// is interned. A null key gives -1.
        /// </summary>
        private int internNode(object node)
        {
            int i = -1;

            if (node != null)
                if ((i = getDoneNodeId(node)) == -1)
                {
                    i = m_n_nodes;
                    putDoneNodeId(node, i);
                }
            return i;
        }

        private int getDoneNodeId(object node)
        {
            int i = -1;
            if (node != null)
            {
                object o = m_doneNodes[node];
                if (o != null)
                    i = (int)o;
            }
            return i;
        }

        private void putDoneNodeId(object node, int id)
        {
            // An existing mapping is never replaced, so the first index recorded for a key is
            // kept.
            if (m_doneNodes[node] == null)
            {
                m_doneNodes[node] = id;
                // The reverse entry uses the boxed index as its key, so both directions share one
                // Hashtable.
                m_doneNodes[id] = node;
            }
        }

        /// <summary>
        /// Returns the component registered at node index nd, or null for -1 or an unknown index.
        /// </summary>
        private object getDoneNode(int nd)
        {
            object m_s = null;
            if (nd != -1)
                m_s = m_doneNodes[nd];
            return m_s;
        }

        /// <summary>
        /// Number of elements that can substitute elem, 0 when it heads no group.
        /// </summary>
        private int getSubstitutablesCount(XSCElementDeclaration elem)
        {
            Hashtable map = (Hashtable)m_mapSubst[elem];

            if (map == null)
            {
                return 0;
            }

            return map.Count;
        }

        private static int getValueConstraintType(XSCElementDeclaration elem)
        {
            return getValueConstraintType(elem.getValueConstraintType());
        }

        private static int getValueConstraintType(XSCAttributeDeclaration attr)
        {
            return getValueConstraintType(attr.getValueConstraintType());
        }

        private static int getValueConstraintType(XSCAttributeUse attr)
        {
            return getValueConstraintType(attr.getValueConstraintType());
        }

        /// <summary>
        /// Component constraint kinds 1 and 2 keep their numbers (default and fixed); anything else
        /// becomes 0.
        /// </summary>
        private static int getValueConstraintType(int xscConstraintType)
        {
            int dest = 0;
            switch (xscConstraintType)
            {
                case 1: dest = 1; break;   // default
                case 2: dest = 2; break;   // fixed
            }
            return dest;
        }

        /**
         * Gets the data type index of XSC for the specified simple atomic used type.
         * If the builtin type corresponding to the used type is not found,
         * 1 is returned.
         *
         * @param asType the specified simple atomic type
         *
         * @return the index of the data type
         */
        private static int getBuiltinSerialOfAtomicSimpleTypeDefinition(XSCAtomicSimpleTypeDefinition asType)
        {
            // Passes built-in values 2 to 23, 34, 35 and 42 through unchanged. Remaps others: 24
            // and 26 swap, 28 and 29 swap, 27→25, 31→27, 33→30, 36→41, 37→36, 38→37, 39→38, 40→31,
            // 41→32, 43→39, 44→40, 45→33. Any other value returns 1.
            int builtInType = asType.getBuiltInType();
            switch (builtInType)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 34:
                case 35:
                case 42:
                    return builtInType;
                case 24: return 26;
                case 26: return 24;
                case 27: return 25;
                case 28: return 29;
                case 29: return 28;
                case 31: return 27;
                case 33: return 30;
                case 36: return 41;
                case 37: return 36;
                case 38: return 37;
                case 39: return 38;
                case 40: return 31;
                case 41: return 32;
                case 43: return 39;
                case 44: return 40;
                case 45: return 33;
                default:
                    return 1;
            }
        }

        private int computeTypeSize(XSCDataTypeDefinition typeDefn)
        {
            // Node size: 7 common slots. Complex types add 9, plus 11 for the embedded particle
            // when a content model exists and the content type is 3 or 4. Simple types add 16,
            // plus one slot per pattern along the base chain, per own enumeration facet and per
            // union member. Example: 2 own enumerations restricting a type with 1 pattern give
            // 7+16+1+2 = 26.
            int nodeSize = 7;
            if (typeDefn.isComplexTypeDefinition())
            {
                XSCComplexTypeDefinition complexTypeDefn = (XSCComplexTypeDefinition)typeDefn;
                nodeSize += 9;
                int contentClass = complexTypeDefn.getContentType();
                if (complexTypeDefn.getContentModel() != null && (contentClass == 3 || contentClass == 4))
                {
                    nodeSize += 11;
                }
            }
            else
            {
                XSCSimpleTypeDefinition simpleTypeDefn = (XSCSimpleTypeDefinition)typeDefn;
                nodeSize += 16;
                nodeSize += getPatterns(simpleTypeDefn).Length;
                nodeSize += getEnumerations(simpleTypeDefn).Length;
                nodeSize += getMemberTypes(simpleTypeDefn).Length;
            }
            return nodeSize;
        }

        private string[] getPatterns(XSCSimpleTypeDefinition simpleTypeDefn)
        {
            // find patterns, if they exist.
            ArrayList patterns = new ArrayList();
            // Collects patterns from the type and each base in turn. The walk ends at a null base,
            // or at a type that is its own base, which is read only once.
            for (XSCSimpleTypeDefinition baseTypeDefn = null; simpleTypeDefn != null && simpleTypeDefn != baseTypeDefn;)
            {
                FacetCollection xscFacets = simpleTypeDefn.getFacets();
                for (int i = 0, l = xscFacets.Count; i < l; i++)
                {
                    XSCConstraintFacet xscFacet = (XSCConstraintFacet)xscFacets[i];
                    if (4 == xscFacet.getFacetType())
                    {
                        patterns.Add(((XSCPattern)xscFacet).getValue());
                    }
                }
                // upwards
                baseTypeDefn = simpleTypeDefn;
                simpleTypeDefn = simpleTypeDefn.getBaseTypeDefinition();
            }

            int count = patterns.Count;
            string[] result = new string[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = (string)patterns[i];
            }
            return result;
        }

        private XSCEnumeration[] getEnumerations(XSCSimpleTypeDefinition simpleTypeDefn)
        {
            ArrayList enumerations = new ArrayList();
            // Only the type's own facets are read; inherited enumerations are not counted.
            FacetCollection xscFacets = simpleTypeDefn.getFacets();
            for (int i = 0, l = xscFacets.Count; i < l; i++)
            {
                XSCConstraintFacet xscFacet = (XSCConstraintFacet)xscFacets[i];
                if (5 == xscFacet.getFacetType())
                {
                    enumerations.Add((XSCEnumeration)xscFacet);
                }
            }

            int count = enumerations.Count;
            XSCEnumeration[] result = new XSCEnumeration[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = (XSCEnumeration)enumerations[i];
            }
            return result;
        }
        private XSCSimpleTypeDefinition[] getMemberTypes(XSCSimpleTypeDefinition simpleTypeDefn)
        {
            XSCSimpleTypeDefinition[] result = null;
            // union?
            if (simpleTypeDefn.getVariety() == 4)
            {
                // Member types are read only for variety 4. A failure is printed and gives an
                // empty array, as any other variety does.
                try
                {
                    result = simpleTypeDefn.getMemberTypeDefinitions();
                }
                catch (XMLSchemaException xse)
                {
                    Console.WriteLine(xse.StackTrace);
                }
            }
            if (result == null)
            {
                result = new XSCSimpleTypeDefinition[0];
            }
            return result;
        }

        /**
     * Returns whether or not the schema component is in a global space.
     *
     * @param element target element
     *
     * @return a result
     */
        private static bool isGlobalElement(XSCElementDeclaration xscElem)
        {
            // Global means the declaration's scope is a schema, not a complex type.
            bool result = false;
            XMLSchemaComponent comp = xscElem.getScope();
            if (comp != null
              && comp is XSCSchema)
            {
                result = true;
            }
            return result;
        }

        /**
         * Returns whether or not the schema component is in a global space.
         *
         * @param attribute target element
         *
         * @return a result
         */
        private static bool isGlobalAttribute(XSCAttributeDeclaration xscAttr)
        {
            bool result = false;
            XMLSchemaComponent comp = xscAttr.getScope();
            if (comp != null
              && comp is XSCSchema)
            {
                result = true;
            }
            return result;
        }

        /**
    * Returns the content class of the specified XSC complex type definition.
    *
    * @param xscCType xsc complex type definition
    *
    * @return the content class of the complex type
    */
        private static int getContentClass(XSCComplexTypeDefinition xscCType)
        {
            // Component content types 1 to 4 become classes 0, 1, 3 and 2, so element-only and
            // mixed swap numbers; any other value gives -1.
            switch (xscCType.getContentType())
            {
                case 1:
                    // empty
                    return 0;

                case 2:
                    // simple
                    return 1;

                case 3:
                    // element-only
                    return 3;

                case 4:
                    // mixed
                    return 2;

                default:
                    return -1;
            }
        }

        /**
         * Returns the content class of the specified XSC element declaration.
         *
         * @param xscElem XSC element declaration
         *
         * @return the content class of the complex type
         */
        private static int getContentClass(XSCElementDeclaration xscElem)
        {
            XSCDataTypeDefinition xscType;
            // An element without a type counts as class 2, and one with a simple type as class 1.
            if ((xscType = xscElem.getTypeDefinition()) != null)
            {
                if (xscType is XSCComplexTypeDefinition)
                {
                    return getContentClass((XSCComplexTypeDefinition)xscType);
                }
                else
                {
                    return 1;
                }
            }
            return 2;
        }

        private bool isNativeOccursElement(XSCElementDeclaration xscElem)
        {
            return false;
        }

        private static XSCDataTypeDefinition getBaseDataType(XSCDataTypeDefinition xscType, bool isComplexType)
        {
            // Both kinds expose their base through separate classes, so the cast follows the flag.
            return isComplexType
              ? (((XSCComplexTypeDefinition)xscType).getBaseTypeDefinition())
              : (((XSCSimpleTypeDefinition)xscType).getBaseTypeDefinition());
        }

        /**
         * Makes the string normalized or null.
         *
         * <p>If the string is null or zero-length,
         * this method returns <code>null</code>
         * value. In other cases, the method return the raw string.</p>
         *
         * @param str target string
         *
         * @return the normalized string
         */
        private static string nullify(string str)
        {
            return (str != null && str.Length > 0)
              ? str
              : null;
        }

        /**
       * Makes the string normalized or null.
       *
       * <p>If the string is null,
       * this method returns <code>""</code>
       * value. In other cases, the method return the raw string.</p>
       *
       * @param str target string
       *
       * @return the normalized string
       */
        private static string roundify(string str)
        {
            return (str == null)
              ? /* NOXLATE */""
              : str;
        }

        /**
         * Returns whether or not the two URIs are equal.
         *
         * @param left left URI. This may be <code>null</code>.
         * @param right right URI. This may be <code>null</code>.
         *
         * @return a result ; boolean
         */
        private static bool equalsSafe(string left, string right)
        {
            // Example: (null, null) is true, while (null, "") and ("", null) are false.
            return (left != null && left.Equals(right))
              || (left == null && right == null);
        }

        /// <summary>
        /// Checks text against a node of the XBRL corpus chosen by that node's code: 257 goes to
        /// validate, 6 and 514 to validateAttrValue, and 513 to validateElemValue. Returns the
        /// validator's result text. An invalid value throws SchemaValidatorException, which the
        /// callers report.
        /// </summary>
        private string validateDatatype(string text, int nd, NamespacePrefixMap npm)
        {
            // With no node index, corpus or validator, or any other code, the text comes back
            // unchanged.
            if (nd != -1 && m_xbrlCorpus != null && m_xbrlTypeValidator != null)
            {
                switch (m_xbrlCorpus.getNodeType(nd))
                {
                    case 257:
                        return m_xbrlTypeValidator.validate(text, nd);

                    case 6:
                    case 514:
                        return m_xbrlTypeValidator.validateAttrValue(text, nd, new SimpleTypeValidationInfo(), npm);

                    case 513:
                        return m_xbrlTypeValidator.validateElemValue(text, nd, new SimpleTypeValidationInfo(), npm);

                    default:
                        return text;
                }
            }
            return text;
        }

        #endregion
        #region IDeserializationCallback Members

        /// <summary>
        /// Field initializers do not run during deserialization, so the non-serialized working
        /// tables are created again here. The XBRL heads and the anyType definition stay null until
        /// the next compile sets them.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            // Schema-related objects
            m_doneNodes = new Hashtable();
            m_mapSubst = new Hashtable();
            m_xscSchemas = new ArrayList();

            // Name table for schema pool instance
            m_xmlNameTable = new NameTable();

            // Native bindings
            m_xscBuiltinSTypes = new XSCSimpleTypeDefinition[BUILTIN_SIMPLE_TYPE_NAMES.Length + 1];  // an additional one for the base type of string
            m_xpathSTypes = new XSCSimpleTypeDefinition[XPATH_DATATYPES_SIMPLE_TYPE_NAMES.Length];
        }

        #endregion

        #region Nested Classes

        /// <summary>
        /// Turns parser callbacks into SchemaCompilerException 1002, with a locator when the cause
        /// is an FjParseException. Warnings go to reportSchemaCompilerWarning, and errors and fatal
        /// errors to reportSchemaCompilerException.
        /// </summary>
        [Serializable]
        private class SAXErrorAdapter : Pelvitia.XML.XBRL.Sax.ErrorHandler
        {
            private readonly SchemaCompiler m_schemaCompiler;

            public SAXErrorAdapter(SchemaCompiler schemaCompiler)
            {
                m_schemaCompiler = schemaCompiler;

            }
            #region ErrorHandler Members

            public virtual void warning(XmlException spe)
            {
                handleError(spe, false, false);
            }

            public virtual void error(XmlException spe)
            {
                handleError(spe, true, false);
            }

            public virtual void fatalError(XmlException spe)
            {
                handleError(spe, true, true);
            }

            private void handleError(XmlException xe, bool isError, bool isFatal)
            {
                Pelvitia.XML.XBRL.Xsc.Common.Locator l = null;

                // The locator stays null unless the inner exception is an FjParseException.
                if (xe.InnerException != null
                  && xe.InnerException is FjParseException)
                    l = XMLHelper.toLocator((FjParseException)xe.InnerException);

                SchemaCompilerException sce = new SchemaCompilerException(
                  1002,
                  new string[] { xe.Message },
                  l);
                sce.setException(xe);

                try
                {
                    // Errors are non-fatal unless reported through fatalError.
                    if (isError)
                        m_schemaCompiler.reportSchemaCompilerException(sce, isFatal);
                    else
                        m_schemaCompiler.reportSchemaCompilerWarning(sce);
                }
                catch (SchemaCompilerException)
                {
                    // If reporting throws, the original XmlException is thrown instead. When it
                    // propagates out of the pool's loadSchema, compile's XmlException handler
                    // wraps it again as error 1002 or 1003.
                    throw xe;
                }
            }

            #endregion
        }

        #endregion
    }
}
