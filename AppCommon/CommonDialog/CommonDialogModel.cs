/*
 * Declares the dialog kinds, the button actions of one dialog, and the per-language text data that
 * CommonDialogManager matches to a kind by its enum name.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Seldalia.AppCommon.CommonDialog
{
    /// <summary>共通ダイアログの種類</summary>
    public enum CommonDialogType
    {
        None,
        BackToTopSceneDialog,
        QuitDialog,
        PurchaseErrorDialog,
    }

    /// <summary>ダイアログのボタン処理（i番目の処理がi番目のボタン）</summary>
    public class CommonDialogModel
    {
        /// <summary>
        /// params lets callers pass one action per button, e.g. new
        /// CommonDialogModel(Application.Quit) for a one-button dialog.
        /// </summary>
        public CommonDialogModel(params UnityAction[] buttonActions)
        {
            ButtonActions = buttonActions;
        }

        public UnityAction[] ButtonActions { get; }
    }

    /// <summary>一言語分のダイアログ文言</summary>
    public class DialogMasterData : ScriptableObject
    {
        public DialogInfo[] dialogs;
    }

    [Serializable]
    public class DialogInfo
    {
        public string type;
        public string title;
        public string message;
        public string[] buttons;
    }
}
