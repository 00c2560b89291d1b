/*
 * One button in the top menu. Init connects the click action and records the button's index and
 * selection callback. When the pointer hovers, the button reports its index so the list moves the
 * cursor to it. ClickButtonAction fires the same onClick listeners that a mouse click would, so
 * keyboard and gamepad input go through the same path.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace Seldalia.SPApp.Top
{
    public class TopButtonListCellViewer : MonoBehaviour, IPointerEnterHandler
    {
        [SerializeField] Button targetButton = default;
        [SerializeField] Image cursorImage = default;
        
        private int ButtonIndex { get; set; }
        private Action<int> SelectedButtonAction { get; set; }

        public void Init(Action clickButtonAction, Action<int> selectedButtonAction, int buttonIndex)
        {
            targetButton.onClick.AddListener(() =>
            {
                clickButtonAction();
            });

            SelectedButtonAction = selectedButtonAction;
            ButtonIndex = buttonIndex;
        }


        public void SetActiveCursorImage(bool isActive)
        {
            this.cursorImage.gameObject.SetActive(isActive);
        }


        public void ClickButtonAction()
        {
            targetButton.onClick.Invoke();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Init must run before the pointer enters, because the selection callback is only set
            // there.
            SelectedButtonAction(ButtonIndex);
        }
    }
}
