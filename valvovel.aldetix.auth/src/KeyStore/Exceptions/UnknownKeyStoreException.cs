/*
 * Key store exception for otherwise unclassified failures. Each constructor passes this type's
 * code and description to KeyStoreException.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using System.ComponentModel;
using valvovel.aldetix.auth.Shared;

namespace valvovel.aldetix.auth.KeyStore.Exceptions
{
	[System.Serializable]
	public class UnknownKeyStoreException : KeyStoreException
	{
		private static AldetixExceptionDetails details = new AldetixExceptionDetails(typeof(UnknownKeyStoreException));

		/// <summary>
		/// Chains to the message-only constructor with an empty message and no inner exception.
		/// </summary>
		internal UnknownKeyStoreException()
			: this("") {}

		internal UnknownKeyStoreException(string message)
			: this(message, null) {}

		internal UnknownKeyStoreException(string message, System.Exception innerException)
			: base(details.Code, details.Description, message, innerException) {}
	}
}
