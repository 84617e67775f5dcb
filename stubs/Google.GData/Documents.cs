// Stand-in for the Google GData client (not served by any registry; Google has retired the
// Documents List API and ClientLogin). The service refuses every sign-in with an
// AuthenticationException, which the program reports as a login failure.
using System;
using System.Net;

namespace Google.GData.Client
{
    public class AuthenticationException : Exception
    {
        public AuthenticationException(string message) : base(message) { }
    }

    public class GDataRequestFactory
    {
        public GDataRequestFactory(string userAgent) { }
        public bool KeepAlive { get; set; } = true;
        public IWebProxy Proxy { get; set; }
    }

    public class FeedQuery
    {
        public FeedQuery(string uri) { Uri = new Uri(uri); }
        public Uri Uri { get; set; }
        public int NumberToRetrieve { get; set; }
    }

    public abstract class Service
    {
        protected Service(string applicationName)
        {
            RequestFactory = new GDataRequestFactory(applicationName);
        }
        public object RequestFactory { get; set; }
        protected string Username { get; private set; }

        public void setUserCredentials(string username, string password)
        {
            // The password is dropped and only the user name is kept, for the error message; the
            // real service keeps both to sign in with.
            Username = username;
        }

        protected void Authenticate()
        {
            throw new AuthenticationException("Google ClientLogin is no longer available for " + (Username ?? "this account"));
        }
    }
}

namespace Google.GData.Extensions
{
    public class AtomUri
    {
        readonly string uri;
        public AtomUri(string uri) { this.uri = uri; }
        public override string ToString() { return uri; }
    }
}

namespace Google.GData.Documents
{
    using Google.GData.Client;

    public class DocumentsListQuery : FeedQuery
    {
        public DocumentsListQuery() : base("https://docs.google.com/feeds/default/private/full") { }
    }

    public class DocumentEntry
    {
        public Google.GData.Extensions.AtomUri AlternateUri { get; set; }
    }

    public class DocumentsFeed
    {
    }

    public class DocumentsService : Service
    {
        public DocumentsService(string applicationName) : base(applicationName) { }

        public DocumentsFeed Query(DocumentsListQuery query)
        {
            Authenticate();
            return null;
        }

        public DocumentEntry UploadDocument(string fileName, string documentName)
        {
            Authenticate();
            return null;
        }
    }
}
