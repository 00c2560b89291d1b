/*
 * Selectable languages; the language buttons never offer None.
 */
namespace Seldalia.AppCommon.Localize
{
    /// <summary>言語</summary>
    public enum LocalizeLanguage
    {
        None,
        Japanese,
        English,
    }
}
