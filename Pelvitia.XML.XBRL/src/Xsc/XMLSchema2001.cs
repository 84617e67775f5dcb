/*
 * Supplies the corpus for the 2001 XML Schema namespace, read only from a precompiled resource,
 * with no fallback to compiling from source. The static constructor does nothing, so loading waits
 * until the first read of SchemaCorpus calls initCorpus. initCorpus resolves the compiled URN,
 * deserializes the stream with BinaryFormatter, and throws when no corpus results.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {

public class XMLSchema2001{

    private const string     m_typeName      = "Pelvitia.XML.XBRL.Xsc.XMLSchema2001";

    public const string      W3C_2001_XMLSCHEMA_URI = "http://www.w3.org/2001/XMLSchema";

    internal const string    W3C_2001_SCHEMA_FOR_SCHEMA_LOCATION = "http://www.w3.org/2001/XMLSchema.xsd";

    internal const string    URN_W3C_2001_XMLSCHEMA_COMPILED = "urn:Pelvitia.XML.XBRL.Xsc.XMLSchema2001.compiled";

    private const string     SCHEMAS_DNAME
                                              = "schemas/xmlSchema2001";
    private const string     SCHEMA_FOR_SCHEMA
                                              = "XMLSchema2001.xsd";
    private const string     COMPILED_SCHEMA_FOR_SCHEMA
                                              = "XMLSchema2001.xsc";
    private const string     COMPACT_SCHEMA_FOR_SCHEMA
                                              = "XMLSchema2001.dis";
    /// <summary>
    /// Joined at compile time: "schemas/xmlSchema2001" + "/" + "XMLSchema2001.xsd" gives
    /// "schemas/xmlSchema2001/XMLSchema2001.xsd".
    /// </summary>
    private const string     SCHEMA_FOR_SCHEMA_LOCATION
                                              = SCHEMAS_DNAME + "/" + SCHEMA_FOR_SCHEMA;
    private const string     COMPILED_SCHEMA_FOR_SCHEMA_LOCATION
                                              = SCHEMAS_DNAME + "/" + COMPILED_SCHEMA_FOR_SCHEMA;

    private static SchemaCorpus
                             m_corpus  = null;

    static XMLSchema2001() {}

    /// <summary>
    /// Only the first successful caller loads under the lock; later callers get the stored corpus.
    /// </summary>
    internal static SchemaCorpus initCorpus() {
        lock(typeof(XMLSchema2001)) {
            if (m_corpus == null) {
                SchemaCorpus corpus = null;
                InputSource input = null;
                Stream s = null;
                try {
                    // Only IOException is caught. It is logged to standard error and input stays
                    // null, so the SystemException below is thrown; other exceptions propagate.
                    input = new SchemaCompilerEntityResolver().resolveEntity(null, null, URN_W3C_2001_XMLSCHEMA_COMPILED);
                } catch (IOException e) {
                    Console.Error.WriteLine("ERROR: VanillaSchema is supposed to be compiled and embedded at build time.\n" + e.StackTrace);
                }
                if (input != null) {
                    s = input.getByteStream();
                    // Unlike XBRLSchema.loadCompiled, deserialization errors are not caught here,
                    // so a damaged resource fails the call; the finally block still closes the
                    // stream.
                    BinaryFormatter bf = new BinaryFormatter();
                    try {
                        corpus = (SchemaCorpus)bf.Deserialize(s);
                    } finally {
                        if (s != null)
                          s.Close();
                    }
                }
                if (corpus == null) {
                    throw new SystemException("Failed to load precompiled schema of namespace 'http://www.w3.org/2001/XMLSchema'.");
                }
                m_corpus = corpus;

                if (m_corpus != null) {
                  m_corpus.getSchema();
                }
            }
            return m_corpus;
        }
    }

    /// <summary>
    /// A failed load leaves m_corpus null, so each later read tries the load again.
    /// </summary>
    static public SchemaCorpus SchemaCorpus {
        get { if (m_corpus == null) { initCorpus(); }  return m_corpus; }
    }

    private XMLSchema2001() {}

}

}	// end of namespace
