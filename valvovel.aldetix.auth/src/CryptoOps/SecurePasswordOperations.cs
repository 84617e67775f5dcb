using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using valvovel.aldetix.auth.CryptoOps.Exceptions;

namespace valvovel.aldetix.auth.CryptoOps
{
	internal static class SecurePasswordOperations
	{
		// each protected key holds the count it was made with, so keys made with a lower count still open
		private static readonly int STOREKEY_ITERATION_COUNT = 100000;

		/// <summary>
		/// Checks character array to see if they match a password strength policy;
		///  - at least 8 characters long
		///  - at least one upper case
		///  - at least one lower case
		///  - at least one numeric or punctuation
		///  - all characters between \0 and 127
		///  </summary>
		/// <param name="pwd"></param>
		/// <returns></returns>
		private static bool PasswordMatchesPolicy(char[] pwd)
		{
			// Check password strength
			bool lower = false, upper = false, numPunc = false;

			// must have password length >= 8
			if (pwd.Length < 8) return false;

			foreach (char c in pwd)
			{
				if (c < 0 || c > 127) return false;
				if (Char.IsLower(c)) lower = true;
				else if (Char.IsUpper(c)) upper = true;
				else if (Char.IsNumber(c) || Char.IsPunctuation(c)) numPunc = true;
			} //end foreach

			if (lower && upper && numPunc) return true;
			return false;
		}

		//converts the SecureString to an array of insecure characters and calls the private method.
		// the character array is freed immediately after use
		public static bool PasswordMatchesPolicy(SecureString password)
		{
			GCHandle charGCH = default(GCHandle);
			bool returnCode = false;
			int len = password.Length;
			char[] insecurePassword = new String('\0', len).ToCharArray();

			RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
				_ => {	// TryCode
					RuntimeHelpers.PrepareConstrainedRegions();

					try { } finally {
						charGCH = GCHandle.Alloc(insecurePassword, GCHandleType.Pinned); //lock the address of the character array
					}

					IntPtr passwordPtr = IntPtr.Zero;

					RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
						__ => {	// TryCode
						RuntimeHelpers.PrepareConstrainedRegions();

						try { } finally {
							// We want to unload the secure string into plain text on unmanaged memory
							passwordPtr = Marshal.SecureStringToBSTR(password);
						}

						//copy memory from unmanaged to managed
						unsafe {
							char* passwordLoc = (char*)passwordPtr;
							char* arrayLoc = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) {
								arrayLoc[i] = passwordLoc[i];
							}
						}
					}, (__, ___) => {	// finally
							// Destroy the in memory password
						if (passwordPtr != IntPtr.Zero) {
							Marshal.ZeroFreeBSTR(passwordPtr);
						}
					},
              null);

