namespace EMarketingHelper
{
    /// <summary>
    /// The "W3C Test" tool: its content is kept in one text box and travels with the project.
    /// </summary>
    public class uw3c : uTextTool
    {
    }
}
