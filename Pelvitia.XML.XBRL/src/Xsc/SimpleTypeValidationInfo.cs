namespace Pelvitia.XML.XBRL.Xsc
{
  /// <summary>
  /// Provides simple type validation information.
  /// </summary>
  public sealed class SimpleTypeValidationInfo
  {
    // ListTypedValue instance that holds validated values.
    private ListTypedValue m_listValue;

    /// <param name="listValue">
    /// ListTypedValue instance that holds validated values.
    /// </param>
    internal void setListTypedValue(ListTypedValue listValue)
    {
      m_listValue = listValue;
    }

    /// <summary>
    /// Creates a new instance of type SimpleTypeValidationInfo.
    /// </summary>
    public SimpleTypeValidationInfo()
    {
      m_listValue = null;
    }

    /// <summary>
    /// TypedValue obtained by this SimpleTypeValidationInfo instance.
    /// </summary>
    public TypedValue TypedValue
    {
      get
      {
        // A list value is returned as it is. A non-list value gives its first atomic value, and a
        // value with no atomic values gives null.
        if (m_listValue != null)
        {
          if (m_listValue.isList())
          {
            return m_listValue;
          }
          else if (m_listValue.AtomicValueCount > 0)
          {
            return m_listValue.getAtomicValue(0);
          }
        }
        return null;
      }
    }
  }
}
