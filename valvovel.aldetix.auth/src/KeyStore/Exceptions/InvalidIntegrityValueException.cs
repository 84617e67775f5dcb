using System;
using System.ComponentModel;
using System.Xml.Serialization;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
	/// <summary>
	/// Exception indicating that the integrity value for a .SIGN is not consistent with either the public certificate or the private key
	/// </summary>
  [System.Serializable]
	public class InvalidIntegrityValueException : KeyStoreException
	{
		/// <summary>
		/// Code and description are looked up once for this type and shared by all instances.
		/// </summary>
		private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(InvalidIntegrityValueException));

		/// <summary>
		/// The parameterless form passes an empty message and no inner exception.
		/// </summary>
		internal InvalidIntegrityValueException()
			: this("") {}

		internal InvalidIntegrityValueException(string message)
			: this(message, null) {}

		internal InvalidIntegrityValueException(string message, System.Exception innerException)
			: base(details.Code, details.Description, message, innerException) {}
	}
}
