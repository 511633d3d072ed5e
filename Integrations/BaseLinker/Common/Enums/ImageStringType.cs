/*
 * LocalFile is pinned to 3, so 2 is skipped and BaseLinkerUrl becomes 4.
 */
namespace GALBEVIA.Integrations.BaseLinker.Common.Enums
{
    public enum ImageStringType
    {
        NotRecognized,
        Url,
        LocalFile = 3,
        BaseLinkerUrl
    }
}
