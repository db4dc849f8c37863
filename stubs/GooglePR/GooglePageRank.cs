// Stand-in for the GooglePR library: asks the internet stand-in (stubs/internet, address
// http://toolbarqueries.google.com/tbr) for a page's PageRank, answered as "Rank_1:1:N";
// -1 when the page has none.
using System;
using System.Net;

namespace GooglePR
{
    public class GooglePageRank
    {
        public static int MyPR(string url)
        {
            try
            {
                string answer = new WebClient().DownloadString("http://toolbarqueries.google.com/tbr?client=navclient-auto&features=Rank&q=info:" + Uri.EscapeDataString(url)).Trim();
                return int.Parse(answer.Substring(answer.LastIndexOf(':') + 1));
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
