#if COMPACT_DOTNET
using Pelvitia.XML.XBRL.Support;
#endif

namespace Pelvitia.XML.XBRL.XWand.Common.Impl
{
	/// <summary>
	/// A exception thrown if a method has been invoked at an illegal or inappropriate time.
	/// </summary>
    [System.Serializable]
    public sealed class XBRLIllegalStateException: System.InvalidOperationException{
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
		public const int ERROR_DEFAULT_MUST_NOT_EXIST_WITH_FIXED = 0x1001;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_DEFAULT_MUST_NOT_EXIST_WITH_NON_OPTIONAL_USE = 0x1002;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_FIXED_MUST_NOT_EXIST_WITH_DEFAULT = 0x1003;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_FORM_MUST_NOT_EXIST_WITH_REF = 0x1004;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NAME_MUST_NOT_EXIST_WITH_REF = 0x1005;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_REF_MUST_NOT_EXIST_WITH_NAME = 0x1006;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_REF_MUST_NOT_EXIST_WITH_SIMPLE_TYPE = 0x1007;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_REF_MUST_NOT_EXIST_WITH_FORM = 0x1008;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_REF_MUST_NOT_EXIST_WITH_TYPE = 0x1009;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TYPE_MUST_NOT_EXIST_WITH_SIMPLE_TYPE = 0x1010;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TYPE_MUST_NOT_EXIST_WITH_REF = 0x1011;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NON_OPTIONAL_USE_MUST_NOT_EXIST_WITH_DEFAULT = 0x1012;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_SIMPLE_TYPE_MUST_NOT_EXIST_WITH_TYPE = 0x1013;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_SIMPLE_TYPE_MUST_NOT_EXIST_WITH_REF = 0x1014;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TYPE_MUST_NOT_EXIST_WITH_CONTENT_MODEL = 0x1015;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_BALANCE_MUST_NOT_EXIST_WITH_NON_MONETARY = 0x1016;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TUPLE_MUST_HAVE_TUPLE_TYPE = 0x1017;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_ITEM_MUST_HAVE_ITEM_TYPE = 0x1018;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_CAN_NOT_BE_TUPLE = 0x1019;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_CAN_NOT_BE_ITEM = 0x101A;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TUPLE_MUST_NOT_HAVE_PERIOD_TYPE_AND_BALANCE = 0x1020;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_TUPLE_MUST_NOT_HAVE_ABSTRACT = 0x1021;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_ABSTRACT_MUST_NOT_BE_SET_TO_TUPLE = 0x1030;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_PERIOD_TYPE_MUST_NOT_BE_SET_TO_TUPLE = 0x1031;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_BALANCE_MUST_NOT_BE_SET_TO_TUPLE = 0x1032;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_BALANCE_MUST_NOT_BE_SET_TO_NON_MONETARY = 0x1033;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_CONTENT_MODEL_MUST_NOT_EXIST_WITH_TYPE = 0x1034;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_CONTENT_MODEL_MUST_NOT_EXIST_WITH_SIMPLE_TYPE = 0x1037;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_SIMPLE_TYPE_MUST_NOT_EXIST_WITH_CONTENT_MODEL = 0x1038;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_TUPLE_MUST_NOT_HAVE_CHILDREN = 0x1040;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_ITEM_MUST_NOT_HAVE_VALUE = 0x1041;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_PRECISION_MUST_NOT_EXIST_WITH_DECIMALS = 0x1042;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_MUST_NOT_EXIST_WITH_NON_NILLABLE = 0x1043;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_MUST_NOT_EXIST_WITH_ITEM_VALUE = 0x1044;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_MUST_NOT_EXIST_WITH_TUPLE_CHILDREN = 0x1045;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_NIL_MUST_NOT_EXIST_WITH_PRECISION_OR_DECIMALS = 0x1046;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_PRECISION_MUST_NOT_EXIST_WITH_NIL = 0x1047;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_DECIMALS_MUST_NOT_EXIST_WITH_NIL = 0x1048;
		
		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_MODEL_GROUP_MUST_NOT_EXIST_WITH_GROUP_REF = 0x1049;

		/// <summary>
		/// An error code
		/// </summary>
		public const int ERROR_GROUP_REF_MUST_NOT_EXIST_WITH_MODEL_GROUP = 0x1050;

		private static readonly Pelvitia.XML.XBRL.Support.MessageResolver m_mesResolver = new Pelvitia.XML.XBRL.XWand.Common.Impl.Mes.XBRLISMessages();
		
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
		public XBRLIllegalStateException(string message):base(message){
			this.message = message;
		}
		
		/// <summary>
		/// A constructor
		/// </summary>
		/// <param name="code">an error code</param>
		/// <param name="repStrs">place holders</param>
		public XBRLIllegalStateException(int code, params string[] repStrs){
			this.code = code;
			this.repStrs = repStrs == null ? new string[0] : repStrs;
		}
		
		internal XBRLIllegalStateException setMessage(string message){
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
	} // XBRLIllegalStateException
} // Pelvitia.XML.XBRL.XWand.Common.Impl
