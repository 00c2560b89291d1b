/*
 * A Unity debug screen that opens a common dialog of the inspector-chosen type on key presses.
 * Space opens it once in the currently selected language. A starts a coroutine that walks every
 * language except None. For each one it switches the user's language, reloads the dialog master
 * data, opens the dialog, and waits for it to close. The stored coroutine handle stops a second A
 * press from starting a new run until the current one finishes and clears it.
 */
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.Localize;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserData;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Seldalia.SPApp.Sample
{
    /// <summary>
    /// キーを押し、各ダイアログ・言語を確認するサンプル画面
    /// </summary>
    public class SampleDialogViewer : MonoBehaviour
    {
        /// <summary>
        /// Dialog type used by both the Space and the A paths, set in the inspector.
        /// </summary>
        [SerializeField]
        private CommonDialogType sampleDialogType;

        /// <summary>
        /// Null while no language run is active. It is set when A starts a run and cleared when
        /// that run ends.
        /// </summary>
        Coroutine openAllDialogCoroutine;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                //スペースキーを押すとダイアログが開く
                CommonDialogModel sampleModel = new CommonDialogModel(
                    () =>
                    { },
                    () =>
                    { }
                 );

                // Both callbacks in the model are empty lambdas.
                SingletonMonoBehaviour<CommonDialogManager>.Instance.Open(sampleDialogType, sampleModel);
                Debug.LogFormat("ダイアログ表示：{0} 言語：{1}", sampleDialogType.ToString(), Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage.ToString());
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                //Aを押すと、全言語でダイアログが開く
                if (openAllDialogCoroutine == null)
                {
                    openAllDialogCoroutine = StartCoroutine(OpenAllLanguageType());
                }
            }

        }
        IEnumerator OpenAllLanguageType()
        {
            foreach (LocalizeLanguage languageType in global::System.Enum.GetValues(typeof(LocalizeLanguage)))
            {
                if (languageType != LocalizeLanguage.None)
                {
                    // Set before the master data load so that the dialog opened next follows the
                    // load done after the language switch.
                    Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage = languageType;
                    yield return SingletonMonoBehaviour<CommonDialogManager>.Instance.LoadDialogMasterData();

                    CommonDialogModel sampleModel = new CommonDialogModel(
                        () =>
                        { },
                        () =>
                        { }
                     );

                    SingletonMonoBehaviour<CommonDialogManager>.Instance.Open(sampleDialogType, sampleModel);
                    Debug.LogFormat("ダイアログ表示：{0} 言語：{1}", languageType.ToString(), Singleton<UserDataManager>.Instance.SelectedLocalizeLanguage.ToString());

                    //ダイアログが閉じるまで待つ
                    yield return new WaitForSeconds(0.5f);
                    // Waits half a second, then polls each frame until the manager reports no open
                    // dialog. It waits another half second before moving to the next language.
                    yield return new WaitUntil(() => SingletonMonoBehaviour<CommonDialogManager>.Instance.OpeningDialogType
                           == CommonDialogType.None
                       );
                    yield return new WaitForSeconds(0.5f);
                }
            }
            // Cleared so that a later A press can start a new run.
            openAllDialogCoroutine = null;
        }

    }
}
