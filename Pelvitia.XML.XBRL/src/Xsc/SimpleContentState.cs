/*
 * Validates the content of an element whose type has simple content. While value validation is on,
 * character chunks are buffered, and end() checks the joined text with the schema's simple type
 * validator, using the prefix map saved by setNamespacePrefixMap. A child element is reported as
 * error 111 when structure validation is on, and is handed to a skipped element state. Whether the
 * type accepts empty content is tested once in the constructor, so end() can report error 44 when
 * neither characters nor ignored children arrived.
 */
namespace Pelvitia.XML.XBRL.Xsc
{
  internal sealed class SimpleContentState : ElementContentState
  {
    // Determines whether the simple type is emptiable.
    private readonly bool m_isEmptiable;

    // Simple type validator for characters.
    private readonly SimpleTypeValidator m_stypeValidator;

    // Set to true when characters were given.
    private bool m_hasChars;

    // Set to true when child elements were ignored.
    private bool m_elemsIgnored;

    // Saved for error messages.
    private NamespacePrefixMap m_namespacePrefixMap;

    // Collects the character chunks so the whole value is validated at the end.
    private readonly System.Text.StringBuilder m_chars = new System.Text.StringBuilder();

    internal SimpleContentState(
      int tp, int level, ElementTagState parent, bool isOrphan)
      : base(tp, level, parent, isOrphan)
    {
      m_stypeValidator = m_schema.SimpleTypeValidator;

      bool isEmptiable = true;
      // An empty string is validated once here, and a SchemaValidatorException marks the type as
      // not accepting empty content for later checks in end().
      try
      {
        m_stypeValidator.validate("", m_nd);
      }
      catch (SchemaValidatorException)
      {
        // Characters are not emptible.
        isEmptiable = false;
      }
      m_isEmptiable = isEmptiable;

      init(level, parent, isOrphan);
    }

    protected internal override void init(int level, CommonState parent, bool isOrphan)
    {
      base.init(level, parent, isOrphan);
      // Set after base.init so it matches the acceptance value 2 that _getAcceptance returns.
      m_state = 2;
    }

    protected internal override void reset()
    {
      m_hasChars = false;
      m_elemsIgnored = false;
      m_namespacePrefixMap = null;
      // Clearing the builder keeps a reused instance from carrying text over from the previous
      // element.
      m_chars.Length = 0;
    }

    internal override void setNamespacePrefixMap(NamespacePrefixMap nspm)
    {
      m_namespacePrefixMap = nspm;
    }

    internal override int _getAcceptance()
    {
      return 2;
    }

    internal override int getNextParticles(SchemaStruct.IntBuffer intBuf)
    {
      // Only -1 is offered, so element end is the sole acceptable next item.
      intBuf.append(-1);
      return 1;
    }

    internal override void chars(char[] ch, int start, int len)
    {
      if (len > 0)
      {
        // Any non-empty chunk counts, including whitespace, even when value validation is off.
        m_hasChars = true;
      }

      if (m_document.isValidateValues)
      {
        // Chunks are collected and the joined value is validated in end() with the saved prefix map.
        m_chars.Append(ch, start, len);
      }
    }

    internal override void done(CommonState kid)
    {
      base.done(kid);
    }

    protected override int start(
      int elem,
      string uri,
      string name,
      string typeQName,
      int level,
      NamespacePrefixMap nspm)
    {
      if (m_document.isValidateStructure)
      {
        SchemaValidatorException ex = new SchemaValidatorException(
          111, new string[] { name, uri }, m_schema, -1);
        reportValidatorError(ex, false);
      }

      CommonState state = m_stateCache.createSkippedElementState(elem, level, this, true);
      m_elemsIgnored = true;
      return (elem != -1) ? state.start(elem, level, nspm)
                : state.start(uri, name, typeQName, level, nspm);
    }

    protected override void end()
    {
      // An element whose children were ignored is not also reported as empty.
      if (!m_hasChars && !m_elemsIgnored
          && m_document.isValidateValues && !m_isEmptiable)
      {
        reportValidatorError(new SchemaValidatorException(44, new string[0],
          m_schema, this.m_nd), false);
      }

      if (m_hasChars && m_document.isValidateValues)
      {
        try
        {
          // The full buffered text is validated at once, so a value split across several chars()
          // calls is checked as one string.
          m_stypeValidator.validate(
            m_chars.ToString(), m_nd, null, m_namespacePrefixMap);
        }
        catch (SchemaValidatorException ex)
        {
          reportValidatorError(ex, false);
        }
      }

      finish();
    }
  }
}
