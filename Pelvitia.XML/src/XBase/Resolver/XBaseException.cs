using System;


namespace Pelvitia.XML.XBase.Resolver
{
	
  
  /// <summary>
  /// Exception class within XBase.
  /// </summary>
  public class XBaseException: SystemException
  {
    // Unknow error
    public const short XBASE_UNKNOWN           = 0;
    // Syndax error
    public const short XBASE_SYNTAX_ERROR      = 1;

    // Detailness error
    private short type;

    // Detail error messages
    private int code ;

    // Initialize class inner data
    private void  InitBlock()
    {
      type = XBASE_UNKNOWN;
    }

    /// <summary>
    /// Append constructor
    /// </summary>
    /// <param name="message">/</param>
    public XBaseException(short type, string message): base(message)
    {
      InitBlock ();
      this.type = type;
			
      this.code = 0;
    }

    public XBaseException(short type, int code)
    {
      InitBlock ();
      this.type = type;
	  
      this.code = code;
    }
		
    /// <summary>
		/// Make compatible with Java exception.
		/// ( Upper Java0.6 compatible form, adding Java1.1 compatible form)
    /// </summary>
    /// <returns>
    /// Returns signs of errors in letters
    /// </returns>
    public override System.String Message
    {
      get
      {
        System.Text.StringBuilder buf = new System.Text.StringBuilder (256) ;
				
        buf.Append ("[XBASE ") ;
        switch (type)
        {
				case XBASE_SYNTAX_ERROR:
					// Syndax error
					buf.Append ("SYNTAX ERROR] ") ;
					break ;
          
				case XBASE_UNKNOWN:
					// Unknow error
				default:
					buf.Append ("UNKNOWN ERROR] ") ;
					break ;
        }
        // A nonzero code replaces the given message with one built from that code, so the
        // constructor taking a code never needs message text.
        String s = code == 0 ? base.Message : Helper.MessageCreator.createMessage (code);
        buf.Append (s) ;
		  
        return buf.ToString () ;
      }
    }
  }
} // namespace Pelvitia.XML.XBase.Resolver
