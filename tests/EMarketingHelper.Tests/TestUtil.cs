using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace EMarketingHelper.Tests
{
    /// <summary>
    /// Pumps WinForms messages for tests and closes the modal boxes that a step opens.
    /// </summary>
    static class TestUtil
    {
        /// <summary>
        /// Pumps messages until the condition holds or the time runs out; returns the condition.
        /// </summary>
        public static bool Pump(Func<bool> until, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!until() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return until();
        }

        /// <summary>
        /// Runs the step while a timer closes every form that opens on top of the given ones
        /// (message boxes, dialogs); returns the captions of the closed forms, in order.
        /// </summary>
        public static string CloseModals(Action step, params Form[] keep)
        {
            string closed = "";
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (Array.IndexOf(keep, f) < 0 && f.Visible)
                    {
                        closed += f.Text + "|";
                        f.Close();
                        break;
                    }
                }
            };
            t.Start();
            try { step(); }
            finally { t.Stop(); t.Dispose(); }
            return closed;
        }

        /// <summary>
        /// Writes a small PNG picture of the given name in the temp folder and returns its path.
        /// </summary>
        public static string Picture(string name)
        {
            string f = Path.Combine(Path.GetTempPath(), name);
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(4, 4))
                b.Save(f, System.Drawing.Imaging.ImageFormat.Png);
            return f;
        }
    }

    /// <summary>
    /// While it is in use, requests to the given hosts fail as on a network error; the others
    /// still reach the internet stand-in.
    /// </summary>
    sealed class Offline : IWebProxy, IDisposable
    {
        readonly IWebProxy before = WebRequest.DefaultWebProxy;
        readonly string[] hosts;

        public Offline(params string[] hosts)
        {
            this.hosts = hosts;
            WebRequest.DefaultWebProxy = this;
        }

        public Uri GetProxy(Uri u)
        {
            return Array.IndexOf(hosts, u.Host) >= 0 ? new Uri("http://127.0.0.1:1/") : before.GetProxy(u);
        }

        public bool IsBypassed(Uri u) { return false; }
        public ICredentials Credentials { get; set; }
        public void Dispose() { WebRequest.DefaultWebProxy = before; }
    }
}
