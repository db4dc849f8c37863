namespace EMarketingHelper
{
    /// <summary>
    /// The "Website Submitter" tool: its content is kept in one text box and travels with the project.
    /// </summary>
    public class uSoftwareSubmitter : uTextTool
    {
    }
}
