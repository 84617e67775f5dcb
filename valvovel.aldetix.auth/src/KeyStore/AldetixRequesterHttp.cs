using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;


namespace valvovel.aldetix.auth.KeyStore
{
    /// <summary>
    /// Class to send a request to server and return a response using HTTP
    /// </summary>
    internal class AldetixRequesterHttp : AldetixRequester
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="store"></param>
        public AldetixRequesterHttp(ISerializableStoreExt store)
            : base(store)
        {
        }

        /// <summary>
        /// Implements send data via an http connection using post
        /// </summary>
        /// <param name="data">data to be send to the remote destination</param>
        /// <returns>data received from the remote destination</returns>
        protected override string Send(string alias, string data)
        {
            string value = null;
            string URI = SendEndPoint;
            string myProxy = ProxyHost;
            int myPort = ProxyPort;

            // This is a process-wide ServicePointManager setting. It affects every later HTTP
            // request in the process, not just this one.
            ServicePointManager.Expect100Continue = false;

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(URI);
            // Bypass settings are read from the default proxy when it is a WebProxy; on .NET it
            // never is, and the configured proxy then bypasses nothing.
            if (ProxyExists)
            {
                // Get current default proxy settings
                WebProxy current = WebRequest.DefaultWebProxy as WebProxy ?? new WebProxy();

                // Add current proxy credentials from ALDETIX configuration
                ICredentials credentials = new NetworkCredential(ProxyUsername, ProxyPassword);
                
                // Add current proxy host from ALDETIX configuration - override IE settings
                string host = myProxy;
                // Add current proxy port from ALDETIX configuration if configured - default IE settings
                if (ProxyPortSpecified)
                {
                    // The port is added only when configured, e.g. host "proxy" with port 8080
                    // gives "proxy:8080". Otherwise the host string is used as given.
                    host = host + ":" + myPort;
                }

                // Bypass settings are copied from the default proxy, so local and listed addresses
                // still skip the configured proxy.
                bool BypassProxyOnLocal = current.BypassProxyOnLocal;
                string[] BypassList = current.BypassList;

                // New proxy settings from the various settings
                WebProxy proxy = new WebProxy(host, BypassProxyOnLocal, BypassList, credentials);

                // Add new proxy settings to current request
                webRequest.Proxy = proxy;
            }
            // One value covers both the overall request and each stream read or write. Casting
            // truncates fractional milliseconds.
            webRequest.ReadWriteTimeout = webRequest.Timeout = (int)Timeout.TotalMilliseconds;
            // The connection is closed after each request rather than reused.
            webRequest.KeepAlive = false;
            webRequest.ContentType = "text/xml";
            webRequest.Method = "POST";
            Stream requestStream = webRequest.GetRequestStream();
            // The body is sent as UTF-8, while the content type names no charset.
            byte[] encodedData = Encoding.UTF8.GetBytes(data);
            requestStream.Write(encodedData, 0, encodedData.Length);
            requestStream.Close();
            // GetResponse throws WebException on error status codes, so only successful responses
            // are read here.
            HttpWebResponse pwResponse = (HttpWebResponse)webRequest.GetResponse();
            Stream responseStream = pwResponse.GetResponseStream();
            StreamReader reader = new StreamReader(responseStream);
            value = reader.ReadToEnd();
            responseStream.Close();
            reader.Close();
            pwResponse.Close();
            webRequest = null;
            pwResponse = null;

            return value;
        }
    }
}
