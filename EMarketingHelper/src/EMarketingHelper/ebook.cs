namespace EMarketingHelper
{
    /// <summary>
    /// The "Ebook Compiler" tool: its content is kept in one text box and travels with the project.
    /// </summary>
    public class ebook : uTextTool
    {
    }
}
