using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {

/// <summary>
/// The standard XBRL schema corpus (the XBRL 2.1 base schemas and the processor's own types).
/// A precompiled corpus (xbrl-bootstrap.xsc, BinaryFormatter) is taken when it is embedded;
/// otherwise the corpus is compiled once, at first use, from the embedded xbrl-bootstrap.xsd
/// and the base schemas it imports.
/// </summary>
public class XBRLSchema{

    public const string      XBRL_INSTANCE_SCHEMA_URI = "http://www.xbrl.org/2003/instance";
    public const string      XBRL_LINKBASE_SCHEMA_URI = "http://www.xbrl.org/2003/linkbase";
    public const string      XBRL_XLINK_SCHEMA_URI = "http://www.xbrl.org/2003/XLink";
    internal const string    XBRL_REF_SCHEMA_URI = "http://www.xbrl.org/2003/ref";

    internal const string    URN_XBRLSCHEMA = "urn:Pelvitia.XML.XBRL.Xsc.XBRLSchema";
    internal const string    URN_XBRLSCHEMA_COMPILED = "urn:Pelvitia.XML.XBRL.Xsc.XBRLSchema.compiled";

    private static readonly object s_lock = new object();
    private static SchemaCorpus m_corpus;
    private static SchemaCorpus m_corpus_20051107;
    private static bool m_loaded;
    private static bool m_loaded_20051107;

    /// <summary>The precompiled corpus the resolver gives, or null.</summary>
    internal static SchemaCorpus loadCompiled(EntityResolverEx entityResolver, string compiledURN) {
        InputSource input = null;
        try {
            if (entityResolver != null) {
                input = entityResolver.resolveEntity(null, null, compiledURN);
            } else {
                input = new SchemaCompilerEntityResolver().resolveEntity(null, null, compiledURN);
            }
        } catch (Exception) {
            input = null;
        }
        Stream stream = (input != null) ? input.getByteStream() : null;
        if (stream == null) {
            return null;
        }
        try {
#pragma warning disable SYSLIB0011
            BinaryFormatter bf = new BinaryFormatter();
            return (SchemaCorpus)bf.Deserialize(stream);
#pragma warning restore SYSLIB0011
        } catch (Exception e) {
            Console.Error.WriteLine("WARNING: the precompiled corpus '" + compiledURN + "' could not be read (" + e.Message + "); it is compiled from source.");
            return null;
        } finally {
            stream.Close();
        }
    }

    /// <summary>
    /// Compiles an embedded schema (by its URN in SchemaCompilerEntityResolver) without the
    /// standard XBRL corpus, which is how that corpus itself comes about.
    /// </summary>
    internal static SchemaCorpus compileFromSource(string sourceURN) {
        bool wasBootstrapping = SchemaCompiler.s_bootstrapping;
        SchemaCompiler.s_bootstrapping = true;
        try {
            SchemaCompilerEntityResolver resolver = new SchemaCompilerEntityResolver();
            InputSource input = resolver.resolveEntity(null, null, sourceURN);
            if (input == null) {
                return null;
            }
            SchemaCompiler compiler = new SchemaCompiler();
            XMLSchemaPool pool = new XMLSchemaPool(false, resolver);
            return compiler.compile(input, pool);
        } finally {
            SchemaCompiler.s_bootstrapping = wasBootstrapping;
        }
    }

    internal static SchemaCorpus initCorpus(EntityResolverEx entityResolver) {
        SchemaCorpus corpus = loadCompiled(entityResolver, URN_XBRLSCHEMA_COMPILED);
        if (corpus == null && entityResolver == null) {
            try {
                corpus = compileFromSource(URN_XBRLSCHEMA);
            } catch (Exception e) {
                Console.Error.WriteLine("ERROR: the standard XBRL schema corpus could not be compiled: " + e);
                corpus = null;
            }
        }
        return corpus;
    }

    /// <summary>The standard XBRL corpus; null when it can be neither read nor compiled.</summary>
    static public SchemaCorpus SchemaCorpus {
        get {
            lock (s_lock) {
                if (!m_loaded) {
                    m_loaded = true;
                    m_corpus = initCorpus(null);
                }
                return m_corpus;
            }
        }
    }

    /// <summary>The corpus of the 2005-11-07 schemas; the standard one when those are not embedded.</summary>
    static public SchemaCorpus SchemaCorpus_20051107 {
        get {
            lock (s_lock) {
                if (!m_loaded_20051107) {
                    m_loaded_20051107 = true;
                    try {
                        m_corpus_20051107 = initCorpus(new XBRLSchemaResolver_20051107());
                    } catch (Exception) {
                        m_corpus_20051107 = null;
                    }
                }
            }
            return m_corpus_20051107 ?? SchemaCorpus;
        }
    }

    private XBRLSchema() {}

}

}	// end of namespace
