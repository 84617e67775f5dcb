/*
 * Loads the schema corpus for the built-in simple types once per process and keeps a handle for
 * each of twenty of its types in static fields. The static constructor calls initCorpus, which
 * asks XBRLSchema.loadCompiled for the precompiled corpus and, if none comes back, compiles it
 * through XBRLSchema.compileFromSource. With the corpus set, initCorpus reads its schema handle
 * and looks up each type by a fixed index. The read-only properties return those handles.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {

public class VanillaSchema{

    public const string      XML_NAMESPACE_URI = "http://www.w3.org/XML/1998/namespace";
    public const string      XML_SCHEMA_INSTANCE_URI = "http://www.w3.org/2001/XMLSchema-instance";

    /// <summary>
    /// Resource keys for the loaders in initCorpus: the compiled one is tried first, and the plain
    /// one is used only when no compiled corpus comes back.
    /// </summary>
    internal const string    URN_VANILLASCHEMA = "urn:Pelvitia.XML.XBRL.Xsc.VanillaSchema";
    internal const string    URN_VANILLASCHEMA_COMPILED = "urn:Pelvitia.XML.XBRL.Xsc.VanillaSchema.compiled";

    private const string     m_typeName      = "Pelvitia.XML.XBRL.Xsc.VanillaSchema";
    private const string     m_namespaceName = "urn:Pelvitia.XML.XBRL.Xsc.VanillaSchema";

    /// <summary>
    /// Set only inside initCorpus under the type lock and never reset, so the first corpus loaded
    /// stays for the process.
    /// </summary>
    private static SchemaCorpus
                             m_corpus      = null;


    /// <summary>
    /// Filled by initCorpus: each holds what getTypeOfSchema returned for its index, or -1 when the
    /// corpus gave no schema handle.
    /// </summary>
    private static int _ANY_SIMPLE_TYPE;
    private static int _STRING_TYPE;
    private static int _BOOLEAN_TYPE;
    private static int _DECIMAL_TYPE;
    private static int _FLOAT_TYPE;
    private static int _DOUBLE_TYPE;
    private static int _DURATION_TYPE;
    private static int _DATETIME_TYPE;
    private static int _TIME_TYPE;
    private static int _DATE_TYPE;
    private static int _G_YEARMONTH_TYPE;
    private static int _G_YEAR_TYPE;
    private static int _G_MONTHDAY_TYPE;
    private static int _G_DAY_TYPE;
    private static int _G_MONTH_TYPE;
    private static int _HEXBINARY_TYPE;
    private static int _BASE64BINARY_TYPE;
    private static int _ANYURI_TYPE;
    private static int _QNAME_TYPE;
    private static int _NOTATION_TYPE;

    public static int ANY_SIMPLE_TYPE
        { get { return _ANY_SIMPLE_TYPE; } }
    public static int STRING_TYPE
        { get { return _STRING_TYPE; } }
    public static int BOOLEAN_TYPE
        { get { return _BOOLEAN_TYPE; } }
    public static int DECIMAL_TYPE
        { get { return _DECIMAL_TYPE; } }
    public static int FLOAT_TYPE
        { get { return _FLOAT_TYPE; } }
    public static int DOUBLE_TYPE
        { get { return _DOUBLE_TYPE; } }
    public static int DURATION_TYPE
        { get { return _DURATION_TYPE; } }
    public static int DATETIME_TYPE
        { get { return _DATETIME_TYPE; } }
    public static int TIME_TYPE
        { get { return _TIME_TYPE; } }
    public static int DATE_TYPE
        { get { return _DATE_TYPE; } }
    public static int G_YEARMONTH_TYPE
        { get { return _G_YEARMONTH_TYPE; } }
    public static int G_YEAR_TYPE
        { get { return _G_YEAR_TYPE; } }
    public static int G_MONTHDAY_TYPE
        { get { return _G_MONTHDAY_TYPE; } }
    public static int G_DAY_TYPE
        { get { return _G_DAY_TYPE; } }
    public static int G_MONTH_TYPE
        { get { return _G_MONTH_TYPE; } }
    public static int HEXBINARY_TYPE
        { get { return _HEXBINARY_TYPE; } }
    public static int BASE64BINARY_TYPE
        { get { return _BASE64BINARY_TYPE; } }
    public static int ANYURI_TYPE
        { get { return _ANYURI_TYPE; } }
    public static int QNAME_TYPE
        { get { return _QNAME_TYPE; } }
    public static int NOTATION_TYPE
        { get { return _NOTATION_TYPE; } }

    /// <summary>
    /// Runs before any static member is used, so the handles are set before a property can return
    /// them. An exception here surfaces as TypeInitializationException and leaves the type
    /// unusable.
    /// </summary>
    static VanillaSchema() { initCorpus(); }

    /// <summary>
    /// A second caller blocks on the lock until the first finishes and then finds m_corpus set, so
    /// loading and the handle lookups run at most once while they succeed.
    /// </summary>
    internal static SchemaCorpus initCorpus() {
        lock(typeof(VanillaSchema)) {
            if (m_corpus == null) {
                // With a null resolver, loadCompiled uses a new SchemaCompilerEntityResolver and
                // turns read or deserialization failures into null, which lets the fallback below
                // run.
                SchemaCorpus corpus = XBRLSchema.loadCompiled(null, URN_VANILLASCHEMA_COMPILED);
                if (corpus == null) {
                    // No precompiled corpus embedded: compiled once from vanilla.xsd.
                    corpus = XBRLSchema.compileFromSource(URN_VANILLASCHEMA);
                }
                // Reached when neither source yields a corpus; exceptions raised while compiling
                // are not caught here and propagate as well.
                if (corpus == null) {
                    throw new SystemException("Failed to load precompiled schema of namespace '" + m_namespaceName + "'.");
                }
                m_corpus = corpus;

                // Is assigned to each variable
                int xsd = (m_corpus != null) ? m_corpus.getSchema() : -1;
                // Each field takes the handle at a fixed index: STRING_TYPE is
                // getTypeOfSchema(xsd, 2) and NOTATION_TYPE is index 20, so changing an index
                // changes which type a property returns.
                _ANY_SIMPLE_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 1) : -1;
                _STRING_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 2) : -1;
                _BOOLEAN_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 3) : -1;
                _DECIMAL_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 4) : -1;
                _FLOAT_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 5) : -1;
                _DOUBLE_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 6) : -1;
                _DURATION_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 7) : -1;
                _DATETIME_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 8) : -1;
                _TIME_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 9) : -1;
                _DATE_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 10) : -1;
                _G_YEARMONTH_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 11) : -1;
                _G_YEAR_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 12) : -1;
                _G_MONTHDAY_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 13) : -1;
                _G_DAY_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 14) : -1;
                _G_MONTH_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 15) : -1;
                _HEXBINARY_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 16) : -1;
                _BASE64BINARY_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 17) : -1;
                _ANYURI_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 18) : -1;
                _QNAME_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 19) : -1;
                _NOTATION_TYPE = (xsd != -1) ? m_corpus.getTypeOfSchema(xsd, 20) : -1;
            }
            return m_corpus;
        }
    }

    /// <summary>
    /// Once the static constructor has succeeded, m_corpus is set and this only returns it.
    /// </summary>
    static public SchemaCorpus SchemaCorpus {
        get { if (m_corpus == null) { initCorpus(); }  return m_corpus; }
    }

    private VanillaSchema() {}

}

}	// end of namespace
