/*
 * On click, runs any Actiavte subscribers first, then submits its pop-up page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PopSimpleSumbit : PopSumbit
    {
        public override void Click(PointerEventData eventData)
        {
            base.Click(eventData);
            Sumbit();
        }
    }
}
