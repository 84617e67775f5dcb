using System;
using System.Security;
using System.Text;

using valvovel.aldetix.auth.CryptoOps;

using Common.Logging;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>Handle the credential request for each credential.</summary>
    internal class AldetixCredentialRequest
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Serialises building the request string and storing the response credential.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>The Status of the request processing.</summary>
        public enum eStatus
        {
            /// <summary>Ready for sending.</summary>
            New,
            /// <summary>Sent.</summary>
            Sent,
            /// <summary>Sent waiting for a response to be received.</summary>
            PendingReceive,
            /// <summary>Response results have been received from ALDETIX.</summary>
            Received,
            /// <summary>Response results have been saved in the credential object.</summary>
            Processed,
            /// <summary>Receiving the response failed.</summary>
            ReceiveError,
            /// <summary>Add the new credential to the store.</summary>
            PendingSave,
            /// <summary>New credential added to the store.</summary>
            Saved
        }

        private eStatus _status;
        private AldetixCredentialImpl _aldetixRequestingCredential;
        private AldetixCredentialImpl _aldetixResponseCredential;
        private SecureString _password;
        private CredentialRequestParameters _credentialRequest;
        private byte[] _cmsb64;
        private string _requestString;

        public AldetixCredentialRequest(AldetixCredentialImpl aldetixCredential, SecureString password)
        {
            this._status = eStatus.New;
            this._aldetixRequestingCredential = aldetixCredential;
            this._password = password;
            // Links the credential back to this request so that the two can be found from each
            // other.
            this._aldetixRequestingCredential.Request = this;
        }

        /// <summary>Standard separator used between field values in ToString methods.</summary>
        protected string Seperator
        {
            get { return "; "; }
        }

        /// <summary>ALias.</summary> 
        public string Alias
        {
            get { return AldetixRequestingCredential.Alias; }
        }

        /// <summary>Processing status.</summary>
        public eStatus Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        private SecureString Password
        {
            get { return this._password; }
        }

        private AldetixCredentialImpl AldetixRequestingCredential
        {
            get { return this._aldetixRequestingCredential; }
        }

        /// <summary> The aldetix credential returned when the response message is received from aldetix.</summary>
        public AldetixCredentialImpl AldetixResponseCredential
        {
            get { return this._aldetixResponseCredential; }
        }

        /// <summary>
        /// Built on first use from the password; ProcessReceiveData clears it afterwards, so a
        /// later read builds it again.
        /// </summary>
        private CredentialRequestParameters CredentialRequest
        {
            get
            {
                if (this._credentialRequest == null)
                {
                    this._credentialRequest =
                        this._aldetixRequestingCredential.GenerateRequestParameters(Password);
                }
                return this._credentialRequest;
            }
        }

        /// <summary>
        /// Cached after first use, so GenerateReceiveData reuses the same signed request even after
        /// the password has been dropped.
        /// </summary>
        private byte[] CmsB64
        {
            get
            {
                if (this._cmsb64 == null)
                {
                    this._cmsb64 = RequestOperations.GenerateCmsb64Request(CredentialRequest,
                        this._aldetixRequestingCredential.PublicCertificate.CertificateCollection,
                        this._aldetixRequestingCredential.ProtectedPrivateKeys.Current.EncryptedPrivateKeyInfo,
                       Password);
                }
                return this._cmsb64;
            }

        }

        /// <summary>Text version of message.</summary>
        public override string ToString()
        {
            return "Alias=" + Alias + Seperator +
                "Status=" + Status + Seperator;
        }

        /// <summary>Generate the request in the correct format to send to ALDETIX.</summary>
        public string GenerateSendData()
        {
            if (this._requestString == null)
            {
                lock (this._syncRoot)
                {
                    // The credential type goes in as the first character of its enum name.
                    this._requestString = CredentialRequest.GenerateSendData(Alias,
                                                                             _aldetixRequestingCredential.CredentialType.
                                                                                 ToString()[0].ToString(),
                                                                             CmsB64);
                    // After this, building CredentialRequest or CmsB64 again has no password, so
                    // both must already be cached.
                    this._password = null; // no longer needed
                    _log.Info(m=>m("Request string generated."));
                }
            }
            return this._requestString;
        }

        /// <summary>Process a response from ALDETIX.</summary>
        public void ProcessReceiveData(CredentialRequestResponseData data)
        {
            // Response data is set before the lock is taken; the copy made inside the lock reads
            // the request that was just updated.
            this.CredentialRequest.SetResponseData(data);
            lock (this._syncRoot)
            {
                this._aldetixResponseCredential =
                    this._aldetixRequestingCredential.CopyWith(CredentialRequest);
                this._credentialRequest = null;
            }
        }

        /// <summary>Create a response to ALDETIX in P7C base64 encoding.</summary>
        public string GenerateReceiveData()
        {
            byte[] buffer = RequestOperations.GenerateP7cb64(CmsB64);
            String sent = null;
            if (buffer != null)
            {
                // Null when no P7C was produced; otherwise the base64 bytes are turned into an
                // ASCII string.
                sent = Encoding.ASCII.GetString(buffer);
            }
            return sent;
        }
    }
}
