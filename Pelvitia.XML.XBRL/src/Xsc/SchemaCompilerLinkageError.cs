using System;
using NestedException = Pelvitia.XML.XBRL.Xsc.Common.NestedException;

namespace Pelvitia.XML.XBRL.Xsc
{
	///<summary>
	/// Signals that a class the XBRL Schema Compiler depends on does not exist in this context,
	/// or that the set of such classes has some incompatibility.
	/// This condition always indicates a serious environmental problem in this context.
	/// </summary>
	sealed class SchemaCompilerLinkageError: SystemException, NestedException
	{
		/// <summary>
		/// Cause of the failure, possibly null; its stack trace is added to Message.
		/// </summary>
		private readonly Exception m_exception;

		internal SchemaCompilerLinkageError(String msg, Exception exc): base(msg) {
			m_exception = exc;
		}

		public Exception Exception
		{
			get {return m_exception;}
		}

		public override string Message
		{
			get {
				// The message always ends with a newline, even when there is no cause to append.
				String message = base.Message + '\n';
				if (m_exception != null) {
					// Appends the cause's stack trace, which is null and adds nothing when that
					// exception was never thrown.
					message += m_exception.StackTrace;
				}
				return message;
			}
		}
	}
}
