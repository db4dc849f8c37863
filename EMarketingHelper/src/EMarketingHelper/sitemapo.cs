/*
 * Wraps one webpage address as a row object; constructing it stores the address, then appends the
 * instance to the given ObjectListView.
 */
namespace EMarketingHelper
{
    public class sitemapo
    {
        #region Variable Declaration


        string webpage;
        
        #endregion

        public bool IsActive = false;

        public sitemapo(string Website, BrightIdeasSoftware.ObjectListView lst)
        {
            webpage = Website;
            lst.AddObject(this);
        }

        public string Webpage
        {
            get { return webpage; }
            set { webpage = value; }
        }
    }
}
