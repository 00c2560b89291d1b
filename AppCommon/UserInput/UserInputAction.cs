/*
 * Data types for input dispatch: the action map an input comes from, the phase of that input, the
 * key guide mode, and one callback bound to a map and a phase.
 */
using System;
using UnityEngine.InputSystem;

namespace Seldalia.AppCommon.UserInput
{
    /// <summary>入力アクションの種類</summary>
    public enum UserInputActionMap
    {
        UIInput,
        UIClick,
        UIPreview,
        UICancel,
    }

    /// <summary>入力のタイミング</summary>
    public enum ActionType
    {
        /// <summary>
        /// These match the started, performed and canceled events that UserInputManager forwards.
        /// </summary>
        Started,
        Performed,
        Canceled,
    }

    /// <summary>入力キーガイドの表示モード</summary>
    public enum KeyGuideViewMode
    {
        /// <summary>
        /// Its name forms the end of the guide sprite name, e.g. "_Move".
        /// </summary>
        Move,
    }

    /// <summary>入力アクションとその処理</summary>
    public class UserInputAction
    {
        public UserInputAction(UserInputActionMap actionMap, Action<InputAction.CallbackContext> callback, ActionType actionType)
        {
            ActionMap = actionMap;
            Callback = callback;
            ActionType = actionType;
        }

        public UserInputActionMap ActionMap { get; }
        public Action<InputAction.CallbackContext> Callback { get; }
        public ActionType ActionType { get; }
    }
}
