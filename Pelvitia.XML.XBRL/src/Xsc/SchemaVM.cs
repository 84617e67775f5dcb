using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// A schema validation machine: it takes the events of a document (elements, attributes,
  /// text) and checks them against the declarations of a schema corpus. Errors go to the
  /// ErrorHandler; without one they are thrown as SchemaValidatorException.
  /// </summary>
  public sealed class SchemaVM
  {
    /// <summary>Whether simple-type values (text and attributes) are checked.</summary>
    public bool isValidateValues = true;
    /// <summary>Whether the element structure (content models, attributes) is checked.</summary>
    public bool isValidateStructure = true;
    /// <summary>Whether the elements below the root's children are checked too.</summary>
    public bool isValidateSubtree = true;

    private readonly SchemaCorpus m_schema;
    private readonly StateCache m_stateCache;
    private readonly DocumentState m_documentState;
    private readonly ArrayList m_stack = new ArrayList();
    private int m_level;
    private SchemaValidatorErrorHandler m_errorHandler;

    /// <summary>A machine that takes any global element declaration of the corpus as the root.</summary>
    public SchemaVM(SchemaCorpus schema)
      : this(schema, -1, true)
    {
    }

    internal SchemaVM(SchemaCorpus schema, int root, bool broad)
    {
      if (schema == null)
      {
        throw new ArgumentNullException("schema");
      }
      m_schema = schema;
      m_stateCache = new StateCache(this, schema);
      m_documentState = new DocumentState(m_stateCache, root, broad);
      reset();
    }

    public SchemaCorpus SchemaCorpus
    {
      get { return m_schema; }
    }

    public SchemaValidatorErrorHandler ErrorHandler
    {
      get { return m_errorHandler; }
      set { m_errorHandler = value; }
    }

    /// <summary>Forgets the document being validated.</summary>
    public void reset()
    {
      m_stack.Clear();
      m_level = 0;
      m_documentState.reset();
      m_stack.Add(m_documentState);
    }

    public void setValidatingSubtree(bool validatingSubtree)
    {
      isValidateSubtree = validatingSubtree;
    }

    public void setValidatingValues(bool validatingValues)
    {
      isValidateValues = validatingValues;
    }

    public void setValidatingStructure(bool validatingStructure)
    {
      isValidateStructure = validatingStructure;
    }

    public void startDocument()
    {
      reset();
    }

    public void endDocument()
    {
      reset();
    }

    private static string nullify(string s)
    {
      return (s == null || s.Length == 0) ? null : string.Intern(s);
    }

    /// <summary>Starts an element of the given declaration; gives the declaration taken, or -1.</summary>
    public int startElement(int elem)
    {
      m_level++;
      return peekState().start(elem, m_level, null);
    }

    /// <summary>
    /// Starts an element by name; typeQName is the xsi:type value (or null) and nspm resolves
    /// its prefix. Gives the declaration (or wildcard) taken, or -1.
    /// </summary>
    public int startElement(string uri, string localName, string typeQName, NamespacePrefixMap nspm)
    {
      m_level++;
      return peekState().start(nullify(uri), nullify(localName), typeQName, m_level, nspm);
    }

    /// <summary>
    /// Starts an element with its attributes, given as (namespace URI, local name, value)
    /// triples; required attributes are checked too.
    /// </summary>
    public int startElement(string uri, string localName, string typeQName, NamespacePrefixMap nspm, string[] attributes)
    {
      int accepted = startElement(uri, localName, typeQName, nspm);
      CommonState state = peekState();
      state.attrStart();
      if (attributes != null)
      {
        for (int i = 0; i + 2 < attributes.Length; i += 3)
        {
          state.attr(nullify(attributes[i]), nullify(attributes[i + 1]), attributes[i + 2]);
        }
      }
      state.attrEnd();
      return accepted;
    }

    public void characters(char[] ch, int start, int length)
    {
      peekState().chars(ch, start, length);
    }

    public void characters(string text)
    {
      if (text != null)
      {
        char[] ch = text.ToCharArray();
        characters(ch, 0, ch.Length);
      }
    }

    public void endElement(int elem)
    {
      if (m_level <= 0)
      {
        return;
      }
      peekState().end(elem, m_level);
      m_level--;
    }

    public void endElement(string uri, string localName)
    {
      if (m_level <= 0)
      {
        return;
      }
      peekState().end(nullify(uri), nullify(localName), m_level);
      m_level--;
    }

    // ---- used by the states ----

    internal void pushState(CommonState state)
    {
      m_stack.Add(state);
    }

    internal void popState(CommonState state)
    {
      int i = m_stack.LastIndexOf(state);
      if (i > 0)
      {
        m_stack.RemoveRange(i, m_stack.Count - i);
      }
    }

    internal CommonState peekState()
    {
      if (m_stack.Count == 0)
      {
        m_stack.Add(m_documentState);
      }
      return (CommonState)m_stack[m_stack.Count - 1];
    }

    internal void reportError(SchemaValidatorException ex, bool isFatal)
    {
      if (ex.SchemaCorpus == null)
      {
        ex.setSchemaCorpus(m_schema);
      }
      if (m_errorHandler == null)
      {
        throw ex;
      }
      if (isFatal)
      {
        m_errorHandler.fatalError(ex);
        throw ex;
      }
      m_errorHandler.error(ex);
    }

    /// <summary>
    /// A global element declaration of the name: the schema of the index first, then the
    /// others; -1 when none declares it.
    /// </summary>
    internal int getElementBroadly(string uri, string name, int schemaIndex)
    {
      if (name == null)
      {
        return -1;
      }
      uri = nullify(uri);
      int n = m_schema.getSchemaCount();
      if (schemaIndex >= 0 && schemaIndex < n)
      {
        int e = getElement(m_schema.getSchema(schemaIndex), uri, name);
        if (e != -1)
        {
          return e;
        }
      }
      for (int i = 0; i < n; i++)
      {
        if (i == schemaIndex)
        {
          continue;
        }
        int e = getElement(m_schema.getSchema(i), uri, name);
        if (e != -1)
        {
          return e;
        }
      }
      return -1;
    }

    private int getElement(int schema, string uri, string name)
    {
      if (schema == -1)
      {
        return -1;
      }
      int ns = m_schema.getNamespaceOfSchema(schema, uri);
      return (ns == -1) ? -1 : m_schema.getElemOfNamespace(ns, name);
    }
  }

  /// <summary>
  /// Keeps one validation machine per root declaration of a corpus.
  /// </summary>
  public sealed class SchemaVMCache
  {
    private readonly SchemaCorpus m_schema;
    private readonly Hashtable m_vms = new Hashtable();
    private readonly Hashtable m_broadVms = new Hashtable();

    public SchemaVMCache(SchemaCorpus schema)
    {
      m_schema = schema;
    }

    public SchemaCorpus SchemaCorpus
    {
      get { return m_schema; }
    }

    /// <summary>The machine whose root is the declaration (or a member of its substitution group).</summary>
    public SchemaVM getSchemaVM(int elem)
    {
      return get(m_vms, elem, false);
    }

    /// <summary>The machine that takes the declaration as root, and any other global declaration as well.</summary>
    public SchemaVM getSchemaVMBroadly(int elem)
    {
      return get(m_broadVms, elem, true);
    }

    private SchemaVM get(Hashtable table, int elem, bool broad)
    {
      if (m_schema == null)
      {
        return null;
      }
      lock (table)
      {
        SchemaVM vm = (SchemaVM)table[elem];
        if (vm == null)
        {
          vm = new SchemaVM(m_schema, elem, broad);
          table[elem] = vm;
        }
        else
        {
          vm.reset();
        }
        return vm;
      }
    }
  }

  /// <summary>
  /// An error handler that keeps the errors it is given.
  /// </summary>
  [Serializable]
  public class XSCValidatorErrorHandler : SchemaValidatorErrorHandler
  {
    private readonly ArrayList m_errors = new ArrayList();
    private readonly ArrayList m_fatalErrors = new ArrayList();

    public virtual void error(SchemaValidatorException exc)
    {
      m_errors.Add(exc);
    }

    public virtual void fatalError(SchemaValidatorException exc)
    {
      m_fatalErrors.Add(exc);
    }

    public virtual void reset()
    {
      m_errors.Clear();
      m_fatalErrors.Clear();
    }

    public virtual bool containsErrors()
    {
      return m_errors.Count > 0 || m_fatalErrors.Count > 0;
    }

    public virtual IList Errors
    {
      get { return ArrayList.ReadOnly(m_errors); }
    }

    public virtual IList FatalErrors
    {
      get { return ArrayList.ReadOnly(m_fatalErrors); }
    }
  }
}
