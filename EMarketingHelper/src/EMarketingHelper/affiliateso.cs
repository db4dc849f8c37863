namespace EMarketingHelper
{
    /// <summary>
    /// One Find Affiliates result row shown in an ObjectListView; every column except No is kept
    /// as text.
    /// </summary>
    public class affiliateso
    {
        int no;
        string domain;
        string alexarank;
        string pagerank;
        string email;
        string phone;
        string onlinesince;
        string title;

        public affiliateso(string No, string Domain, string AlexaRank, string PageRank, string Email, string Phone, string OnlineSince, string Title)
        {
            this.no = int.Parse(No);
            this.domain = Domain;
            this.alexarank = AlexaRank;
            this.pagerank = PageRank;
            this.email = Email;
            this.phone = Phone;
            this.onlinesince = OnlineSince;
            this.title = Title;
        }

        public int No
        {
            set { this.no = value; }
            get { return this.no; }
        }

        public string Domain
        {
            set { this.domain = value; }
            get { return this.domain; }
        }

        public string AlexaRank
        {
            set { this.alexarank = value; }
            get { return this.alexarank; }
        }

        public string PageRank
        {
            set { this.pagerank = value; }
            get { return this.pagerank; }
        }

        public string Email
        {
            set { this.email = value; }
            get { return this.email; }
        }

        public string Phone
        {
            set { this.phone = value; }
            get { return this.phone; }
        }

        public string OnlineSince
        {
            set { this.onlinesince = value; }
            get { return this.onlinesince; }
        }

        public string Title
        {
            set { this.title = value; }
            get { return this.title; }
        }
    }
}
