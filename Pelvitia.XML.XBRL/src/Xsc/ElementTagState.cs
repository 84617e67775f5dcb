/*
 * Validates one element and what follows its start tag. DocumentState takes the root element and,
 * through StateCache, makes an ElementTagState for it. That state handles the start tag (xsi:type,
 * abstract declarations) and then the attributes (xsi:nil, declared uses, wildcards, required
 * uses). ensureContent then makes a content state for empty, nil, mixed, element-only or simple
 * content, and later events are forwarded to the state on top of the stack. A content state ends
 * when an end event arrives at its own level; finish pops it and calls done on its
 * ElementTagState, which then finishes too. Errors are reported as non-fatal, and only when the
 * document asks for structure or value checks.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// State of an element between its start tag and its content: it checks the declaration
  /// (abstract, xsi:type, xsi:nil) and the attributes, then makes the content state (simple or
  /// complex) and stays below it on the stack until the content ends.
  /// </summary>
  internal sealed class ElementTagState : CommonState
  {
    /// <summary>
    /// Phases of the tag. CREATED lasts until the first start call, STARTED is set by doStart and
    /// ATTRIBUTES by attrStart. CONTENT is set once ensureContent has run; after that, events are
    /// forwarded to the state on top of the stack.
    /// </summary>
    private const int TAG_CREATED = 0;
    private const int TAG_STARTED = 1;
    private const int TAG_ATTRIBUTES = 2;
    private const int TAG_CONTENT = 3;

    private const string XSI_URI = "http://www.w3.org/2001/XMLSchema-instance";
    private const string XMLNS_URI = "http://www.w3.org/2000/xmlns/";

    // Whether the attributes were given (attrStart called); required ones are checked only then.
    private bool m_attrsGiven;
    /// <summary>
    /// True only when xsi:nil is true and the declaration is nillable; ensureContent then makes an
    /// empty content state in nil mode.
    /// </summary>
    private bool m_isNil;
    /// <summary>
    /// Kept from the start call; attribute values are checked with it, and it is handed on to
    /// simple content.
    /// </summary>
    private NamespacePrefixMap m_nspm;
    /// <summary>
    /// The attribute uses met since attrStart, boxed ints; attrEnd looks required uses up in this
    /// list with Contains.
    /// </summary>
    private readonly ArrayList m_seenAttrs = new ArrayList();

    internal ElementTagState(StateCache stateCache)
      : base(1, stateCache)
    {
    }

    internal override void init(int substance, int level, int xsitp, CommonState parent, bool isOrphan)
    {
      // base.init pushes this state; the per-element fields are reset after it, before any further
      // event arrives.
      base.init(substance, level, xsitp, parent, isOrphan);
      m_state = TAG_CREATED;
      m_attrsGiven = false;
      m_isNil = false;
      m_nspm = null;
      m_seenAttrs.Clear();
    }

    internal override int _getAcceptance()
    {
      // Always 1, the value DocumentState gives before its root and ComplexContentState gives
      // before its minimum is met.
      return 1;
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      // Offers one entry, -1, and names no particle; the return value is the count appended.
      intBuf.append(-1);
      return 1;
    }

    // ---- content model of an element, with or without xsi:type ----

    internal static int getContentClass(SchemaCorpus schema, int elem, int xsitp)
    {
      // With an xsi:type, a simple type means simple content and a complex type gives its own
      // content class; without one, the declaration decides.
      if (xsitp != -1)
      {
        if (schema.getNodeType(xsitp) == SchemaCorpus.SIMPLE_TYPE_NODE)
        {
          return SchemaCorpus.CONTENT_SIMPLE;
        }
        return schema.getContentClassOfComplexType(xsitp);
      }
      return schema.getContentClassOfElem(elem);
    }

    internal static int getSimpleType(SchemaCorpus schema, int elem, int xsitp)
    {
      if (xsitp != -1)
      {
        if (schema.getNodeType(xsitp) == SchemaCorpus.SIMPLE_TYPE_NODE)
        {
          return xsitp;
        }
        return schema.getSimpleTypeOfComplexType(xsitp);
      }
      return schema.getSimpleTypeOfElem(elem);
    }

    /// <summary>The term of the content particle (usually a model group), with its occurrences.</summary>
    internal static int getContentTerm(SchemaCorpus schema, int elem, int xsitp, out int min, out int max)
    {
      // Both stay 0 whenever -1 is returned: for a simple xsi:type, for a class other than mixed
      // or element-only, or when there is no content particle.
      min = 0;
      max = 0;
      if (xsitp != -1)
      {
        if (schema.getNodeType(xsitp) != SchemaCorpus.COMPLEX_TYPE_NODE)
        {
          return -1;
        }
        int cc = schema.getContentClassOfComplexType(xsitp);
        if (cc != SchemaCorpus.CONTENT_MIXED && cc != SchemaCorpus.CONTENT_ELEMENT_ONLY)
        {
          return -1;
        }
        int particle = schema.getContentTypeOfComplexType(xsitp);
        if (particle == -1)
        {
          return -1;
        }
        min = schema.getMinOccursOfParticle(particle);
        max = schema.getMaxOccursOfParticle(particle);
        return schema.getTermOfParticle(particle);
      }
      // Without an xsi:type, the declaration's content group and that group's occurrence bounds
      // are used.
      min = schema.getGroupMinOccursOfElem(elem);
      max = schema.getGroupMaxOccursOfElem(elem);
      return schema.getGroupOfElem(elem);
    }

    /// <summary>The attribute use (or global attribute declaration) an attribute of the element takes, or -1.</summary>
    internal static int getAttr(SchemaCorpus schema, int elem, int xsitp, string uri, string name)
    {
      if (xsitp != -1)
      {
        // A simple xsi:type has no attributes at all.
        if (schema.getNodeType(xsitp) != SchemaCorpus.COMPLEX_TYPE_NODE)
        {
          return -1;
        }
        int au = schema.getAttrUseOfComplexType(xsitp, uri, name);
        if (au == -1)
        {
          // An attribute not declared in the type may still match its wildcard; unless
          // processContents is skip, the global attribute of that namespace is looked up in the
          // schema the type belongs to.
          int wc = schema.getAttrWildcardOfComplexType(xsitp);
          if (wc != -1 && schema.matchWildcard(wc, uri)
              && schema.getProcessContentsOfWildcard(wc) != SchemaCorpus.WC_PROCESS_SKIP)
          {
            int gns = schema.getNamespaceOfSchema(schema.getSchemaOfNode(xsitp), uri);
            if (gns != -1)
            {
              au = schema.getAttrOfNamespace(gns, name);
            }
          }
        }
        return au;
      }
      return schema.getAttrUseOrAttrOfElem(elem, uri, name);
    }

    internal static int getAttrWildcard(SchemaCorpus schema, int elem, int xsitp)
    {
      if (xsitp != -1)
      {
        return schema.getNodeType(xsitp) == SchemaCorpus.COMPLEX_TYPE_NODE
          ? schema.getAttrWildcardOfComplexType(xsitp) : -1;
      }
      return schema.getAttrWildcardOfElem(elem);
    }

    private static string intern(string s)
    {
      // Null and the empty string both become null, so "no namespace" has a single form; the
      // interned names are compared with Equals below.
      return (s != null && s.Length > 0) ? string.Intern(s) : null;
    }

    // Whether type derives from (or is) baseType.
    private bool derivesFrom(int type, int baseType)
    {
      // A missing base type (-1) or the ur-type accepts any type.
      if (baseType == -1 || m_schema.isUrType(baseType))
      {
        return true;
      }
      // Walks the base-type chain for at most 256 steps. It stops at -1 or at a type that is its
      // own base. Example: type 7 with base 4, where 4 is its own base, checks 7, then 4, then
      // ends.
      for (int t = type, guard = 0; t != -1 && guard < 256; guard++)
      {
        if (t == baseType || m_schema.isEquivType(t, baseType))
        {
          return true;
        }
        int b = m_schema.getBaseTypeOfType(t);
        if (b == t)
        {
          break;
        }
        t = b;
      }
      return false;
    }

    // ---- events ----

    private int doStart(string typeQName, NamespacePrefixMap nspm)
    {
      m_state = TAG_STARTED;
      m_nspm = nspm;
      // The xsi:type from the start tag is read only when the creator gave none. If it does not
      // resolve, error 104 is reported and m_xsitp stays -1, so the declared type is used.
      if (m_xsitp == -1 && typeQName != null)
      {
        m_xsitp = getType(typeQName, nspm);
        if (m_xsitp == -1 && m_document.isValidateStructure)
        {
          reportValidatorError(new SchemaValidatorException(104, new string[] { typeQName, getName(m_nd) }, m_schema, m_nd), false);
        }
      }
      if (m_document.isValidateStructure)
      {
        // Errors 103 (abstract declaration) and 105 (xsi:type not derived from the declared type)
        // are non-fatal, so checking goes on with the element.
        if (m_schema.isAbstractElement(m_nd))
        {
          reportValidatorError(new SchemaValidatorException(103, new string[] { getName(m_nd) }, m_schema, m_nd), false);
        }
        if (m_xsitp != -1 && !derivesFrom(m_xsitp, m_schema.getTypeOfElem(m_nd)))
        {
          reportValidatorError(new SchemaValidatorException(105, new string[] {
            m_schema.getNameOfType(m_xsitp), getName(m_nd) }, m_schema, m_nd), false);
        }
      }
      // The start call's result is the declaration node.
      return m_nd;
    }

    internal override int start(string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      // The first start call is the element's own start tag; any later one is a child.
      if (m_state == TAG_CREATED)
      {
        return doStart(typeQName, nspm);
      }
      // A child comes before the attributes were closed: the content starts now.
      ensureContent();
      // ensureContent has made the content state, so peekState returns it and the child is handled
      // there.
      return m_document.peekState().start(uri, name, typeQName, level, nspm);
    }

    internal override int start(int elem, int level, NamespacePrefixMap nspm)
    {
      if (m_state == TAG_CREATED)
      {
        return doStart(null, nspm);
      }
      ensureContent();
      return m_document.peekState().start(elem, level, nspm);
    }

    internal override void attrStart()
    {
      // From now on attrEnd checks required attributes; when attrStart is never called, missing
      // required attributes are not reported.
      m_attrsGiven = true;
      m_state = TAG_ATTRIBUTES;
      m_seenAttrs.Clear();
    }

    internal override int attr(string uri, string name, string val)
    {
      uri = intern(uri);
      name = intern(name);
      // Namespace declarations are not attributes of the element; -1 means no attribute node.
      if (XMLNS_URI.Equals(uri) || (uri == null && "xmlns".Equals(name)))
      {
        return -1;
      }
      // Every xsi attribute returns -1. Only nil acts here, since xsi:type arrives as the
      // typeQName of the start call.
      if (XSI_URI.Equals(uri))
      {
        if ("nil".Equals(name))
        {
          // The value is trimmed, then only "true" or "1" means nil. Example: " 1 " becomes "1"
          // and sets nil; "false", "0" or any other text leaves the element non-nil without an
          // error.
          string v = val != null ? val.Trim() : "";
          bool nil = v == "true" || v == "1";
          if (nil)
          {
            // A nil on a non-nillable element gives error 106, and m_isNil stays false so the
            // content is checked as usual.
            if (!m_schema.isNillableElement(m_nd))
            {
              if (m_document.isValidateStructure)
              {
                reportValidatorError(new SchemaValidatorException(106, new string[] { getName(m_nd) }, m_schema, m_nd), false);
              }
            }
            else
            {
              m_isNil = true;
            }
          }
        }
        return -1;
      }
      int au = getAttr(m_schema, m_nd, m_xsitp, uri, name);
      if (au == -1)
      {
        // An undeclared attribute whose namespace matches the attribute wildcard is accepted
        // without a check; otherwise error 113 is reported.
        int wc = getAttrWildcard(m_schema, m_nd, m_xsitp);
        if (wc != -1 && m_schema.matchWildcard(wc, uri))
        {
          return -1;
        }
        if (m_document.isValidateStructure)
        {
          reportValidatorError(new SchemaValidatorException(113, new string[] { name, uri ?? "", getName(m_nd) }, m_schema, m_nd), false);
        }
        return -1;
      }
      // Only attribute uses are recorded, because attrEnd walks attribute uses only; a global
      // declaration reached through a wildcard is not needed there.
      if (m_schema.getNodeType(au) == SchemaCorpus.ATTRIBUTE_USE_NODE)
      {
        m_seenAttrs.Add(au);
      }
      if (m_document.isValidateValues)
      {
        try
        {
          m_schema.SimpleTypeValidator.validateAttrValue(val, au, null, m_nspm);
        }
        catch (SchemaValidatorException ex)
        {
          // An exception without a corpus is given this schema and the attribute node, so the
          // report points at the attribute.
          if (ex.SchemaCorpus == null)
          {
            ex.setSchemaCorpus(m_schema);
            ex.setSchemaNode(au);
          }
          reportValidatorError(ex, false);
        }
      }
      return au;
    }

    internal override void attrEnd()
    {
      if (m_attrsGiven && m_document.isValidateStructure)
      {
        int count;
        // The uses to check come from a complex xsi:type, or from the declaration when there is no
        // xsi:type; a simple xsi:type gives a count of 0.
        bool fromType = m_xsitp != -1 && m_schema.getNodeType(m_xsitp) == SchemaCorpus.COMPLEX_TYPE_NODE;
        count = fromType ? m_schema.getAttrUseCountOfComplexType(m_xsitp)
          : (m_xsitp == -1 ? m_schema.getAttrUseCountOfElem(m_nd) : 0);
        for (int i = 0; i < count; i++)
        {
          int au = fromType ? m_schema.getAttrUseOfComplexType(m_xsitp, i) : m_schema.getAttrUseOfElem(m_nd, i);
          if (au != -1 && m_schema.isRequiredAttrUse(au) && !m_seenAttrs.Contains(au))
          {
            reportValidatorError(new SchemaValidatorException(114, new string[] {
              m_schema.getNameOfAttrUse(au), getName(m_nd) }, m_schema, au), false);
          }
        }
      }
      // The end of the attributes starts the content.
      ensureContent();
    }

    // Makes the content state, once.
    private void ensureContent()
    {
      // Start, chars, end and attrEnd all call this, so it must act only once.
      if (m_state == TAG_CONTENT)
      {
        return;
      }
      m_state = TAG_CONTENT;
      if (m_isNil)
      {
        // Nil content is empty and in nil mode, so any child or text reports error 107.
        new ComplexContentState(SchemaCorpus.CONTENT_EMPTY, -1, 0, 0, m_level, this, m_isOrphan, true);
        return;
      }
      if (m_xsitp == -1 && m_schema.isUrTypedElement(m_nd))
      {
        // An ur-typed element without xsi:type gets mixed content with no group, and reset of that
        // state turns on any-content.
        new ComplexContentState(SchemaCorpus.CONTENT_MIXED, -1, 0, 0, m_level, this, m_isOrphan, false);
        return;
      }
      int contentClass = getContentClass(m_schema, m_nd, m_xsitp);
      if (contentClass == SchemaCorpus.CONTENT_SIMPLE)
      {
        int stype = getSimpleType(m_schema, m_nd, m_xsitp);
        if (stype != -1)
        {
          SimpleContentState simple = new SimpleContentState(stype, m_level, this, m_isOrphan);
          simple.setNamespacePrefixMap(m_nspm);
          return;
        }
        // Simple content without a simple type falls back to mixed.
        contentClass = SchemaCorpus.CONTENT_MIXED;
      }
      int min = 0, max = 0;
      // Only mixed and element-only content have a group; for empty content term is -1 and min and
      // max are 0.
      int term = (contentClass == SchemaCorpus.CONTENT_MIXED || contentClass == SchemaCorpus.CONTENT_ELEMENT_ONLY)
        ? getContentTerm(m_schema, m_nd, m_xsitp, out min, out max) : -1;
      if (term == -1)
      {
        min = 0;
        max = 0;
      }
      else if (m_nodes[term] != SchemaCorpus.GROUP_NODE)
      {
        // A content particle that is not a model group is taken loosely.
        new ComplexContentState(contentClass, -1, 0, 0, m_level, this, m_isOrphan, false).setAnyContent();
        return;
      }
      new ComplexContentState(contentClass, term, min, max, m_level, this, m_isOrphan, false);
    }

    internal override void chars(char[] ch, int start, int len)
    {
      ensureContent();
      // If the top of the stack is still this state, the text is dropped.
      if (m_document.peekState() != this)
      {
        m_document.peekState().chars(ch, start, len);
      }
    }

    internal override void done(CommonState kid)
    {
      // The only state made above this one is its content state, so its end means the element has
      // ended, and this state is popped and its parent told.
      finish();
    }

    internal override void end(string uri, string name, int level)
    {
      ensureContent();
      // The content state compares levels and ends only at its own element's level.
      m_document.peekState().end(uri, name, level);
    }

    internal override void end(int elem, int level)
    {
      ensureContent();
      m_document.peekState().end(elem, level);
    }
  }

  /// <summary>
  /// Base of the states of element content. The content state has the level of its element
  /// and ends when that element ends.
  /// </summary>
  internal abstract class ElementContentState : CommonState
  {
    protected ElementContentState(int tp, int level, ElementTagState parent, bool isOrphan)
      : base(2, parent.m_stateCache)
    {
      // The fields are set here because init passes m_nd on to CommonState.init; the constructor
      // itself pushes nothing, so subclasses call init.
      m_nd = tp;
      m_level = level;
      m_parent = parent;
      m_isOrphan = isOrphan;
    }

    /// <summary>Makes the state active (pushes it) and resets it.</summary>
    protected internal virtual void init(int level, CommonState parent, bool isOrphan)
    {
      // Content states carry no xsi:type of their own.
      base.init(m_nd, level, -1, parent, isOrphan);
      reset();
    }

    protected internal virtual void reset()
    {
    }

    protected abstract int start(int elem, string uri, string name, string typeQName, int level, NamespacePrefixMap nspm);
    protected abstract void end();

    internal override int start(string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      return start(-1, uri, name, typeQName, level, nspm);
    }

    internal override int start(int elem, int level, NamespacePrefixMap nspm)
    {
      // A start given as a node is turned into namespace and name, so one method handles both
      // forms; elem stays set so matching can use the node.
      return start(elem, m_schema.getTargetNamespaceNameOfElem(elem), m_schema.getNameOfElem(elem), null, level, nspm);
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

    internal override void done(CommonState kid)
    {
    }

    internal override void end(string uri, string name, int level)
    {
      // An end at another level is not this element's, so it is ignored.
      if (level == m_level)
      {
        end();
      }
    }

    internal override void end(int elem, int level)
    {
      if (level == m_level)
      {
        end();
      }
    }
  }

  /// <summary>
  /// Content of an element with element-only, mixed or empty content: the content group is run
  /// as often as its particle allows.
  /// </summary>
  internal sealed class ComplexContentState : ElementContentState
  {
    private readonly int m_contentClass;
    private readonly int m_min;
    private readonly int m_max;
    private readonly bool m_isNil;
    private bool m_anyContent;
    /// <summary>
    /// The number of runs of the content group started so far.
    /// </summary>
    private int m_occurs;
    private bool m_hasText;
    private GroupState m_groupState;

    internal ComplexContentState(int contentClass, int group, int min, int max, int level,
      ElementTagState parent, bool isOrphan, bool isNil)
      : base(group, level, parent, isOrphan)
    {
      m_stateType = 3;
      m_contentClass = contentClass;
      m_min = min;
      // A max of -1 means unbounded and becomes int.MaxValue, so m_occurs never reaches it.
      m_max = (max == -1) ? int.MaxValue : max;
      m_isNil = isNil;
      // init pushes this state and calls reset, so the state is active once constructed.
      init(level, parent, isOrphan);
    }

    /// <summary>Takes any element: declared ones are checked by their declarations, others skipped.</summary>
    internal void setAnyContent()
    {
      m_anyContent = true;
      // Called after the constructor's reset, so it overrides both fields reset set.
      m_state = 2;
    }

    protected internal override void reset()
    {
      m_occurs = 0;
      m_hasText = false;
      // Any-content is on for mixed content with no group that is not nil, which is the ur-typed
      // case from ensureContent.
      m_anyContent = (m_nd == -1 && m_contentClass == SchemaCorpus.CONTENT_MIXED && !m_isNil);
      // State 2 means the minimum is met. Example: with min 2 the state is 1 until the second run
      // starts; with no group or min 0 it is 2 at once.
      m_state = (m_nd == -1 || m_min == 0) ? 2 : 1;
    }

    internal override int _getAcceptance()
    {
      return m_state;
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      int length = 0;
      // The group offers its particles only while another run may start; -1 is added once the
      // content may end.
      if (m_groupState != null && m_occurs < m_max)
      {
        GroupState g = m_groupState;
        length += g.getNextParticles(intBuf);
      }
      if (m_state != 1)
      {
        intBuf.append(-1);
        length++;
      }
      return length;
    }

    private GroupState groupState()
    {
      if (m_groupState == null)
      {
        // Made on first use and reused; each run calls init on the same object.
        m_groupState = GroupState.createGroupState(m_nd, this, m_schema, new int[3], 0, 0);
      }
      return m_groupState;
    }

    protected override int start(int elem, string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      CommonState state;
      if (m_anyContent)
      {
        // Any-content looks the element up among global declarations. It is checked when found and
        // subtree checking is on, else skipped, and is not an orphan.
        int e = elem != -1 ? elem : getElementBroadly(uri, name, m_schemaIndex);
        state = (e != -1 && m_document.isValidateSubtree)
          ? m_stateCache.createElementState(e, level, getType(typeQName, nspm), this, false)
          : m_stateCache.createSkippedElementState(e, level, this, false);
      }
      else if (m_nd == -1 || m_isNil || m_occurs >= m_max)
      {
        // A child with no group, in nil content, or after max runs gives error 107 (nil) or 111.
        if (m_document.isValidateStructure)
        {
          reportValidatorError(new SchemaValidatorException(m_isNil ? 107 : 111,
            m_isNil ? new string[] { getName(m_parent.m_nd) } : new string[] { name, uri ?? "" }, m_schema, -1), false);
        }
        // A misplaced member of the content group is still checked by its declaration.
        int substance = (m_nd == -1 || m_isNil) ? -1
          : resolveSubstance(m_schema.getMemberSubstanceCountOfGroup(m_nd), m_schema.getMemberSubstanceListOfGroup(m_nd), elem, uri, name);
        // Such a child is marked as an orphan, whether it is checked or skipped.
        state = (substance != -1 && m_nodes[substance] == SchemaCorpus.ELEMENT_NODE)
          ? m_stateCache.createElementState(substance, level, getType(typeQName, nspm), this, true)
          : m_stateCache.createSkippedElementState(elem, level, this, true);
      }
      else
      {
        // Example with min 2 and max 3: the first run gives occurs 1 and state 1, the second gives
        // 2 and state 2, and a start once occurs is 3 goes to the error branch above.
        m_occurs++;
        m_state = (m_occurs >= m_min) ? 2 : 1;
        GroupState g = groupState().init(this);
        return g.startFresh(elem, uri, name, typeQName, level, nspm);
      }
      // The new child state gets the same start event, so its start-tag checks run.
      return (elem != -1) ? state.start(elem, level, nspm) : state.start(uri, name, typeQName, level, nspm);
    }

    internal override void chars(char[] ch, int start, int len)
    {
      // Text of white space only is always ignored, even in element-only or nil content.
      if (len <= 0 || isWhiteSpace(ch, start, len))
      {
        return;
      }
      m_hasText = true;
      if (m_contentClass != SchemaCorpus.CONTENT_MIXED || m_isNil)
      {
        if (m_document.isValidateStructure)
        {
          // Text in content that is not mixed gives error 46; in nil content it gives 107.
          reportValidatorError(new SchemaValidatorException(m_isNil ? 107 : 46,
            new string[] { getName(m_parent.m_nd) }, m_schema, m_parent.m_nd), false);
        }
      }
    }

    internal override void done(CommonState kid)
    {
    }

    protected override void end()
    {
      // Too few runs: the group is asked to close a fresh run, and this method itself reports no
      // error.
      if (!m_anyContent && m_nd != -1 && m_occurs < m_min && !m_isNil)
      {
        // The group may still be satisfied without any element; closing a fresh run tells.
        groupState().init(this).close();
      }
      // finish pops this state and calls done on the ElementTagState, which then finishes as well.
      finish();
    }
  }

  /// <summary>
  /// The bottom state of a validation machine: it takes the root element, either the given
  /// declaration (or a member of its substitution group) or, broadly, any global declaration.
  /// </summary>
  internal sealed class DocumentState : CommonState
  {
    private readonly int m_root;
    /// <summary>
    /// When set, any global declaration may be the root, not just m_root.
    /// </summary>
    private readonly bool m_broad;
    private bool m_rootSeen;

    internal DocumentState(StateCache stateCache, int root, bool broad)
      : base(0, stateCache)
    {
      m_root = root;
      m_broad = broad;
      m_nd = root;
      m_level = 0;
    }

    internal void reset()
    {
      m_rootSeen = false;
      m_state = 1;
    }

    internal override int _getAcceptance()
    {
      // 3 once a root element has been seen, 1 before.
      return m_rootSeen ? 3 : 1;
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      // Offers the root declaration until a root is seen, then -1.
      intBuf.append(m_rootSeen ? -1 : m_root);
      return 1;
    }

    private int resolve(int elem, string uri, string name)
    {
      if (elem != -1)
      {
        // A node is accepted when there is no root, in broad mode, when it is the root, or when it
        // is in the root's substitution group.
        if (m_root == -1 || m_broad || elem == m_root || SchemaCorpus._isSubstitutableElemByAnother(m_root, elem, m_nodes))
        {
          return elem;
        }
        return -1;
      }
      int e = -1;
      if (m_root != -1)
      {
        // A name is matched against the root and its substitution group first, then looked up
        // broadly in schema 0 when allowed.
        e = matchElement(m_root, -1, uri, name);
      }
      if (e == -1 && (m_broad || m_root == -1))
      {
        e = getElementBroadly(uri, name, 0);
      }
      return e;
    }

    private int doStart(int elem, string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      CommonState state;
      // A second top-level element is not resolved: it gives error 111, while an unresolved first
      // one gives 110, and either is skipped as an orphan.
      int e = m_rootSeen ? -1 : resolve(elem, uri, name);
      if (e == -1)
      {
        if (m_document.isValidateStructure)
        {
          if (elem != -1)
          {
            uri = m_schema.getTargetNamespaceNameOfElem(elem);
            name = m_schema.getNameOfElem(elem);
          }
          reportValidatorError(new SchemaValidatorException(m_rootSeen ? 111 : 110, new string[] { name, uri ?? "" }, m_schema, -1), false);
        }
        state = m_stateCache.createSkippedElementState(elem, level, this, true);
      }
      else
      {
        state = m_stateCache.createElementState(e, level, getType(typeQName, nspm), this, false);
      }
      // Set in both branches, so a rejected root still counts as the root.
      m_rootSeen = true;
      return (elem != -1) ? state.start(elem, level, nspm) : state.start(uri, name, typeQName, level, nspm);
    }

    internal override int start(string uri, string name, string typeQName, int level, NamespacePrefixMap nspm)
    {
      return doStart(-1, uri, name, typeQName, level, nspm);
    }

    internal override int start(int elem, int level, NamespacePrefixMap nspm)
    {
      return doStart(elem, null, null, null, level, nspm);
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

    internal override void chars(char[] ch, int start, int len)
    {
    }

    internal override void done(CommonState kid)
    {
    }

    internal override void end(string uri, string name, int level)
    {
    }

    internal override void end(int elem, int level)
    {
    }
  }
}
