// Stand-in for a browser engine's DOM (Mono.WebBrowser.DOM): the document and its elements, read
// from and written into the HTML text the engine holds. An element is the tag that starts at a
// place in that text; its content runs to the matching close tag. No layout, no scripts.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    class Node : IDocument, IElement
    {
        static readonly Regex Open = new Regex(@"\G<([A-Za-z][\w:-]*)[^>]*?(/?)>");
        static readonly Regex AnyOpen = new Regex(@"<[A-Za-z]");
        static readonly string[] Void = { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "wbr" };

        WebBrowser b;
        int at; // where the element's "<" is in the text; -1 for the document, which is all of it

        public Node(WebBrowser b, int at)
        {
            this.b = b;
            this.at = at;
        }

        // Start and end of the content, and end of the element.
        int[] Range()
        {
            string h = b.html;
            if (at < 0) return new[] { 0, h.Length, h.Length };
            Match m = Open.Match(h, Math.Min(at, h.Length));
            if (!m.Success) return new[] { at + 1, at + 1, at + 1 };
            int i = at + m.Length;
            string t = m.Groups[1].Value;
            if (m.Groups[2].Length > 0 || Array.IndexOf(Void, t.ToLowerInvariant()) >= 0) return new[] { i, i, i };
            int depth = 1;
            foreach (Match c in new Regex(@"<(/?)" + Regex.Escape(t) + @"\b[^>]*>", RegexOptions.IgnoreCase).Matches(h, i))
            {
                if (c.Groups[1].Length == 0) depth++;
                else if (--depth == 0) return new[] { i, c.Index, c.Index + c.Length };
            }
            return new[] { i, h.Length, h.Length };
        }

        internal void OnClick()
        {
            if (Click != null) Click(this, new NodeEventArgs(this));
        }

        public string InnerHTML
        {
            get { int[] r = Range(); return b.html.Substring(r[0], r[1] - r[0]); }
            set { int[] r = Range(); b.html = b.html.Substring(0, r[0]) + value + b.html.Substring(r[1]); }
        }

        // Setting the document's own OuterHTML is how the control sets DocumentText: a new load.
        public string OuterHTML
        {
            get { int s = Math.Max(at, 0); return b.html.Substring(s, Range()[2] - s); }
            set
            {
                if (at < 0) b.Show(value, "about:blank");
                else b.html = b.html.Substring(0, at) + value + b.html.Substring(Range()[2]);
            }
        }

        public string InnerText
        {
            get { return WebUtility.HtmlDecode(Regex.Replace(InnerHTML, @"<(script|style)\b.*?</\1\s*>|<[^>]*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase)); }
            set { InnerHTML = WebUtility.HtmlEncode(value); }
        }

        public string OuterText
        {
            get { return InnerText; }
            set { OuterHTML = WebUtility.HtmlEncode(value); }
        }

        public string TagName { get { return at < 0 ? "HTML" : Open.Match(b.html, Math.Min(at, b.html.Length)).Groups[1].Value.ToUpperInvariant(); } }

        // Elements inside this one with the tag ("*": any tag).
        public IElementCollection GetElementsByTagName(string tag)
        {
            int[] r = Range();
            Elements list = new Elements();
            Regex re = tag == "*" ? AnyOpen : new Regex("<" + Regex.Escape(tag) + @"\b", RegexOptions.IgnoreCase);
            foreach (Match m in re.Matches(b.html.Substring(0, r[1]), r[0]))
                list.Add(new Node(b, m.Index));
            return list;
        }

        public IElementCollection Children
        {
            get
            {
                int[] r = Range();
                Elements list = new Elements();
                for (Match m = AnyOpen.Match(b.html, r[0]); m.Success && m.Index < r[1]; m = AnyOpen.Match(b.html, new Node(b, m.Index).Range()[2]))
                    list.Add(new Node(b, m.Index));
                return list;
            }
        }

        public IElement GetElementById(string id)
        {
            Match m = new Regex(@"<[A-Za-z][^>]*?\sid\s*=\s*[""']?" + Regex.Escape(id) + @"[""'\s/>]", RegexOptions.IgnoreCase).Match(b.html);
            return m.Success ? new Node(b, m.Index) : null;
        }

        Match Attribute(string name)
        {
            if (at < 0 || at >= b.html.Length) return Match.Empty;
            return new Regex(@"\G<[^>]*?\s" + Regex.Escape(name) + @"(\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+)))?(?=[\s/>])", RegexOptions.IgnoreCase).Match(b.html, at);
        }

        public string GetAttribute(string name)
        {
            Match m = Attribute(name);
            return WebUtility.HtmlDecode(m.Groups[3].Value + m.Groups[4].Value + m.Groups[5].Value);
        }

        public bool HasAttribute(string name) { return Attribute(name).Success; }

        public IElement Body
        {
            get
            {
                Match m = Regex.Match(b.html, @"<body\b", RegexOptions.IgnoreCase);
                return m.Success ? new Node(b, m.Index) : this;
            }
        }

        public string Title
        {
            get { return WebUtility.HtmlDecode(Regex.Match(b.html, @"<title[^>]*>(.*?)</title", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value); }
            // In this stub, setting Title is ignored; in a browser DOM, setting the document title
            // changes its title element.
            set { }
        }

        public string Url { get { return b.url; } }
        public void Write(string text) { b.html += text; }
        public IElement DocumentElement { get { return this; } }
        public IDocument Owner { get { return b.doc; } }
        public NodeType Type { get { return at < 0 ? NodeType.Document : NodeType.Element; } }
        public string LocalName { get { return TagName.ToLowerInvariant(); } }
        public IElementCollection All { get { return GetElementsByTagName("*"); } }
        /// <summary>
        /// Only elements are listed here, while a DOM's childNodes also holds text and comment
        /// nodes.
        /// </summary>
        public INodeList ChildNodes { get { return Children; } }
        public IElementCollection Anchors { get { return GetElementsByTagName("a"); } }
        public IElementCollection Links { get { return GetElementsByTagName("a"); } }
        public IElementCollection Forms { get { return GetElementsByTagName("form"); } }
        public IElementCollection Images { get { return GetElementsByTagName("img"); } }
        public IElement Active { get { return Body; } }
        /// <summary>
        /// Without layout, this stub returns the body for any point; a browser returns the element
        /// under that point.
        /// </summary>
        public IElement GetElement(int x, int y) { return Body; }

        public override bool Equals(object obj)
        {
            Node n = obj as Node;
            return n != null && n.b == b && n.at == at;
        }

        public override int GetHashCode() { return b.GetHashCode() ^ at; }

        // Nothing else is kept or computed.
        public IAttribute CreateAttribute(string name) { return null; }
        /// <summary>
        /// Returns null in this stub; a browser DOM returns a new element with the given tag.
        /// </summary>
        public IElement CreateElement(string tagName) { return null; }
        public string InvokeScript(string script) { return null; }
        public INode AppendChild(INode child) { return null; }
        public IElement AppendChild(IElement child) { return null; }
        public INode InsertBefore(INode newChild, INode refChild) { return null; }
        public INode RemoveChild(INode child) { return null; }
        public INode ReplaceChild(INode newChild, INode oldChild) { return null; }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { }
        /// <summary>
        /// This stub ignores the call, so GetAttribute never sees the value; a DOM adds or replaces
        /// the attribute.
        /// </summary>
        public void SetAttribute(string name, string value) { }
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public IAttributeCollection Attributes { get { return null; } }
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public INode Next { get { return null; } }
        /// <summary>
        /// Tree links are null in this stub, whereas a DOM gives the neighbouring nodes.
        /// </summary>
        public INode Parent { get { return null; } }
        public INode Previous { get { return null; } }
        public string Value { get { return null; } set { } }
        public IElementCollection Applets { get { return new Elements(); } }
        public IDocumentType DocType { get { return null; } }
        public IDOMImplementation Implementation { get { return null; } }
        public IStylesheetList Stylesheets { get { return null; } }
        public IWindow Window { get { return null; } }
        public string Domain { get { return ""; } }
        public string ActiveLinkColor { get; set; }
        public string BackColor { get; set; }
        public string Background { get; set; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public string ForeColor { get; set; }
        public string LinkColor { get; set; }
        public string VisitedLinkColor { get; set; }
        public Stream ContentStream { get { return null; } }
        public bool Disabled { get; set; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        /// <summary>
        /// Sizes are always 0 here because nothing is laid out.
        /// </summary>
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public IElement OffsetParent { get { return null; } }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter,
            MouseLeave, MouseMove, MouseOver, MouseUp, OnBlur, OnFocus;
        public event EventHandler LoadStopped;
    }

    class Elements : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int i] { get { return (IElement)this[i]; } set { this[i] = value; } }
        INode INodeList.this[int i] { get { return (INode)this[i]; } set { this[i] = value; } }
    }
}
