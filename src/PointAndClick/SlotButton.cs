/*
 * Mouse-event component that, after the base click handling, forwards the click to its linked
 * SlotBasic's Activate; SlotBasic.Initialize sets that link.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class SlotButton : BasicMouseEvents
    {
        public SlotBasic SlotBasic;

        public override void Click(PointerEventData eventData)
        {
            base.Click(eventData);
            SlotBasic.Activate();
        }
    }
}
