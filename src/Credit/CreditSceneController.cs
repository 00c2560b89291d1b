/*
 * Scene controller for the credit pages. On load it resets the current page to the first one and
 * points the asset path manager at the credit sprites. It then builds the pagination with a
 * callback that loads the top scene directly, with no confirmation dialog. On unload it only stops
 * the pagination input viewer, and unlike the art work scene it keeps no page for a later visit.
 */
using UnityEngine;
using System.Threading.Tasks;
using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.Pagination;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.RuntimeData;
using Seldalia.AppCommon.RuntimeDevice;
using Seldalia.SPApp.System;

namespace Seldalia.SPApp.Credit
{
    /// <summary>
    /// クレジットシーンのシーンコントローラ
    /// </summary>
    public class CreditSceneController : ABaseScene
    {
        /// <summary>
        /// ページコントローラー
        /// </summary>
        [SerializeField] private PaginationController paginationController = default;

        /// <summary>
        /// 入力キーガイドで使用するシーン名
        /// </summary>
        /// <returns>シーン名（String型で表記）</returns>
        public override string GetInputKeySceneName()
        {
            // This returns an empty name, and this scene never calls ShowUserInputGuideView.
            return "";
        }

        public override void PreImmediatelyUnloadScene()
        {
            paginationController.InactiveArtImageInputViewer();
        }

        public override async Task PostImmediatelyLoadScene()
        {
            await Init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private async Task Init()
        {
            UpdateSceneCanvas();
            // The credits always open on the first page, whatever page was viewed before.
            Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage = 0;
            Singleton<AssetPathManager>.Instance.SetCreditSprite();

            // The second argument is false here, while the art work scene passes true.
            await paginationController.Init(() =>
            {
                SingletonMonoBehaviour<SceneLoadManager>.Instance.LoadScene((int)SPAppConstant.SceneId.TopScene);

            }, false);
        }
    }
}
