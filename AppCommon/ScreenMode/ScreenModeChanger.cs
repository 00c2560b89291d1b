/*
 * Toggles between full screen and a window and tracks the mode in IsFullScreen. Init must read the
 * starting mode before the first toggle.
 */
using System.Collections;
using UnityEngine;

namespace Seldalia.AppCommon.ScreenMode
{
    /// <summary>画面モード（フルスクリーン／最大化ウィンドウ）の切り替え</summary>
    public class ScreenModeChanger : MonoBehaviour
    {
        public bool IsFullScreen { get; private set; }

        public virtual void Init()
        {
            IsFullScreen = Screen.fullScreen;
        }

        /// <summary>Ends once the full screen is applied.</summary>
        public virtual IEnumerator ChangeToFullScreen()
        {
            Screen.fullScreen = true;
            // Waiting until Screen.fullScreen reads true keeps IsFullScreen false until the switch
            // is reported.
            yield return new WaitUntil(() => Screen.fullScreen);
            IsFullScreen = true;
        }

        protected virtual void MaximizeWindow()
        {
            Screen.fullScreen = false;
            IsFullScreen = false;
        }

        public void ChangeScreenMode()
        {
            if (IsFullScreen)
            {
                MaximizeWindow();
            }
            else
            {
                // Run as a coroutine so that the caller does not wait for the switch to finish.
                StartCoroutine(ChangeToFullScreen());
            }
        }
    }
}
