using System;
using System.Security;
using System.Xml;
using Org.BouncyCastle.Crypto;
using valvovel.aldetix.auth.CryptoOps;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// A credential as the keystore holds it: its information (user or device), certificate,
    /// protected private key and the details kept beside them. Base of the user and device
    /// credentials.
    /// </summary>
    internal abstract class AldetixCredentialImpl : IAldetixCredentialInfo
    {
        private readonly AldetixCredentialInfo _aldetixCredentialInfo;
        private P7C _publicCertificate;
        private ProtectedPrivateKeySet _protectedPrivateKeys;
        private byte[] _salt;
        private DateTime _notBefore;
        private DateTime _notAfter;
        private string _legalName;
        private string _serialNumber;
        private byte[] _sha1fingerprint;
        private byte[] _integrityValue;
        private DateTime _creationDate;
        private bool _isDeleted;
        private bool _isAdded;
        private AldetixCredentialRequest _request;

        protected AldetixCredentialImpl(AldetixCredentialInfo aldetixCredentialInfo, CredentialRequestParameters credentialParameters)
        {
            _aldetixCredentialInfo = aldetixCredentialInfo;
            _publicCertificate = credentialParameters.PublicCertificate;
            _protectedPrivateKeys = new ProtectedPrivateKeySet(credentialParameters.ProtectedPrivateKey);
            _salt = credentialParameters.Salt;
            _notBefore = credentialParameters.NotBefore;
            _notAfter = credentialParameters.NotAfter;
            _legalName = credentialParameters.LegalName;
            _serialNumber = credentialParameters.SerialNumber;
            _sha1fingerprint = credentialParameters.Sha1fingerprint;
            _integrityValue = credentialParameters.IntegrityValue;
            _creationDate = credentialParameters.CreationDate;
        }

        /// <summary>Standard separator used between field values in ToString methods.</summary>
        protected string Seperator { get { return "; "; } }

        protected AldetixCredentialInfo AldetixCredentialInfo { get { return _aldetixCredentialInfo; } }

        public string Alias { get { return _aldetixCredentialInfo.Alias; } }

        public string OrganisationAbn { get { return _aldetixCredentialInfo.OrganisationAbn; } }

        public XmlNode CredentialExtensions { get { return _aldetixCredentialInfo.CredentialExtensions; } }

        public CredentialType CredentialType { get { return _aldetixCredentialInfo.CredentialType; } }

        public P7C PublicCertificate { get { return _publicCertificate; } }

        /// <summary>The key as stored (Original) and as changed since (Current).</summary>
        public ProtectedPrivateKeySet ProtectedPrivateKeys { get { return _protectedPrivateKeys; } }

        public byte[] Salt { get { return _salt; } }

        public DateTime NotBefore { get { return _notBefore; } }

        public DateTime NotAfter { get { return _notAfter; } }

        public string LegalName { get { return _legalName; } }

        public string SerialNumber { get { return _serialNumber; } }

        public byte[] Sha1fingerprint { get { return _sha1fingerprint; } }

        /// <summary>Null until the credential is next written, after any change of its key.</summary>
        public byte[] IntegrityValue { get { return _integrityValue; } }

        public DateTime CreationDate { get { return _creationDate; } }

        /// <summary>Marked for deletion; dropped from the file when the store is next saved.</summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { _isDeleted = value; }
        }

        /// <summary>Copied in from another keystore rather than read from this one.</summary>
        public bool IsAdded
        {
            get { return _isAdded; }
            set { _isAdded = value; }
        }

        /// <summary>Read from this keystore, not copied in.</summary>
        public bool IsOriginal { get { return !_isAdded; } }

        /// <summary>Now is within the certificate's validity.</summary>
        public bool IsValid
        {
            get
            {
                DateTime now = DateTime.Now;
                return now >= NotBefore && now <= NotAfter;
            }
        }

        /// <summary>The renewal request made for this credential, if any.</summary>
        public AldetixCredentialRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        /// <summary>True when the password opens the current private key.</summary>
        public bool IsCorrectPassword(SecureString password)
        {
            try
            {
                SecurePasswordOperations.DecryptPrivateKey(ProtectedPrivateKeys.Current.EncryptedPrivateKeyInfo, password);
                return true;
            }
            catch (Exception)
            {
                // a wrong password mostly fails the padding (IncorrectPasswordException), now and
                // then it decrypts to bytes that are no key
                return false;
            }
        }

        /// <summary>
        /// Protects the private key with the new password instead of the old one. The stored key
        /// stays as it was until Save.
        /// </summary>
        public void ChangePassword(SecureString oldPassword, SecureString newPassword)
        {
            AsymmetricKeyParameter key = SecurePasswordOperations.DecryptPrivateKey(ProtectedPrivateKeys.Current.EncryptedPrivateKeyInfo, oldPassword);
            P8 current = new P8(Util.ConvertToP8(SecurePasswordOperations.EncryptPrivateKey(key, newPassword, Salt)));
            _protectedPrivateKeys = new ProtectedPrivateKeySet(ProtectedPrivateKeys.Original, current);
            _integrityValue = null;
        }

        /// <summary>Makes the current private key the one that is stored.</summary>
        public void Save()
        {
            ProtectedPrivateKeys.Save();
        }

        public override string ToString()
        {
            return "Alias=" + Alias + Seperator +
                   "OrganisationAbn=" + OrganisationAbn + Seperator +
                   "CredentialType=" + CredentialType + Seperator +
                   "LegalName=" + LegalName + Seperator +
                   "SerialNumber=" + SerialNumber + Seperator +
                   "NotBefore=" + NotBefore + Seperator +
                   "NotAfter=" + NotAfter + Seperator;
        }

        /// <summary>A new key and certificate request for the renewal of this credential.</summary>
        public abstract CredentialRequestParameters GenerateRequestParameters(SecureString password);

        /// <summary>A copy of this credential, with its current private key.</summary>
        public abstract AldetixCredentialImpl Copy();

        /// <summary>This credential with the certificate and key of a renewal.</summary>
        public abstract AldetixCredentialImpl CopyWith(CredentialRequestParameters credentialParameters);

        /// <summary>The public details of this credential.</summary>
        public abstract AldetixCredential ExtractPublicDetails();
    }
}
