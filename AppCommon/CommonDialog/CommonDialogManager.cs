/*
 * Shows one shared dialog whose texts come from per-language master data and whose buttons run
 * actions supplied by the caller. LoadDialogMasterData must run before Open, and again after a
 * language change, because Open only reads the data already loaded. Open fills the panel and
 * remembers the caller's model. A click hides the panel, resets OpeningDialogType and runs the
 * model's action at the clicked index.
 */
using System.Linq;
using System.Threading.Tasks;
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.UI;

namespace Seldalia.AppCommon.CommonDialog
{
    /// <summary>共通ダイアログの管理クラス</summary>
    public class CommonDialogManager : ABaseManager<CommonDialogManager>
    {
        [SerializeField] private GameObject dialogPanel = default;
        [SerializeField] private Text titleText = default;
        [SerializeField] private Text messageText = default;
        [SerializeField] private Button[] buttons = default;

        private DialogMasterData dialogMasterData;
        private CommonDialogModel openingModel;

        /// <summary>表示中のダイアログ（閉じているときはNone）</summary>
        public CommonDialogType OpeningDialogType { get; private set; }

        protected override void Init()
        {
            for (var i = 0; i < buttons.Length; i++)
            {
                // Copied on each iteration so each listener keeps its own index rather than the
                // loop variable's final value.
                var index = i;
                buttons[i].onClick.AddListener(() => ClickButton(index));
            }
        }

        /// <summary>選択中の言語のダイアログ文言を読み込む</summary>
        public Task LoadDialogMasterData()
        {
            dialogMasterData = AssetPathManager.Instance.LoadAsset<DialogMasterData>(AssetPathManager.Instance.DialogInfoData);
            return Task.CompletedTask;
        }

        /// <summary>Shows the type's title, message and button labels; button i closes the dialog and runs action i.</summary>
        public void Open(CommonDialogType type, CommonDialogModel model)
        {
            // Entries are matched by enum name, so QuitDialog looks for type "QuitDialog"; First
            // throws if no entry matches.
            var info = dialogMasterData.dialogs.First(dialog => dialog.type == type.ToString());
            titleText.text = info.title;
            messageText.text = info.message;
            dialogPanel.SetActive(true);
            for (var i = 0; i < buttons.Length; i++)
            {
                // Buttons past the entry's label count are hidden, so an entry with one label
                // shows only button 0.
                var isUsed = i < info.buttons.Length;
                buttons[i].gameObject.SetActive(isUsed);
                if (isUsed)
                {
                    buttons[i].GetComponent<Text>().text = info.buttons[i];
                }
            }

            openingModel = model;
            OpeningDialogType = type;
        }

        private void ClickButton(int index)
        {
            dialogPanel.SetActive(false);
            OpeningDialogType = CommonDialogType.None;
            // The panel is hidden and the type reset before the action runs, so an action that
            // opens another dialog leaves that dialog open.
            openingModel.ButtonActions[index]();
        }
    }
}
