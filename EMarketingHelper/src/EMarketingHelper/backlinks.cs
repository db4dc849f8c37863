/*
 * Holds one row of per-page link data (page, two rank values, title, outbound links, whois and
 * meta keywords, plus an integer number) and hands itself to an ObjectListView when built. Values
 * are stored as given in the constructor and exposed through plain get/set properties.
 */
namespace EMarketingHelper
{
    using BrightIdeasSoftware;

    internal class backlinks
    {
        private string page;
        private string pr;
        private string ar;
        private string pt;
        private string ol;
        private int no;
        private string wi;
        private string ke;

        public bool IsActive = false;

        /// <summary>
        /// Copies each argument into its field, then registers this object with lst. Building an
        /// instance therefore also adds it to that list, and a null lst makes the AddObject call
        /// throw.
        /// </summary>
        public backlinks(int No, string Page, string PR, string AR, string PageTitle, string OutboundLinks, string WhoIs, string MetaKeywords, ObjectListView lst)
        {
            no = No;
            page = Page;
            pr = PR;
            ar = AR;
            pt = PageTitle;
            ol = OutboundLinks;
            wi = WhoIs;
            ke = MetaKeywords;
            // Runs after every field is assigned, so the list receives an object whose values are
            // already filled in.
            lst.AddObject(this);
        }

        /// <summary>
        /// The setters here and below only change the field; they never call back into the list.
        /// </summary>
        public string Page
        {
            get
            {
                return page;
            }
            set
            {
                page = value;
            }
        }

        public string PageRank
        {
            get
            {
                return pr;
            }
            set
            {
                pr = value;
            }
        }

        public string AlexaRank
        {
            get
            {
                return ar;
            }
            set
            {
                ar = value;
            }
        }

        public string PageTitle
        {
            get
            {
                return pt;
            }
            set
            {
                pt = value;
            }
        }

        public string OutboundLinks
        {
            get
            {
                return ol;
            }
            set
            {
                ol = value;
            }
        }

        /// <summary>
        /// No is the only numeric value; every other value is held as a string.
        /// </summary>
        public int No
        {
            get
            {
                return no;
            }
            set
            {
                no = value;
            }
        }

        public string Whois
        {
            get
            {
                return wi;
            }
            set
            {
                wi = value;
            }
        }

        public string MetaKeywords
        {
            get
            {
                return ke;
            }
            set
            {
                ke = value;
            }
        }
    }
}
