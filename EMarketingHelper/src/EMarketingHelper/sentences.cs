/*
 * Holds one sentence with its topic and link as a row object; the constructor stores the three
 * strings, then appends the instance to the given ObjectListView.
 */
namespace EMarketingHelper
{
    class sentences
    {
        #region Variable Declaration


        string topic;
        string sentence;
        string link;

        #endregion

        public bool IsActive = false;

        public sentences(string Sentence, string Topic, string Link, BrightIdeasSoftware.ObjectListView lst)
        {
            topic = Topic;
            sentence = Sentence;
            link = Link;
            // Runs after the fields are set so the added row already carries its values; a null
            // list throws here.
            lst.AddObject(this);
        }

        public string Topic
        {
            get { return topic; }
            set { topic = value; }
        }

        public string Sentence
        {
            get { return sentence; }
            set { sentence = value; }
        }
        public string Link
        {
            get { return link; }
            set { link = value; }
        }
    }
}
