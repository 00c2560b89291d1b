/*
 * Scene controller for the top menu. After the base load step, Init connects the parts. The
 * language setting controller gets the localized image refresh, and the button list gets the
 * language setting display as one of its button actions. The input viewer gets the list's
 * selection, click and boundary checks plus the screen mode toggle, and is then activated. The
 * back-to-top and pagination mouse UI are hidden, and the screen mode button is set up and shown
 * only on PC. On unload, the input viewer is deactivated.
 */
using UnityEngine;
using System.Threading.Tasks;
using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.MouseUI;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.LanguageSetting;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.RuntimeDevice;

namespace Seldalia.SPApp.Top
{
    public class TopSceneController : ABaseScene
    {
        [SerializeField] private TopButtonListViewer topButtonListViewer = default;
        [SerializeField] private TopButtonListInputViewer topButtonListInputViewer = default;
        [SerializeField] private LanguageSettingController languageSettingController = default;
        [SerializeField] private ScreenModeChangeViewer screenModeChangeViewer = default;

        [SerializeField] private LocalizedUIImage localizedUIImage = default;

        public override string GetInputKeySceneName()
        {
            // The input key guide uses this key to pick the guide for this scene.
            return "Top";
        }

        public override void PreImmediatelyUnloadScene()
        {
            topButtonListInputViewer.Inactive();
        }

        public override async Task PostImmediatelyLoadScene()
        {
            // This scene awaits the base step before its own setup; the art work and credit scenes
            // do not call the base.
            await base.PostImmediatelyLoadScene();
            Init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            UpdateSceneCanvas();
            languageSettingController.Init(this.localizedUIImage.LocalizeImage);
            // The language setting controller is initialized first, because its
            // ShowLanguageSetting becomes a button action here.
            topButtonListViewer.Init(languageSettingController.ShowLanguageSetting);
            topButtonListInputViewer.Init(topButtonListViewer.SelectNextButton, topButtonListViewer.SelectPreviousButton,
                topButtonListViewer.ClickButtonAction, screenModeChangeViewer.ChangeScreenMode,
                topButtonListViewer.IsSelectedMinButtonIndex, topButtonListViewer.IsSelectedMaxButtonIndex);
            // The viewer is activated only after Init has stored every delegate it calls.
            topButtonListInputViewer.Active();

            SingletonMonoBehaviour<MouseUIManager>.Instance.SetActiveBackToTopSceneButton(false);
            SingletonMonoBehaviour<MouseUIManager>.Instance.SetActivePaginationMouseUI(false);

            var isRuntimePC = Singleton<RuntimeDeviceManager>.Instance.IsRuntimeOnPC();

            if (isRuntimePC)
            {
                // On PC, the button is initialized before it is made visible.
                screenModeChangeViewer.Init();
                screenModeChangeViewer.gameObject.SetActive(true);
            }
            else
            {
                screenModeChangeViewer.gameObject.SetActive(false);
            }
        }
    }
}
