using System.IO;

namespace EMarketingHelper
{
    /// <summary>
    /// Writes a sitemap index: one entry for each sitemap file, between Open and Close.
    /// </summary>
    class SitemapIndexWriter
    {
        private string file;
        private StreamWriter sw;

        public SitemapIndexWriter(string file)
        {
            this.file = file;
        }

        public void Open()
        {
            sw = new StreamWriter(file, false);
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<sitemapindex xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">");
        }

        // An empty lastmod writes no lastmod element.
        public void WriteSitemapEntry(string loc, string lastmod)
        {
            string line = "<sitemap><loc>" + Utils.Methods.EncodeURL(loc) + "</loc>";
            if (lastmod != "")
                line += "<lastmod>" + lastmod + "</lastmod>";
            sw.WriteLine(line + "</sitemap>");
        }

        public void Close()
        {
            sw.WriteLine("</sitemapindex>");
            sw.Close();
        }
    }
}
