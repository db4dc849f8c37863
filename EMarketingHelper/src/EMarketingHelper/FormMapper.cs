/*
 * Crawls a web site from startURL and writes the pages it finds into sitemap files, using a db4o
 * object server as the shared queue between a crawling thread and a writing thread.
 * timerStarting_Tick fires once, clears old output, opens the database and the SitemapWriter,
 * seeds the start URL, opens one client per thread and starts both threads. CrawlSite fetches URLs
 * in Queued status, queues each new internal link and marks the page Indexed or in error.
 * WriteSitemap picks up Indexed URLs, marks them Written and writes an entry for each.
 * timerCounters shows the shared counters and disposes the control once nothing is queued or
 * indexed, and Dispose runs FormMapper_FormClosing, which stops the threads, writes the error log
 * and index, and removes the database.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;

using Db4objects.Db4o;
using Db4objects.Db4o.Config;
using Db4objects.Db4o.Query;
using Db4objects.Db4o.IO;

namespace EMarketingHelper
{
    public partial class FormMapper : UserControl
    {
        /// <summary>
        /// Crawl root: only links beginning with it are queued. With substitution on, found links
        /// that begin with replacementURL are rewritten to startURL, and written paths get
        /// replacementURL back in place of startURL.
        /// </summary>
        public string startURL;
        public string replacementURL;

        /// <summary>
        /// Output path. "_index_" is inserted four characters before its end, so "sitemap.xml"
        /// becomes "sitemap_index_.xml"; this assumes a four-character extension such as ".xml".
        /// </summary>
        public string sitemapfile;
        /// <summary>
        /// Set by FormMapper_FormClosing before it aborts the threads; both thread loops check it
        /// on every pass.
        /// </summary>
        public bool stop = false;

        /// <summary>
        /// Each show_ flag decides whether its field is filled in; the global_ values go to every
        /// URL except the root.
        /// </summary>
        public bool show_lastmod;
        public string global_lastmod = "";
        public bool show_changefreq;
        public string global_changefreq = "";
        public bool show_priority;
        public string global_priority = "";

        public bool use_substitution;

        /// <summary>
        /// Used instead of the global_ values when the written path equals startURL or
        /// replacementURL.
        /// </summary>
        public string base_lastmod = "";
        public string base_changefreq = "";
        public string base_priority = "";

        /// <summary>
        /// Space-separated extensions, split into ext_ignored when crawling starts; "pdf zip"
        /// excludes links ending in ".pdf" or ".zip".
        /// </summary>
        public string extensions_ignore = "";

        /// <summary>
        /// Regular expression for links to skip; an empty string turns the check off.
        /// </summary>
        public string urls_ignore = "";

        /// <summary>
        /// Milliseconds the crawler sleeps before each query; the writer sleeps this plus 300.
        /// </summary>
        public int crawl_interval = 500;

        /// <summary>
        /// Applied to every request when proxy_use is true; credentials are set only when
        /// proxy_user is not empty.
        /// </summary>
        public bool proxy_use = false;
        public bool proxy_bypasslocal = true;
        public string proxy_addr = "";
        public string proxy_user = "";
        public string proxy_passwd = "";

        public bool show_si_lastmod;
        /// <summary>
        /// When empty at index time it defaults to replacementURL or startURL and is put in front
        /// of each gzipped file name.
        /// </summary>
        public string si_baseurl = "";
        public string si_lastmod = "";
        public bool si_setcurrenttime;

        public bool ignoreHTMLcomments;

        private SitemapWriter smw;

        private Thread CrawlThread;
        private Thread WriteThread;

        /// <summary>
        /// Starts at 1 to count the start URL seeded in timerStarting_Tick, so the crawl loop's
        /// condition holds on its first pass. The counters are written by the worker threads and
        /// read by the UI timer.
        /// </summary>
        private int URLQueued = 1;
        private int URLIndexed = 0;
        private int URLWritten = 0;
        private int URLErrors = 0;

        /// <summary>
        /// Becomes true once the crawler has finished one URL, with or without error; Closable
        /// requires it.
        /// </summary>
        private bool IsClosable = false;
        /// <summary>
        /// Set by either cancel path or a failed database open; when set, the thread loops return
        /// and FormMapper_FormClosing skips index building and file cleanup.
        /// </summary>
        private bool canceled = false;

        /// <summary>
        /// Filled in by FormMapper_FormClosing and read through the properties below.
        /// </summary>
        private bool _gzipped_only = false;
        private bool _index_used = false;
        private int _num_sitemap_files = 0;

        private string[] ext_ignored;

        /// <summary>
        /// Path of the db4o file the server opens; it is deleted after the server closes.
        /// </summary>
        public string DBServerFile = "";

        public bool Canceled { get { return canceled; } }
        public bool GZippedOnly { get { return _gzipped_only; } }
        public bool SitemapIndexUsed { get { return _index_used; } }
        public int NumSitemapFiles { get { return _num_sitemap_files; } }

        /// <summary>
        /// One server with two clients: each thread uses only its own client, so they share data
        /// through commits.
        /// </summary>
        private IObjectServer DBServer;
        private Db4objects.Db4o.Config.IConfiguration DBConf;
        private IObjectContainer crawling_client;
        private IObjectContainer writing_client;

        public List<string> sitemap_files = new List<string>();

        /// <summary>
        /// Set only by the second constructor. Dispose resets its start button, and
        /// FormMapper_FormClosing adds its _list to its list view and clears its form2.
        /// </summary>
        private uSitemapGenerator wn = null;

        public FormMapper()
        {
            InitializeComponent();
        }

        public FormMapper(uSitemapGenerator wn)
        {
            this.wn = wn;
            InitializeComponent();
        }

        /// <summary>
        /// Runs once, after the designer-enabled timer's first 200 ms tick. The order matters: the
        /// threads are created before the database opens, so the closing path can test IsAlive even
        /// when the open fails.
        /// </summary>
        private void timerStarting_Tick(object sender, EventArgs e)
        {
            // Disabled first so the setup never runs twice.
            timerStarting.Enabled = false;
 
            // deleting old files
            File.Delete(sitemapfile);
            // The gzipped and index copies from an earlier run are removed too.
            File.Delete(sitemapfile + ".gz");
            File.Delete(sitemapfile.Insert(sitemapfile.Length - 4, "_index_"));
            File.Delete(sitemapfile.Insert(sitemapfile.Length - 4, "_index_") + ".gz");

            // removing the old error log
            File.Delete(sitemapfile + ".error.log");

            // configuring the Data Base
            DBConf = Db4oFactory.NewConfiguration();
            // Indexes on the two fields both threads query by: _status for each batch and _path
            // for each link found.
            DBConf.ObjectClass(typeof(EMarketingHelper.Utils.URL)).ObjectField("_status").Indexed(true);
            DBConf.ObjectClass(typeof(EMarketingHelper.Utils.URL)).ObjectField("_path").Indexed(true);
            
            DBConf.Io(new CachedIoAdapter(new RandomAccessFileAdapter(), 1024, 128));

            // creating the sitemap file and writing its header
            smw = new SitemapWriter(sitemapfile, wn);

            // Opened before the database, so on a failed open the closing path still has a writer
            // to close.
            smw.Open();

            // initializing threads
            CrawlThread = new Thread(new ThreadStart(CrawlSite));
            WriteThread = new Thread(new ThreadStart(WriteSitemap));

            // starting the Data Base server and setting the initial database
            try{
                // Port 0 opens an embedded server that clients within this process reach through
                // OpenClient.
                DBServer = Db4oFactory.OpenServer(DBConf, DBServerFile, 0);
            }catch(Exception ex){
                // Dispose runs FormMapper_FormClosing; the unstarted threads are not alive and the
                // clients are still null, so that path passes over them.
                MessageBox.Show("Internal error opening the database: " + ex.Message, "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                canceled = true;
                this.Dispose();
                return;
            }
            // RemoveEmptyEntries drops the gaps from repeated spaces, so "pdf  zip" yields two
            // entries.
            ext_ignored = extensions_ignore.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // the initial URL
            IObjectContainer _DBclient = DBServer.OpenClient(DBConf);
            _DBclient.Set(new EMarketingHelper.Utils.URL(startURL));

            // Committed and closed before the thread clients open, so both see the start URL.
            _DBclient.Commit();
            _DBclient.Close();

            // initializing clients
            crawling_client = DBServer.OpenClient(DBConf);
            // The crawler evaluates its results lazily as it walks them, while the writer's
            // snapshot fixes its set before it starts marking entries Written.
            crawling_client.Ext().Configure().Queries().EvaluationMode(QueryEvaluationMode.LAZY);
            writing_client = DBServer.OpenClient(DBConf);
            writing_client.Ext().Configure().Queries().EvaluationMode(QueryEvaluationMode.SNAPSHOT);

            // starting threads
            CrawlThread.Start();
            // Started only after both clients exist, since each thread uses its client at once.
            WriteThread.Start();

            // starting the windows timer that monitorizes thread statuses
            timerCounters.Enabled = true;
        }

        /// <summary>
        /// Each pass sleeps, queries every Queued URL and handles them in turn: fetch, strip
        /// comments if asked, extract href values, normalise them and queue the new internal ones.
        /// It returns on stop, canceled, or a query that finds nothing queued, even while URLQueued
        /// is above zero.
        /// </summary>
        private void CrawlSite()
        {
            while (URLQueued > 0)
            {
                if (stop)
                    return;

                // The pause comes between batches, not between the URLs within one batch.
                Thread.Sleep(crawl_interval);

                if (canceled)
                    return;

                // getting a queued URL
                IQuery query = crawling_client.Query();
                query.Constrain(typeof(EMarketingHelper.Utils.URL));
                query.Descend("_status").Constrain(EMarketingHelper.Utils.URL.Status.Queued).Equal();
                IObjectSet records = query.Execute();

                if (records.Count == 0)
                    return;

                // Each page ends either Indexed or in error, and both outcomes lower URLQueued by
                // one.
                foreach (EMarketingHelper.Utils.URL url in records)
                {
                    if (canceled)
                        return;

                    try
                    {
                        // getting URL content
                        HttpWebRequest http_request = WebRequest.Create(url.path) as HttpWebRequest;

                        if (proxy_use == true)
                        {
                            http_request.Proxy = new WebProxy(proxy_addr, proxy_bypasslocal);

                            if (proxy_user != "")
                            {
                                http_request.Proxy.Credentials = new NetworkCredential(proxy_user, proxy_passwd);
                            }
                        }

                        // The using block disposes the response after the whole page has been read
                        // and parsed.
                        using (HttpWebResponse http_response = http_request.GetResponse() as HttpWebResponse)
                        {
                            StreamReader strRead = new StreamReader(http_response.GetResponseStream());
                            string input = strRead.ReadToEnd();

                            // removing HTML comments
                            if (ignoreHTMLcomments)
                            {
                                // Singleline lets "." cross line breaks, so comments spanning
                                // several lines are removed, along with any CRLF pairs right after
                                // them.
                                Regex regex_html_comment = new Regex(
                                    "((<!--\\s*)" +       // match up to the opening of the comment
                                            "((?!<!--\\s*).)*" + // keep capturing characters as long as we're not *starting* another comment
                                        "(\\s*-->))(\\r\\n)*", // match up to the end of the comment -- typically the closing -->, 
                                                               // but if we're dealing with the bogus empty comment syntax: <!----->,
                                                               // then just the sequence -->
                                        RegexOptions.Singleline);
                                input = regex_html_comment.Replace(input, string.Empty);
                            }

                            // extracting internal links
                            Regex regex_href = new Regex("href\\s*=\\s*(?:(\"|')(?<1>[^(\"|')]*)(\"|')|(?<1>\\S+))");
                            // Group 1 holds a quoted value without its quotes or else a run of
                            // non-space characters; href='/a/b.html' gives "/a/b.html".
                            MatchCollection match_links = regex_href.Matches(input);
                            // Base for resolving relative links.
                            string curr_url = http_request.RequestUri.AbsoluteUri;

                            foreach (Match match_link in match_links)
                            {
                                if (canceled)
                                    return;

                                // Named group "1" is filled by whichever alternative matched.
                                string link_url = match_link.Groups["1"].Value;

                                // performing substitution if it is enabled
                                if (use_substitution && link_url.StartsWith(replacementURL))
                                    link_url = link_url.Replace(replacementURL, startURL);

                                // removing "&" alone 
                                if (link_url.StartsWith("&"))
                                    link_url = "";

                                // Strips spaces, quotes, "&" and "?" from both ends, so
                                // "page.html?" becomes "page.html".
                                link_url = link_url.Trim(" \"'&?".ToCharArray());

                                // expanding relative links
                                if (!link_url.StartsWith("http://") && !link_url.StartsWith("https://") &&
                                    !link_url.StartsWith("mailto:") && !link_url.StartsWith("ftp://") &&
                                    !link_url.StartsWith("feed:"))
                                {
                                    // A link "c.html" found on ".../a/b.html" resolves to
                                    // ".../a/c.html". A blank link resolves to the current page,
                                    // which is already stored and is not queued again. A link the
                                    // Uri constructor rejects throws, and the outer catch records
                                    // the whole page as an error.
                                    link_url = new System.Uri(new System.Uri(curr_url), link_url).AbsoluteUri;
                                }

                                // removing anchors
                                if (link_url.IndexOf("#") > 0)
                                {
                                    // Only the part before the first "#" is kept, so
                                    // "page.html#top" and "page.html" count as one URL.
                                    link_url = link_url.Substring(0, link_url.IndexOf("#"));
                                }

                                // validating URL: must be internal, valid and not ignored
                                if (link_url.StartsWith(startURL) && IsValidType(link_url) && !IgnoreURL(link_url))
                                {
                                    // validating URL: not already queued nor indexed
                                    IQuery query2 = crawling_client.Query();
                                    // Matches a stored URL in any status, so queued, indexed,
                                    // written and failed URLs are never added twice.
                                    query2.Constrain(typeof(EMarketingHelper.Utils.URL));
                                    query2.Descend("_path").Constrain(link_url);
                                    IObjectSet records2 = query2.Execute();

                                    if (records2.Count == 0)
                                    {
                                        // Not committed here; the page's commit after indexing, or
                                        // the one in the error path, stores it.
                                        crawling_client.Set(new EMarketingHelper.Utils.URL(link_url));
                                        URLQueued++;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On cancel nothing is recorded; otherwise an ErrorURL row keeps the
                        // message for the log and the URL leaves the queue. Failures while
                        // recording are swallowed so the loop goes on.
                        if (!canceled)
                        {
                            try
                            {
                                crawling_client.Set(new EMarketingHelper.Utils.ErrorURL(url.path, ex.Message));

                                url.SetError();
                                crawling_client.Set(url);

                                crawling_client.Commit();
                                URLErrors++;
                                URLQueued--;
                            }
                            catch (Exception)
                            { }
                        }
                        // Set even on errors, so a crawl in which every page fails can still
                        // close.
                        IsClosable = true;
                        continue;
                    }

                    // updating URL status
                    url.SetIndexed();
                    // The commit makes the Indexed status and any new links visible to the
                    // writer's client.
                    crawling_client.Set(url);

                    crawling_client.Commit();
                    // Counted as indexed before it leaves the queue, so the counters timer never
                    // sees both at zero while this page is still unwritten.
                    Interlocked.Increment(ref URLIndexed);
                    URLQueued--;

                    IsClosable = true;
                }
            }
        }
        /// <summary>
        /// Loops until stop or canceled is set or the thread is aborted. Each pass queries Indexed
        /// URLs, marks each Written, writes its entry, then commits once and sleeps.
        /// </summary>
        private void WriteSitemap()
        {
            while (true)
            {
                if (stop)
                    return;

                if (canceled)
                    return;

                if (URLIndexed >= 100 || URLQueued >= 0)
                {
                    // getting indexed URLs for writing
                    IQuery query = writing_client.Query();
                    query.Constrain(typeof(EMarketingHelper.Utils.URL));
                    query.Descend("_status").Constrain(EMarketingHelper.Utils.URL.Status.Indexed).Equal();
                    IObjectSet records = query.Execute();

                    string lastmod;
                    string changefreq;
                    string priority;
                    string path;

                    // writing entries
                    foreach (EMarketingHelper.Utils.URL url in records)
                    {
                        if (canceled)
                            return;

                        lastmod = "";
                        changefreq = "";
                        priority = "";
                        path = url.path;

                        // updating URL status in data base
                        url.SetWritten();
                        writing_client.Set(url);

                        // substituting
                        if (use_substitution)
                            path = path.Replace(startURL, replacementURL);

                        // setting base URL parameters
                        if (path == replacementURL || path == startURL)
                        {
                            // The root is compared in both forms since the path may or may not
                            // have been substituted; it gets the base_ values.
                            if (show_priority)
                                priority = base_priority;

                            if (show_lastmod)
                                lastmod = base_lastmod;

                            if (show_changefreq)
                                changefreq = base_changefreq;
                        }
                        else
                        {
                            // setting global parameters for normal URLs
                            if (show_priority)
                                priority = global_priority;

                            if (show_lastmod)
                                lastmod = global_lastmod;

                            if (show_changefreq)
                                changefreq = global_changefreq;
                        }

                        // Fields whose show_ flag is off are passed as empty strings.
                        smw.WriteURL(path, lastmod, changefreq, priority);

                        // Closable needs URLIndexed back at zero, so every indexed URL must pass
                        // through here, once it is written; the crawler adds to it at once.
                        URLWritten++;
                        Interlocked.Decrement(ref URLIndexed);
                    }
                }

                // One commit per pass covers every Written status set above.
                writing_client.Commit();

                // With the default interval of 500 this is 800 ms between passes.
                Thread.Sleep(crawl_interval + 300);
            }
        }
        /// <summary>
        /// canceled is set before Dispose, so the threads stop and the closing path skips index
        /// creation and cleanup.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
                canceled = true;
                this.Dispose();
        }
         /// <summary>
         /// Public entry to the same cancel path as the button.
         /// </summary>
         public void clickcancel()
        {
            canceled = true;
            this.Dispose();
        }
        /// <summary>
        /// Runs from Dispose. Steps: refresh the parent list, end both threads, close their
        /// clients, read the file list, close the writer, write the error log, build the index or
        /// clean up, then close the server and delete its file.
        /// </summary>
        private void FormMapper_FormClosing()
        {
            wn.objectListView1.AddObjects(wn._list);

            wn.form2 = null;
            // forcing threads termination (required if threads are permanently waiting)
            if(CrawlThread.IsAlive)
            {
                // Setting stop first lets a loop that is between steps return by itself.
                stop = true;
                // Abort ends threads that are still blocked, for example in a web request, and
                // Join waits for them to end before the database clients are closed under them.
                CrawlThread.Abort();
                CrawlThread.Join();
            }
            if(WriteThread.IsAlive)
            {
                stop = true;
                WriteThread.Abort();
                WriteThread.Join();
            }

            // The clients do not exist when the database server failed to open.
            if (crawling_client != null) crawling_client.Close();
            if (writing_client != null) writing_client.Close();

            // Read before Close so the counts and names reflect every file written.
            _num_sitemap_files = smw.SitemapFiles.Count;
            sitemap_files = smw.SitemapFiles;
            
            smw.Close();

            // writing error log
            WriteErrorLog();

            // writing sitemap index if it is necesarry
            if (!canceled)
            {
                string _path;

                // No URL written: every sitemap file and its .gz copy are removed.
                if (URLWritten == 0)
                {
                    // no links found, deleting only sitemap files
                    foreach (string smwsitemapfile in smw.SitemapFiles)
                    {
                        _path = smwsitemapfile;
                        File.Delete(_path);
                        File.Delete(_path + ".gz");
                    }
                }
                else
                {
                    // Several files: each plain file is deleted and only its .gz name is listed in
                    // the index.
                    if (smw.SitemapFiles.Count > 1)
                    {
                        // there are more than one sitemap file: creating a sitemap index file

                        SitemapIndexWriter siw = new SitemapIndexWriter(smw.OriginalFileName.Insert(smw.OriginalFileName.Length - 4, "_index_"));
                        // The index is named like the main file with "_index_" inserted before its
                        // extension.
                        siw.Open();
                        _index_used = true;

                        // Takes the same prefix the written URLs used.
                        if (si_baseurl == "")
                        {
                            if (use_substitution)
                            {
                                si_baseurl = replacementURL;
                            }
                            else
                            {
                                si_baseurl = startURL;
                            }
                        }

                        foreach (string smwsitemapfile in smw.SitemapFiles)
                        {
                            _path = smwsitemapfile;
                            // si_baseurl is joined to the file name directly, so it needs a
                            // trailing slash: "sitemap1.xml" in any folder becomes si_baseurl +
                            // "sitemap1.xml.gz".
                            File.Delete(_path);

                            // sitemap files are always gzipped from sitemap index file
                            siw.WriteSitemapEntry(si_baseurl + Path.GetFileName(_path + ".gz"), si_lastmod);
                        }

                        siw.Close();
                    }
                    else
                    {
                        // only one sitemap file was created, index file is not created.
                        if (new FileInfo(smw.OriginalFileName).Length > 10485760)
                        {
                            // if file size is > 10MB, keep only the gzipped file
                            File.Delete(smw.OriginalFileName);
                            // 10485760 bytes is 10 × 1024 × 1024.
                            _gzipped_only = true;
                        }
                    }
                }
            }

            // closing db4objects services
            try
            {
                    // The server is closed before its file is deleted, since the open file cannot
                    // be removed first.
                    if (DBServer != null) DBServer.Close();

                    File.Delete(DBServerFile);
            }catch(Exception ex){
                 MessageBox.Show("Internal error closing the database: " + ex.Message, "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
                
        }
        /// <summary>
        /// Writes only when errors were counted, overwriting any old log with one "url &lt;--&gt;
        /// message" line per ErrorURL. It opens its own client because both thread clients are
        /// closed by then, so the server must still be open.
        /// </summary>
        private void WriteErrorLog()
        {
            if (URLErrors > 0)
            {
                StreamWriter str_error = new StreamWriter(sitemapfile + ".error.log", false);

                IObjectContainer _DBclient = DBServer.OpenClient(DBConf);

                _DBclient.Ext().Configure().Queries().EvaluationMode(QueryEvaluationMode.SNAPSHOT);

                IQuery query = _DBclient.Query();
                query.Constrain(typeof(EMarketingHelper.Utils.ErrorURL));
                IObjectSet records = query.Execute();

                foreach (EMarketingHelper.Utils.ErrorURL url in records)
                {
                    str_error.WriteLine(url.URL + " <--> " + url.msg);
                }

                _DBclient.Close();
                str_error.Close();
            }
        }
        /// <summary>
        /// Runs on the UI thread every 500 ms; once Closable holds it disposes the control, which
        /// starts the closing path.
        /// </summary>
        private void UpdateCounters()
        {
            labelQueue.Text = URLQueued.ToString();
            labelIndexed.Text = URLIndexed.ToString();
            labelWritten.Text = URLWritten.ToString();
            labelErrors.Text = URLErrors.ToString();

            if (Closable())
            {
                this.Dispose();
            }
        }
        private bool Closable()
        {
            // Nothing queued, nothing indexed but unwritten, and at least one URL handled.
            return URLQueued == 0 && URLIndexed == 0 && IsClosable;
        }
        /// <summary>
        /// False when the URL ends in "." plus any ignored extension; with an empty list it is
        /// always true. With "pdf", "doc.pdf" fails and "doc.html" passes.
        /// </summary>
        private bool IsValidType(string url)
        {
            bool to_ret = true;

            foreach (string ext in ext_ignored)
            {
                to_ret = !url.EndsWith("." + ext);

                if (!to_ret)
                    break;
            }

            return to_ret;
        }
        /// <summary>
        /// The pattern is compiled on every call; an invalid pattern throws, and the crawler's
        /// catch records the page as an error.
        /// </summary>
        private bool IgnoreURL(string curr_url)
        {
            if (urls_ignore == "")
                return false;

            return new Regex(urls_ignore).IsMatch(curr_url);
        }
        private void timerCounters_Tick(object sender, EventArgs e)
        {
            UpdateCounters();
        }
        /// <summary>
        /// Example: 120 written, 3 files and 2 errors give "120 URLs written", "3 Sitemap files and
        /// 1 Index file" and "2 URLs with errors" on three lines; a single file gives "1 Sitemap
        /// file".
        /// </summary>
        public string resultMessage()
        {
            string result = "";
            result = result + URLWritten.ToString() + " URLs written\r\n";
            result = result + smw.SitemapFiles.Count.ToString() + " Sitemap file";
            if (smw.SitemapFiles.Count > 1)
            {
                result += "s and 1 Index file\r\n";
            }
            else
            {
                result += "\r\n";
            }
            result = result + URLErrors.ToString() + " URLs with errors";

            return result;
        }



    }
}
