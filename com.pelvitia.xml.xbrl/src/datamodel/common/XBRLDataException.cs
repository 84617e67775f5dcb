using System;
using com.pelvitia.xml.xbrl.datamodel.common.mes;

namespace com.pelvitia.xml.xbrl.datamodel.common
{
	/// <summary>
	/// Thrown by the data model when an operation would break it. Its message is built from the
	/// code (looked up in hexadecimal in XBRLDataResource) and the replacement strings.
	/// </summary>
	[Serializable]
	public class XBRLDataException : Exception
	{
		// Codes named by the data model classes (the hexadecimal keys of XBRLDataResource).
		public const int ILG_VALUE_FOR_LINK_PROCESS_1         = 0x1001;
		public const int IN_ARG_IS_INVALID_VALUE              = 0x100b;
		public const int ARG_ELEMENT_IS_NOT_EXIST_IN_XBRLDOC  = 0x2001;
		public const int ARG_LABEL_IS_NOT_EXIST_IN_XBRLDOC    = 0x2005;
		public const int NO_MODIFIABLE_XBRLDOC_FOR_ELEMENT    = 0x3001;
		public const int REF_PART_IS_NOT_EXIST_IN_REF         = 0x4005;
		public const int TAX_ILLEGAL_LINKDATA_INSERT_1        = 0x6001;
		public const int TAX_ILLEGAL_LINKDATA_INSERT_2        = 0x6002;

		private int code;
		private string[] repStrs;
		private object[] supObjs;

		public XBRLDataException(int code, string[] repStrs, object[] supObjs)
		{
			this.code = code;
			this.repStrs = (repStrs == null ? new string[0] : repStrs);
			this.supObjs = (supObjs == null ? new object[0] : supObjs);
		}

		public XBRLDataException(XBRLDataExceptionEnum code, string[] repStrs, object[] supObjs)
			: this((int) code, repStrs, supObjs)
		{
		}

		public XBRLDataException(XBRLDataExceptionEnum code, string[] repStrs)
			: this((int) code, repStrs, null)
		{
		}

		public XBRLDataException(XBRLDataExceptionEnum code)
			: this((int) code, null, null)
		{
		}

		/// <summary>The error code.</summary>
		public virtual int Code
		{
			get { return code; }
		}

		/// <summary>The objects the error is about.</summary>
		public virtual object[] SupplementObjects
		{
			get { return supObjs; }
		}

		public override string Message
		{
			get { return MessageCreator.createMessage(code, repStrs); }
		}

		public override string ToString()
		{
			return Message;
		}
	}

	/// <summary>
	/// Named codes of XBRLDataException used by the link data classes; each value is the key of its
	/// message in XBRLDataResource.
	/// </summary>
	public enum XBRLDataExceptionEnum
	{
		XBRLDataException_Unknown                  = 0,
		XBRLDataException_NoDeclarationForLinkData = 0x2001,
		XBRLDataException_DifferentInstances       = 0x3001,
		XBRLDataException_InvalidLinkInformation   = 0x3006,
		XBRLDataException_NoSpecifiedChild         = 0x6001,
		XBRLDataException_NoSpecifiedLinkInformation = 0x6002,
		XBRLDataException_NoItemLinkData           = 0x6004,
		XBRLDataException_NoChildLinkData          = 0x6005,
		XBRLDataException_RelationLinkingFailed    = 0x6005,
		XBRLDataException_NullElementReference     = 0x6006,
		XBRLDataException_LoopOfLinks              = 0x6007
	}
}
