using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace EMarketingHelper
{
    class SitemapWriter
    {
        private const string StartLine = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<urlset xmlns=\"http://www.sitemaps.org/schemas/sitemap/0.9\">";
        private const string EndLine = "</urlset>";

        private const int _max_gzip_presize_buffer = 1000;

        private StreamWriter sw;
        private StreamWriter sw2;

        private String FileName = "";
        private String _original_filename = "";
        private long _gzip_presize;
        private int _num_urls;

        private string _gzip_presize_buffer_string = "";
        private int _gzip_presize_buffer_counter = 0;

        private List<String> _sitemap_files = new List<string>();
        private uSitemapGenerator wn = null;

        public int NumURLs
        {
            get { return _num_urls; }
        }

        public string OriginalFileName
        {
            get { return _original_filename; }
        }

        public List<String> SitemapFiles
        {
            get { return _sitemap_files; }
        }

        // read access to gzip pre-size
        public long GZipPreSize
        {
            get { return _gzip_presize; }
        }

        public SitemapWriter(String filepath, uSitemapGenerator wn)
        {
            this.wn = wn;
            FileName = filepath;
            _original_filename = filepath;
            _sitemap_files.Add(filepath);

            sw = new StreamWriter(filepath, false);
            // The address list sits beside the XML file; Replace changes every ".xml" in the path,
            // not just the extension.
            sw2 = new StreamWriter(filepath.Replace(".xml", ".txt"), false);

            _gzip_presize = 0;
            _num_urls = 0;
        }

        // write start line
        public void Open()
        {
            _gzip_presize = 0;
            _num_urls = 0;

            // Open resets the counters for each file; the constructor does not write the header,
            // so Open must be called before the first WriteURL.
            sw.WriteLine(StartLine);

            _gzip_presize_buffer_string = StartLine;
        }

        // close buffer
        public void Close()
        {
            // Close ends the current file and is also called by SwitchFile before the next file is
            // opened.
            sw.WriteLine(EndLine);
            sw.Close();
            sw2.Close();

            // the gzipped copy of the finished file, which the sitemap index points to
            using (FileStream src = File.OpenRead(FileName))
            using (GZipStream gz = new GZipStream(File.Create(FileName + ".gz"), CompressionMode.Compress))
                src.CopyTo(gz);
        }

        // write URL
        public void WriteURL(string URL, string lastmod, string changefreq, string priority)
        {
            if (sw != null)
            {
                // Rolls over to a new numbered file once the current file holds 50,000 entries, or
                // 10 MB (10 * 1024 * 1024 bytes); every line is flushed, so the stream's length is
                // the file's size.
                if (_num_urls == 50000 || (sw.BaseStream.Length >= 10 * 1024 * 1024))
                {
                    // The new name puts "_N" before the last four characters, so "map.xml" with
                    // two files listed becomes "map_3.xml"; this assumes the path ends in a
                    // four-character extension such as ".xml".
                    SwitchFile(_original_filename.Insert(_original_filename.Length - 4, "_" + (_sitemap_files.Count + 1)));
                }

                String line = "<url><loc>" + Utils.Methods.EncodeURL(URL) + "</loc>";

                if (lastmod != "")
                    line += "<lastmod>" + lastmod + "</lastmod>";

                if (changefreq != "")
                    line += "<changefreq>" + changefreq + "</changefreq>";

                if (priority != "")
                    line += "<priority>" + priority + "</priority>";

                line += "</url>";

                sw.WriteLine(line);
                sw.Flush();

                // add to the visible list and the plain text list
                wn.addInList(Utils.Methods.EncodeURL(URL));
                sw2.WriteLine(Utils.Methods.EncodeURL(URL));
                sw2.Flush();

                _gzip_presize_buffer_string += line;
                _gzip_presize_buffer_counter++;

                // Empties the accumulated buffer text every 1000 lines so it cannot grow without
                // limit.
                if (_gzip_presize_buffer_counter == _max_gzip_presize_buffer)
                {
                    _gzip_presize_buffer_counter = 0;
                    _gzip_presize_buffer_string = "";
                }

                // Counted after the write, so the rollover check at the start of the next call
                // sees the exact number already written to this file.
                _num_urls++;
            }
        }

        // switch current filename and open new buffer with new filename
        private void SwitchFile(String newfilepath)
        {
            // finish current file
            Close();

            // On the first rollover the original file is renamed with a "_1" suffix, so every part
            // is numbered from 1 and the original name is no longer in the file list.
            if (FileName == _original_filename)
            {
                String p = _original_filename.Insert(_original_filename.Length - 4, "_1");
                _sitemap_files.Remove(FileName);
                _sitemap_files.Add(p);

                // Clears any leftover "_1" file and its ".gz" twin from an earlier run, because
                // MoveTo throws if the target already exists.
                File.Delete(p);
                File.Delete(p + ".gz");

                // The XML file and its ".gz" copy are renamed; the ".txt" companion keeps the
                // original name.
                new FileInfo(FileName).MoveTo(p);
                if (File.Exists(FileName + ".gz"))
                    new FileInfo(FileName + ".gz").MoveTo(p + ".gz");
            }

            FileName = newfilepath;
            _sitemap_files.Add(newfilepath);

            // create new file with new name
            sw = new StreamWriter(newfilepath, false);
            sw2 = new StreamWriter(newfilepath.Replace(".xml", ".txt"), false);
            Open();
        }
    }
}
