/*
 * Signals a wrong password. Every constructor ends in the three-argument form, which passes the
 * code and description of this type to CryptoOpsException.
 */
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.CryptoOps.Exceptions
{
	/// <summary>
	/// An exception due to a bad password
	/// </summary>
  [System.Serializable]
	public class IncorrectPasswordException : CryptoOpsException
	{
		private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(IncorrectPasswordException));

		/// <summary>
		/// An empty message is used here, not null.
		/// </summary>
		internal IncorrectPasswordException()
			: this("") {}

		internal IncorrectPasswordException(string message)
			: this(message, null) {}

		internal IncorrectPasswordException(string message, System.Exception innerException)
			: base(details.Code, details.Description, message, innerException) {}
	}
}
