/*
 * Holds one keyword record: an int number plus price, keyword, search count and four ranking
 * strings named for search engines, each behind a plain read-write property.
 */
namespace EMarketingHelper
{
    public class keywordso
    {
        int no;
        string price;
        string keyword;
        string searches;
        string yahoor;
        string msnr;
        string googler;
        string altavistar;
        /// <summary>
        /// Not set by the constructor, so every new instance starts inactive.
        /// </summary>
        public bool IsActive = false;

        /// <summary>
        /// Arguments arrive in the order Google, Yahoo, AltaVista, Msn, unlike the field order.
        /// int.Parse throws FormatException for a non-numeric No such as "" and OverflowException
        /// beyond int range, so no object is created; the other strings are stored unchanged, and
        /// lst is not kept.
        /// </summary>
        public
            keywordso(string No,
                   string Keyword,
                   string Price,
                   string Searches,
                   string GoogleR,
                   string YahooR,
                   string AltavistaR,
                   string MsnR,
                   BrightIdeasSoftware.ObjectListView lst)
        {
            this.no = int.Parse(No);
            this.price = Price;
            this.keyword = Keyword;
            this.searches = Searches;
            this.googler = GoogleR;
            this.yahoor = YahooR;
            this.msnr = MsnR;
            this.altavistar = AltavistaR;
        }


        public int No
        {
            set { this.no = value; }
            get { return this.no; }
        }

        public string Price
        {
            set { this.price = value; }
            get { return this.price; }
        }

        public string Keyword
        {
            set { this.keyword = value; }
            get { return this.keyword; }
        }

        public string Searches
        {
            set { this.searches = value; }
            get { return this.searches; }
        }

        public string YahooR
        {
            set { this.yahoor = value; }
            get { return this.yahoor; }
        }
        public string MsnR
        {
            set { this.msnr = value; }
            get { return this.msnr; }
        }

        public string GoogleR
        {
            set { this.googler = value; }
            get { return this.googler; }
        }

        public string AltavistaR
        {
            set { this.altavistar = value; }
            get { return this.altavistar; }
        }



    }
}
