/*
 * Shows a panel of language buttons. A pick saves the language, reloads the dialog texts and the
 * key guide atlas for it, lets the caller refresh its own screen, then hides the panel.
 */
using System;
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserData;
using Seldalia.AppCommon.UserInput;
using UnityEngine;
using UnityEngine.UI;

namespace Seldalia.AppCommon.LanguageSetting
{
    /// <summary>言語設定（言語ごとのボタン、Noneを除く言語順）</summary>
    public class LanguageSettingController : MonoBehaviour
    {
        [SerializeField] private GameObject languagePanel = default;
        [SerializeField] private Button[] languageButtons = default;

        public void Init(Action onLanguageChanged)
        {
            for (var i = 0; i < languageButtons.Length; i++)
            {
                // Button index i maps to enum value i + 1, which skips None: button 0 is Japanese
                // and button 1 is English.
                var language = (LocalizeLanguage)(i + 1);
                languageButtons[i].onClick.AddListener(() => ChangeLanguage(language, onLanguageChanged));
            }
        }

        public void ShowLanguageSetting()
        {
            languagePanel.SetActive(true);
        }

        private async void ChangeLanguage(LocalizeLanguage language, Action onLanguageChanged)
        {
            // The language is saved first because the reloads below read it to build their asset
            // paths.
            Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage = language;
            await SingletonMonoBehaviour<CommonDialogManager>.Instance.LoadDialogMasterData();
            SingletonMonoBehaviour<UserInputManager>.Instance.LoadInputKeyGuideSpriteAtlas();
            onLanguageChanged();
            languagePanel.SetActive(false);
        }
    }
}
