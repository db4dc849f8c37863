using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace EMarketingHelper.Utils
{
    /// <summary>
    /// One address of the site, as the Sitemap Generator stores it in its database. The crawl
    /// takes the Queued ones and marks them Indexed (or Error); the writer writes the Indexed ones
    /// and marks them Written. The database queries read _status and _path by name.
    /// </summary>
    public class URL
    {
        public enum Status { Queued, Indexed, Written, Error }

        private string _path;
        private Status _status = Status.Queued;

        public URL(string path)
        {
            _path = path;
        }

        public string path
        {
            get { return _path; }
        }

        public void SetIndexed()
        {
            _status = Status.Indexed;
        }

        public void SetWritten()
        {
            _status = Status.Written;
        }

        public void SetError()
        {
            _status = Status.Error;
        }
    }

    /// <summary>
    /// An address that could not be read, with the reason; one line of the error log each.
    /// </summary>
    public class ErrorURL
    {
        public string URL;
        public string msg;

        public ErrorURL(string url, string msg)
        {
            URL = url;
            this.msg = msg;
        }
    }

    public static class Methods
    {
        /// <summary>
        /// Escapes an address for the sitemap XML: &amp; ' " &lt; &gt; become entities.
        /// </summary>
        public static string EncodeURL(string url)
        {
            return SecurityElement.Escape(url);
        }

        /// <summary>
        /// A password as a tool's settings file keeps it: encrypted for the current user.
        /// </summary>
        public static string Protect(string password)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The password back from its line; a line that this user cannot decrypt (another user's,
        /// or plain text) gives an empty password, to be typed again.
        /// </summary>
        public static string Unprotect(string line)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(line), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
