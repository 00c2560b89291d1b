/*
 * Adds a toggle button to the screen mode changer. Init connects the button to ChangeScreenMode.
 * After initialization, after switching to full screen and after maximizing the window, the button
 * sprite is set from IsFullScreen, so the icon shows the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using Seldalia.AppCommon.ScreenMode;
using UnityEngine;
using UnityEngine.UI;

namespace Seldalia.SPApp.Top
{
    public class ScreenModeChangeViewer : ScreenModeChanger
    {
        [SerializeField] private Button screenModeChangeButton = default;
        [SerializeField] private Image buttonImage = default;

        [SerializeField] private Sprite windowModeButtonSprite = default;
        [SerializeField] private Sprite fullScreenModeButtonSprite = default;

        public override void Init()
        {
            base.Init();

            screenModeChangeButton.onClick.AddListener(() =>
            {
                ChangeScreenMode();
            });


            // The starting sprite is set from the current mode, before any change has been made.
            SwitchButtonImage(IsFullScreen);
        }

        public override IEnumerator ChangeToFullScreen()
        {
            // The sprite is swapped only after the base coroutine has finished, so IsFullScreen
            // already reflects the new mode.
            yield return base.ChangeToFullScreen();

            SwitchButtonImage(IsFullScreen);

        }

        protected override void MaximizeWindow()
        {
            base.MaximizeWindow();
            // This runs after the base call, so the sprite reflects the mode the window has after
            // maximizing.
            SwitchButtonImage(IsFullScreen);
        }

        private void SwitchButtonImage(bool isFullScreen)
        {
            buttonImage.sprite = isFullScreen ? fullScreenModeButtonSprite : windowModeButtonSprite;
        }
    }
}
