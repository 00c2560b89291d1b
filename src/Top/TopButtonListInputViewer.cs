/*
 * Connects the top menu's input actions to callbacks supplied by Init. Vertical d-pad input moves
 * the selection, the click action presses the selected button, and the preview action changes the
 * screen mode. Holding a direction repeats the move, but IsProcessableLongPressHold stops the
 * repeat at the first button when pushing up and at the last when pushing down. Because of this, a
 * held direction stops at the end instead of wrapping, while single presses still wrap. Init must
 * run before input is active, since every handler calls a stored delegate.
 */
using System;
using Seldalia.AppCommon.System;
using Seldalia.AppCommon.UserInput;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Seldalia.SPApp.Top
{
    public class TopButtonListInputViewer : ABaseUserInputViewer
    {  
        /// <summary>
        /// This turns on repeated processing while a direction is held, which the base class uses.
        /// </summary>
        public override bool IsLongHoldInputProcess => true;

        public override UserInputAction[] UserInputActionArray
        {
            get
            {
                // Direction input is handled when it is performed and when it is cancelled, which
                // marks the release. Click and screen mode fire on Started, so each fires once per
                // press.
                var userInputActionArray = new UserInputAction[]
                {
                    new UserInputAction(UserInputActionMap.UIInput, PressDpad, ActionType.Performed),
                    new UserInputAction(UserInputActionMap.UIInput, x => ReleaseDpad(), ActionType.Canceled),
                    new UserInputAction(UserInputActionMap.UIClick, ClickButton, ActionType.Started),
                    new UserInputAction(UserInputActionMap.UIPreview, ChangeScreenMode, ActionType.Started),
                };
                return userInputActionArray;
            }
        }

        private Action SelectNextButtonAction { get; set; }
        private Action SelectPreviousButtonAction { get; set; }
        private Action ClickButtonAction { get; set; }
        private Action ChangeScreenModeAction { get; set; }

        public Func<bool> IsSelectedMinButtonIndexAction { get; set; }
        public Func<bool> IsSelectedMaxButtonIndexAction { get; set; }

        public void Init(Action selectNextButtonAction, Action selectPreviousButtonAction, Action clickButtonAction, Action changeScreenModeAction, 
            Func<bool> isSelectedMinButtonIndexAction,Func<bool> isSelectedMaxButtonIndexAction)
        {
            SelectNextButtonAction = selectNextButtonAction;
            SelectPreviousButtonAction = selectPreviousButtonAction;
            ClickButtonAction = clickButtonAction;
            ChangeScreenModeAction = changeScreenModeAction;
            IsSelectedMinButtonIndexAction = isSelectedMinButtonIndexAction;
            IsSelectedMaxButtonIndexAction = isSelectedMaxButtonIndexAction;

            // The key guide is put into its movement mode.
            KeyGuideViewModeType = KeyGuideViewMode.Move;
        }

        protected override bool IsProcessableLongPressHold()
        {
            var value = CurrentInputDpadValue.y;
            // Positive y means up, which selects the previous button. For example, at index 0 with
            // y = 1 the hold is refused; at the last index with y = -1 it is refused too.
            var isInvalidMinIndexToHoldPressing = IsSelectedMinButtonIndexAction() && value > 0;
            var isInvalidMaxIndexToHoldPressing = IsSelectedMaxButtonIndexAction() && value < 0;

            // The hold is allowed in every other case, including y = 0.
            return !(isInvalidMinIndexToHoldPressing || isInvalidMaxIndexToHoldPressing);
        }

        protected override void ApplyDpadInputValue()
        {
            MoveCursorInVertical();
        }

        private void MoveCursorInVertical()
        {
            var y = CurrentInputDpadValue.y;

            // Down (y < 0) selects the next button and up (y > 0) the previous one. When y is 0,
            // nothing changes.
            if (y < 0)
            {
                SelectNextButtonAction();
            }
            else if (y > 0)
            {
                SelectPreviousButtonAction();
            }
        }

        private void ClickButton(InputAction.CallbackContext context)
        {
            ClickButtonAction();
        }

        private void ChangeScreenMode(InputAction.CallbackContext context)
        {
            ChangeScreenModeAction();
        }
    }
}
