/*
 * Defines a one-method contract for text search with direction and matching options.
 */
namespace EMarketingHelper
{
public interface SearchableBrowser
{
    bool Search(string text, bool forward, bool matchWholeWord, bool matchCase);
}
}
