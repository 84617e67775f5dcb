using System;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// Base of the states of the schema validation machine. The machine keeps the active states on
  /// a stack: a state is pushed when it is initialised and popped by finish, which also tells its
  /// parent. Element events go to the state on top of the stack.
  /// </summary>
  internal abstract class CommonState
  {
    // Combines a particle index and a substance node into one value; -1 means none.
    internal static long makeCompositeId(int index, int node)
    {
      return ((long)index << 32) | (uint)node;
    }

    internal static int getIndexOfCompositeId(long compositeId)
    {
      return (int)(compositeId >> 32);
    }

    internal static int getNodeOfCompositeId(long compositeId)
    {
      return (int)(compositeId & 0xffffffffL);
    }

    internal int m_stateType;
    internal int m_state;
    internal int m_nd;
    internal int m_level;
    internal int m_xsitp = -1;
    internal bool m_isOrphan;
    internal CommonState m_parent;
    internal int m_schemaIndex;

    internal StateCache m_stateCache;
    internal SchemaVM m_document;
    internal SchemaCorpus m_schema;
    internal int[] m_nodes;

    protected CommonState(int stateType, StateCache stateCache)
    {
      m_stateType = stateType;
      m_stateCache = stateCache;
      m_document = stateCache.m_document;
      m_schema = stateCache.m_schema;
      m_nodes = m_schema.m_nodes;
    }

    /// <summary>Makes the state the active one for a (new) substance.</summary>
    internal virtual void init(int substance, int level, int xsitp, CommonState parent, bool isOrphan)
    {
      m_nd = substance;
      m_level = level;
      m_xsitp = xsitp;
      m_parent = parent;
      m_isOrphan = isOrphan;
      m_schemaIndex = (parent != null) ? parent.m_schemaIndex : 0;
      m_document.pushState(this);
    }

    /// <summary>Ends the state: pops it and tells the parent.</summary>
    internal void finish()
    {
      m_document.popState(this);
      if (m_parent != null)
      {
        m_parent.done(this);
      }
    }

    internal abstract int _getAcceptance();
    internal abstract int getNextParticles(SchemaStruct.IntBuffer intBuf);
    internal abstract int start(String uri, String name, String typeQName, int level, NamespacePrefixMap nspm);
    internal abstract int start(int elem, int level, NamespacePrefixMap nspm);
    internal abstract void attrStart();
    internal abstract int attr(String uri, String name, String val);
    internal abstract void attrEnd();
    internal abstract void chars(char[] ch, int start, int len);
    internal abstract void done(CommonState kid);
    internal abstract void end(String uri, String name, int level);
    internal abstract void end(int elem, int level);

    internal virtual void setNamespacePrefixMap(NamespacePrefixMap nspm)
    {
    }

    internal void reportValidatorError(SchemaValidatorException ex, bool isFatal)
    {
      m_document.reportError(ex, isFatal);
    }

    /// <summary>The name of an element declaration, or of the term of a particle, for messages.</summary>
    internal string getName(int node)
    {
      if (node < 0)
      {
        return "";
      }
      int type = m_nodes[node];
      if (type == SchemaCorpus.PARTICLE_NODE)
      {
        node = m_nodes[node + 5];
        type = node >= 0 ? m_nodes[node] : -1;
      }
      if (type == SchemaCorpus.ELEMENT_NODE)
      {
        return m_schema.getNameOfElem(node);
      }
      if (type == SchemaCorpus.WILDCARD_NODE)
      {
        return "*";
      }
      if (type == SchemaCorpus.GROUP_NODE)
      {
        return "group";
      }
      return node.ToString();
    }

    /// <summary>The type an xsi:type QName names, or -1.</summary>
    internal int getType(string typeQName, NamespacePrefixMap nspm)
    {
      if (typeQName == null)
      {
        return -1;
      }
      typeQName = typeQName.Trim();
      int colon = typeQName.IndexOf(':');
      string prefix = colon < 0 ? "" : typeQName.Substring(0, colon);
      string local = colon < 0 ? typeQName : typeQName.Substring(colon + 1);
      string uri = null;
      if (nspm != null)
      {
        uri = (prefix.Length == 0) ? nspm.DefaultNamespace : nspm.getNamespace(prefix);
      }
      uri = (uri != null && uri.Length > 0) ? string.Intern(uri) : null;
      for (int i = 0, n = m_schema.getSchemaCount(); i < n; i++)
      {
        int ns = m_schema.getNamespaceOfSchema(m_schema.getSchema(i), uri);
        if (ns != -1)
        {
          int type = m_schema.getTypeOfNamespace(ns, local);
          if (type != -1)
          {
            return type;
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// A global element declaration of the name, looked for in the schema of the given index
    /// first and then in the others; -1 when there is none.
    /// </summary>
    internal int getElementBroadly(string uri, string name, int schemaIndex)
    {
      return m_document.getElementBroadly(uri, name, schemaIndex);
    }

    private static bool sameNamespace(string a, string b)
    {
      return (a == null || a.Length == 0) ? (b == null || b.Length == 0) : a.Equals(b);
    }

    /// <summary>
    /// The element a declaration accepts: the declaration itself, or a member of its
    /// substitution group; -1 when it accepts neither the element node nor the name.
    /// </summary>
    internal int matchElement(int decl, int elem, string uri, string name)
    {
      if (elem != -1)
      {
        if (elem == decl || SchemaCorpus._isSubstitutableElemByAnother(decl, elem, m_nodes))
        {
          return elem;
        }
        return -1;
      }
      if (name == null)
      {
        return -1;
      }
      if (name.Equals(m_schema.getNameOfElem(decl)) && sameNamespace(uri, m_schema.getTargetNamespaceNameOfElem(decl)))
      {
        return decl;
      }
      int global = getElementBroadly(uri, name, m_schemaIndex);
      if (global != -1 && global != decl && SchemaCorpus._isSubstitutableElemByAnother(decl, global, m_nodes))
      {
        return global;
      }
      return -1;
    }

    private bool matchWildcard(int wc, int elem, string uri)
    {
      if (elem != -1)
      {
        uri = m_schema.getTargetNamespaceNameOfElem(elem);
      }
      uri = (uri != null && uri.Length > 0) ? string.Intern(uri) : null;
      return m_schema.matchWildcard(wc, uri);
    }

    /// <summary>
    /// The element (or wildcard) the term of the particle accepts the element with, or -1.
    /// </summary>
    private int matchParticle(int particle, int elem, string uri, string name)
    {
      if (particle == -1)
      {
        return -1;
      }
      int term = m_nodes[particle + 5];
      if (term == -1)
      {
        return -1;
      }
      int termType = m_nodes[term];
      if (termType == SchemaCorpus.ELEMENT_NODE)
      {
        return matchElement(term, elem, uri, name);
      }
      if (termType == SchemaCorpus.WILDCARD_NODE && matchWildcard(term, elem, uri))
      {
        return term;
      }
      return -1;
    }

    /// <summary>
    /// Finds the entry of a list of particles (with their particle indices in the parallel list)
    /// whose term accepts the element; gives the index and the accepted element (or wildcard),
    /// or -1.
    /// </summary>
    internal long resolveSubstanceComposite(int count, int list, int indices, int elem, string uri, string name)
    {
      for (int k = 0; k < count; k++)
      {
        int matched = matchParticle(m_nodes[list + k], elem, uri, name);
        if (matched != -1)
        {
          return makeCompositeId(m_nodes[indices + k], matched);
        }
      }
      return -1;
    }

    /// <summary>Like resolveSubstanceComposite, over a list of particles without indices.</summary>
    internal int resolveSubstance(int count, int list, int elem, string uri, string name)
    {
      for (int k = 0; k < count; k++)
      {
        int matched = matchParticle(m_nodes[list + k], elem, uri, name);
        if (matched != -1)
        {
          return matched;
        }
      }
      return -1;
    }

    internal static bool isWhiteSpace(char[] ch, int start, int len)
    {
      for (int i = start; i < start + len; i++)
      {
        char c = ch[i];
        if (c != ' ' && c != '\t' && c != '\r' && c != '\n')
        {
          return false;
        }
      }
      return true;
    }
  }

  /// <summary>Makes the states of one validation machine.</summary>
  internal sealed class StateCache
  {
    internal readonly SchemaVM m_document;
    internal readonly SchemaCorpus m_schema;

    internal StateCache(SchemaVM document, SchemaCorpus schema)
    {
      m_document = document;
      m_schema = schema;
    }

    /// <summary>An active state for an element of the declaration (xsitp: the xsi:type, or -1).</summary>
    internal CommonState createElementState(int elem, int level, int xsitp, CommonState parent, bool isOrphan)
    {
      ElementTagState state = new ElementTagState(this);
      state.init(elem, level, xsitp, parent, isOrphan);
      return state;
    }

    /// <summary>An active state that takes an element and its content without checking them.</summary>
    internal CommonState createSkippedElementState(int substance, int level, CommonState parent, bool isOrphan)
    {
      return new SkippedElementState(substance, level, parent, isOrphan);
    }
  }
}
