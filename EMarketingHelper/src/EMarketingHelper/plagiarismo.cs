namespace EMarketingHelper
{
    /// <summary>
    /// One row of the Plagiarism Detector: a piece of the article found on the web, the number of
    /// results for it and the first page that holds it.
    /// </summary>
    public class plagiarismo
    {
        string sentence;
        string results;
        string url;
        public bool IsActive = false;

        public plagiarismo(string Sentence, string Results, string Url)
        {
            this.sentence = Sentence;
            this.results = Results;
            this.url = Url;
        }

        public string Sentence
        {
            set { this.sentence = value; }
            get { return this.sentence; }
        }

        public string Results
        {
            set { this.results = value; }
            get { return this.results; }
        }

        public string Url
        {
            set { this.url = value; }
            get { return this.url; }
        }
    }
}
