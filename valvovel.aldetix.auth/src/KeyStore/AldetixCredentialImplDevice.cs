/*
 * Represents a device credential, built on the shared credential base from a device info object
 * and a set of request parameters. GenerateRequestParameters builds a device request from the
 * info's device name and OrganisationAbn plus the caller's password and the stored Salt. Copy
 * rebuilds the parameters from this credential's own values and clones the info object. CopyWith
 * takes the caller's parameters but keeps the stored legal name when the incoming one is null or
 * empty. ExtractPublicDetails wraps this object in an AldetixDeviceCredential.
 */
using System.Security;
using valvovel.aldetix.auth.CryptoOps;
using Common.Logging;

namespace valvovel.aldetix.auth.KeyStore
{
    internal class AldetixCredentialImplDevice : AldetixCredentialImpl, IAldetixCredentialInfoDevice
    {
        public AldetixCredentialImplDevice(AldetixCredentialInfoDevice aldetixDeviceCredentialInfo, CredentialRequestParameters crp)
            : base(aldetixDeviceCredentialInfo, crp)
        {

        }

        public string DeviceName
        {
            get
            {
                return AldetixDeviceCredentialInfo.DeviceName;
            }
        }

        protected AldetixCredentialInfoDevice AldetixDeviceCredentialInfo
        {
            // The as cast yields null when the stored info is not an AldetixCredentialInfoDevice,
            // so DeviceName would then throw.
            get { return AldetixCredentialInfo as AldetixCredentialInfoDevice; }
        }

        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        public override string ToString()
        {
            // Device fields go after the base text, each ended by Seperator.
            return base.ToString()
                + "DeviceName="+DeviceName + Seperator;
        }


        public override CredentialRequestParameters GenerateRequestParameters(SecureString password)
        {
            // Password is passed straight through; only the stored Salt comes from this
            // credential.
            AldetixCredentialInfoDevice ci = AldetixCredentialInfo as AldetixCredentialInfoDevice;

            CredentialRequestParameters creds = RequestOperations.GenerateDeviceRequest(
                                                        ci.DeviceName, ci.OrganisationAbn,
                                                        password, Salt);
            return creds;
        }

        public override AldetixCredentialImpl Copy()
        {
            // Only the current protected private key is carried into the copy.
            CredentialRequestParameters myCRP = new CredentialRequestParameters(
                PublicCertificate,
                ProtectedPrivateKeys.Current,
                Salt,
                NotBefore,
                NotAfter,
                LegalName,
                SerialNumber,
                Sha1fingerprint,
                IntegrityValue,
                CreationDate
                );
            // A fresh info object means later edits to the copy's info do not reach this
            // credential.
            return new AldetixCredentialImplDevice(new AldetixCredentialInfoDevice(AldetixDeviceCredentialInfo), myCRP);
        }

        public override AldetixCredentialImpl CopyWith(CredentialRequestParameters credentialParameters)
        {
            // For example, an incoming LegalName of "" keeps the stored LegalName; every other
            // field comes from credentialParameters.
            CredentialRequestParameters myCRP = new CredentialRequestParameters(
                credentialParameters.PublicCertificate,
                credentialParameters.ProtectedPrivateKey,
                credentialParameters.Salt,
                credentialParameters.NotBefore,
                credentialParameters.NotAfter,
                string.IsNullOrEmpty(credentialParameters.LegalName) ? LegalName : credentialParameters.LegalName, // preference to stored name
                credentialParameters.SerialNumber,
                credentialParameters.Sha1fingerprint,
                credentialParameters.IntegrityValue,
                credentialParameters.CreationDate
                );
            // Passes the existing info object, whereas Copy builds a new
            // AldetixCredentialInfoDevice from it.
            return new AldetixCredentialImplDevice(AldetixDeviceCredentialInfo, myCRP);
        }


        public override AldetixCredential ExtractPublicDetails()
        {
            return new AldetixDeviceCredential(this);
        }
    }
}
