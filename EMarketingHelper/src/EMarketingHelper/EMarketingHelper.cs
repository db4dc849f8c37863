/*
 * Declares shared types for the namespace: a parameterless void delegate, a three-value
 * SelectionType enum, and an internal Gui struct of public string fields plus an int port.
 */
using System.Xml.Serialization;
using System.Web.Services;
using System.CodeDom.Compiler;


namespace EMarketingHelper {
    /// <remarks/>
    public delegate void mailsent();

    /// <remarks/>
    public enum SelectionType {
        /// <remarks/>
        Text = 0,

        /// <remarks/>
        Control = 1,

        /// <remarks/>
        None = 2,
    }
    internal struct Gui {
        public string senderName;
        public string senderEmail;
        public string Subject;
        public string Body;
        public string server;
        public int port;
        public string username;
        public string password;
    }
}
