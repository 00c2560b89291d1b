/*
 * Creates one InputAction per UserInputActionMap value and forwards its started, performed and
 * canceled events to every bound UserInputAction with that map and phase. Viewers bind on Active
 * and unbind on Inactive. The viewer activated last is activeViewer, and its mode picks the key
 * guide sprite. LoadInputKeyGuideSpriteAtlas must run before ShowUserInputGuideView. The fade
 * times come from SetFadeInTime and SetFadeOutTime and start at 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Seldalia.AppCommon.AssetLoader;
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace Seldalia.AppCommon.UserInput
{
    /// <summary>One input action per map, handed on to the active viewers; shows the key guide.</summary>
    public class UserInputManager : ABaseManager<UserInputManager>
    {
        [SerializeField] private Image keyGuideImage = default;

        private readonly List<UserInputAction> boundActions = new();
        private ABaseUserInputViewer activeViewer;
        private SpriteAtlas keyGuideSpriteAtlas;
        private float fadeInTime;
        private float fadeOutTime;
        private Coroutine fadeCoroutine;

        protected override void Init()
        {
            foreach (UserInputActionMap map in Enum.GetValues(typeof(UserInputActionMap)))
            {
                // Named after the map, e.g. "UICancel"; map is captured on each iteration, so each
                // event reports its own map.
                var inputAction = new InputAction(map.ToString());
                inputAction.started += context => Dispatch(map, ActionType.Started, context);
                inputAction.performed += context => Dispatch(map, ActionType.Performed, context);
                inputAction.canceled += context => Dispatch(map, ActionType.Canceled, context);
                inputAction.Enable();
            }
        }

        /// <summary>選択中の言語の入力キーガイドを読み込む</summary>
        public void LoadInputKeyGuideSpriteAtlas()
        {
            keyGuideSpriteAtlas = AssetPathManager.Instance.LoadAsset<SpriteAtlas>(AssetPathManager.Instance.InputKeyData);
        }

        public void SetFadeInTime(float time)
        {
            fadeInTime = time;
        }

        public void SetFadeOutTime(float time)
        {
            fadeOutTime = time;
        }

        /// <summary>Fades in the guide "&lt;scene&gt;_&lt;mode&gt;" of the scene and the active viewer.</summary>
        public void ShowUserInputGuideView()
        {
            var sceneName = FindObjectOfType<ABaseScene>().GetInputKeySceneName();
            // Example: the scene name "Top" with mode Move looks up the sprite "Top_Move".
            keyGuideImage.sprite = keyGuideSpriteAtlas.GetSprite($"{sceneName}_{activeViewer.KeyGuideViewModeType}");
            FadeKeyGuide(1, fadeInTime);
        }

        /// <summary>Hands input on to the viewer's actions, or stops it and fades out the viewer's guide.</summary>
        internal void BindActions(ABaseUserInputViewer viewer, UserInputAction[] actions, bool isActive)
        {
            if (isActive)
            {
                boundActions.AddRange(actions);
                activeViewer = viewer;
                return;
            }

            // Removal is by reference, so only the exact instances bound earlier are removed.
            boundActions.RemoveAll(actions.Contains);
            // activeViewer is not cleared here. The fade runs only when the leaving viewer is the
            // one activated last and the guide is showing.
            if (viewer == activeViewer && keyGuideImage.gameObject.activeSelf)
            {
                FadeKeyGuide(0, fadeOutTime);
            }
        }

        private void Dispatch(UserInputActionMap map, ActionType type, InputAction.CallbackContext context)
        {
            // A copy is iterated because a callback may bind or unbind actions, which would change
            // boundActions during the loop.
            foreach (var action in boundActions.Where(a => a.ActionMap == map && a.ActionType == type).ToList())
            {
                action.Callback(context);
            }
        }

        private void FadeKeyGuide(float alpha, float time)
        {
            // Any running fade is stopped so that two fades never fight over the alpha.
            if (fadeCoroutine != null)
            {
                StopCoroutine(fadeCoroutine);
            }
            fadeCoroutine = StartCoroutine(FadeKeyGuideCoroutine(alpha, time));
        }

        private IEnumerator FadeKeyGuideCoroutine(float alpha, float time)
        {
            // A hidden guide starts from 0, so a fade-in after a full fade-out begins from
            // transparent.
            var startAlpha = keyGuideImage.gameObject.activeSelf ? keyGuideImage.color.a : 0;
            keyGuideImage.gameObject.SetActive(true);
            for (var elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
            {
                // The fade is linear: from 0 to 1 over 0.5 s, the alpha is 0.5 at 0.25 s. A time
                // of 0 skips the loop and sets the target at once.
                keyGuideImage.color = new Color(1, 1, 1, startAlpha + (alpha - startAlpha) * elapsed / time);
                yield return null;
            }
            keyGuideImage.color = new Color(1, 1, 1, alpha);
            keyGuideImage.gameObject.SetActive(alpha > 0);
        }
    }
}
