/*
 * Presents a user credential by adding given names, family name and person ID to the shared
 * credential implementation; these are read by casting the base class's stored info. It builds
 * user request parameters from those details, the password and the stored salt. It also makes
 * copies, with a new info object or the same one, and can produce a public-only credential view.
 */
using System.Security;
using valvovel.aldetix.auth.CryptoOps;

namespace valvovel.aldetix.auth.KeyStore
{
	/// <summary>
	/// Contains all implementation specifc methods and objects
	/// </summary>
	internal class AldetixCredentialImplUser : AldetixCredentialImpl, IAldetixCredentialInfoUser
	{
		public AldetixCredentialImplUser(AldetixCredentialInfoUser aldetixUserCredentialInfo,
		                             CredentialRequestParameters credentialParameters)
			: base(aldetixUserCredentialInfo, credentialParameters)
		{
		}

		#region IAldetixCredentialInfoUser

		public string GivenNames {
			get { return AldetixUserCredentialInfo.GivenNames; }
		}

		public string FamilyName {
			get { return AldetixUserCredentialInfo.FamilyName; }
		}

		public string PersonID {
			get { return AldetixUserCredentialInfo.PersonID; }
		}

		protected AldetixCredentialInfoUser AldetixUserCredentialInfo
		{
			// The `as` cast yields null when the stored info is not a AldetixCredentialInfoUser,
			// and the properties above would then throw.
			get { return AldetixCredentialInfo as AldetixCredentialInfoUser; }
		}

		#endregion

		public override string ToString()
		{
			// Each user field is appended after the base text with its own trailing Seperator, for
			// example "GivenNames=" + GivenNames + Seperator.
			return base.ToString() +
				"GivenNames=" + GivenNames + Seperator +
				"FamilyName=" + FamilyName + Seperator +
				"PersonID=" + PersonID + Seperator;
		}

        public override CredentialRequestParameters GenerateRequestParameters(SecureString password)
		{
			var userInfo = AldetixCredentialInfo as AldetixCredentialInfoUser;
            // The credential's existing Salt is passed with the password, so the request is built
            // from the salt this instance already holds.
            return RequestOperations.GenerateUserRequest(userInfo.GivenNames, userInfo.FamilyName, userInfo.OrganisationAbn, userInfo.PersonID, password, Salt);
		}

		public override AldetixCredentialImpl Copy()
		{
			// The copy takes the current protected private key and passes null in place of an
			// integrity value.
			var copyParams = new CredentialRequestParameters(PublicCertificate, ProtectedPrivateKeys.Current, Salt, 
				NotBefore, NotAfter, LegalName, SerialNumber, Sha1fingerprint, null, CreationDate);
			return new AldetixCredentialImplUser(new AldetixCredentialInfoUser(AldetixUserCredentialInfo), copyParams);
		}

        public override AldetixCredentialImpl CopyWith(CredentialRequestParameters credentialParameters)
        {
			// A null or empty supplied LegalName keeps this credential's LegalName; every other
			// field comes from the supplied parameters unchanged.
			var copyParams = new CredentialRequestParameters(credentialParameters.PublicCertificate, credentialParameters.ProtectedPrivateKey, credentialParameters.Salt,
                credentialParameters.NotBefore, credentialParameters.NotAfter, string.IsNullOrEmpty(credentialParameters.LegalName)? LegalName : credentialParameters.LegalName,
				credentialParameters.SerialNumber, credentialParameters.Sha1fingerprint, 
				credentialParameters.IntegrityValue, credentialParameters.CreationDate);
			// Unlike Copy, this passes the same info object rather than building a new one.
			return new AldetixCredentialImplUser(AldetixUserCredentialInfo, copyParams);
        }
		/// <summary>
		/// Clones the credential exposing only a subset of freely available public information
		/// </summary>
		public override AldetixCredential ExtractPublicDetails()
		{
			// The new public credential is built from this instance.
			return new AldetixUserCredential(this);
		}

	}
}
