/*
 * Keeps the top menu's buttons and tracks which one is selected. Init rebuilds the list in display
 * order: art work, language setting, credit and, on PC only, quit. Each button gets its list
 * position as its index, a click action, and SelectButton as its hover callback. Hover and input
 * both change the selection through this class, and each change ends in MoveCursorUI, which shows
 * the cursor only on the selected button. The boundary checks and ClickButtonAction read the same
 * index, so they always act on the button the cursor shows.
 */
using System.Collections.Generic;
using Seldalia.AppCommon.System;
using UnityEngine;

using Seldalia.AppCommon.SceneLoad;
using Seldalia.AppCommon.CommonDialog;
using UnityEngine.Events;
using System;
using Seldalia.AppCommon.RuntimeDevice;
using Seldalia.SPApp.System;

namespace Seldalia.SPApp.Top
{
    /// <summary>
    /// トップシーンのボタン動作を管理するクラス
    /// </summary>
    public class TopButtonListViewer : MonoBehaviour
    {
        [SerializeField] private TopButtonListCellViewer artWorkButton = default;
        [SerializeField] private TopButtonListCellViewer languageSettingButton = default;
        [SerializeField] private TopButtonListCellViewer creditButton = default;
        /// <summary>
        /// The quit button is only shown and added to the list on PC.
        /// </summary>
        [SerializeField] private TopButtonListCellViewer quitButton = default;

        /// <summary>
        /// ボタンリスト
        /// </summary>
        private List<TopButtonListCellViewer> buttonList = new List<TopButtonListCellViewer>();

        /// <summary>
        /// 選択中のボタンのindex
        /// </summary>
        private int CurrentSelectButtonIndex { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="languageSettingShowAction">言語設定を表示する処理</param>
        public void Init(Action languageSettingShowAction)
        {
            // A fresh list means that calling Init again does not append the buttons twice.
            buttonList = new List<TopButtonListCellViewer>();

            // Each index is taken from buttonList.Count before Add, so the buttons get 0, 1, 2
            // and, on PC, 3, matching their positions in the list.
            artWorkButton.Init(() =>
            {
                SceneLoadManager.Instance.LoadScene((int)SPAppConstant.SceneId.ArtWorkScene);
            }, SelectButton, buttonList.Count);
            artWorkButton.SetActiveCursorImage(true);
            buttonList.Add(artWorkButton);

            languageSettingButton.Init(languageSettingShowAction, SelectButton, buttonList.Count);
            buttonList.Add(languageSettingButton);

            creditButton.Init(() =>
            {
                SceneLoadManager.Instance.LoadScene((int)SPAppConstant.SceneId.CreditScene);
            }, SelectButton, buttonList.Count);
            buttonList.Add(creditButton);

            var isRuntimePC = Singleton<RuntimeDeviceManager>.Instance.IsRuntimeOnPC();
            if (isRuntimePC)
            {
                quitButton.Init(() =>
                {
                    QuitApplication();
                }, SelectButton, buttonList.Count);
                buttonList.Add(quitButton);

                quitButton.gameObject.SetActive(true);
            }
            else
            {
                // On other platforms the quit button is hidden and left out of the list, so
                // navigation wraps over three buttons.
                quitButton.gameObject.SetActive(false);
            }

            // The cursor is drawn from the current index, which is 0 the first time Init runs.
            MoveCursorUI();
        }

        /// <summary>
        /// ボタン選択する
        /// </summary>
        /// <param name="index">ボタンのindex</param>
        public void SelectButton(int index)
        {
            // No range check is made; the indices passed here come from the buttons themselves.
            CurrentSelectButtonIndex = index;
            MoveCursorUI();
        }

        /// <summary>
        /// 次のボタンに選択し直す
        /// </summary>
        public void SelectNextButton()
        {
            // Moving past the last button wraps to the first. For example, with four buttons,
            // index 3 becomes 4 and is reset to 0.
            CurrentSelectButtonIndex++;
            if (CurrentSelectButtonIndex >= buttonList.Count)
            {
                CurrentSelectButtonIndex = 0;
            }

            MoveCursorUI();
        }

        /// <summary>
        /// 前のボタンに選択し直す
        /// </summary>
        public void SelectPreviousButton()
        {
            // Moving before the first button wraps to the last. For example, index 0 becomes -1
            // and is reset to Count - 1, which is 3 on PC and 2 elsewhere.
            CurrentSelectButtonIndex--;
            if (CurrentSelectButtonIndex < 0)
            {
                CurrentSelectButtonIndex = buttonList.Count - 1;
            }

            MoveCursorUI();
        }

        private void MoveCursorUI()
        {
            for (int i = 0; i < buttonList.Count; i++)
            {
                var targetButton = buttonList[i];
                var isCurrentSelectButton = i == CurrentSelectButtonIndex;
                targetButton.SetActiveCursorImage(isCurrentSelectButton);
            }
        }

        /// <summary>
        /// アプリケーションの終了処理
        /// </summary>
        private void QuitApplication()
        {
            // The first action quits the application; the second is empty, so cancelling does
            // nothing further.
            var model = new CommonDialogModel(new UnityAction[]
            {
                () =>
                {
                    Application.Quit();
                },

                () =>
                {
                }
            });

            SingletonMonoBehaviour<CommonDialogManager>.Instance.Open(CommonDialogType.QuitDialog, model);
        }


        public void ClickButtonAction()
        {
            // The click goes through the button's onClick, the same path as a mouse click.
            buttonList[CurrentSelectButtonIndex].ClickButtonAction();
        }

        public bool IsSelectedMinButtonIndex()
        {
            return CurrentSelectButtonIndex == 0;
        }

        public bool IsSelectedMaxButtonIndex()
        {
            // The last index is Count - 1, which is 3 on PC and 2 elsewhere.
            return CurrentSelectButtonIndex == buttonList.Count -1;
        }
    }
}
