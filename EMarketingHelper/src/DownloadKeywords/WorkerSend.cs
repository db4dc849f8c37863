namespace DownloadKeywords
{
    /// <summary>
    /// Carries one keyword to a lookup worker and its result counts back to finishDownload2.
    /// </summary>
    public class WorkerSend
    {
        private string keyword;
        private int no;
        private int ind;

        public string goo = "N/A";
        public string yah = "N/A";
        public string msn = "N/A";
        public string alt = "N/A";

        /// <summary>
        /// no is the keyword's index in the Download's item list.
        /// </summary>
        public WorkerSend(string keyword, int no)
        {
            this.keyword = keyword;
            this.no = no;
        }

        public string GetWeb()
        {
            return keyword;
        }

        public int GetNo()
        {
            return no;
        }

        public int Ind
        {
            get { return ind; }
            set { ind = value; }
        }
    }
}
