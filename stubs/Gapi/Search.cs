// Stand-in for the Gapi library's web search (Gapi.Search): asks the internet stand-in
// (stubs/internet, address http://gapi.example/search) and parses its plain-text answer:
// a first line with the estimated count, then one result per line, "url<TAB>content".
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Gapi.Search
{
    public enum SearchType
    {
        Web,
        News,
        Blogs
    }

    public class SearchResult
    {
        public string Url { get; set; }
        public string Content { get; set; }
    }

    public class SearchResults
    {
        public int EstimatedResultCount { get; set; }
        public SearchResult[] Items { get; set; }
    }

    public static class Searcher
    {
        public static SearchResults Search(SearchType type, string query)
        {
            return Search(type, query, 0);
        }

        public static SearchResults Search(SearchType type, string query, int start)
        {
            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            string answer = wc.DownloadString("http://gapi.example/search?type=" + type + "&start=" + start + "&q=" + Uri.EscapeDataString(query));
            string[] lines = answer.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<SearchResult> items = new List<SearchResult>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                items.Add(new SearchResult { Url = parts[0], Content = parts[1] });
            }
            return new SearchResults { EstimatedResultCount = int.Parse(lines[0]), Items = items.ToArray() };
        }
    }
}
