using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {
public class XBRLSchema{

    public const string      XBRL_INSTANCE_SCHEMA_URI = "http://www.xbrl.org/2003/instance";
    public const string      XBRL_LINKBASE_SCHEMA_URI = "http://www.xbrl.org/2003/linkbase";
    public const string      XBRL_XLINK_SCHEMA_URI = "http://www.xbrl.org/2003/XLink";
    internal const string    XBRL_REF_SCHEMA_URI = "http://www.xbrl.org/2003/ref";

    internal const string    URN_XBRLSCHEMA = "urn:Pelvitia.XML.XBRL.Xsc.XBRLSchema";
    internal const string    URN_XBRLSCHEMA_COMPILED = "urn:Pelvitia.XML.XBRL.Xsc.XBRLSchema.compiled";

    private static SchemaCorpus m_corpus;
    private static SchemaCorpus m_corpus_20051107;

    static XBRLSchema() {
        m_corpus = initCorpus(null);
        m_corpus_20051107 = initCorpus(new XBRLSchemaResolver_20051107());
    }

    internal static SchemaCorpus initCorpus(EntityResolverEx entityResolver) {
        SchemaCorpus corpus = null;
        InputSource input = null;
        Stream stream = null;
        try {
            if (entityResolver != null) {
                input = entityResolver.resolveEntity(null, null, URN_XBRLSCHEMA_COMPILED);
            }
            if (input == null) {
                input = new SchemaCompilerEntityResolver().resolveEntity(null, null, URN_XBRLSCHEMA_COMPILED);
            }
        } catch (IOException e) {
            Console.Error.WriteLine("ERROR: XBRLSchema is supposed to be compiled and embedded at build time.\n" + e.StackTrace);
        }
        if (input != null) {
            stream = input.getByteStream();
            BinaryFormatter bf = new BinaryFormatter();
            try{
                corpus = (SchemaCorpus)bf.Deserialize(stream);
            } finally {
                if (stream != null)
                  stream.Close();
            }
        }
        if (corpus == null) {
            throw new SystemException("Failed to load precompiled schema of namespace '" + URN_XBRLSCHEMA_COMPILED + "'.");
        }
        return corpus;
    }
    static public SchemaCorpus SchemaCorpus {
        get { return m_corpus; }
    }
    static public SchemaCorpus SchemaCorpus_20051107 {
        get { return m_corpus_20051107; }
    }

    private XBRLSchema() {}

}

}	// end of namespace
