// Stand-in for the Internet Explorer automation classes (SHDocVw COM interop), which no registry
// serves: a browser window driven from code. Pages are fetched, parsed and submitted with
// AngleSharp (cookies kept, no scripts run); the document is handed out as mshtml classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AngleSharp;
using AngleSharp.Dom;

namespace SHDocVw
{
    public enum tagREADYSTATE
    {
        READYSTATE_LOADING = 1,
        READYSTATE_COMPLETE = 4
    }

    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);

    /// <summary>One browser window. Navigation runs in the background: Busy and ReadyState tell when the page is in.</summary>
    public class InternetExplorer
    {
        internal static readonly List<InternetExplorer> Open = new List<InternetExplorer>();
        readonly IBrowsingContext context = BrowsingContext.New(Configuration.Default.WithDefaultLoader().WithDefaultCookies());
        volatile bool busy;
        mshtml.HTMLDocument document;

        public InternetExplorer()
        {
            lock (Open) Open.Add(this);
        }

        public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;

        public bool Visible { get; set; }
        public bool Silent { get; set; }
        public bool Busy { get { return busy; } }
        public tagREADYSTATE ReadyState { get { return busy ? tagREADYSTATE.READYSTATE_LOADING : tagREADYSTATE.READYSTATE_COMPLETE; } }
        public object Document { get { return document; } }
        public string LocationURL { get { return document == null ? "" : document.url; } }
        public string FullName { get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer", "iexplore.exe"); } }

        public void Navigate2(ref object URL)
        {
            object missing = Type.Missing;
            Navigate2(ref URL, ref missing, ref missing, ref missing, ref missing);
        }

        /// <summary>Flags and target frame are ignored: the page always opens in this window. PostData, when given, is sent as a form post.</summary>
        public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            string url = Convert.ToString(URL);
            byte[] post = PostData as byte[];
            Load(() => post == null
                ? context.OpenAsync(url)
                : context.OpenAsync(new AngleSharp.Io.DocumentRequest(new Url(url))
                {
                    Method = AngleSharp.Io.HttpMethod.Post,
                    Body = new System.IO.MemoryStream(post),
                    MimeType = "application/x-www-form-urlencoded"
                }));
        }

        public void Quit()
        {
            lock (Open) Open.Remove(this);
            context.Dispose();
        }

        /// <summary>Starts loading a page; the window is Busy until it is in. Events go to the thread that started the load.</summary>
        internal void Load(Func<Task<IDocument>> open)
        {
            busy = true;
            SynchronizationContext caller = SynchronizationContext.Current;
            Task.Run(async () =>
            {
                IDocument page;
                try
                {
                    page = await open().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    page = await context.OpenAsync(r => r.Content("<html><body>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</body></html>")).ConfigureAwait(false);
                }
                document = new mshtml.HTMLDocument(this, page);
                busy = false;
                var handler = NavigateComplete2;
                if (handler == null) return;
                object location = page.Url;
                if (caller != null) caller.Post(_ => handler(this, ref location), null);
                else handler(this, ref location);
            });
        }
    }

    /// <summary>The browser windows open in this process.</summary>
    public class ShellWindows : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            lock (InternetExplorer.Open) return InternetExplorer.Open.ToArray().GetEnumerator();
        }
    }
}
