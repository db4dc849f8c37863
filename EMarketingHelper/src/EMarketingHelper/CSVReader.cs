using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace EMarketingHelper
{
    /// <summary>
    /// Reads a CSV file line by line. A field in double quotes may hold commas, line breaks and
    /// doubled quotes (""); a quote left open at the end of the file, or text between a closing
    /// quote and the next comma, raises CSVReaderException.
    /// </summary>
    public class CSVReader : IDisposable
    {
        StreamReader reader;
        int lineNo = 0;

        public CSVReader(string path)
        {
            reader = new StreamReader(path);
        }

        /// <summary>
        /// The fields of the next line, or null at the end of the file.
        /// </summary>
        public string[] GetCSVLine()
        {
            string line = reader.ReadLine();
            if (line == null)
                return null;
            lineNo++;
            List<string> fields = new List<string>();
            StringBuilder f = new StringBuilder();
            int i = 0;
            while (true)
            {
                f.Length = 0;
                if (i < line.Length && line[i] == '"')
                {
                    i++;
                    while (true)
                    {
                        if (i == line.Length)
                        {
                            string more = reader.ReadLine();
                            if (more == null)
                                throw new CSVReaderException("Line " + lineNo + ": a quoted field is not closed.");
                            line += "\n" + more;
                            lineNo++;
                        }
                        else if (line[i] != '"')
                            f.Append(line[i++]);
                        else if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            f.Append('"');
                            i += 2;
                        }
                        else
                        {
                            i++;
                            break;
                        }
                    }
                    if (i < line.Length && line[i] != ',')
                        throw new CSVReaderException("Line " + lineNo + ": text after a quoted field.");
                }
                else
                {
                    while (i < line.Length && line[i] != ',')
                        f.Append(line[i++]);
                }
                fields.Add(f.ToString());
                if (i == line.Length)
                    return fields.ToArray();
                i++;
            }
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