					returnCode = PasswordMatchesPolicy(insecurePassword);
			}, (_, __) => {	// finally
					if (charGCH.IsAllocated) {
						unsafe	// clear the array (doesn't use RTL internally)
						{
							char* p = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) p[i] = '\0';
						}

						charGCH.Free();	// release the lock on the character array
					}
			},
              null);

			return returnCode;
		}

		//converts the SecureString to an array of insecure characters and encrypts the private key with it.
		// the character array is freed immediately after use
		public static EncryptedPrivateKeyInfo EncryptPrivateKey(AsymmetricKeyParameter privateKey, SecureString password, byte[] salt)
		{
			GCHandle charGCH = default(GCHandle);
			EncryptedPrivateKeyInfo returnCode = null;
			int len = password.Length;
			char[] insecurePassword = new String('\0', len).ToCharArray();

			RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
				_ => {	// TryCode
					RuntimeHelpers.PrepareConstrainedRegions();

					try { } finally {
						charGCH = GCHandle.Alloc(insecurePassword, GCHandleType.Pinned); //lock the address of the character array
					}

					IntPtr passwordPtr = IntPtr.Zero;

					RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
						__ => {	// TryCode
						RuntimeHelpers.PrepareConstrainedRegions();

						try { } finally {
							// We want to unload the secure string into plain text on unmanaged memory
							passwordPtr = Marshal.SecureStringToBSTR(password);
						}

						//copy memory from unmanaged to managed
						unsafe {
							char* passwordLoc = (char*)passwordPtr;
							char* arrayLoc = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) {
								arrayLoc[i] = passwordLoc[i];
							}
						}
					}, (__, ___) => {	// finally
							// Destroy the in memory password
						if (passwordPtr != IntPtr.Zero) {
							Marshal.ZeroFreeBSTR(passwordPtr);
						}
					},
              null);

					returnCode = EncryptedPrivateKeyInfoFactory.CreateEncryptedPrivateKeyInfo(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc,
						insecurePassword, salt, STOREKEY_ITERATION_COUNT, privateKey);
			}, (_, __) => {	// finally
					if (charGCH.IsAllocated) {
						unsafe	// clear the array (doesn't use RTL internally)
						{
							char* p = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) p[i] = '\0';
						}

						charGCH.Free();	// release the lock on the character array
					}
			},
              null);

			return returnCode;
		}

		//converts the SecureString to an array of insecure characters and decrypts the private key with it.
		// the character array is freed immediately after use
		public static AsymmetricKeyParameter DecryptPrivateKey(EncryptedPrivateKeyInfo protectedPrivateKey, SecureString password)
		{
			GCHandle charGCH = default(GCHandle);
			AsymmetricKeyParameter returnCode = null;
			int len = password.Length;
			char[] insecurePassword = new String('\0', len).ToCharArray();

			RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
				_ => {	// TryCode
					RuntimeHelpers.PrepareConstrainedRegions();

					try { } finally {
						charGCH = GCHandle.Alloc(insecurePassword, GCHandleType.Pinned); //lock the address of the character array
					}

					IntPtr passwordPtr = IntPtr.Zero;

					RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
						__ => {	// TryCode
						RuntimeHelpers.PrepareConstrainedRegions();

						try { } finally {
							// We want to unload the secure string into plain text on unmanaged memory
							passwordPtr = Marshal.SecureStringToBSTR(password);
						}

						//copy memory from unmanaged to managed
						unsafe {
							char* passwordLoc = (char*)passwordPtr;
							char* arrayLoc = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) {
								arrayLoc[i] = passwordLoc[i];
							}
						}
					}, (__, ___) => {	// finally
							// Destroy the in memory passwordPtr
						if (passwordPtr != IntPtr.Zero) {
							Marshal.ZeroFreeBSTR(passwordPtr);
						}
					},
              null);

					PrivateKeyInfo privateKeyBlob;
					try {
						privateKeyBlob = PrivateKeyInfoFactory.CreatePrivateKeyInfo(insecurePassword, protectedPrivateKey);
					} catch(Org.BouncyCastle.Crypto.InvalidCipherTextException invalidCipherTextException) {
						throw new IncorrectPasswordException(String.Empty, invalidCipherTextException);
					}
					returnCode = PrivateKeyFactory.CreateKey(privateKeyBlob);
			}, (_, __) => {	// finally
					if (charGCH.IsAllocated) {
						unsafe	// clear the array (doesn't use RTL internally)
						{
							char* p = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) p[i] = '\0';
						}

						charGCH.Free();	// release the lock on the character array
					}
			},
              null);

			return returnCode;
		}

		//converts the SecureString to an array of insecure characters and loads the PKCS#12 store with it.
		// the character array is freed immediately after use
		public static Pkcs12Store LoadP12(Stream stream, SecureString password)
		{
			GCHandle charGCH = default(GCHandle);
			Pkcs12Store returnCode = null;
			int len = password.Length;
			char[] insecurePassword = new String('\0', len).ToCharArray();

			RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
				_ => {	// TryCode
					RuntimeHelpers.PrepareConstrainedRegions();

					try { } finally {
						charGCH = GCHandle.Alloc(insecurePassword, GCHandleType.Pinned); //lock the address of the character array
					}

					IntPtr passwordPtr = IntPtr.Zero;

					RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
						__ => {	// TryCode
						RuntimeHelpers.PrepareConstrainedRegions();

						try { } finally {
							// We want to unload the secure string into plain text on unmanaged memory
							passwordPtr = Marshal.SecureStringToBSTR(password);
						}

						//copy memory from unmanaged to managed
						unsafe {
							char* passwordLoc = (char*)passwordPtr;
							char* arrayLoc = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) {
								arrayLoc[i] = passwordLoc[i];
							}
						}
					}, (__, ___) => {	// finally
							// Destroy the in memory password
						if (passwordPtr != IntPtr.Zero) {
							Marshal.ZeroFreeBSTR(passwordPtr);
						}
					},
              null);

					returnCode = new Pkcs12Store(stream, insecurePassword);
			}, (_, __) => {	// finally
					if (charGCH.IsAllocated) {
						unsafe	// clear the array (doesn't use RTL internally)
						{
							char* p = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) p[i] = '\0';
						}

						charGCH.Free();	// release the lock on the character array
					}
			},
              null);

			return returnCode;
		}

		//converts the SecureString to an array of insecure characters and generates the cipher parameters with it.
		// the character array is freed immediately after use
		public static ICipherParameters GenerateCipherParameters(DerObjectIdentifier algorithmOid, SecureString password, bool wrongPkcs12Zero, Asn1Encodable pbeParameters)
		{
			GCHandle charGCH = default(GCHandle);
			ICipherParameters returnCode = null;
			int len = password.Length;
			char[] insecurePassword = new String('\0', len).ToCharArray();

			RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
				_ => {	// TryCode
					RuntimeHelpers.PrepareConstrainedRegions();

					try { } finally {
						charGCH = GCHandle.Alloc(insecurePassword, GCHandleType.Pinned); //lock the address of the character array
					}

					IntPtr passwordPtr = IntPtr.Zero;

					RuntimeHelpers.ExecuteCodeWithGuaranteedCleanup(
						__ => {	// TryCode
						RuntimeHelpers.PrepareConstrainedRegions();

						try { } finally {
							// We want to unload the secure string into plain text on unmanaged memory
							passwordPtr = Marshal.SecureStringToBSTR(password);
						}

						//copy memory from unmanaged to managed
						unsafe {
							char* passwordLoc = (char*)passwordPtr;
							char* arrayLoc = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) {
								arrayLoc[i] = passwordLoc[i];
							}
						}
					}, (__, ___) => {	// finally
							// Destroy the in memory password
						if (passwordPtr != IntPtr.Zero) {
							Marshal.ZeroFreeBSTR(passwordPtr);
						}
					},
              null);

					returnCode = PbeUtilities.GenerateCipherParameters(algorithmOid, insecurePassword, wrongPkcs12Zero, pbeParameters);
			}, (_, __) => {	// finally
					if (charGCH.IsAllocated) {
						unsafe	// clear the array (doesn't use RTL internally)
						{
							char* p = (char*)charGCH.AddrOfPinnedObject();
							for (int i = 0; i < len; i++) p[i] = '\0';
						}

						charGCH.Free();	// release the lock on the character array
					}
			},
              null);
			return returnCode;
		}
	}
}
