/*
 * Button that, after the base click handling, opens popup 1 by setting its page's SelectPop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class OptionPopButton : InGamePageButtons
    {
        public override void Click(PointerEventData eventData)
        {
            base.Click(eventData);
            InGameUIPage.SelectPop = 1;
        }
    }
}
