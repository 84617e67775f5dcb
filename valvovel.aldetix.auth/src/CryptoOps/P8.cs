using Org.BouncyCastle.Asn1.Pkcs;

namespace valvovel.aldetix.auth.CryptoOps
{
	/// <summary>
	/// This is a lightweigth wrapper around the protected DER encoded EncryptedPrivateKeyInfo in byte array format - used as a marker in storing the package format for
	/// the aldetix credentials. Consider this class immutable - do not modify the contents of the array.
	/// </summary>
	internal class P8
	{
		private byte[] _p8;

		/// <summary>
		/// Keeps the caller's array, not a copy; later writes to it show through.
		/// </summary>
		public P8(byte[] p8)
		{
			_p8 = p8;
		}

		public byte[] ByteArray
		{
			get { return _p8; }
		}

		public EncryptedPrivateKeyInfo EncryptedPrivateKeyInfo
		{
			// Parsed again from the bytes on every access.
			get { return Util.ConvertFromP8(_p8); }
		}
	}
}
