// Stand-in for the browser engine that Mono's System.Windows.Forms.WebBrowser loads when
// MONO_BROWSER_ENGINE=webkit (an assembly named mono-webkit with type Mono.WebKit.WebBrowser).
// It draws nothing: it holds the browser's document as HTML text, loads file: URLs, raises the
// load events the control turns into Navigating/Navigated/DocumentCompleted, and raises the
// document's Click when the control it was loaded into is clicked.
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        internal string html = "";
        internal string url = "about:blank";
        internal Node doc;

        public WebBrowser()
        {
            doc = new Node(this, -1);
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            Control c = Control.FromHandle(handle);
            if (c != null)
            {
                c.Click += delegate
                {
                    if (MouseClick != null) MouseClick(this, new NodeEventArgs(doc));
                    doc.OnClick();
                };
            }
            return true;
        }

        // Loads a new document and raises the load events in the order a browser does. They are
        // raised at once, so the control's Document is there as soon as DocumentText is set. As in
        // a browser, each load makes a new document: handlers on the old one get no more events.
        internal void Show(string text, string u)
        {
            if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(u, ""));
            doc = new Node(this, -1);
            html = text;
            url = u;
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(u));
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(u));
        }

        // Navigation: a file: URL or a path is read from disk (Mono keeps a "#fragment" of a path
        // inside the path, so it is cut off when no such file exists); other addresses load empty.
        public void Go(string u)
        {
            Uri uri;
            if (!Uri.TryCreate(u, UriKind.Absolute, out uri))
                Uri.TryCreate(Path.Combine(Environment.CurrentDirectory, u), UriKind.Absolute, out uri);
            string text = "";
            if (uri != null && uri.IsFile)
            {
                string p = uri.LocalPath;
                if (!File.Exists(p) && p.Contains("#")) p = p.Substring(0, p.LastIndexOf('#'));
                if (File.Exists(p)) text = File.ReadAllText(p);
            }
            Show(text, uri != null ? uri.AbsoluteUri : "about:blank");
        }

        public void Go(string u, LoadFlags flags) { Go(u); }
        public void Reload() { Reload(ReloadOption.None); }

        public void Reload(ReloadOption option)
        {
            if (url.StartsWith("file:")) Go(url);
            else Show(html, url);
        }

        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }
        public void Stop() { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        // The control calls Render(byte[]) from its own LoadFinished handler, so none raise events.
        public void Render(byte[] data) { html = Encoding.UTF8.GetString(data); }
        public void Render(string html) { this.html = html; }
        public void Render(string html, string uri, string contentType) { this.html = html; url = uri; }

        public void Activate() { }
        public void Deactivate() { }
        public void ExecuteScript(string script) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public IDocument Document { get { return doc; } }
        public bool Initialized { get { return true; } }
        public INavigation Navigation { get { return this; } }
        public bool Offline { get; set; }
        public IWindow Window { get { return null; } }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown,
            MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }
}
