/*
 * Turns horizontal d-pad input into page moves and the cancel input into going back, repeating a
 * move while the direction is held.
 */
using System;
using Seldalia.AppCommon.UserInput;

namespace Seldalia.AppCommon.Pagination
{
    /// <summary>ページ送りの入力（左右でページ移動、キャンセルで戻る）</summary>
    public class ArtImageInputViewer : ABaseUserInputViewer
    {
        private Action nextPageAction;
        private Action previousPageAction;
        private Action backAction;

        /// <summary>
        /// True makes the base class repeat ApplyDpadInputValue while a direction is held.
        /// </summary>
        public override bool IsLongHoldInputProcess => true;

        /// <summary>
        /// A press (Performed) applies the move and starts the repeat, and its release (Canceled)
        /// stops the repeat. A new array is built on each read, which is why the base class keeps
        /// the array it bound.
        /// </summary>
        public override UserInputAction[] UserInputActionArray => new UserInputAction[]
        {
            new UserInputAction(UserInputActionMap.UIInput, PressDpad, ActionType.Performed),
            new UserInputAction(UserInputActionMap.UIInput, x => ReleaseDpad(), ActionType.Canceled),
            new UserInputAction(UserInputActionMap.UICancel, x => backAction(), ActionType.Started),
        };

        public void Init(Action nextPageAction, Action previousPageAction, Action backAction)
        {
            this.nextPageAction = nextPageAction;
            this.previousPageAction = previousPageAction;
            this.backAction = backAction;
            KeyGuideViewModeType = KeyGuideViewMode.Move;
        }

        protected override void ApplyDpadInputValue()
        {
            // Only the horizontal part counts, so a purely vertical press moves no page.
            var x = CurrentInputDpadValue.x;
            if (x > 0)
            {
                nextPageAction();
            }
            else if (x < 0)
            {
                previousPageAction();
            }
        }
    }
}
