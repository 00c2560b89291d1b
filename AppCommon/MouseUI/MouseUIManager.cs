/*
 * Holds the on-screen back button and page buttons. Each screen installs its own actions with
 * SetMouseUIActions and shows or hides the buttons, the two page buttons always as a pair.
 */
using System;
using Seldalia.AppCommon.System;
using UnityEngine;
using UnityEngine.UI;

namespace Seldalia.AppCommon.MouseUI
{
    /// <summary>マウス操作用UI（Topに戻るボタン、ページ送りボタン）</summary>
    public class MouseUIManager : ABaseManager<MouseUIManager>
    {
        [SerializeField] private Button backToTopSceneButton = default;
        [SerializeField] private Button previousPageButton = default;
        [SerializeField] private Button nextPageButton = default;

        private Action backToTopSceneAction;
        private Action previousPageAction;
        private Action nextPageAction;

        protected override void Init()
        {
            // Listeners read the fields at click time, so SetMouseUIActions can swap the actions
            // for each screen without adding listeners. It must run before the first click,
            // because a click on a null action throws.
            backToTopSceneButton.onClick.AddListener(() => backToTopSceneAction());
            previousPageButton.onClick.AddListener(() => previousPageAction());
            nextPageButton.onClick.AddListener(() => nextPageAction());
        }

        /// <summary>ボタンを押したときの処理を設定</summary>
        public void SetMouseUIActions(Action backToTopSceneAction, Action previousPageAction, Action nextPageAction)
        {
            this.backToTopSceneAction = backToTopSceneAction;
            this.previousPageAction = previousPageAction;
            this.nextPageAction = nextPageAction;
        }

        public void SetActiveBackToTopSceneButton(bool isActive)
        {
            backToTopSceneButton.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Previous and next are shown or hidden together, never one alone.
        /// </summary>
        public void SetActivePaginationMouseUI(bool isActive)
        {
            previousPageButton.gameObject.SetActive(isActive);
            nextPageButton.gameObject.SetActive(isActive);
        }
    }
}
