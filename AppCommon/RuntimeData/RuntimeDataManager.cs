using Seldalia.AppCommon.System;

namespace Seldalia.AppCommon.RuntimeData
{
    /// <summary>実行中のみ保持するデータ</summary>
    public class RuntimeDataManager : Singleton<RuntimeDataManager>
    {
        /// <summary>表示中のページ</summary>
        public int CurrntSelectedPage { get; set; }

        /// <summary>アートワークシーンを離れたときのページ</summary>
        public int SelectedPageInArtWorkScene { get; set; }
    }
}
