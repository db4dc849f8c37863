// Stand-in for the Gapi library's translation (Gapi.Language): asks the internet stand-in
// (stubs/internet, address http://gapi.example/translate) to translate word by word; the
// answer is the translated text.
using System;
using System.Net;
using System.Text;

namespace Gapi.Language
{
    public enum Language
    {
        English,
        French,
        German,
        Spanish
    }

    public static class Translator
    {
        public static string Translate(string text, Language from, Language to)
        {
            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            return wc.DownloadString("http://gapi.example/translate?from=" + from + "&to=" + to + "&q=" + Uri.EscapeDataString(text));
        }
    }
}
