/*
 * Base for one screen's input handling. Active registers the subclass's actions with
 * UserInputManager, Inactive removes them, and the d-pad helpers track the held direction.
 * PressDpad stores the direction and applies it once. If IsLongHoldInputProcess is true, a
 * coroutine applies it again after 0.5 s and then every 0.1 s for as long as
 * IsProcessableLongPressHold returns true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Seldalia.AppCommon.UserInput
{
    /// <summary>
    /// Input of one screen: its actions receive the manager's input while it is active, and a held
    /// direction repeats.
    /// </summary>
    public abstract class ABaseUserInputViewer : MonoBehaviour
    {
        private const float LongPressDelay = 0.5f;
        private const float LongPressInterval = 0.1f;

        private UserInputAction[] activeActions = new UserInputAction[0];
        private Coroutine longPressCoroutine;

        public abstract UserInputAction[] UserInputActionArray { get; }

        /// <summary>長押しで入力を繰り返すか</summary>
        public virtual bool IsLongHoldInputProcess => false;

        public KeyGuideViewMode KeyGuideViewModeType { get; protected set; }

        protected Vector2 CurrentInputDpadValue { get; private set; }

        public void Active()
        {
            // The array is stored because removal matches actions by reference, and
            // UserInputActionArray may build new instances on each read.
            activeActions = UserInputActionArray;
            UserInputManager.Instance.BindActions(this, activeActions, true);
        }

        public void Inactive()
        {
            // Stopping the repeat here keeps a direction held while the screen closes from firing
            // again.
            ReleaseDpad();
            UserInputManager.Instance.BindActions(this, activeActions, false);
            activeActions = new UserInputAction[0];
        }

        protected void PressDpad(InputAction.CallbackContext context)
        {
            // Any earlier repeat is ended first, so only one repeat coroutine runs at a time.
            ReleaseDpad();
            CurrentInputDpadValue = context.ReadValue<Vector2>();
            ApplyDpadInputValue();
            if (IsLongHoldInputProcess)
            {
                longPressCoroutine = StartCoroutine(RepeatWhileHeld());
            }
        }

        protected void ReleaseDpad()
        {
            if (longPressCoroutine != null)
            {
                StopCoroutine(longPressCoroutine);
                longPressCoroutine = null;
            }
            CurrentInputDpadValue = default;
        }

        /// <summary>長押し中の繰り返しを続けられるか</summary>
        protected virtual bool IsProcessableLongPressHold()
        {
            return true;
        }

        protected abstract void ApplyDpadInputValue();

        private IEnumerator RepeatWhileHeld()
        {
            // Example: holding for 1 s applies the direction at 0 s, then at about 0.5 s, 0.6 s
            // and on up to 1.0 s.
            yield return new WaitForSeconds(LongPressDelay);
            while (IsProcessableLongPressHold())
            {
                ApplyDpadInputValue();
                yield return new WaitForSeconds(LongPressInterval);
            }
        }
    }
}
