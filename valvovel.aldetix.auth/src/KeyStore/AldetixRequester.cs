using System;
using System.Collections.Generic;
using System.Security;
using Common.Logging;
using valvovel.aldetix.auth.CryptoOps;

namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Renews credentials with the credential server: builds the signed request, sends it
    /// (subclasses choose how), and stores the certificate that comes back in the keystore.
    /// The server and the way to it come from the current profile of the preferences.
    /// </summary>
    internal abstract class AldetixRequester
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        private readonly ISerializableStoreExt _store;
        private readonly List<AldetixCredentialRequest> _requests = new List<AldetixCredentialRequest>();

        protected AldetixRequester(ISerializableStoreExt store)
        {
            _store = store;
        }

        /// <summary>Sends the request data to the server and returns its answer.</summary>
        protected abstract string Send(string alias, string data);

        private Cfg.AldetixRequester Settings
        {
            get { return _store.Config.Current.AldetixRequester; }
        }

        protected string SendEndPoint { get { return Settings.sendEndpoint; } }

        protected bool ProxyExists { get { return !String.IsNullOrEmpty(Settings.proxyHost); } }

        protected string ProxyHost { get { return Settings.proxyHost; } }

        protected int ProxyPort { get { return Settings.proxyPort; } }

        protected bool ProxyPortSpecified { get { return Settings.proxyPortSpecified; } }

        protected string ProxyUsername { get { return Settings.proxyAuthenticationUsername; } }

        protected string ProxyPassword { get { return Settings.proxyAuthenticationPassword; } }

        protected TimeSpan Timeout { get { return TimeSpan.FromSeconds(Settings.timeoutSeconds); } }

        /// <summary>
        /// Renews the credential, once per load of the store. A failure (no server, an error
        /// answer) is logged and leaves the credential as it was, so the caller carries on with
        /// it.
        /// </summary>
        public void NewRequest(AldetixCredentialImpl aldetixCredential, SecureString password)
        {
            AldetixCredentialRequest request;
            lock (_requests)
            {
                if (aldetixCredential.Request != null)
                {
                    return;
                }
                request = new AldetixCredentialRequest(aldetixCredential, password);
                _requests.Add(request);
            }
            try
            {
                string data = request.GenerateSendData();
                request.Status = AldetixCredentialRequest.eStatus.Sent;
                string answer = Send(request.Alias, data);
                request.Status = AldetixCredentialRequest.eStatus.Received;
                CredentialRequestResponseData response = new CredentialRequestResponseData(answer);
                if (!response.IsValid)
                {
                    request.Status = AldetixCredentialRequest.eStatus.ReceiveError;
                    _log.Error(m => m("Renewal of {0} refused: {1} {2}", request.Alias, response.ErrorId, response.ErrorMessage));
                    return;
                }
                request.ProcessReceiveData(response);
                request.Status = AldetixCredentialRequest.eStatus.PendingSave;
                // the credential as loaded is written with the renewed one in its place
                _store.SaveLastLoaded();
                _log.Info(m => m("Credential {0} renewed.", request.Alias));
            }
            catch (Exception e)
            {
                request.Status = AldetixCredentialRequest.eStatus.ReceiveError;
                _log.Error(m => m("Renewal of {0} failed: {1}", request.Alias, e.Message), e);
            }
        }

        /// <summary>The requests made since the store was loaded, with their status.</summary>
        public string[] GetStatusInfo()
        {
            lock (_requests)
            {
                return _requests.ConvertAll(r => r.ToString()).ToArray();
            }
        }

        /// <summary>Forgets the requests, when the store is loaded again.</summary>
        public void Clear()
        {
            lock (_requests)
            {
                _requests.Clear();
            }
        }
    }
}
