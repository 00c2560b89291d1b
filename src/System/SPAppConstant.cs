/*
 * Holds the app's constants: scene IDs and a minutes-and-seconds format string for showing times.
 */
namespace Seldalia.SPApp.System
{
    /// <summary>
    /// SPAppの定数
    /// </summary>
    public static class SPAppConstant
    {
        /// <summary>
        /// シーンID
        /// </summary>
        public enum SceneId
        {
            /// <summary>
            /// Minus one lies outside the zero-based scene IDs and stands for no scene.
            /// </summary>
            None = -1,
            InitScene = 0,
            TopScene = 1,
            ArtWorkScene = 2,
            CreditScene = 3
        }

        /// <summary>
        ///　時間のフォーマット
        /// </summary>
      public const string TimeFormatMSS = "{0}:{1:D2}";
    }
}
