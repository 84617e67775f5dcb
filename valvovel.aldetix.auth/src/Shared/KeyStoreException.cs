/*
 * Abstract base that groups key store failures under AldetixException. Each constructor passes its
 * arguments straight through to the matching base constructor.
 */
using System;
using System.Xml.Serialization;

namespace valvovel.aldetix.auth.Shared
{
	/// <summary>
	/// A generic exception base class for Key Store based errors
	/// </summary>
  [System.Serializable]
	public abstract class KeyStoreException : valvovel.aldetix.auth.Exceptions.AldetixException
	{
		protected KeyStoreException() {}
		protected KeyStoreException(string message) : base(message) {}
		protected KeyStoreException(string message, System.Exception innerException) : base(message, innerException) {}
		/// <summary>
		/// The subclasses shown use this overload, passing the code and description looked up for
		/// their type.
		/// </summary>
		protected KeyStoreException(int errorcode, string description, string message, System.Exception innerException) : base(errorcode, description, message, innerException) {}
	}
}
