/*
 * In-game page button whose pointer-down handling is exactly the base button's.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class GetMoneyButton : InGamePageButtons
    {
        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
        }
    }
}
