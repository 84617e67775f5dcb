/*
 * Wraps a Google Documents List service for uploading files. Login builds a new service with the
 * given credentials, routes it through the system proxy when that proxy differs from the feed
 * address, and runs a one-entry query so that bad credentials or a dead connection show up at
 * once. Only a successful query sets loggedIn. HandleUpload refuses to run until then and returns
 * the uploaded entry, or null after showing a message. Logout and every failed login clear both
 * the service and the flag together.
 */
using System;
using System.Windows;
using System.Net;
using Google.GData.Client;
using Google.GData.Documents;
using Google.GData.Extensions;

namespace AccountingProject.Integrations.Google
{
    class GoogleDocs
    {
        DocumentsService service;
        /// <summary>
        /// Set only after the test query in Login succeeds; HandleUpload checks this flag rather
        /// than the service field.
        /// </summary>
        bool loggedIn = false;

        public bool Login(string username, string password)
        {
            try
            {
                service = new DocumentsService("DocListUploader");
                ((GDataRequestFactory)service.RequestFactory).KeepAlive = false;
                service.setUserCredentials(username, password);
                DocumentsListQuery query = new DocumentsListQuery();
                // One entry is enough, because the query only proves that credentials and
                // connection work and its feed is never read.
                query.NumberToRetrieve = 1;
                // check for proxy server and default credentials
                if (WebRequest.DefaultWebProxy.GetProxy((System.Uri)query.Uri).ToString() != query.Uri.ToString())
                {
                    // proxy access should be detected by VS unless wininet is not picked up
                    WebProxy wp = new WebProxy(WebRequest.DefaultWebProxy.GetProxy((System.Uri)query.Uri));
                    // The proxy is given the current Windows user's credentials.
                    wp.UseDefaultCredentials = true;
                    ((GDataRequestFactory)service.RequestFactory).Proxy = wp;
                }
                // Any authentication or network failure from this query falls into the catch
                // blocks below, which reset the state.
                DocumentsFeed feed = service.Query(query);
                loggedIn = true;
                return true;
            }
            catch (AuthenticationException)
            {
                Message.ShowInfo("Authentication error, please make sure your Google credentials are recorded correctly under the preferences");
                loggedIn = false;
                service = null;
                return false;
            }
            catch (Exception ex)
            {
                Message.Show("Error while logging in to Google, check internet connection", ex.Message);
                loggedIn = false;
                service = null;
                return false;
            }
        }

        public void Logout()
        {
            loggedIn = false;
            service = null;
        }

        public DocumentEntry HandleUpload(string file)
        {
            if (!loggedIn)
            {
                Message.Show("Please log in before uploading documents", "Upload Error"); return null;
            }
            try
            {
                return service.UploadDocument(file, null);
            }
            catch (ArgumentException)
            {
                // An ArgumentException from the upload is reported as an unsupported file type,
                // while other errors show their own message.
                Message.ShowInfo("Upload Error", "Error: unable to upload the file: '" + file +
                    "'. It is not one of the valid types.");
                return null;
            }
            catch (Exception ex)
            {
                Message.Show("Upload Error", "Error: unable to upload the file: '" + file + "'. " + ex.Message);
                return null;
            }
        }
    }
}
