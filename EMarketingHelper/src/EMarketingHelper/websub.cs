namespace EMarketingHelper
{
    /// <summary>
    /// Item type of uEmailer.objects; the program stores none.
    /// </summary>
    public class websub
    {
    }
}
