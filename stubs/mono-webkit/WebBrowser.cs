// Stand-in for a browser engine behind Mono's System.Windows.Forms.WebBrowser. Mono loads the
// assembly "mono-webkit" (type Mono.WebKit.WebBrowser) when MONO_BROWSER_ENGINE=webkit. Each
// navigation fetches the page over HTTP (HttpWebRequest, so the http_proxy setting applies), follows
// redirects, stores every Set-Cookie in the WinINet cookie store stand-in (libwininet.so) and keeps
// the document's URL, body HTML and body style. No script, no rendering. Members that Windows Forms
// and the programs never reach throw NotSupportedException.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67
namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private const uint INTERNET_COOKIE_HTTPONLY = 0x2000;
        private Document document;
        private bool loading;
        private IntPtr handle;
        private int serial;

        // The store built beside this assembly; the programs reach the same loaded library as
        // wininet.dll through the dllmap in their config.
        [DllImport("libwininet.so", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
        private static extern bool InternetSetCookieW(string url, string cookieName, string cookieData);

        [DllImport("libwininet.so", CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
        private static extern bool InternetGetCookieExW(string url, string cookieName, StringBuilder cookieData, ref uint size, uint flags, IntPtr reserved);

        /// <summary>"n1=v1; n2=v2" for the URL from the cookie store, or null when it has none.</summary>
        internal static string GetCookies(string url, uint flags)
        {
            uint size = 0;
            if (!InternetGetCookieExW(url, null, null, ref size, flags, IntPtr.Zero)) return null;
            StringBuilder data = new StringBuilder((int)++size);
            return InternetGetCookieExW(url, null, data, ref size, flags, IntPtr.Zero) ? data.ToString() : null;
        }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;

        // Called by the control as it is built, shown, hidden, sized, focused and disposed.
        public bool Load(IntPtr handle, int width, int height) { this.handle = handle; return true; }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Shutdown() { serial++; }

        public IDocument Document { get { return document; } }
        public INavigation Navigation { get { return this; } }

        /// <summary>
        /// Starts a navigation: Navigating is raised now; the page is fetched on a worker thread and the
        /// document is swapped in on the caller's (UI) thread, raising Navigated and DocumentCompleted.
        /// A later navigation supersedes one still loading.
        /// </summary>
        public void Go(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) uri = new Uri("http://" + url);
            int id = ++serial;
            SynchronizationContext ui = SynchronizationContext.Current ?? new SynchronizationContext();
            loading = true;
            LoadStarted?.Invoke(this, new LoadStartedEventArgs(uri.AbsoluteUri, null));
            ThreadPool.QueueUserWorkItem(delegate
            {
                Document doc = Fetch(uri);
                ui.Post(delegate
                {
                    if (id != serial) return;
                    loading = false;
                    document = doc;
                    LoadCommited?.Invoke(this, new LoadCommitedEventArgs(doc.Url));
                    LoadFinished?.Invoke(this, new LoadFinishedEventArgs(doc.Url));
                }, null);
            });
        }

        private static Document Fetch(Uri uri)
        {
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return new Document(uri.AbsoluteUri, "");
            try
            {
                for (int hop = 0; ; hop++)
                {
                    // The hosts behind the proxy speak no TLS, so an https page is asked of the proxy
                    // as plain HTTP (same host and path); the document keeps its https URL.
                    bool plain = uri.Scheme == Uri.UriSchemeHttps && WebRequest.DefaultWebProxy?.IsBypassed(uri) == false;
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(plain ? new UriBuilder(uri) { Scheme = "http", Port = uri.IsDefaultPort ? -1 : uri.Port }.Uri : uri);
                    request.AllowAutoRedirect = false;
                    request.KeepAlive = false;   // a new connection to the proxy each time: a kept one may be closed under the next request
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)";
                    string cookie = GetCookies(uri.AbsoluteUri, INTERNET_COOKIE_HTTPONLY);
                    if (cookie != null) request.Headers[HttpRequestHeader.Cookie] = cookie;
                    HttpWebResponse response;
                    try { response = (HttpWebResponse)request.GetResponse(); }
                    catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
                    using (response)
                    {
                        // The Set-Cookie lines arrive joined by commas; a comma inside an expires date
                        // is not followed by "name=".
                        foreach (string setCookie in Regex.Split(response.Headers["Set-Cookie"] ?? "", @",(?=\s*[^;,=\s]+=)"))
                            if (setCookie.Trim() != "") InternetSetCookieW(uri.AbsoluteUri, null, setCookie);
                        string location = response.Headers[HttpResponseHeader.Location];
                        int status = (int)response.StatusCode;
                        if (status >= 300 && status < 400 && location != null && hop < 20)
                        {
                            uri = new Uri(uri, location);
                            continue;
                        }
                        Match charset = Regex.Match(response.ContentType ?? "", @"charset\s*=\s*""?([\w.:-]+)", RegexOptions.IgnoreCase);
                        Encoding encoding = Encoding.UTF8;
                        try { if (charset.Success) encoding = Encoding.GetEncoding(charset.Groups[1].Value); }
                        catch (ArgumentException) { }
                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                            return new Document(uri.AbsoluteUri, reader.ReadToEnd());
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A page that cannot be reached shows an error text, as a browser does.
                return new Document(uri.AbsoluteUri, "<html><body>" + WebUtility.HtmlEncode(ex.Message) + "</body></html>");
            }
        }

        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
        public bool Initialized { get { throw new NotSupportedException(); } }
        public bool Offline { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public IWindow Window { get { throw new NotSupportedException(); } }
        public bool Back() { throw new NotSupportedException(); }
        public bool Forward() { throw new NotSupportedException(); }
        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Go(string url, LoadFlags flags) { throw new NotSupportedException(); }
        public void Home() { throw new NotSupportedException(); }
        // Mono's WebBrowser drops its document whenever it is refreshed, and it is refreshed at each
        // change of Enabled: when a modal dialog disables the form and when the dialog closes. It takes
        // a document back only from a finished load, which raises DocumentCompleted and would run the
        // page's handlers again (a licence refusal under its own dialog, the category pickers reset).
        // A refresh on Windows raises no page events: the page shown stays, and the control is told
        // that its document is ready again. A page still loading brings its own document.
        public void Reload() { throw new NotSupportedException(); }
        public void Reload(ReloadOption option)
        {
            System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(handle);
            if (document != null && !loading && control != null)
                typeof(System.Windows.Forms.WebBrowserBase).GetField("documentReady", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, true);
        }
        public void Stop() { throw new NotSupportedException(); }
        public bool CanGoBack { get { throw new NotSupportedException(); } }
        public bool CanGoForward { get { throw new NotSupportedException(); } }
        public int HistoryCount { get { throw new NotSupportedException(); } }
    }
}
