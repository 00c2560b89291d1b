/*
 * Checks through Steamworks that the user is subscribed to the app, and otherwise opens a dialog
 * whose only action quits.
 */
using Seldalia.AppCommon.CommonDialog;
using Seldalia.AppCommon.System;
using Steamworks;
using UnityEngine;

namespace Seldalia.AppCommon.PurchaseCheck
{
    /// <summary>Steamでの購入確認</summary>
    public class SteamPurchaseConfirmation : MonoBehaviour
    {
        public bool IsPurchaseConfirmed { get; private set; }

        /// <summary>Without a purchase the purchase error dialog opens; its button quits.</summary>
        public void PurchaseConfirmation()
        {
            // If SteamAPI.Init fails, && skips BIsSubscribed and the purchase counts as
            // unconfirmed.
            IsPurchaseConfirmed = SteamAPI.Init() && SteamApps.BIsSubscribed();
            if (!IsPurchaseConfirmed)
            {
                // The model's single action, Application.Quit, is run by the dialog's first
                // button.
                SingletonMonoBehaviour<CommonDialogManager>.Instance.Open(CommonDialogType.PurchaseErrorDialog, new CommonDialogModel(Application.Quit));
            }
        }
    }
}
