using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// State of a model group inside element content. m_state tells what may come next:
  /// 1 = more content is required, 2 = the group may end or go on, 3 = the group can only end.
  /// A group that can only end finishes as soon as its current child is done; an element end
  /// reaching the group checks the occurrences still missing and passes the end on.
  /// </summary>
  internal abstract class GroupState : CommonState
  {
    internal int m_compositor;
    internal int m_n_particles;
    internal int[] m_particles;

    protected GroupState(int group, int stateType, CommonState parent)
      : base(stateType, parent.m_stateCache)
    {
      m_nd = group;
      m_parent = parent;
      m_level = parent.m_level;
      m_schemaIndex = parent.m_schemaIndex;
      m_compositor = m_schema.getCompositorOfGroup(group);
      m_n_particles = m_schema.getParticleCountOfGroup(group);
      m_particles = new int[m_n_particles];
      for (int i = 0; i < m_n_particles; i++)
      {
        m_particles[i] = m_schema.getParticleOfGroup(group, i);
      }
    }

    /// <summary>
    /// The state of a model group: xs:all has its own state, sequences and choices share one.
    /// The triplets are the initials of the enclosing groups an element may belong to instead.
    /// </summary>
    internal static GroupState createGroupState(int group, CommonState parent, SchemaCorpus schema,
      int[] triplets, int tripletStart, int n_triplets)
    {
      if (schema.getCompositorOfGroup(group) == SchemaCorpus.GROUP_ALL)
      {
        return new AllState(group, parent);
      }
      return new SequenceChoiceState(group, parent, triplets, tripletStart, n_triplets);
    }

    /// <summary>Makes the group active again from its beginning.</summary>
    internal GroupState init(CommonState parent)
    {
      base.init(m_nd, parent.m_level, -1, parent, false);
      reset();
      updateState();
      return this;
    }

    protected virtual void reset()
    {
    }

    /// <summary>
    /// Starts a fresh run of the group with an element: the group takes it (or reports it)
    /// itself instead of giving way to its parent.
    /// </summary>
    internal int startFresh(int elem, string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      if (elem != -1)
      {
        uri = m_schema.getTargetNamespaceNameOfElem(elem);
        name = m_schema.getNameOfElem(elem);
      }
      return start(elem, uri, name, typeQName, level, nspm, -1);
    }

    /// <summary>Ends the group where it is: reports what is still missing and pops it.</summary>
    internal void close()
    {
      validateState();
      finish();
    }

    protected abstract void updateState();
    protected abstract void validateState();
    protected abstract int start(int elem, string uri, string name, string typeQName, int level,
      NamespacePrefixMap nspm, long compositeId);

    internal override int _getAcceptance()
    {
      return m_state;
    }

    /// <summary>
    /// Whether the group can take the element at its current position.
    /// </summary>
    private bool acceptsNow(int elem, string uri, string name)
    {
      SchemaStruct.IntBuffer buf = new SchemaStruct.IntBuffer();
      int n = getNextParticles(buf);
      for (int i = 0; i < n; i++)
      {
        int p = buf.intAt(i);
        if (p == -1)
        {
          continue;
        }
        int term = m_nodes[p + 5];
        if (term == -1)
        {
          continue;
        }
        if (m_nodes[term] == SchemaCorpus.ELEMENT_NODE)
        {
          if (matchElement(term, elem, uri, name) != -1) return true;
        }
        else if (m_nodes[term] == SchemaCorpus.WILDCARD_NODE)
        {
          string u = (elem != -1) ? m_schema.getTargetNamespaceNameOfElem(elem) : uri;
          u = (u != null && u.Length > 0) ? string.Intern(u) : null;
          if (m_schema.matchWildcard(term, u)) return true;
        }
      }
      return false;
    }

    /// <summary>
    /// A group that can only end gives way to its parent. So does an outermost group that may
    /// end when the element does not fit its current position, so the content can start the
    /// group anew.
    /// </summary>
    private bool yieldsTo(int elem, string uri, string name)
    {
      if (m_state == 3)
      {
        return true;
      }
      return m_state == 2 && m_parent is ComplexContentState && !acceptsNow(elem, uri, name);
    }

    internal override int start(string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      if (yieldsTo(-1, uri, name))
      {
        finish();
        return m_document.peekState().start(uri, name, typeQName, level, nspm);
      }
      return start(-1, uri, name, typeQName, level, nspm, -1);
    }

    internal override int start(int elem, int level, NamespacePrefixMap nspm)
    {
      if (yieldsTo(elem, null, null))
      {
        finish();
        return m_document.peekState().start(elem, level, nspm);
      }
      return start(elem, m_schema.getTargetNamespaceNameOfElem(elem), m_schema.getNameOfElem(elem), null, level, nspm, -1);
    }

    internal override void attrStart()
    {
    }

    internal override int attr(string uri, string name, string val)
    {
      return -1;
    }

    internal override void attrEnd()
    {
    }

    /// <summary>Text between the elements of a group belongs to the element content.</summary>
    internal override void chars(char[] ch, int start, int len)
    {
      m_parent.chars(ch, start, len);
    }

    internal override void done(CommonState kid)
    {
      if (m_state == 3)
      {
        finish();
      }
    }

    internal override void end(string uri, string name, int level)
    {
      validateState();
      finish();
      m_document.peekState().end(uri, name, level);
    }

    internal override void end(int elem, int level)
    {
      validateState();
      finish();
      m_document.peekState().end(elem, level);
    }
  }

  /// <summary>
  /// State of an xs:all group: each particle at most once, in any order; the required ones
  /// must all have come before the group ends.
  /// </summary>
  internal sealed class AllState : GroupState
  {
    private readonly bool[] m_seen;

    internal AllState(int group, CommonState parent)
      : base(group, 4, parent)
    {
      m_seen = new bool[m_n_particles];
    }

    protected override void reset()
    {
      for (int i = 0; i < m_seen.Length; i++)
      {
        m_seen[i] = false;
      }
    }

    protected override void updateState()
    {
      bool required = false;
      bool open = false;
      for (int i = 0; i < m_n_particles; i++)
      {
        if (!m_seen[i])
        {
          open = true;
          if (m_schema.getMinOccursOfParticle(m_particles[i]) > 0)
          {
            required = true;
          }
        }
      }
      m_state = required ? 1 : (open ? 2 : 3);
    }

    protected override void validateState()
    {
      updateState();
      if (m_state == 1 && m_document.isValidateStructure)
      {
        for (int i = 0; i < m_n_particles; i++)
        {
          if (!m_seen[i] && m_schema.getMinOccursOfParticle(m_particles[i]) > 0)
          {
            reportValidatorError(new SchemaValidatorException(101, new string[] {
              getName(m_particles[i]), m_schema.getMinOccursOfParticle(m_particles[i]).ToString(), getName(m_parent.m_nd) },
              m_schema, m_particles[i]), false);
          }
        }
      }
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      int length = 0;
      for (int i = 0; i < m_n_particles; i++)
      {
        if (!m_seen[i])
        {
          intBuf.append(m_particles[i]);
          length++;
        }
      }
      if (m_state != 1)
      {
        intBuf.append(-1);
        length++;
      }
      return length;
    }

    protected override int start(int elem, string uri, string name, string typeQName, int level,
      NamespacePrefixMap nspm, long compositeId)
    {
      CommonState state = null;
      for (int i = 0; i < m_n_particles && state == null; i++)
      {
        int term = m_nodes[m_particles[i] + 5];
        if (term == -1 || m_nodes[term] != SchemaCorpus.ELEMENT_NODE)
        {
          continue;
        }
        int substance = matchElement(term, elem, uri, name);
        if (substance == -1)
        {
          continue;
        }
        if (m_seen[i] && m_document.isValidateStructure)
        {
          reportValidatorError(new SchemaValidatorException(102, new string[] {
            getName(substance), "1", getName(m_parent.m_nd) }, m_schema, m_particles[i]), false);
        }
        m_seen[i] = true;
        updateState();
        state = m_document.isValidateSubtree
          ? m_stateCache.createElementState(substance, level, getType(typeQName, nspm), this, false)
          : m_stateCache.createSkippedElementState(substance, level, this, false);
      }
      if (state == null)
      {
        if (m_document.isValidateStructure)
        {
          reportValidatorError(new SchemaValidatorException(111, new string[] { name, uri }, m_schema, -1), false);
        }
        state = m_stateCache.createSkippedElementState(elem, level, this, true);
      }
      return (elem != -1) ? state.start(elem, level, nspm) : state.start(uri, name, typeQName, level, nspm);
    }
  }
}
