#if COMPACT_DOTNET
using Pelvitia.XML.XBRL.Support;
#endif
namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	/// <summary>
	/// A exception thrown to indicate that a method has been passed an illegal or inappropriate argument.
	/// </summary>
    [System.Serializable]
    public sealed class XBRLIllegalArgumentException:System.ArgumentException{
		/// <summary>
		/// An error code
		/// </summary>
		public const int INTERNAL_ERROR = 0;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int USER_DEFINED = 1;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_USED_ON_ELEMENT_VALUE = 0x1001;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_PROCESS_CONTENTS_ATTRIBUTE_VALUE = 0x1002;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_ARCROLE_ATTRIBUTE_VALUE_NOT_SUITABLE = 0x1004;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_ARCROLE_ATTRIBUTE_VALUE = 0x1005;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_ACTUATE_ATTRIBUTE_VALUE = 0x1006;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_SHOW_ATTRIBUTE_VALUE = 0x1007;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_USE_ATTRIBUTE_VALUE = 0x1008;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_ORDER_ATTRIBUTE_VALUE = 0x1009;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_CYCLES_ALLOWED_ATTRIBUTE_VALUE = 0x1010;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_FORM_ATTRIBUTE_VALUE = 0x1011;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NAMESPACE_OR_LOCAL_NAME_NOT_PERMITTED_FOR_ATTR = 0x1037;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NAMESPACE_OR_LOCAL_NAME_NOT_PERMITTED_FOR_ELEM_VALUE = 0x103A;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NAMESPACE_NOT_PERMITTED = 0x1016;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_WEIGHT_ATTRIBUTE_VALUE_MUST_NOT_BE_ZERO = 0x1013;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_PERIOD_TYPE_ATTRIBUTE_VALUE = 0x1014;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_BALANCE_ATTRIBUTE_VALUE = 0x1015;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_ROLE_ATTRIBUTE_VALUE_NOT_SUITABLE = 0x1017;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_ROLE_ATTRIBUTE_VALUE = 0x1035;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_DENOMINATOR_MUST_NOT_BE_ZERO = 0x1018;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_PRECISION_ATTRIBUTE_VALUE = 0x1019;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_DECIMALS_ATTRIBUTE_VALUE = 0x1020;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_MIN_COOURS_ATTRIBUTE_VALUE = 0x1021;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_MAX_COOURS_ATTRIBUTE_VALUE = 0x1022;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_MIN_COOURS_ATTRIBUTE_VALUE_FOR_ALL_MUST_BE_ZERO_OR_ONE = 0x1023;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_MAX_COOURS_ATTRIBUTE_VALUE_FOR_ALL_MUST_BE_ONE = 0x1024;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_INVALID_BLOCK_ATTRIBUTE_VALUE = 0x1033;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_INVALID_FINAL_ATTRIBUTE_VALUE = 0x1034;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NO_ROLE_DECLARATION = 0x1025;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_ROLE_IS_NOT_FOR_LABEL_RESOURCE = 0x1026;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_INVALID_LINK_TYPE = 0x1030;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_PREFIX_NOT_PERMITTED = 0x1031;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_XLINK_ROLE_ATTRIBUTE_VALUE_NOT_SUITABLE = 0x1032;
		
		/// <summary>
		///  An error code
		/// </summary>
		public const int ERROR_INVALID_XLINK_ROLE_ATTRIBUTE_VALUE = 0x1036;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_INSTANCE_ELEMENT_TYPE = 0x103B;
	
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_INVALID_NAME_FOR_USER_XLINK_DECL = 0x103C;
		
		private static readonly Pelvitia.XML.XBRL.Support.MessageResolver m_mesResolver = new Pelvitia.XML.XBRL.XWand.Common.Impl.Mes.XBRLIAMessages();
    
		private int code = USER_DEFINED;
		private string message;
		private string[] repStrs = new string[0];
		
		/// <summary>
		/// Returns a code for error message
		/// </summary>
		public int Code{
			get{return code;}
		}
		
		/// <summary>
		/// Returns error message on occurrence
		/// </summary>
 		public override string Message{
 			get{
				if(code == USER_DEFINED || message != null){
					return message;
				}
				return m_mesResolver.getMessage(code, repStrs);
			}
 		}
        
		/// <summary>
		/// A constructor
		/// </summary>
		/// <param name="message">a message</param>
		public XBRLIllegalArgumentException(string message):base(message){
			this.message = message;
		}
		
		/// <summary>
		/// A constructor
		/// </summary>
		/// <param name="code">an error code</param>
		/// <param name="repStrs">place holders</param>
		public XBRLIllegalArgumentException(int code, params string[] repStrs){
			this.code = code;
			this.repStrs = repStrs == null ? new string[0] : repStrs;
		}
		
		internal XBRLIllegalArgumentException setMessage(string message){
			this.message = message;
			return this;
		}
		
		/// <summary>
		/// A string representation
		/// </summary>
		/// <returns>the result</returns>
		public override string ToString(){
			string m = Message;
			if (m != null) {
				return m;
			} else {
				return base.ToString();
			}
		}
	} // XBRLIllegalArgumentException
} // Pelvitia.XML.XBRL.XWand.Common.Impl
