namespace EMarketingHelper
{
    /// <summary>
    /// The "Synonyms/Content Spinner" tool: its content is kept in one text box and travels with the project.
    /// </summary>
    public class uSynonyms : uTextTool
    {
        public uSynonyms(win main)
        {
        }
    }
}
