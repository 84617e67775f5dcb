using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// Puts schema corpora together. A corpus is one block of nodes whose references point into
  /// it, so corpora are not merged node by node: of the corpora given, the result is one that
  /// holds the schemas (namespaces) of all the others; when none does, the corpus given last
  /// (the newest) is taken. A corpus compiled against a schema pool holds what it imports, so
  /// the corpus of an extension normally holds its base.
  /// </summary>
  public class SchemaTranscriber
  {
    private readonly ArrayList m_corpora = new ArrayList();

    public SchemaTranscriber(SchemaCorpus corpus)
    {
      if (corpus != null)
      {
        m_corpora.Add(corpus);
      }
    }

    public void append(SchemaCorpus corpus)
    {
      if (corpus != null && !m_corpora.Contains(corpus))
      {
        m_corpora.Add(corpus);
      }
    }

    public SchemaCorpus toSchemaCorpus()
    {
      if (m_corpora.Count == 0)
      {
        return null;
      }
      // Newest first.
      for (int i = m_corpora.Count - 1; i >= 0; i--)
      {
        SchemaCorpus candidate = (SchemaCorpus)m_corpora[i];
        bool holdsAll = true;
        for (int j = 0; j < m_corpora.Count && holdsAll; j++)
        {
          if (j != i && !holds(candidate, (SchemaCorpus)m_corpora[j]))
          {
            holdsAll = false;
          }
        }
        if (holdsAll)
        {
          return candidate;
        }
      }
      return (SchemaCorpus)m_corpora[m_corpora.Count - 1];
    }

    // Whether every target namespace of the other corpus is a namespace of the corpus.
    private static bool holds(SchemaCorpus corpus, SchemaCorpus other)
    {
      for (int i = 0, n = other.getSchemaCount(); i < n; i++)
      {
        int schema = other.getSchema(i);
        if (schema == -1)
        {
          continue;
        }
        string ns = other.getTargetNamespaceOfSchema(schema);
        bool found = false;
        for (int j = 0, m = corpus.getSchemaCount(); j < m && !found; j++)
        {
          int s = corpus.getSchema(j);
          found = s != -1 && corpus.getNamespaceOfSchema(s, ns) != -1;
        }
        if (!found)
        {
          return false;
        }
      }
      return true;
    }
  }
}
