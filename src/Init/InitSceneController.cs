/*
 * Starts the app. Before any scene loads, a static hook swaps in the init scene whenever play
 * begins elsewhere, and it remembers the scene that was active. Start then points the shared
 * managers at this scene's canvas, loads user data and the input guide sprites, and switches to
 * full screen on PC. Next it loads the dialog master data and runs the Steam purchase check. Only
 * if the purchase is confirmed does it load the remembered scene, which is the top scene unless
 * the hook changed it.
 */
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.Extension;
using Seldalia.AppCommon.MouseUI;
using Seldalia.AppCommon.PurchaseCheck;
using Seldalia.AppCommon.RuntimeDevice;
using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.ScreenMode;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserData;
using Seldalia.AppCommon.UserInput;
using Seldalia.SPApp.Top;
using Seldalia.SPApp.System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Seldalia.SPApp.Init
{
    public class InitSceneController : ABaseScene
    {
        #region 変数・プロパティ宣言
        /// <summary>
        /// SteamPurchase確認
        /// </summary>
        [SerializeField] private SteamPurchaseConfirmation steamPurchaseConfirmation = default;
        /// <summary>
        /// 画面モード変更
        /// </summary>
        [SerializeField] private ScreenModeChanger screenModeChanger = default;
        #endregion

        public override string GetInputKeySceneName()
        {
            return "";
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private async void Start()
        {
            // 共通クラスのUpdate用キャンバスを設定
            UpdateSceneCanvas();
            // Each shared manager is given the current canvas before anything below uses it.
            SingletonMonoBehaviour<MouseUIManager>.Instance.UpdateManagerUICanvas();
            SingletonMonoBehaviour<CommonDialogManager>.Instance.UpdateManagerUICanvas();
            SingletonMonoBehaviour<UserInputManager>.Instance.UpdateManagerUICanvas();
            SingletonMonoBehaviour<SceneLoadManager>.Instance.UpdateManagerUICanvas();

            /// ユーザーデータを読み込む
            Singleton<UserDataManager>.Instance.LoadUserData();

            /// ユーザー入力の管理クラスの初期化
            SingletonMonoBehaviour<UserInputManager>.Instance.LoadInputKeyGuideSpriteAtlas();

            // The screen mode is only changed on PC, and ScreenModeChanger.Init is called before
            // the switch to full screen.
            var isRuntimePC = Singleton<RuntimeDeviceManager>.Instance.IsRuntimeOnPC();
            if (isRuntimePC)
            {
                screenModeChanger.Init();
                await screenModeChanger.ChangeToFullScreen();
            }

            // The dialog master data finishes loading before the purchase check runs.
            await SingletonMonoBehaviour<CommonDialogManager>.Instance.LoadDialogMasterData();

            steamPurchaseConfirmation.PurchaseConfirmation();

            // If the purchase is not confirmed, no scene is loaded and the app stays in the init
            // scene.
            if (steamPurchaseConfirmation.IsPurchaseConfirmed)
            {
                SingletonMonoBehaviour<SceneLoadManager>.Instance.LoadScene((int)nextSceneId);
            }

        }

        #region 開発用
        /// <summary>
        /// 次に読み込むシーン
        /// </summary>
        private static SPAppConstant.SceneId nextSceneId = SPAppConstant.SceneId.TopScene;

        /// <summary>
        /// アプリケーションの開始後にシーンを読み込む
        /// シーンをロードするには、シーンの情報が記載された情報が必要なので
        /// 初期化シーンを挟む
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void SceneLoadViaInitScene()
        {
            // This runs before the first scene loads. If the init scene is not found, play began
            // in another scene, which must be redirected. If play began in the init scene, nothing
            // changes and nextSceneId stays at TopScene.
            var initScene = SceneManager.GetSceneByName(SPAppConstant.SceneId.InitScene.ToString());
            if (!initScene.IsValid())
            {
                var currentScene = SceneManager.GetActiveScene();
                Debug.LogFormat("InitScene経由で読み込みます。：{0}", currentScene.name);
                // The build index is cast straight to SceneId, which relies on the enum values
                // matching build order. For example, an active scene with build index 2 becomes
                // the SceneId whose value is 2, and Start loads it after setup.
                nextSceneId = (SPAppConstant.SceneId)currentScene.buildIndex;

                SceneManager.LoadScene((int)SPAppConstant.SceneId.InitScene);
            }
        }
        #endregion
    }
}
