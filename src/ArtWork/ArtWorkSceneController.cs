/*
 * Scene controller for the art work pages. On load it restores the page last viewed in this scene
 * and points the asset path manager at the art sprites. It then builds the pagination with a
 * back-to-top callback and shows the input key guide with the configured fade times. On unload it
 * stops the art image input viewer and stores the current page, so the next visit opens on the
 * same page. The back action asks for confirmation through a dialog before the top scene is
 * loaded.
 */
using UnityEngine;
using System.Threading.Tasks;
using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.Pagination;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.RuntimeData;
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.UserInput;
using Seldalia.AppCommon.RuntimeDevice;
using Seldalia.SPApp.System;

namespace Seldalia.SPApp.ArtWork
{
    /// <summary>
    /// アートワークシーンのシーンコントローラ
    /// </summary>
    public class ArtWorkSceneController : ABaseScene
    {
        /// <summary>
        /// ページコントローラー
        /// </summary>
        [SerializeField] private PaginationController paginationController = default;

        /// <summary>
        /// 入力キーガイドのフェードインする時間
        /// </summary>
        [SerializeField] private float guideFadeInTime = default;

        /// <summary>
        /// 入力キーガイドのフェードアウトする時間
        /// </summary>
        [SerializeField] private float guideFadeOutTime = default;

        /// <summary>
        /// 入力キーガイドで使用するシーン名
        /// </summary>
        /// <returns>シーン名（String型で表記）</returns>
        public override string GetInputKeySceneName()
        {
            // The input key guide uses this key to pick the guide for this scene.
            return "Artwork";
        }

        public override void PreImmediatelyUnloadScene()
        {
            // The viewer is deactivated before the page is stored, so the art image viewer takes
            // no input while the scene is being removed.
            paginationController.InactiveArtImageInputViewer();

            // タイトルシーンに戻ったときにどのページを表示するか判定するフラグに今いるシーンでのページ数を保存
            Singleton<RuntimeDataManager>.Instance.SelectedPageInArtWorkScene = Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage;
        }

        public override async Task PostImmediatelyLoadScene()
        {
            await Init();
            // This runs after Init has awaited the pagination setup, so the pagination background
            // already exists when its colour is reset.
            paginationController.UpdatePaginationBackgroundImageDefaultColor();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private async Task Init()
        {
            UpdateSceneCanvas();
            // This reads back the value that PreImmediatelyUnloadScene wrote. Before any unload,
            // it holds whatever the runtime data starts with.
            Singleton<RuntimeDataManager>.Instance.CurrntSelectedPage = Singleton<RuntimeDataManager>.Instance.SelectedPageInArtWorkScene;
            // This must come before paginationController.Init so that the pagination loads the art
            // atlas and layout rather than the credit ones.
            Singleton<AssetPathManager>.Instance.SetArtSprite();

            // The credit scene passes false as the second argument, while this scene passes true.
            await paginationController.Init(BackToTopSceneAction, true);
            // Both fade times are set before the guide is shown, so they apply to this showing.
            SingletonMonoBehaviour<UserInputManager>.Instance.SetFadeInTime(guideFadeInTime);
            SingletonMonoBehaviour<UserInputManager>.Instance.SetFadeOutTime(guideFadeOutTime);
            SingletonMonoBehaviour<UserInputManager>.Instance.ShowUserInputGuideView();
        }

        /// <summary>
        /// Topシーンへ戻る処理
        /// </summary>
        private void BackToTopSceneAction()
        {
            // The dialog takes two actions. The first loads the top scene; the second is empty, so
            // closing the dialog leaves the scene unchanged.
            var model = new CommonDialogModel(new UnityEngine.Events.UnityAction[]
            {
                // Topに戻るボタンを押したときの処理
                () =>
                {
                    SingletonMonoBehaviour<SceneLoadManager>.Instance.LoadScene((int)SPAppConstant.SceneId.TopScene);
                },

                // Closeボタンを押したときの処理
                () =>
                {
                     // 閉じるだけなので空
                }
            });

            SingletonMonoBehaviour<CommonDialogManager>.Instance.Open(CommonDialogType.BackToTopSceneDialog, model);
        }
    }
}
